/*
 * Restores an input field's text from PlayerPrefs under playerPrefString at start, and SaveInPP
 * stores the current text under the same key.
 */
using UnityEngine.UI;
using UnityEngine;

public class PrefilledField : MonoBehaviour
{
	[SerializeField]
	private InputField thisField;
	[SerializeField]
	private string playerPrefString;

	void Start ()
	{
		if(PlayerPrefs.HasKey (playerPrefString)&&thisField!=null)
		{
			thisField.text = PlayerPrefs.GetString (playerPrefString, string.Empty);
		}
	}

	public void SaveInPP()
	{
		PlayerPrefs.SetString (playerPrefString, thisField.text);
	}
}
