/*
 * Keeps one house from a list active and drives the configuration UI, cameras and analytics labels
 * around it. Start picks the starting house (from MainManager when there is one), applies default
 * room variants and shows the bird's-eye camera. PreviousHouse and NextHouse step through the list
 * with wrap-around and reset the UI, cameras and dialogs. UpdateSituation and NextConfig move
 * between room sections, switching the tracked CurrentCamera and the floor shown by the
 * middle-right menu according to the current StateMachine state. The GA_ fields hold text labels
 * for the chosen options and are updated by the Select and Set methods.
 */
using UnityEngine;
using System;

public class HouseManager : MonoBehaviour 
{
	[SerializeField]
	[Tooltip("Drag and drop each house in this list. Respect order is better")]
	private	House[] houseList;
	/// <summary>
	/// Starting index used when no MainManager instance exists; otherwise Start replaces it.
	/// </summary>
	private	int activeHouseNb = 14;
	public	static HouseManager Instance;
	private	House activeHouse;

	[SerializeField]
	[Header("UI References")]
	[Tooltip("Add all sub menu UI reference in it")]
	private	SubMenuUI[] subMenuUI;
	[SerializeField]
	[Tooltip("Add all sub menu buttons reference in it")]
	private GameObject[] subMenuButtons;
	[SerializeField]
	private	PickPaint pickPaintRef;
	[SerializeField]
	private GameObject[] ConfigDialogArr;
	[SerializeField]
	private GameObject ConfigConfirmationDialog;
	[Tooltip("Add Middle_Right_Menu UI (display floor, roof, etc.)")]
	[SerializeField]
	private	Middle_Right_Menu middleRightUI;
	[SerializeField]
	[Tooltip("Menu animation")]
	private Animations MenuUIAnimation;
	[SerializeField]
	[Tooltip("Reference to House name in UI")]
	private	UnityEngine.UI.Text	houseName;
	[SerializeField]
	private UnityEngine.UI.Text	houseNameScreenshot;
	[SerializeField]
	private	StateMachine stateMachineRef;

	/// <summary>
	/// CurrentCamera is the one camera this class treats as active; each camera switch deactivates
	/// it before activating the new camera and then reassigns it.
	/// </summary>
	public	GameObject BirdEyeCamera;
	public	GameObject CurrentCamera;
	/// <summary>
	/// Labels for the chosen attic, bathroom, frame and brick options. Their initial values match
	/// option 0 for attic, bathroom and bricks, and option 1 for frames, which is the frame default
	/// in House.
	/// </summary>
	public	string		GA_AtticName = "Simple";
	public	string		GA_BathroomName = "Base";
	public	string		GA_FrameName = "Gris anthracite";
	public	string		GA_BricksName = "Cayenne beige";
	public	EMenuConfig CurrentSection = EMenuConfig.None;

	public House ActiveHouse { get { return activeHouse; } }
	public int ActiveHouseNb 
	{ 
		get
		{
			return activeHouseNb;
		}
		// Wraps instead of clamping: with 15 houses, setting -1 gives 14 and setting 15 gives 0,
		// which lets PreviousHouse and NextHouse cycle without end.
		set
		{
			if(value < 0)
				activeHouseNb = houseList.Length - 1;
			else if(value >= houseList.Length)
				activeHouseNb = 0;
			else
				activeHouseNb = value;
		}

	}

	void Awake()
	{
		if(!Instance)
		{
			Instance = this;
			// When no list is assigned, every active House found in the scene is used instead.
			if(houseList == null) {
				houseList = FindObjectsOfType<House>();
			}

		}
		else
			Destroy(this);
	}

	/// <summary>
	/// First select active house transform based on houseList array 
	/// </summary>
	void Start () 
	{
		if(!middleRightUI)
		{
			middleRightUI = FindObjectOfType<Middle_Right_Menu>();
		}
			
		if(MainManager.Instance != null)
			activeHouseNb = MainManager.Instance.SelectedHouse;

		// The house must be selected first, because the room selectors that follow dereference
		// ActiveHouse.
		SelectActiveHouse(activeHouseNb);
		SelectActiveHouseAttic(0);
		SelectActiveHouseBathroom(0);
		SelectActiveHouseKitchen(0);
		middleRightUI.DisplayButton();
	 	CurrentCamera = BirdEyeCamera;
	}

