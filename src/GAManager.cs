/*
 * Sends usage and goal events to a Google Analytics tracker held on one persistent object. A
 * single instance survives scene loads and is reached through the static Instance. Other code sets
 * LangCode or StartCpt and then calls a SendHit overload with a numeric event ID, which picks the
 * category, action, label and value. These fields are read only at send time, so they must be set
 * before the hit.
 */
using UnityEngine;

public class GAManager : MonoBehaviour
{

	private int	startCpt;
	private bool FR;
	private string langCode;
	public GoogleAnalyticsV4 googleAnalytics;
	/// <summary>
	/// Set by the first Awake; other classes, such as the language switcher, check it before
	/// sending.
	/// </summary>
	public static GAManager Instance;

	public int StartCpt { set { startCpt = value; } }
	public string LangCode { get { return langCode; } set { langCode = value; } }

	void  Awake () 
	{
		
		// The first instance keeps itself across scene loads; a later duplicate destroys only this
		// component and leaves its GameObject in place.
		if(!Instance)
		{
			Instance = this;
			DontDestroyOnLoad(Instance);
		}
		else{
			Destroy(this);
		}
	}

	void Start () 
	{
		// Only this start event checks that a tracker is assigned; the SendHit overloads call it
		// directly.
		if(googleAnalytics)
		{
			EventHitBuilder eventHitBuilder = new EventHitBuilder();
			eventHitBuilder.SetEventCategory("AppUsage");
			eventHitBuilder.SetEventAction("Start");
			googleAnalytics.LogEvent(eventHitBuilder);
		}
	}

	public void SendHit(int ID)
	{
		// Each ID maps to one fixed event. startCpt is sent as the value for IDs 0 and 6, LangCode
		// is the label for IDs 1 and 2, and an ID that matches no branch logs nothing.
		if(ID == 0)
		{
			googleAnalytics.LogEvent ("AppUsage", "Start", string.Empty, startCpt);
		}

		else if(ID == 1)
		{
			googleAnalytics.LogEvent ("Market", "Language", LangCode, 0);
		}
		else if(ID == 2)
		{
			googleAnalytics.LogEvent ("Market", "LangChanged", LangCode, 0);
		}
		else if(ID == 3)
		{
			googleAnalytics.LogEvent ("Goal", "Newsletter", string.Empty, 0);
		}
		else if(ID == 4)
		{
			googleAnalytics.LogEvent ("Goal", "Quote_Requested", string.Empty, 0);
		}

		else if(ID == ShareType.Post)
		{
			googleAnalytics.LogEvent ("Goal", "Facebook_Sent", string.Empty, 0);
		}

		else if(ID == 6)
		{
			googleAnalytics.LogEvent ("Quoted", "Telephone", string.Empty, startCpt);
		}

		else if(ID == 7)
		{
			googleAnalytics.LogEvent ("AppUsage", "Email", string.Empty, 0);
		}

		else if(ID == 8)
		{
			googleAnalytics.LogEvent ("AppUsage", "Website", string.Empty, 0);
		}

		else if(ID == 9)
		{
			googleAnalytics.LogEvent ("AppUsage", "Adress", string.Empty, 0);
		}

		else if(ID == 10)
		{
			googleAnalytics.LogEvent ("AppUsage", "ContactMsg", string.Empty, 0);
		}

		else if(ID == 12)
		{
			googleAnalytics.LogEvent ("AppUsage", "Start", "Skip Registration", 0);
		}
	}

	public void SendHit(int ID, string HouseModel)
	{
		if(ID == ShareType.StartConfiguration)
		{
			// Two events go out: one without a label and one labelled with the house model.
			googleAnalytics.LogEvent ("AppUsage", "HouseConfig", string.Empty, 0);
			googleAnalytics.LogEvent ("AppUsage", "HouseConfig", HouseModel, 0);
		}
	}

	public void SendHit (int ID, string HouseModel, string bricks, string windows, string attic, string bathroom, int kitchenPos)
	{
		// A sent quote (5) and a saved image (6) each log a goal event, the model, and one event
		// per option. In the per-option events HouseModel is the action and the option text
		// follows a fixed prefix in the label.
		if(ID == 5)
		{//Quote sended
			googleAnalytics.LogEvent ("Goal", "Quote_Sent", string.Empty, 0);
			googleAnalytics.LogEvent ("Quoted", "House", HouseModel, 0);
			googleAnalytics.LogEvent ("Quoted", HouseModel, "Brique " + bricks.ToString (), 0);
			googleAnalytics.LogEvent ("Quoted", HouseModel, "Chassis " + windows.ToString (), 0);
			googleAnalytics.LogEvent ("Quoted", HouseModel, "Attic " + attic.ToString (), 0);
			googleAnalytics.LogEvent ("Quoted", HouseModel, "Sdb " + bathroom.ToString (), 0);
			googleAnalytics.LogEvent ("Quoted", HouseModel, "Cuisine " + kitchenPos.ToString (), 0);
		}
		if(ID == 6)
		{//Image saved
			googleAnalytics.LogEvent ("Goal", "Image_Saved", string.Empty, 0);
			googleAnalytics.LogEvent ("Saved", "House", HouseModel, 0);
			googleAnalytics.LogEvent ("Saved", HouseModel, "Brique " + bricks.ToString (), 0);
			googleAnalytics.LogEvent ("Saved", HouseModel, "Chassis " + windows.ToString (), 0);
			googleAnalytics.LogEvent ("Saved", HouseModel, "Attic " + attic.ToString (), 0);
			googleAnalytics.LogEvent ("Saved", HouseModel, "Sdb " + bathroom.ToString (), 0);
			googleAnalytics.LogEvent ("Saved", HouseModel, "Cuisine " + kitchenPos.ToString (), 0);
		}
	}
}
