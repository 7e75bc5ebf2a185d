/*
 * Shows one of a room's configuration objects at a time, applying defaultConfiguration in Start.
 */
using UnityEngine;

public class Room : MonoBehaviour {

	[Tooltip("Select Room type")]
	[SerializeField]
	private RoomType roomType;

	[Tooltip("Drag and drop here gameobject of various room configuration")]
	[SerializeField]
	private GameObject[] roomConfiguration;

	[SerializeField]
	private int defaultConfiguration;

	private int activeConfiguration;

	public GameObject[] RoomConfiguration{get{ return roomConfiguration;}}
	public int ActiveConfiguration{get{ return activeConfiguration;}}

	void Awake ()
	{
		// Set in Awake so ActiveConfiguration already reports the default to other scripts' Start
		// before this one runs.
		activeConfiguration = defaultConfiguration;
	}

	void Start ()
	{
		SelectActiveConfiguration(defaultConfiguration);	
	}

	public void SelectActiveConfiguration(int configNb =0)
	{
		if(roomConfiguration!=null)
		{
			// An index outside the array hides every configuration and leaves activeConfiguration
			// at its previous value.
			for(int i = 0; i<roomConfiguration.Length; i++)
			{
				if(i == configNb)
				{
					roomConfiguration [i].SetActive (true);
					activeConfiguration = i;
				}
				else
				{
					roomConfiguration [i].SetActive (false);
				}
			}
		}
		else
		{
			Debug.LogWarning("No configuration for room : "+gameObject.name+" found !");
		}
	}
}