	/// <summary>
	/// Select house ande deactive old house
	/// </summary>
	/// <param name="houseNb">House nb.</param>
	public	void SelectActiveHouse(int houseNb = 0)
	{
		if(houseList != null)
		{
			// Exactly one house is enabled. If houseNb is out of range, all houses are disabled
			// and activeHouse keeps its previous value.
			for(int i = 0 ; i < houseList.Length; i++)
			{
				if(i == houseNb)
				{
					houseList[i].gameObject.SetActive(true);
					activeHouse = houseList[i];
				}
				else
				{
					houseList[i].gameObject.SetActive(false);
				}
			}

			// The dependent UI is refreshed after activeHouse changes, so it reads the new house's
			// rooms and name.
			for(int i = 0 ; i < subMenuUI.Length; i++)
			{
				subMenuUI[i].CheckNeededButton();
			}
			//Set default paint kitchen house

			pickPaintRef.HouseChange();
			middleRightUI.DisplayButton();
			houseName.text = ActiveHouse.HouseName;
			houseNameScreenshot.text = ActiveHouse.HouseName;

			// Only the on-screen label is localized; the screenshot label keeps the house's
			// catalogue name.
			if(ActiveHouse.HouseName == "School" && I2.Loc.LocalizationManager.CurrentLanguageCode == "fr-BE")
			{
				houseName.text = "Ecole";
			}
			else if(ActiveHouse.HouseName == "School" && I2.Loc.LocalizationManager.CurrentLanguageCode == "nl-BE")
			{
				houseName.text = "Scholen";
			}
			//StateFPS ref force player to be place in good position
			if (stateMachineRef.CurrentState is StateFPS)
			{
				// The player or the orbit camera is reset to match the newly shown house; other
				// states are left as they are.
				StateFPS fpsRef = stateMachineRef.CurrentState as StateFPS;
				fpsRef.ResetPlayer();
			}
			else if (stateMachineRef.CurrentState is StateBirdEye)
			{
				StateBirdEye birdEyeRef = stateMachineRef.CurrentState as StateBirdEye;
				birdEyeRef.ResetOrbit();
			}
		}
		else
		{
			Debug.LogWarning("No house in houseList found ! Drag at least one in the HouseManager array");
		}
	}

	public	void PreviousHouse()
	{
		// The decrement goes through the wrapping setter, so moving back from house 0 selects the
		// last house.
		ActiveHouseNb--;
		SelectActiveHouse(ActiveHouseNb);
		///////FORCE BIRD EYE CAMERA
		if(CurrentCamera != BirdEyeCamera)
		{
			// Any room camera is swapped back for the bird's-eye camera before the section is
			// cleared.
			CurrentCamera.SetActive(false);
			BirdEyeCamera.SetActive(true);
			CurrentCamera = BirdEyeCamera;
		}

		if(stateMachineRef.CurrentState is StateFPS)
		{
			StateFPS fpsRef = stateMachineRef.CurrentState as StateFPS;
			fpsRef.GoToBirdEye();
		}

		CurrentSection = EMenuConfig.None;
		CheckActiveOptions();

		if (MenuUIAnimation.AlreadyOpen)
		{
			Debug.Log("(PreviousHome)Start 'CLOSE Bottom Menu Animation' ");
			MenuUIAnimation.MenuClose(MenuUIAnimation.GetComponent<Animator>(), false);
		}

		// Switching house returns the dialog area to its confirmation prompt and hides the
		// configuration dialogs, the reverse of ConfigHouseChoice.
		if(!ConfigConfirmationDialog.activeSelf)
		{
			ConfigConfirmationDialog.SetActive(true);
			foreach (var item in ConfigDialogArr)
			{
				item.SetActive(false);
			}
		}
			
		// GameObject.Find returns only active objects, so this hides the quote button only when it
		// is currently shown.
		if (GameObject.Find("Bt_AskQuote"))
			GameObject.Find("Bt_AskQuote").SetActive(false);
	}

	public	void NextHouse()
	{
		// Mirror of PreviousHouse; moving past the last house wraps to index 0.
		ActiveHouseNb++;
		SelectActiveHouse(ActiveHouseNb);
		///////FORCE BIRD EYE CAMERA
		if(CurrentCamera != BirdEyeCamera)
		{
			CurrentCamera.SetActive(false);
			BirdEyeCamera.SetActive(true);
			CurrentCamera = BirdEyeCamera;
		}

		if(stateMachineRef.CurrentState is StateFPS)
		{
			StateFPS fpsRef = stateMachineRef.CurrentState as StateFPS;
			fpsRef.GoToBirdEye();
		}

		CurrentSection = EMenuConfig.None;
		CheckActiveOptions();

		if (MenuUIAnimation.AlreadyOpen)
		{
			Debug.Log("(NextHome) Start 'CLOSE Bottom Menu Animation' ");
			MenuUIAnimation.MenuClose(MenuUIAnimation.GetComponent<Animator>(), false);
		}

		if(!ConfigConfirmationDialog.activeSelf)
		{
			ConfigConfirmationDialog.SetActive(true);
			foreach (var item in ConfigDialogArr)
			{
				item.SetActive(false);
			}
		}

		if (GameObject.Find("Bt_AskQuote"))
			GameObject.Find("Bt_AskQuote").SetActive(false);
	}

