// Scene 1 built in code, as its scene file would hold it: the configurator with its managers, houses, cameras,
// player, states, menus, forms and screenshot panels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using static Make;

public static class Scene1
{
	// Name, floors above the ground, layouts of the attic, of the bathroom, and of each kitchen.
	static readonly (string name, int floors, int attic, int bathroom, int[] kitchens)[] houses =
	{
		("Bungalow", 0, 0, 2, new[] { 2 }),
		("Cottage", 1, 2, 3, new[] { 3, 1 }),
		("Villa", 2, 3, 3, new[] { 3 }),
		("School", 1, 3, 0, new int[0]),
	};
	static readonly string[] atticNames = { "AtticSimple", "AtticPartitioned", "AtticFitted" };
	static readonly string[] bathroomNames = { "BathBase", "BathShower", "BathLarge" };
	static readonly string[] kitchenNames = { "KitchenLeft", "KitchenCenter", "KitchenRight" };
	static readonly string[] paintNames = { "CayenneBeige", "CayenneGris", "BruyereBlanc", "BruyereFonce", "GaleBeige", "GalaFonce", "Leto", "Perla" };

	public static void Languages(GameObject canvas)
	{
		var toDutch = Button("Bt_ToDutch", canvas);
		var toFrench = Button("Bt_ToFrench", canvas);
		var lang = Add<LangManager>(canvas, ("buttonLang", new[] { toDutch.gameObject, toFrench.gameObject }));
		toDutch.onClick.AddListener(lang.ChangeLanguage);
		toFrench.onClick.AddListener(lang.ChangeLanguage);
	}

