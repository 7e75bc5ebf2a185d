using UnityEngine;

public class MenuTransition : MonoBehaviour 
{
	/// <summary>
	/// Holds page references; it has no behaviour of its own.
	/// </summary>
	public GameObject[] Pages;



	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

}
