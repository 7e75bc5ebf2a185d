using UnityEngine;

/// <summary>
/// Persistent singleton that counts app launches and routes scene loads through LoadingScreen.
/// </summary>
public class MainManager : MonoBehaviour {

	public static MainManager Instance;
	public static bool InternetFirstCheck = true;
    public static bool SkipRegistration = false;

	private int NumAppLaunch;
	private int selectedHouse;

	public int SelectedHouse 
	{
		get{return selectedHouse;}
	}

	// Use this for initialization
    
	void Awake ()
    {
		if(!Instance)
        {
			Instance = this;
			// The first instance survives scene loads; later copies drop their component and count nothing.
			DontDestroyOnLoad (Instance);
		}
        else
        {
			Destroy(this);
			return;
		}

		// The count starts at 0 when the key is missing, so the first launch stores 1.
		if(PlayerPrefs.HasKey ("NumAppLaunch"))
        {
			NumAppLaunch = PlayerPrefs.GetInt ("NumAppLaunch");
		}
        // INCREMENT NBAPPLAUNCH
		++NumAppLaunch;
		PlayerPrefs.SetInt ("NumAppLaunch", NumAppLaunch);
		//  SEND GA INFOS
		if(GAManager.Instance)
        {
			GAManager.Instance.StartCpt = NumAppLaunch;
			// StartCpt and LangCode are each set before the hit that follows them.
			GAManager.Instance.SendHit(0);
			GAManager.Instance.LangCode = I2.Loc.LocalizationManager.CurrentLanguageCode;
			GAManager.Instance.SendHit(1);
		}
	}

	public void SelectHouse(int nb)
    {
		selectedHouse = nb;
		// Scene index 1 is loaded after every house choice, whatever the number chosen.
		LoadLevel(1);
	}


	// Load level method. in asynchrone mode, used keeper to link to manager
	public void LoadLevel(int lvlNb)
    {
		LoadingScreen.Instance.LoadLevelAsync(lvlNb);
	}


	// internet test
	public void CheckInternet(bool Check)
    {
		InternetFirstCheck = Check;
	}

	// TEST WITH HOUSE
	public void Test()
    {
		Debug.Log ("Test");
	}

	// REGISTER SKIPPED
	public void SkipRegister()
    {
		SkipRegistration = true;
        Debug.Log(SkipRegistration);
	}

}