	public static void Build()
	{
		var root = Obj("Configurator");
		var events = root.AddComponent<EventManager>();
		var manager = root.AddComponent<HouseManager>();
		var quote = root.AddComponent<QuoteCode>();
		var bricks = paintNames.Select(n => Texture("Brick" + n)).ToArray();
		var frames = Enumerable.Range(0, 3).Select(i => Texture("Frame" + i)).ToArray();
		var interiors = Enumerable.Range(0, 3).Select(i => Texture("Interior" + i)).ToArray();
		var brickMaterials = new Material[houses.Length];
		var chassisMaterials = new Material[houses.Length];
		var interiorMaterials = new Material[houses.Length];

		var sun = Obj("Sun").AddComponent<Light>();
		var windows = Material("Windows");
		Renderer("WindowsGlass", null, windows);
		var lighting = Add<LightingManager>(root, ("MatWW", windows), ("Sun", sun),
			("ColWW", new[] { Color.white, new Color(1, 0.8f, 0.5f), new Color(0.2f, 0.2f, 0.4f) }), ("LightIntensity", new[] { 1f, 0.6f, 0.2f }));

		var birdEye = Obj("CameraBirdEye");
		birdEye.AddComponent<Camera>();
		birdEye.transform.position = new Vector3(0, 10, -20);
		birdEye.AddComponent<TBOrbit>();
		var spawn = Obj("SpawnPoint");
		spawn.transform.position = new Vector3(0, 0, 5);
		var player = Obj("Player", spawn);
		player.tag = "Player";
		var controller = player.AddComponent<FirstPersonController>();
		var playerCam = Obj("PlayerCamera", player);
		playerCam.AddComponent<Camera>();

		var houseList = new House[houses.Length];
		for (int i = 0; i < houses.Length; i++)
		{
			var (name, floors, attic, bathroom, kitchens) = houses[i];
			brickMaterials[i] = Material("House" + i + "Brick");
			chassisMaterials[i] = Material("House" + i + "Chassis");
			interiorMaterials[i] = Material("House" + i + "Interior");
			var house = Obj("House" + i, null, false);
			var walls = Renderer("House" + i + "Walls", house, brickMaterials[i]);
			Add<ChangeMaterials>(walls.gameObject, ("render", walls), ("newOne", bricks[0]));
			var chassis = Renderer("House" + i + "Frames", house, chassisMaterials[i], "Chassis");
			Add<ChangeMaterials>(chassis.gameObject, ("render", chassis), ("newOne", frames[1]));
			Renderer("House" + i + "Interior", house, interiorMaterials[i]);
			houseList[i] = Add<House>(house, ("_id", i), ("houseName", name), ("nbFloor", floors), ("brickColor", bricks[0]), ("frameColor", frames[1]),
				("roof", Obj("House" + i + "Roof", house)), ("groundFloor", Obj("House" + i + "Ground", house)),
				("firstFloor", floors > 0 ? Obj("House" + i + "First", house) : null), ("secondFloor", floors > 1 ? Obj("House" + i + "Second", house) : null),
				("atticFloor", Obj("House" + i + "Attic", house)),
				("atticList", Rooms(house, i, "Attic", RoomType.Attic, atticNames, attic > 0 ? new[] { attic } : new int[0])),
				("bathRoomList", Rooms(house, i, "Bathroom", RoomType.Bathroom, bathroomNames, bathroom > 0 ? new[] { bathroom } : new int[0])),
				("kitchenList", Rooms(house, i, "Kitchen", RoomType.Kitchen, kitchenNames, kitchens)));
			foreach (var (room, situation) in new[] { ("Kitchen", EHouseSituation.Ground), ("Bathroom", floors > 0 ? EHouseSituation.FirstFloor : EHouseSituation.Ground), ("Attic", EHouseSituation.Attic) })
			{
				var cam = Obj("House" + i + room + "Camera", house, false);
				cam.AddComponent<Camera>();
				Set(houseList[i], "Situation" + room + "Camera", cam);
				Set(houseList[i], "Situation" + room, situation);
			}
		}
		Add<TextureChanger>(root, ("Mat", interiorMaterials), ("Tex", interiors));
		var chassisMaster = Add<ChassisMaster>(root, ("chassisMaterial", chassisMaterials), ("tex", frames));

		// The states; the machine enters StateIntro through its nextState.
		var machine = Obj("StateMachine").AddComponent<StateMachine>();
		var intro = Obj("StateIntro").AddComponent<StateIntro>();
		var birdEyeState = Obj("StateBirdEye").AddComponent<StateBirdEye>();
		var fps = Obj("StateFPS").AddComponent<StateFPS>();
		var config = Obj("StateConfig").AddComponent<StateConfigurator>();
		Obj("StatePause").AddComponent<StatePause>();
		Set(machine, "nextState", intro);

		var canvas = Obj("Canvas");
		var mainMenu = Obj("MainMenu", canvas);
		var tutorial = Obj("Tutorial", canvas, false);
		Button("Bt_Play", tutorial, intro.GoToPlay).onClick.AddListener(() => tutorial.SetActive(false));
		Set(intro, "tuto1", tutorial);
		Set(intro, "nextState", birdEyeState);

		// Right menu: the floors.
		var right = Obj("Middle_Right_Menu", mainMenu);
		var floorButtons = new[] { "Attic", "Second", "First", "Ground", "Full" }.Select(f => Button("Bt_Floor" + f, right)).ToArray();
		var floorsMenu = Add<AnimationsMenuFloors>(right, ("stateMachine", machine));
		floorsMenu.Bt_animators = floorButtons.Select(b => b.gameObject.AddComponent<Animator>()).ToArray();
		var middle = Add<Middle_Right_Menu>(right, ("roofButton", floorButtons[0].gameObject), ("secondFloorButton", floorButtons[1].gameObject),
			("firstFloorButton", floorButtons[2].gameObject), ("groundFloorButton", floorButtons[3].gameObject), ("fullHouseButton", floorButtons[4].gameObject),
			("buttonAnimation", floorsMenu));
		floorButtons[0].onClick.AddListener(middle.ShowAttic);
		floorButtons[1].onClick.AddListener(middle.ShowSecondFloor);
		floorButtons[2].onClick.AddListener(middle.ShowFirstFloor);
		floorButtons[3].onClick.AddListener(middle.ShowGroundFloor);
		floorButtons[4].onClick.AddListener(middle.ShowFullHouse);

		// Joysticks and the first-person tutorial.
		var joystick = Obj("Joystick", canvas);
		var joyLeft = Image("JoystickLeft", joystick);
		var joyRight = Image("JoystickRight", joystick);
		var fpsTutorial = Obj("TutorialFPS", canvas, false);
		Button("Bt_CloseTutorialFPS", fpsTutorial, () => fpsTutorial.SetActive(false));

		// Bottom menu: room buttons, their sub-menus and the configuration dialog.
		var bottom = Obj("BottomMenu", mainMenu);
		var bottomAnimator = bottom.AddComponent<Animator>();
		var askQuote = Button("Bt_AskQuote", mainMenu);
		var anim = Add<Animations>(bottom, ("stateMachine", machine), ("askQuoteButton", askQuote.gameObject));
		Button("Bt_OpenMenu", mainMenu, () => anim.MenuOpen(bottomAnimator));
		Button("Bt_CloseMenu", mainMenu, () => anim.MenuClose(bottomAnimator));
		var center = bottom.AddComponent<Button_Center_Menu>();

		var atticMenu = SubMenu(bottom, "Attic", RoomType.Attic, atticNames, RoomUI.Attic, n => { manager.SelectActiveHouseAttic(n); quote.SetAtticNb(n); });
		var bathroomMenu = SubMenu(bottom, "Bathroom", RoomType.Bathroom, bathroomNames, RoomUI.Bathroom, n => { manager.SelectActiveHouseBathroom(n); quote.SetBathroomNb(n); });
		var kitchenPosMenu = SubMenu(bottom, "KitchenPos", RoomType.Kitchen, kitchenNames, RoomUI.KitchenPos, n => { manager.SelectActiveHouseKitchenPos(n); quote.SetKitchenPosNb(n); });
		var kitchenMenu = Obj("SubMenuKitchen", bottom, false);
		for (int i = 0; i < 2; i++)
		{
			int n = i;
			Option(kitchenMenu, "Bt_Kitchen" + i, RoomUI.Kitchen, i, () => { manager.SelectActiveHouseKitchen(n); quote.SetKitchenTypeNb(n); });
		}
		var framesMenu = Obj("SubMenuFrames", bottom, false);
		for (int i = 0; i < frames.Length; i++)
		{
			int n = i;
			var pick = Add<PickFrameColor>(Option(framesMenu, "Bt_Frame" + i, RoomUI.Frames, i, null), ("newTexture", frames[i]));
			pick.GetComponent<Button>().onClick.AddListener(() => { pick.ChangeFrameColor(); manager.SetActiveFrameColor(n); quote.SetFrameNb(n); });
		}
		var paintMenu = Obj("SubMenuPaint", bottom);
		var paints = paintNames.Select((n, i) => Add<Paint>(Obj("Paint" + n, paintMenu), ("paintSprite", Sprite("Sample" + n)), ("paintTexture", bricks[i]), ("paintName", n))).ToArray();
		var pickPaint = Add<PickPaint>(paintMenu, ("houseMaterial", brickMaterials), ("tex", bricks), ("paintList", paints),
			("displaySample", Image("PaintSample", paintMenu)), ("displayText", Label("PaintName", paintMenu)));
		Button("Bt_PaintPrevious", paintMenu, pickPaint.PreviousPaint);
		Button("Bt_PaintNext", paintMenu, pickPaint.NextPaint);
		for (int i = 0; i < 3; i++)
		{
			var texture = bricks[i];
			Button("Bt_BrickTexture" + i, paintMenu, () => events.BrickColorChange(texture));
		}

		var rooms = new[] { (RoomUI.Attic, "Attic", atticMenu.gameObject), (RoomUI.Bathroom, "Bathroom", bathroomMenu.gameObject), (RoomUI.Kitchen, "Kitchen", kitchenMenu),
			(RoomUI.KitchenPos, "Kitchen", kitchenPosMenu.gameObject), (RoomUI.Frames, "Frame", framesMenu), (RoomUI.Paint, "Paint", paintMenu) };
		var roomButtons = rooms.Select(r =>
		{
			var (type, section, subMenu) = r;
			var button = Button("Bt_Room" + type, bottom);
			Add<RoomEventUI>(button.gameObject, ("selectType", type), ("orangeLine", Obj("OrangeLine" + type, bottom, false)), ("subMenu", subMenu));
			var keeper = Add<ButtonColorKeeper>(button.gameObject, ("groupControlName", type.ToString()), ("newSprite", Sprite("Bt_Room" + type + "On")));
			button.onClick.AddListener(() => { center.CallRoomEventUI(type.ToString()); keeper.ChangeColorEvent(); manager.UpdateSituation(section); });
			return button.gameObject;
		}).ToArray();

		var confirmation = Obj("ConfigConfirmation", bottom);
		Button("Bt_Configure", confirmation, manager.ConfigHouseChoice);
		var dialog = Obj("ConfigDialog", bottom, false);
		Button("Bt_NextStep", dialog, manager.NextConfig);
		var stepHint = Obj("StepHint", dialog, false);

		// Main menu buttons.
		var previous = Button("Bt_PreviousHouse", mainMenu, manager.PreviousHouse);
		var next = Button("Bt_NextHouse", mainMenu, manager.NextHouse);
		var houseName = Label("HouseName", mainMenu);
		var toFps = Button("Bt_FPS", mainMenu, birdEyeState.GoToFPS);
		var toBirdEye = Button("Bt_BirdEye", mainMenu, fps.GoToBirdEye);
		var orbit = Add<OrbitOnOff>(mainMenu, ("stateMachine", machine));
		Button("Bt_TouchDown", mainMenu, orbit.OrbitOff);
		Button("Bt_TouchUp", mainMenu, orbit.OrbitOn);
		for (int i = 0; i < 3; i++)
		{
			int n = i;
			Button("Bt_Lighting" + i, mainMenu, () => lighting.SwapMode(n));
			Button("Bt_ChassisPaint" + i, mainMenu, () => chassisMaster.ChangePaint(n));
		}
		Button("Bt_NextTexture", mainMenu, () => TextureChanger.Instance.NextMat());
		Button("Bt_PreviousTexture", mainMenu, () => TextureChanger.Instance.PreviousMat());
		Languages(mainMenu);

		Set(birdEyeState, "birdEyeCam", birdEye.GetComponent<Camera>());
		Set(birdEyeState, "middleRightMenu", right);
		Set(birdEyeState, "fpsState", fps);
		Set(birdEyeState, "player", player);
		Set(birdEyeState, "anim", anim);
		Set(birdEyeState, "tbOrbitRef", birdEye.GetComponent<TBOrbit>());
		Set(fps, "player", player);
		Set(fps, "birdEyeState", birdEyeState);
		Set(fps, "birdEyeCam", birdEye.GetComponent<Camera>());
		Set(fps, "joystick", joystick);
		Set(fps, "tutorielFPS", fpsTutorial);
		Set(fps, "anim", anim);
		Set(fps, "playerCam", playerCam);
		fps.joystick1 = joyLeft;
		fps.joystick2 = joyRight;
		fps.FPC = controller;
		Set(config, "nextState", birdEyeState);
		Set(config, "anim", anim);
		config.HouseManager = manager;
		config.ConfigurationOrder = roomButtons;
		config.HideActors = new[] { previous.gameObject, next.gameObject };
		config.ShowOnSteps = new[] { stepHint };

		// Screenshot and sharing.
		var shotMenu = Obj("ScreenShotMenu", canvas, false);
		var shotLabel = Obj("ScreenShotLabel", canvas, false);
		var shotName = Label("HouseNameScreenshot", shotLabel);
		Add<AdaptHouseName>(Label("HouseNameUpper", shotMenu).gameObject);
		var shotDone = Obj("ScreenShotDone", canvas, false);
		var prepare = Add<PrepareScreenShot>(canvas, ("anim", anim), ("mainMenuRef", mainMenu), ("screenShotMenu", shotMenu), ("joystick1", joyLeft), ("joystick2", joyRight));
		toFps.onClick.AddListener(() => prepare.FPSmode = true);
		toBirdEye.onClick.AddListener(() => prepare.FPSmode = false);
		Button("Bt_ScreenshotMode", mainMenu, prepare.CheckForScreenShot);
		Button("Bt_QuitScreenshot", shotMenu, prepare.QuitScreenShot);
		var shot = Add<ScreenShot>(canvas, ("screenShotPanel", shotDone), ("screenShotLabel", shotLabel), ("screenShotMenu", shotMenu),
			("mainMenu", mainMenu), ("stateMachine", machine), ("joystick", joystick), ("joystickLeft", joyLeft.gameObject), ("joystickRight", joyRight.gameObject),
			("tHouseName", shotName.gameObject), ("anim", anim));
		Button("Bt_TakeScreenshot", shotMenu, () => { shot.TakeScreenShot(); shot.SendHit(); });
		var share = canvas.AddComponent<ShareShot>();
		share.ScreenShotScreen = shotDone;
		share.ScreenShotWatermark = Obj("Watermark", canvas, false);
		share.ShareSuccessScreen = Obj("ShareSuccess", canvas, false);
		share.ShareFailedScreen = Obj("ShareFailed", canvas, false);
		share.FRDefaultMessage = "Regardez ma nouvelle maison !";
		share.NLDefaultMessage = "Kijk naar mijn nieuwe huis !";
		Button("Bt_Share", shotDone, share.Share);
		Button("Bt_CloseShot", shotDone, () => shotDone.SetActive(false));

		// The quote form, the contact form and the database with their panels.
		var quoteForm = Obj("QuoteForm", canvas, false);
		var buildType = Image("QuoteBuildType", quoteForm).gameObject.AddComponent<Dropdown>();
		buildType.options.AddRange(new[] { "Construire", "Rénover", "Autre" }.Select(o => new Dropdown.OptionData(o)));
		buildType.captionText = Label("QuoteBuildTypeCaption", buildType.gameObject, "Construire");
		var saveQuotes = Add<SaveQuotes>(quoteForm, ("firstName", Field("QuoteFirstName", quoteForm)), ("lastName", Field("QuoteLastName", quoteForm)),
			("adress", Field("QuoteAddress", quoteForm)), ("postCode", Field("QuotePostCode", quoteForm)), ("city", Field("QuoteCity", quoteForm)),
			("phoneNumber", Field("QuotePhone", quoteForm)), ("email", Field("QuoteMail", quoteForm)), ("buildType", buildType),
			("other", Field("QuoteOther", quoteForm)), ("landAdress", Field("QuoteLandAddress", quoteForm)),
			("landPostCode", Field("QuoteLandPostCode", quoteForm)), ("landCity", Field("QuoteLandCity", quoteForm)));
		Button("Bt_SendQuote", quoteForm, saveQuotes.SendQuote);

		var contact = Obj("ContactForm", canvas);
		var outside = Add<OutsideQuery>(contact, ("wrongRegex", new Color(1, 0, 0)), ("goodRegex", new Color(0, 1, 0)),
			("sendPopup", Obj("MailSendPopup", contact, false)), ("errorPopup", Obj("MailErrorPopup", contact, false)));
		var contactName = Field("ContactName", contact);
		var contactMail = Field("ContactMail", contact);
		var contactPhone = Field("ContactPhone", contact);
		var contactMessage = Field("ContactMessage", contact);
		contactName.onValueChanged.AddListener(t => outside.CheckName(contactName));
		contactMail.onValueChanged.AddListener(t => outside.CheckEmail(contactMail));
		contactPhone.onValueChanged.AddListener(t => outside.CheckTel(contactPhone));
		contactMessage.onValueChanged.AddListener(t => outside.CheckMessage(contactMessage));
		Set(outside, "contactName", contactName);
		Set(outside, "contactMail", contactMail);
		Set(outside, "contactPhone", contactPhone);
		Set(outside, "contactMessage", contactMessage);
		outside.tName = Label("ContactLabelName", contact, "Nom").gameObject;
		outside.tEmail = Label("ContactLabelMail", contact, "E-mail").gameObject;
		outside.tPhone = Label("ContactLabelPhone", contact, "Téléphone").gameObject;
		outside.tMessage = Label("ContactLabelMessage", contact, "Message").gameObject;
		var sendButtons = Obj("ContactSendButtons", contact);
		outside.btnSend = Button("Bt_SendMail", sendButtons, outside.SendMail);
		outside.btnSend.interactable = false;
		Toggle("TogglePhoneOrMail", contact).onValueChanged.AddListener(on => outside.PhoneAndMail = !on);
		Button("Bt_LinkWebsite", contact, () => outside.CallURL("http://www.quotes-server.example/"));
		Button("Bt_LinkMail", contact, () => outside.CallURL("mailto:contact@quotes-server.example"));
		Button("Bt_LinkPhone", contact, () => outside.CallURL("tel:+3200000000"));

		var database = Obj("DataBase", canvas);
		var db = Add<DataBase>(database, ("urlToPing", Program.Server + "ping.php"), ("urlToDB", Program.Server + "Query.php"),
			("quoteSendPanel", Obj("QuoteSent", canvas, false)), ("quoteSendError", Obj("QuoteSendError", canvas, false)), ("quotePanel", quoteForm),
			("mailError", Obj("ErrorPanel", canvas, false)), ("mailSuccess", Obj("SuccessPanel", canvas, false)), ("mailPanel", quoteForm),
			("sendButonPanel", sendButtons));
		askQuote.onClick.AddListener(db.RequestQuote);

		Set(manager, "houseList", houseList);
		Set(manager, "subMenuUI", new[] { bathroomMenu, atticMenu, kitchenPosMenu });
		Set(manager, "subMenuButtons", roomButtons);
		Set(manager, "pickPaintRef", pickPaint);
		Set(manager, "ConfigDialogArr", new[] { dialog });
		Set(manager, "ConfigConfirmationDialog", confirmation);
		Set(manager, "middleRightUI", middle);
		Set(manager, "MenuUIAnimation", anim);
		Set(manager, "houseName", houseName);
		Set(manager, "houseNameScreenshot", shotName);
		Set(manager, "stateMachineRef", machine);
		manager.BirdEyeCamera = birdEye;
	}