	public	void ConfigHouseChoice()
	{
		// Opens the configuration dialogs in place of the confirmation prompt and closes every
		// room sub-menu; buttons without a RoomEventUI are skipped.
		if(ConfigConfirmationDialog.activeSelf)
		{
			ConfigConfirmationDialog.SetActive(false);
			foreach (var item in ConfigDialogArr)
			{
				item.SetActive(true);
			}

			foreach(GameObject subBt in subMenuButtons)
			{
				RoomEventUI btEvent;

				btEvent = subBt.GetComponent<RoomEventUI>();
				if(btEvent)
				{
					btEvent.SubMenuUIGameObject.SetActive(false);
					btEvent.OrangeLineComponent.SetActive(false);
				}
			}
		}
		// Runs even when the dialogs were already open, so every call opens the menu and sends the
		// state machine to the object named StateConfig.
		MenuUIAnimation.GetComponent<Animator>().SetBool("isOpen", true);
		stateMachineRef.ChangeState(GameObject.Find("StateConfig").GetComponent<State>());
	}

	/// <summary>
	/// Method call by clicking attic config buttons
	/// </summary>
	/// <param name="nb">Nb.</param>
	public	void SelectActiveHouseAttic(int nb = 0)
	{
		ActiveHouse.SelectAttic(nb);
		// Only indices 0 to 2 have labels; any other value still selects the attic but keeps the
		// previous GA_AtticName.
		switch (nb) 
		{
			case 0:
				GA_AtticName = "Simple";
				break;
			case 1:
				GA_AtticName = "Cloisoné";
				break;
			case 2:
				GA_AtticName = "Aménagé";
				break;
		}
	}

	/// <summary>
	/// Method call by clicking Kitchen config buttons
	/// </summary>
	/// <param name="nb">Nb.</param>
	public	void SelectActiveHouseKitchen(int nb = 0)
	{
		ActiveHouse.SelectKitchen(nb);
	}

	/// <summary>
	/// Method call by clicking Kitchen config buttons
	/// </summary>
	/// <param name="nb">Nb.</param>
	public	void SelectActiveHouseKitchenPos(int nb = 0)
	{
		ActiveHouse.SelectKitchenPos(nb);
	}

	/// <summary>
	/// Same pattern as the attic selector: only 0 to 2 change GA_BathroomName.
	/// </summary>
	public	void SelectActiveHouseBathroom(int nb = 0)
	{
		ActiveHouse.SelectBathRoom(nb);
		switch (nb) 
		{
			case 0:
				GA_BathroomName = "Base";
				break;
			case 1:
				GA_BathroomName = "Base + douche";
				break;
			case 2:
				GA_BathroomName = "Grande";
				break;
		}
	}

	/// <summary>
	/// OBSOLETE : Just set a activeframe number Case 0 = base
	/// </summary>
	/// <param name="nb">House Hotspot Nb</param>
	public	void SetActiveFrameColor(int nb = 0)
	{
		ActiveHouse.FrameColorActive = nb;
		Debug.Log("Frame active set : " + ActiveHouse.FrameColorActive);
		// Indices outside 0 to 2 are stored but leave GA_FrameName as it was.
		switch (nb) 
		{
			case 0:
				GA_FrameName = "Gris souris";
				break;
			case 1:
				GA_FrameName = "Gris anthracite";
				break;
			case 2:
				GA_FrameName = "Blanc lisse";
				break;
		}

	}

	/// <summary>
	/// OBSOLETE : Set base brick color Nb
	/// </summary>
	/// <param name="nb">Nb.</param>
	public	void SetActiveBrickColor(int nb = 0)
	{
		// Any index is stored on the house, but only 0 to 7 change GA_BricksName.
		ActiveHouse.BrickColorActive = nb;
		switch (nb) 
		{
			case 0:
				GA_BricksName = "Cayenne beige";
				break;
			case 1:
				GA_BricksName = "Cayenne gris foncé";
				break;
			case 2:
				GA_BricksName = "Bruyere blanc";
				break;
			case 3:
				GA_BricksName = "Bruyere gris";
				break;
			case 4:
				GA_BricksName = "Gala beige";
				break;
			case 5:
				GA_BricksName = "Gala gris foncé";
				break;
			case 6:
				GA_BricksName = "Leto";
				break;
			case 7:
				GA_BricksName = "Perla";
				break;
		}
	}


