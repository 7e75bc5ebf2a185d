/*
 * Toggles the app between Belgian French and Dutch through I2 Localization and reports each switch
 * to GAManager. buttonLang[0] is shown while French is active, and buttonLang[1] otherwise.
 */
using UnityEngine;

public class LangManager : MonoBehaviour
{
	[SerializeField]
	private GameObject[] buttonLang;

	// Use this for initialization
	void Start ()
	{
		if(I2.Loc.LocalizationManager.CurrentLanguageCode == "fr-BE")
		{
			buttonLang[0].SetActive(true);
			buttonLang[1].SetActive(false);
		}
		else
		{
			buttonLang[0].SetActive(false);
			buttonLang[1].SetActive(true);
		}
	}


	public	void ChangeLanguage()
	{
		// Any code other than nl-BE switches to nl-BE; the new code is stored in LangCode before
		// hit 2 reads it.
		if(I2.Loc.LocalizationManager.CurrentLanguageCode == "nl-BE")
		{
			buttonLang[0].SetActive(true);
			buttonLang[1].SetActive(false);
			I2.Loc.LocalizationManager.CurrentLanguageCode = "fr-BE";
		}
		else
		{
			buttonLang[0].SetActive(false);
			buttonLang[1].SetActive(true);
			I2.Loc.LocalizationManager.CurrentLanguageCode = "nl-BE";
		}
		if(GAManager.Instance)
		{
			GAManager.Instance.LangCode = I2.Loc.LocalizationManager.CurrentLanguageCode;
			GAManager.Instance.SendHit(2);
		}
	}
}
