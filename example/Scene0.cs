// Scene 0 built in code, as its scene file would hold it: the kept managers, the splash and start pages, the
// menu pages, the registration form, the catalogue, the slides and the layout roots.
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static class Scene0
{
	public const int Houses = 4;

	public static void Build()
	{
		// The managers object is kept across the scene load; GAManager wakes before MainManager.
		var managers = Obj("Managers");
		var analytics = managers.AddComponent<GoogleAnalyticsV4>();
		Add<GAManager>(managers, ("googleAnalytics", analytics));
		var main = managers.AddComponent<MainManager>();
		var loadScreen = Obj("LoadingScreen", managers);
		loadScreen.tag = "loadingScreen";
		var loadBar = Image("LoadBar", loadScreen);
		loadBar.gameObject.tag = "loadBarFill";
		Add<LoadingScreen>(managers, ("loadScreen", loadScreen), ("loadBar", loadBar));

		var canvas = Obj("Canvas");
		Add<RootController>(canvas, ("TabletRoot", Obj("TabletRoot", canvas, false)), ("MobileRoot", Obj("MobileRoot", canvas, false)));

		var database = Obj("DataBase", canvas);
		Add<DataBase>(database, ("urlToPing", Program.Server + "ping.php"), ("urlToDB", Program.Server + "Query.php"),
			("quoteSendPanel", Obj("QuoteSendPanel", database, false)), ("quoteSendError", Obj("QuoteSendError", database, false)),
			("quotePanel", Obj("QuotePanel", database, false)), ("mailError", Obj("MailError", database, false)),
			("mailSuccess", Obj("MailSuccess", database, false)), ("mailPanel", Obj("MailPanel", database, false)),
			("sendButonPanel", Obj("SendButtonPanel", database, false)));

		// Splash, then the start page: the registration form, or the catalogue.
		var splash = Obj("Splash", canvas, false);
		var start = Obj("StartPage", canvas, false);
		Add<SplashScreen>(canvas, ("PageSplash", splash), ("PageStart", start));
		var form = Obj("InfosPanel", start, false);
		var catalogue = Obj("Catalogue", start, false);
		var display = Add<DisplayInfosPanel>(start, ("infoPanel", form), ("nextPanelAfterInfos", catalogue));
		Button("Bt_Enter", start, display.ShowNextPanel);

		var infos = form.AddComponent<SaveInfos>();
		var name = Field("InputName", form);
		var phone = Field("InputPhone", form);
		var mail = Field("InputMail", form);
		name.onValueChanged.AddListener(text => infos.CheckName(name));
		phone.onValueChanged.AddListener(text => infos.CheckPhone(phone));
		mail.onValueChanged.AddListener(text => infos.CheckEmail(mail));
		Add<PrefilledField>(name.gameObject, ("thisField", name), ("playerPrefString", "CustomerName"));
		Add<PrefilledField>(phone.gameObject, ("thisField", phone), ("playerPrefString", "CustomerTel"));
		Add<PrefilledField>(mail.gameObject, ("thisField", mail), ("playerPrefString", "CustomerMail"));
		infos.tName = Label("LabelName", form, "Nom").gameObject;
		infos.tPhone = Label("LabelPhone", form, "Téléphone").gameObject;
		infos.tEmail = Label("LabelMail", form, "E-mail").gameObject;
		infos.btnValidate = Button("Bt_Validate", form, infos.CheckInfos);
		Button("Bt_Skip", form, infos.SkipRegistration).onClick.AddListener(main.SkipRegister);
		Set(infos, "contactName", name);
		Set(infos, "contactTel", phone);
		Set(infos, "contactMail", mail);
		Set(infos, "contactCheckBox", Toggle("ToggleConsent", form));
		Set(infos, "actualPanel", form);
		Set(infos, "nextPanel", catalogue);
		Set(infos, "wrongRegex", new Color(1, 0, 0));
		Set(infos, "goodRegex", new Color(0, 1, 0));

		for (int i = 0; i < Houses; i++)
			Add<HouseButton>(Button("Bt_House" + i, catalogue).gameObject, ("thisHouseNb", i));

		Scene1.Languages(canvas);

		BuildMenu(canvas);
		BuildSlides(canvas);
	}

	static void BuildMenu(GameObject canvas)
	{
		var root = Obj("Menu", canvas);
		var menu = root.AddComponent<MenuPM>();
		menu.SplashScreen = Obj("MenuSplash", root, false);
		menu.Pages = Objs("Page", root, 12);
		menu.Popups = Objs("Popup", root, 4);
		menu.MenuBt = Objs("MenuBt", root, 2);
		menu.SubMenu = Objs("SubMenu", root, 5);
		menu.ButtonMenu = Objs("ButtonMenu", root, 4);
		menu.FormsValidate = new[] { Obj("FormContact", root), Obj("FormCongrats", root, false) };
		foreach (int id in new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 30 })
			Button("Bt_Page" + id, root, () => menu.OpenPage(id));
		for (int id = 0; id < 4; id++)
		{
			int popup = id;
			Button("Bt_Popup" + id, root, () => menu.OpenPopup(popup));
		}
		for (int id = 0; id < 5; id++)
		{
			int sub = id;
			Button("Bt_SubMenu" + id, root, () => menu.OpenSubMenu(sub));
		}
		Button("Bt_ClosePage", root, menu.ClosePage);
		Button("Bt_ClosePopups", root, menu.ClosePopups);
		Button("Bt_CloseSubMenu", root, menu.CloseSubMenu);
		Button("Bt_MenuOpen", root, () => menu.OpenCloseMenu(1));
		Button("Bt_MenuClose", root, () => menu.OpenCloseMenu(0));
		Button("Bt_ButtonMenu0", root, () => menu.ChangeButtonMenu(0));
		Button("Bt_ButtonMenu1", root, () => menu.ChangeButtonMenu(1));
		Button("Bt_MenuLanguage", root, menu.ChangeLanguage);
		Button("Bt_FormContactSend", root, menu.FormContactSend);
	}

	static void BuildSlides(GameObject canvas)
	{
		var slides = Obj("Carousel", canvas);
		var left = Obj("LeftSpawner", slides);
		left.transform.position = new Vector3(-1000, 0, 0);
		var center = Obj("CenterSpawner", slides);
		var right = Obj("RightSpawner", slides);
		right.transform.position = new Vector3(1000, 0, 0);
		var panels = new[] { Image("Slide0", slides), Image("Slide1", slides), Image("Slide2", slides) };
		panels[0].transform.position = left.transform.position;
		panels[2].transform.position = right.transform.position;
		var carousel = Add<Carousel>(slides, ("panelReference", panels), ("leftSpawner", left), ("rightSpawner", right),
			("centerSpawner", center), ("listOfBackground", Sprites("Background", 3)));
		Button("Bt_CarouselLeft", slides, carousel.CarouselLeftButton);
		Button("Bt_CarouselRight", slides, carousel.CarouselRightButton);

		var fade = Obj("ScreenFade", canvas);
		var screenFade = Add<ScreenFade>(fade, ("anim", Obj("BlackScreen", fade).AddComponent<Animator>()), ("panel", Image("FadePanel", fade)),
			("spriteOfHouses", Sprites("HouseView", 4)));
		Button("Bt_FadeLeft", fade, () => screenFade.ChangeSprite(-1));
		Button("Bt_FadeRight", fade, () => screenFade.ChangeSprite(1));
	}
}