	/// <summary>
	/// Writes the active house's option indices to the log; called after each house switch.
	/// </summary>
	public	void CheckActiveOptions()
	{
		Debug.Log("-----------");
		Debug.Log("Kitchen Position : " + ActiveHouse.ActiveKitchenPos);
		Debug.Log("Bathroom : " + ActiveHouse.ActiveBathRoom);
		Debug.Log("Attic : " + ActiveHouse.ActiveAttic);
		Debug.Log("Brick : " + ActiveHouse.BrickColorActive);
		Debug.Log("Frame : " + ActiveHouse.FrameColorActive);
	}

	/// <summary>
	/// Return nb of configuration for a house section
	/// </summary>
	/// <param name="section">Section.</param>
	/// <returns>The number of config</returns>
	public	int	GetNumOption(EMenuConfig section)
	{
		// Room sections count the active house's lists, frame and paint return fixed counts, and
		// None or any other value returns 0, which UpdateSituation treats as having nothing to
		// show.
		switch(section) 
		{
			case EMenuConfig.Attic:
				return ActiveHouse.AtticList.Length;
			case EMenuConfig.Bathroom:
				return ActiveHouse.BathRoomList.Length;
			case EMenuConfig.Frame:
				return 3;
			case EMenuConfig.Kitchen:
				return ActiveHouse.KitchenList.Length;
			case EMenuConfig.Paint:
				return 7;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Method called from middle menu clicking ( parameter come from event system in ridge UI up right )
	/// Display ridge view of house based on GameObject situation parameter
	/// </summary>
	/// <param name="Section">Section to display, depending on our UI button pressed in middle menu</param>
	public	void UpdateSituation(string Section)
	{
		if(Section == "None")	//If None , back to normal camera and display full house in middle right menu
		{
			CurrentSection = EMenuConfig.None;
			middleRightUI.ShowFullHouse();
			return;
		}

		else if(stateMachineRef.CurrentState is StateBirdEye || stateMachineRef.CurrentState is StateConfigurator)
		{
			// An unrecognized Section leaves newCamera null and CurrentSection unchanged, so only
			// the floor view and the menu are updated.
			GameObject	newCamera = null;
			EHouseSituation theSituation = EHouseSituation.Full;

			if(Section == "Kitchen")
			{
				newCamera = ActiveHouse.SituationKitchenCamera;
				theSituation = ActiveHouse.SituationKitchen;
				CurrentSection = EMenuConfig.Kitchen;
			}

			else if(Section == "Bathroom")
			{
				newCamera = ActiveHouse.SituationBathroomCamera;
				theSituation = ActiveHouse.SituationBathroom;
				CurrentSection = EMenuConfig.Bathroom;
			}

			else if(Section == "Attic")
			{
				newCamera = ActiveHouse.SituationAtticCamera;
				theSituation = ActiveHouse.SituationAttic;
				CurrentSection = EMenuConfig.Attic;
				Debug.Log("Attic selec : " + CurrentSection);
			}

			else if(Section == "Paint")
			{
				theSituation = EHouseSituation.Full;
				newCamera = BirdEyeCamera;
				CurrentSection = EMenuConfig.Paint;
			}

			else if(Section == "Frame")
			{
				theSituation = EHouseSituation.Full;
				newCamera = BirdEyeCamera;
				CurrentSection = EMenuConfig.Frame;
			}
			Debug.Log("Situation is Updated To " +Section);

			// A section with no options falls back to the bird's-eye full view. For example,
			// opening Attic on a house with an empty atticList gives GetNumOption 0, so
			// CurrentSection stays Attic while the whole house is shown.
			if(GetNumOption(CurrentSection) > 0)
			{
				if(newCamera)
				{
					// The old camera is disabled only when it differs. The bird's-eye camera is
					// disabled for room views but stays on, with its orbit reset, for paint and
					// frame.
					if(newCamera != CurrentCamera)
					{
						CurrentCamera.SetActive(false);
						CurrentCamera = newCamera;
					}
					if(newCamera == BirdEyeCamera)
					{
						TBOrbit tOrbit;
						tOrbit = BirdEyeCamera.GetComponent<TBOrbit>();
						if(tOrbit)
						{
							tOrbit.Reset();
						}
					}
					else
						BirdEyeCamera.SetActive(false);
					newCamera.SetActive(true);
				}
				// The situation picks which floor the middle-right menu shows; Full and any
				// unlisted value show the whole house.
				switch (theSituation) 
				{
					case EHouseSituation.Attic:
						middleRightUI.ShowAttic();
						break;
					case EHouseSituation.Ground:
						middleRightUI.ShowGroundFloor();
						break;
					case EHouseSituation.FirstFloor:
						middleRightUI.ShowFirstFloor();
						break;
					case EHouseSituation.SecondFloor:
						middleRightUI.ShowSecondFloor();
						break;
					default:
						middleRightUI.ShowFullHouse();
						break;
				}
			}
			else
			{
				if(CurrentCamera)
				{
					CurrentCamera.SetActive(false);
				}
				CurrentCamera = BirdEyeCamera;
				BirdEyeCamera.SetActive(true);
				middleRightUI.ShowFullHouse();
			}
		}
		else
		{
			// Outside the bird's-eye and configurator states, the section is only recorded and the
			// whole house is shown; Enum.Parse throws when Section is not an EMenuConfig name.
			CurrentSection = (EMenuConfig)(System.Enum.Parse(typeof(EMenuConfig), Section));
			middleRightUI.ShowFullHouse();
		}
			
		// Every path reaches this except Section "None", which returns before the menu opens.
		MenuUIAnimation.MenuOpen(MenuUIAnimation.GetComponent<Animator>(), false);
	}

	public	void NextConfig()
	{
		StateConfigurator stateRef = null;

		// In the configurator state the step is delegated to that state; otherwise the menu is
		// closed and every open sub-menu is shut.
		if(stateMachineRef.CurrentState is StateConfigurator)
		{
			stateRef = stateMachineRef.CurrentState as StateConfigurator;
			stateRef.NextConfig();
		}

		else
		{
			Debug.Log("(NextConfig) Start 'CLOSE Bottom Menu Animation' ");
			MenuUIAnimation.MenuClose(MenuUIAnimation.GetComponent<Animator>(), false);
			CurrentSection = EMenuConfig.None;
			middleRightUI.ShowFullHouse();

			//Close all the subMenu which can be opened
			foreach (GameObject subBt in subMenuButtons)
			{
				RoomEventUI btEvent;
				ButtonColorKeeper bkOtherBt;

				btEvent = subBt.GetComponent<RoomEventUI> ();
				bkOtherBt = subBt.GetComponent<ButtonColorKeeper> ();
				// Each entry here needs both RoomEventUI and ButtonColorKeeper. The colour keeper
				// is toggled only for sub-menus that were open, and then every sub-menu is hidden.
				if (btEvent.SubMenuUIGameObject.activeSelf) 
				{
					bkOtherBt.ToggleActive ();
					btEvent.OrangeLineComponent.SetActive(false);
				}
				btEvent.SubMenuUIGameObject.SetActive (false);
			}
		}

		// Afterwards the tracked camera is aligned with the state: the FPS camera in first-person,
		// and the bird's-eye camera with a reset orbit in bird's-eye.
		if (stateMachineRef.CurrentState is StateFPS)
		{
			StateFPS fpsRef;
			GameObject	fpsCamera;

			fpsRef = stateMachineRef.CurrentState as StateFPS;
			fpsCamera = fpsRef.GetCamera();
			if(CurrentCamera != fpsCamera)
			{
				CurrentCamera.SetActive(false);
				fpsCamera.SetActive(true);
				CurrentCamera = fpsCamera; 
			}
		}
		else if(stateMachineRef.CurrentState is StateBirdEye)
		{
			if(CurrentCamera != BirdEyeCamera)
			{
				CurrentCamera.SetActive(false);
				BirdEyeCamera.SetActive(true);
				CurrentCamera = BirdEyeCamera;
			}
			TBOrbit tOrbit;
			tOrbit = BirdEyeCamera.GetComponent<TBOrbit>();
			if(tOrbit)
			{
				tOrbit.Reset();
			}
		}
	}

	/// <summary>
	/// Return null if current section is not a list, or list like bathroom, attic and kitchen
	/// </summary>
	/// <returns>The current sub menu.</returns>
	public	SubMenuUI GetCurrentSubMenu()
	{
		// The indices assume subMenuUI is ordered bathroom, attic, kitchen.
		switch (CurrentSection)
		{
			case EMenuConfig.Attic:
				return subMenuUI[1];
			case EMenuConfig.Bathroom:
				return subMenuUI[0];
			case EMenuConfig.Kitchen:
				return subMenuUI[2];
			default:
				return null;
		}
	}
}
