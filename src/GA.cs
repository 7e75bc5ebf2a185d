/*
 * Holds a GoogleAnalyticsV4 reference set in the Inspector; Start and Update are empty.
 */
using UnityEngine;

public class GA : MonoBehaviour {

	public GoogleAnalyticsV4 googleAnalytics;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