	/// <summary>A room with one layout object a name, for each count given.</summary>
	static Room[] Rooms(GameObject house, int id, string kind, RoomType type, string[] names, int[] layouts)
	{
		return layouts.Select((count, r) =>
		{
			// Only the first room of a kind starts shown, as the scene holds it.
			var room = Obj("House" + id + kind + r, house, r == 0);
			return Add<Room>(room, ("roomType", type), ("roomConfiguration", names.Take(count).Select(n => Obj(n, room)).ToArray()));
		}).ToArray();
	}

	/// <summary>A closed sub-menu listing the options of a room type, with its "no option" note.</summary>
	static SubMenuUI SubMenu(GameObject bottom, string kind, RoomType type, string[] names, RoomUI room, System.Action<int> select)
	{
		var menu = Obj("SubMenu" + kind, bottom, false);
		var options = names.Select((n, i) => Option(menu, "Bt_" + kind + i, room, i, () => select(i))).ToArray();
		return Add<SubMenuUI>(menu, ("subMenuButtonList", options), ("roomType", type), ("controlName", names), ("noOption", Label("NoOption" + kind, menu, "Pas d'option").gameObject));
	}

	static GameObject Option(GameObject menu, string name, RoomUI room, int selector, UnityEngine.Events.UnityAction select)
	{
		var button = Button(name, menu, select);
		var keeper = Add<ExtendButtonColorKeeper>(button.gameObject, ("room", room), ("selector", selector), ("groupControlName", name),
			("mainMenuEvent", false), ("newSprite", Sprite(name + "On")), ("textSample", Label(name + "Label", button.gameObject, name)),
			("itemSelector", Obj(name + "Selector", button.gameObject, false)));
		button.onClick.AddListener(keeper.ChangeColorEvent);
		return button.gameObject;
	}
}
