/*
 * Switches the menu's panels on and off: pages, popups, submenus, the two menu button states and
 * form confirmation panels, all held in inspector arrays and addressed by index. Awake resets to
 * the splash screen through RestartUI, and Start's Splash coroutine reveals page 0 two seconds
 * later. Pages are exclusive because each OpenPage branch hides every page first, while popups
 * layer on top.
 */
using System.Collections;
using UnityEngine;

public class MenuPM : MonoBehaviour
{
	// page loader, les differentes pages du menu
	public GameObject SplashScreen;

	public GameObject[] Pages;
	public GameObject[] Popups;
	// 0 to display buttons in menu, 1 to display the menu on top
	public GameObject[] MenuBt;

	//0 the intro
	//1 the plans
	//2 plans colors
	//3 kit
	//4 comparatif
	public GameObject[] SubMenu;

	//0 is ayez une question
	//1 is vous avez tout compris
	//2 is langue nl
	//3 is langue fr
	public GameObject[] ButtonMenu;

	//0 is contact open
	//1 is congrats
	public GameObject[] FormsValidate;

	private bool QuoteDone;

	void Awake()
	{
		RestartUI();
	}

	void Start()
	{
		StartCoroutine ("Splash");
	}

	public void OpenPage(int id)
	{
		// Every id from 0 to 11 hides all pages and shows Pages[id]; 30 shows page 5 plus popup 1;
		// any other id changes nothing, not even the current page.
		if(id == 0)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 1)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 2)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 3)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 4)
		{
            ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 5)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 6)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 7)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 8)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 9)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 10)
		{
			ClosePage();
			Pages[id].SetActive (true);
		}
		else if(id == 11)
		{
			ClosePage();
			Pages[id].SetActive (true);
        }
		else if(id == 30)
		{
			ClosePage();
			Pages[5].SetActive (true);
			OpenPopup(1);
		}

	}

	public void OpenPopup(int id)
	{
		// Popup 0 first goes through OpenPage(5), which hides all pages but leaves popups as they
		// are; ids 1 to 3 only activate their popup, and other ids do nothing.
		if(id == 0)
		{
			OpenPage(5);
			Popups[0].SetActive (true);
		}
		else if(id == 1)
		{
			Popups[1].SetActive (true);
		}
		else if(id == 2)
		{
			Popups[2].SetActive (true);
		}
		else if(id == 3)
		{
			Popups[3].SetActive (true);
		}
	}

	public void ClosePage()
	{
		for(int i = 0; i<Pages.Length; i++)
		{
			Pages[i].SetActive (false);
		}
	}

	public void ClosePopups()
	{
		for(int i = 0; i<Popups.Length; i++)
		{
			Popups[i].SetActive (false);
		}
	}

	public void ChangeButtonMenu(int id)
	{
		if(id == 0)
		{
			ButtonMenu[0].SetActive (true);
			ButtonMenu[1].SetActive (false);
		}
		else if(id == 1)
		{
			ButtonMenu[1].SetActive (true);
			ButtonMenu[0].SetActive (false);
		}
	}

	public void CloseSubMenu()
	{
		for(int i = 0; i<SubMenu.Length; i++)
		{
			SubMenu[i].SetActive (false);
		}
	}

	public void OpenSubMenu(int id)
	{
		// Hiding every submenu first keeps a single one visible, and OpenCloseMenu(1) swaps the
		// menu to its second button state before the chosen submenu appears.
		CloseSubMenu();
		OpenCloseMenu (1);
		SubMenu[id].SetActive (true);
	}

	public void OpenCloseMenu(int id)
	{
		if(id == 0)
		{
			MenuBt[0].SetActive (true);
			MenuBt[1].SetActive (false);
		}
		else if(id == 1)
		{
			MenuBt[0].SetActive (false);
			MenuBt[1].SetActive (true);
		}
	}

	public void ChangeLanguage()
	{
		// Toggles between the two codes: from nl-BE it switches to fr-BE and shows button 2, and
		// from any other code, fr-BE included, it switches to nl-BE and shows button 3.
		if(I2.Loc.LocalizationManager.CurrentLanguageCode == "nl-BE")
		{
			ButtonMenu[2].SetActive (true);
			ButtonMenu[3].SetActive (false);
			I2.Loc.LocalizationManager.CurrentLanguageCode = "fr-BE";
		}
		else
		{
			ButtonMenu[2].SetActive (false);
			ButtonMenu[3].SetActive (true);
			I2.Loc.LocalizationManager.CurrentLanguageCode = "nl-BE";
		}
	}

	public void FormContactSend()
	{
		FormsValidate[0].SetActive (false);
		FormsValidate[1].SetActive (true);
	}

	private IEnumerator Splash()
	{
		yield return new WaitForSeconds(2f);
		SplashScreen.SetActive (false);
		Pages [0].SetActive (true);
	}

	/// <summary>
	/// Returns to the launch state, with all pages and submenus hidden, the menu in button state 0
	/// and the splash shown, ready for Splash to reveal page 0.
	/// </summary>
	public void RestartUI()
	{
		for(int i = 0; i<Pages.Length; i++)
		{
			Pages[i].SetActive (false);
		}

		CloseSubMenu();

		OpenCloseMenu(0);

		SplashScreen.SetActive (true);
	}
}
