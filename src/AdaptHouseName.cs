/*
 * Shows the active house's name in upper case on a Text component each time the object is enabled.
 * The first enable runs a coroutine that waits before reading the house, and later enables set the
 * text at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class AdaptHouseName : MonoBehaviour {

	#region Fields

	[SerializeField]
	Text thisText;

	bool firstLoad = true;

	#endregion

	#region My Methods

	void OnEnable() {

		if (firstLoad) {

			StartCoroutine("WaitForHouse");

		} else {

			if(!thisText){
				thisText = GetComponent<Text>();
			}
			thisText.text = HouseManager.Instance.ActiveHouse.HouseName.ToUpper();
		}
	}

	IEnumerator WaitForHouse(){
		if(!thisText){
			thisText = GetComponent<Text>();
		}

		yield return null;

		yield return HouseManager.Instance.ActiveHouse;
		// Clearing the flag here means only the first enable takes the delayed path.
		firstLoad = false;

		thisText.text = HouseManager.Instance.ActiveHouse.HouseName.ToUpper();
	}

	#endregion
}
