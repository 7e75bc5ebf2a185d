using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wires its Button at Start to show the catalogue house with the index set in the inspector.
/// </summary>
public class HouseButton : MonoBehaviour 
{
	[SerializeField]
	private int thisHouseNb;

	private MainManager	mainManager;

	void Start () 
	{
		// Picks the first MainManager found in the scene; the click throws if there is none.
		mainManager = FindObjectOfType<MainManager>();
		transform.GetComponent<Button>().onClick.AddListener(SelectHouse);
	}

	/// <summary>
	/// Select that Single house related to this button
	/// </summary>
	public void SelectHouse()
	{
		mainManager.SelectHouse (thisHouseNb);
	}
}
