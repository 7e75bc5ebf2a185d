/*
 * Drives the floor selector for the house that HouseManager reports as active. Each Show method
 * toggles the house's Roof, AtticFloor and floor objects to cut the model down to one level, then
 * passes an index to AnimationsMenuFloors: 0 attic, 1 second floor, 2 first floor, 3 ground floor,
 * 4 full house. DisplayButton matches the visible buttons to the house's floor count. FirstFloor
 * and SecondFloor may be null on smaller houses and are skipped when missing.
 */
using UnityEngine;

public class Middle_Right_Menu : MonoBehaviour 
{
	[Tooltip("Add reference to Middle_Right_Menu roof button by drag & drop")]
	[SerializeField]
	private GameObject roofButton;

	[Tooltip("Add reference to Middle_Right_Menu second floor button by drag & drop")]
	[SerializeField]
	private GameObject secondFloorButton;

	[Tooltip("Add reference to Middle_Right_Menu first floor button by drag & drop")]
	[SerializeField]
	private GameObject firstFloorButton;

	[Tooltip("Add reference to Middle_Right_Menu ground floor button by drag & drop")]
	[SerializeField]
	private GameObject groundFloorButton;

	[Tooltip("Add reference to Middle_Right_Menu full house button by drag & drop")]
	[SerializeField]
	private GameObject fullHouseButton;

	[Tooltip("Add reference to the AnimationsMenuFloors for good button animation")]
	[SerializeField]
	private AnimationsMenuFloors buttonAnimation;

	// display good button
	public void DisplayButton()
	{
		roofButton.SetActive (true);
		groundFloorButton.SetActive (true);
		fullHouseButton.SetActive (true);
		// NbFloor decides which upper-floor buttons exist: 2 shows both, 1 shows only the first
		// floor, and any other value, such as 0, hides both; the roof, ground and full-house
		// buttons always stay visible.
		switch (HouseManager.Instance.ActiveHouse.NbFloor)
		{
		case 2:
			secondFloorButton.SetActive (true);
			firstFloorButton.SetActive (true);
			break;
		case 1:
			firstFloorButton.SetActive (true);
			secondFloorButton.SetActive (false);
			break;
		default:
			firstFloorButton.SetActive (false);
			secondFloorButton.SetActive (false);
			break;
		}
	}

	// Display Attic gameobject
	public void ShowAttic()
	{
		// The attic view hides only the roof and keeps the floors below it visible; the ground
		// floor is not touched here.
		HouseManager.Instance.ActiveHouse.Roof.SetActive (false);
		HouseManager.Instance.ActiveHouse.AtticFloor.SetActive (true);
		if(HouseManager.Instance.ActiveHouse.FirstFloor != null)
		{
			HouseManager.Instance.ActiveHouse.FirstFloor.SetActive (true);
		}
		if(HouseManager.Instance.ActiveHouse.SecondFloor != null)
		{
			HouseManager.Instance.ActiveHouse.SecondFloor.SetActive (true);
		}

		buttonAnimation.MenuFloorOpen(0);
	}

	// Display second floor gameobject
	public void ShowSecondFloor()
	{
		// Shows the second and first floors but removes roof and attic, so the second floor
		// becomes the highest visible level.
		if(HouseManager.Instance.ActiveHouse.SecondFloor != null)
		{
			HouseManager.Instance.ActiveHouse.SecondFloor.SetActive (true);
		}

		if(HouseManager.Instance.ActiveHouse.FirstFloor != null)
		{
			HouseManager.Instance.ActiveHouse.FirstFloor.SetActive (true);
		}

		HouseManager.Instance.ActiveHouse.Roof.SetActive (false);
		HouseManager.Instance.ActiveHouse.AtticFloor.SetActive (false);

		buttonAnimation.MenuFloorOpen(1);
	}

	// Display first floor gameobject
	public void ShowFirstFloor()
	{
		// Hiding the second floor while keeping the first makes the first floor the highest
		// visible level; the ground floor is not touched.
		if(HouseManager.Instance.ActiveHouse.SecondFloor != null)
		{
			HouseManager.Instance.ActiveHouse.SecondFloor.SetActive (false);
		}

		if(HouseManager.Instance.ActiveHouse.FirstFloor != null)
		{
			HouseManager.Instance.ActiveHouse.FirstFloor.SetActive (true);
		}

		HouseManager.Instance.ActiveHouse.Roof.SetActive (false);
		HouseManager.Instance.ActiveHouse.AtticFloor.SetActive (false);

		buttonAnimation.MenuFloorOpen(2);
	}

	// Display ground floor gameobject
	public void ShowGroundFloor()
	{
		// Everything above the ground floor is hidden, with FirstFloor and SecondFloor skipped
		// when the house lacks them.
		HouseManager.Instance.ActiveHouse.Roof.SetActive (false);
		HouseManager.Instance.ActiveHouse.AtticFloor.SetActive (false);
		HouseManager.Instance.ActiveHouse.GroundFloor.SetActive (true);
		if(HouseManager.Instance.ActiveHouse.FirstFloor != null)
		{
			HouseManager.Instance.ActiveHouse.FirstFloor.SetActive (false);
		}

		if(HouseManager.Instance.ActiveHouse.SecondFloor != null)
		{
			HouseManager.Instance.ActiveHouse.SecondFloor.SetActive (false);
		}

		buttonAnimation.MenuFloorOpen(3);
	}

	// Display all floor gameobect
	public void ShowFullHouse()
	{
		// Re-enables every part of the model, undoing whichever cut view was shown before.
		HouseManager.Instance.ActiveHouse.Roof.SetActive (true);
		HouseManager.Instance.ActiveHouse.GroundFloor.SetActive (true);
		if(HouseManager.Instance.ActiveHouse.FirstFloor != null)
		{
			HouseManager.Instance.ActiveHouse.FirstFloor.SetActive (true);
		}
		if(HouseManager.Instance.ActiveHouse.SecondFloor != null)
		{
			HouseManager.Instance.ActiveHouse.SecondFloor.SetActive (true);
		}
		if(HouseManager.Instance.ActiveHouse.AtticFloor != null)
		{
			HouseManager.Instance.ActiveHouse.AtticFloor.SetActive (true);
		}

		buttonAnimation.MenuFloorOpen(4);
	}
}
