// Stand-in of the analytics service's GoogleAnalyticsV4 and EventHitBuilder: each hit is printed as one line
// instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("GA event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		LogEvent(builder.Category, builder.Action, "", 0);
	}
}

public class EventHitBuilder
{
	internal string Category = "", Action = "";

	public EventHitBuilder SetEventCategory(string eventCategory) { Category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { Action = eventAction; return this; }
}
