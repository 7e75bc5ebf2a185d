// One test per job of shared/jobs.md: each runs the example as a user does and checks the job's result.
using Xunit;

namespace Tests;

// Nested classes are separate xunit collections, so the jobs run two at a time.
public class JobTests
{
    /// <summary>Plays once against a fresh server replacement, disposed after the run.</summary>
    static string Run(string data, out string records, string screen, params string[] commands)
    {
        // Play returns only after the example has exited, so the server disposed at the end of
        // this using outlives every request of the run.
        using var server = Harness.StartServer(out records);
        return Harness.Play(data, server.BaseUrl, screen, commands);
    }

    /// <summary>Skips registration, opens house n in scene 1 (loaded within a few frames), then runs the commands.</summary>
    static string[] House(int n, params string[] commands) =>
        new[] { "wait 3.5", "click Bt_Enter", "click Bt_Skip", "click Bt_House" + n, "wait 1" }.Concat(commands).ToArray();

    /// <summary>Every show line of name, in order.</summary>
    static string[] All(string output, string name) => output.Split('\n')
        .Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).TrimEnd('\r')).ToArray();

    /// <summary>
    /// File.ReadAllText throws when PlayerPrefs.txt does not exist, so call this only after a run
    /// that stored a value; AfterLaunch checks that the file exists first for this reason.
    /// </summary>
    static string Prefs(string data) => File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));

    /// <summary>
    /// Reads a file the server wrote into its records folder, such as users.txt, mails.txt or
    /// quotes.txt.
    /// </summary>
    static string Record(string records, string file) => File.ReadAllText(Path.Combine(records, file));

    /// <summary>Launch, registration, catalogue and the offline log: scene 0 first.</summary>
    public class Start
    {
        /// <summary>
        /// Times add up along the command list: the first checks come at 0.1 s, then at 0.1 + 2.4 =
        /// 2.5 s, then at 3.5 s, the moment the start page is up, which is why later runs wait 3.5
        /// s before clicking Bt_Enter.
        /// </summary>
        [Fact]
        public void Job01_Launch()
        {
            string data = Harness.NewData();
            string first = Run(data, out _, null, "wait 0.1", "show LoadingScreen", "show TabletRoot", "show MobileRoot",
                "wait 2.4", "show Page0", "show Splash", "wait 1", "show StartPage");
            // On a fresh data folder the launch count in the Start event is 1. These checks use
            // Contains, so the order of the events is not tested.
            Assert.Contains("GA event: AppUsage / Start /  / 1", first);
            Assert.Contains("GA event: Market / Language / fr-BE / 0", first);
            Assert.Contains("GA event: AppUsage / Start /  / 0", first); // GAManager's own start hit
            Assert.StartsWith("inactive", Harness.Shown(first, "LoadingScreen"));
            Assert.Equal("active", Harness.Shown(first, "TabletRoot"));
            // An object that does not exist shows as "no object NAME" rather than as a state,
            // which is how the root not built for this screen is detected.
            Assert.Contains("no object MobileRoot", first);
            Assert.Equal("active", Harness.Shown(first, "Page0")); // MenuPM after 2 s
            Assert.Equal("active", Harness.Shown(first, "Splash")); // still, at 2.5 s
            Assert.Equal("active", Harness.Shown(first, "StartPage"));

            // This run uses the same data folder, so the count stored as NumAppLaunch goes from 1
            // to 2. Passing a screen string instead of null swaps which of the two roots exists.
            string second = Run(data, out _, "1080x1920@440", "wait 0.1", "show MobileRoot", "show TabletRoot");
            Assert.Contains("GA event: AppUsage / Start /  / 2", second);
            Assert.Contains("NumAppLaunch\tint\t2", Prefs(data));
            Assert.Equal("active", Harness.Shown(second, "MobileRoot"));
            Assert.Contains("no object TabletRoot", second);
        }

        /// <summary>
        /// The mail label turns red and Bt_Validate stays disabled while the mail is half typed.
        /// Only after the phone and the full mail are typed is the name label read, and it is
        /// green.
        /// </summary>
        [Fact]
        public void Job02_RegisterOrSkip()
        {
            string data = Harness.NewData();
            string output = Run(data, out string records, null, "wait 3.5", "click Bt_Enter", "type InputName Marie", "type InputMail marie@x",
                "show LabelMail", "show Bt_Validate", "type InputPhone 0470", "type InputMail marie@x.be", "show LabelName",
                "click Bt_Validate", "wait 1", "show Catalogue", "show InfosPanel");
            Assert.Contains("color=RGBA(1, 0, 0, 1)", Harness.Shown(output, "LabelMail"));
            Assert.Contains("interactable=False", Harness.Shown(output, "Bt_Validate"));
            Assert.Contains("color=RGBA(0, 1, 0, 1)", Harness.Shown(output, "LabelName"));
            Assert.Equal("active", Harness.Shown(output, "Catalogue"));
            Assert.Equal("inactive", Harness.Shown(output, "InfosPanel"));
            // The stored name, the mail and UserID 1 come from this registration. The server's
            // users.txt gets the same name, phone and mail as tab-separated fields.
            string prefs = Prefs(data);
            Assert.Contains("CustomerName\tstring\tMarie", prefs);
            Assert.Contains("CustomerMail\tstring\tmarie@x.be", prefs);
            Assert.Contains("UserID\tint\t1", prefs);
            Assert.Contains("name=Marie\ttelephone=0470\temail=marie@x.be", Record(records, "users.txt"));

            // A second launch on the same data, with nothing typed, reaches the Catalogue from
            // Bt_Enter alone.
            string next = Run(data, out _, null, "wait 3.5", "show InfosPanel", "click Bt_Enter", "show Catalogue", "show InfosPanel");
            Assert.Equal("active", Harness.Shown(next, "Catalogue"));
            Assert.Equal(new[] { "inactive", "inactive" }, All(next, "InfosPanel")); // the form never showed
            // DisplayInfo back to 0, as DisplayInfosPanel's reset does: the form shows again, filled in.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), Prefs(data).Replace("DisplayInfo\tint\t1", "DisplayInfo\tint\t0"));
            // Only DisplayInfo was edited, so the name typed in the first run is still in the file
            // as CustomerName, and the field shows it.
            string again = Run(data, out _, null, "wait 3.5", "click Bt_Enter", "show InputName");
            Assert.Contains("input=\"Marie\"", Harness.Shown(again, "InputName"));
        }

        [Fact]
        public void Job03_ChooseAHouse()
        {
            string data = Harness.NewData();
            string output = Run(data, out _, null, "wait 3.5", "click Bt_Enter", "click Bt_Skip", "click Bt_House1", "wait 0", "show LoadBar",
                "wait 1", "show LoadingScreen", "click Bt_Play", "show HouseName", "show House0", "show Bt_FloorFirst",
                "show Bt_FloorSecond", "show Bt_Attic1", "show Bt_Attic2", "show Bt_Bathroom2");
            // LoadBar is caught mid-load: it must be active with a fill whose first decimal is 1
            // to 8. For example fill=0.35 passes, while fill=0.05, 0.9 or 1 fail. After "wait 1"
            // the loading screen is gone.
            Assert.Matches(@"^active .*fill=0\.[1-8]", Harness.Shown(output, "LoadBar"));
            Assert.Equal("inactive", Harness.Shown(output, "LoadingScreen"));
            Assert.Contains("text=\"Cottage\"", Harness.Shown(output, "HouseName"));
            Assert.Equal("inactive", Harness.Shown(output, "House0"));
            Assert.StartsWith("active", Harness.Shown(output, "Bt_FloorFirst"));
            // Bt_FloorSecond and Bt_Attic2 must read "inactive sprite", not "inactive (parent
            // hidden)". This tells a button switched off for this house apart from one that only
            // sits in a closed sub-menu.
            Assert.StartsWith("inactive sprite", Harness.Shown(output, "Bt_FloorSecond"));
            Assert.StartsWith("inactive (parent hidden)", Harness.Shown(output, "Bt_Attic1")); // kept in its closed sub-menu
            Assert.StartsWith("inactive sprite", Harness.Shown(output, "Bt_Attic2")); // the Cottage has 2 attic layouts
            Assert.StartsWith("inactive (parent hidden)", Harness.Shown(output, "Bt_Bathroom2"));
            Assert.DoesNotContain("Customer", Prefs(data)); // the skip saved nothing
        }

        /// <summary>Runs act half a second after the given launch was counted, when its first check is done.</summary>
        static Task AfterLaunch(string data, int launch, Action act) => Task.Run(() =>
        {
            // Polls every 20 ms, up to 3000 times (about 60 s), until PlayerPrefs.txt exists and
            // holds this launch count. If it never does, act still runs after the loop.
            for (int i = 0; i < 3000 && !(File.Exists(Path.Combine(data, "PlayerPrefs.txt")) &&
                Prefs(data).Contains("NumAppLaunch\tint\t" + launch)); i++) Thread.Sleep(20);
            Thread.Sleep(500);
            // act runs on a thread-pool thread while the example is still playing; any exception
            // it throws surfaces when the returned task is awaited.
            act();
        });

        /// <summary>
        /// Three launches share one data folder, so the offline log file and its flag in
        /// PlayerPrefs carry from one launch to the next; the last part uses a fresh folder.
        /// </summary>
        [Fact]
        public async Task Job11_WorkOffline()
        {
            // The server goes down after the first check: the registration (scene 0) and the mail (scene 1) are logged.
            string data = Harness.NewData();
            // This server is not in a using block: AfterLaunch disposes it once launch 1 is
            // counted, and the URL is kept so the third launch can point at the same port.
            var server = Harness.StartServer(out _);
            string url = server.BaseUrl;
            var stop = AfterLaunch(data, 1, server.Dispose);
            Harness.Play(data, url, null, "wait 3.5", "click Bt_Enter", "type InputName Marie", "type InputMail marie@x.be", "click Bt_Validate", "wait 2.5",
                "click Bt_House0", "wait 1", "type ContactName Marie", "type ContactMail marie@x.be", "type ContactPhone 0470",
                "type ContactMessage Rappel", "click Bt_SendMail", "wait 2.5");
            // Awaiting makes sure Dispose has run before the log is read.
            await stop;
            string log = File.ReadAllText(Path.Combine(data, "telmedex.dat"));
            Assert.Contains("querytype=User", log);
            Assert.Contains("querytype=Mail", log);
            Assert.Contains("telmedexlog\tint\t1", Prefs(data));

            // A launch checked against another server: the replay to the logged server fails, and the log stays.
            using (var other = Harness.StartServer(out _))
                Harness.Play(data, other.BaseUrl, null, "wait 1.5");
            Assert.Equal(log, File.ReadAllText(Path.Combine(data, "telmedex.dat")));
            Assert.Contains("telmedexlog\tint\t1", Prefs(data));

            // The next launch starts offline; the server comes back on the same port (the log keeps whole URLs),
            // then a second mail is sent while the log is replayed.
            string records = Harness.NewData();
            // This server is built on the old port but not started. AfterLaunch starts it only
            // once launch 3 is counted, so that launch begins with nothing listening.
            using var back = new QuoteServer.Server(new Uri(url).Port, records);
            var start = AfterLaunch(data, 3, back.Start);
            Harness.Play(data, url, null, "wait 3.5", "click Bt_Enter", "click Bt_House0", "wait 1", "type ContactName Marie",
                "type ContactMail marie@x.be", "type ContactPhone 0470", "type ContactMessage Encore", "click Bt_SendMail", "wait 1.5");
            await start;
            // No phone was typed at the first registration, so the replayed record has an empty
            // telephone field.
            Assert.Contains("name=Marie\ttelephone=\temail=marie@x.be", Record(records, "users.txt"));
            Assert.Contains("message=Rappel", Record(records, "mails.txt"));
            Assert.Contains("message=Encore", Record(records, "mails.txt"));
            // After a full replay the log file is gone and the flag is back to 0.
            Assert.False(File.Exists(Path.Combine(data, "telmedex.dat")));
            Assert.Contains("telmedexlog\tint\t0", Prefs(data));

            // A server that takes the connection and never answers: the checks give up after their wait, the app
            // goes on and the registration is logged.
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            string hung = Harness.NewData();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // hung is a fresh data folder, so the logged registration checked below can only come
            // from this run.
            string output = Harness.Play(hung, $"http://127.0.0.1:{((System.Net.IPEndPoint)silent.LocalEndpoint).Port}/db/", null,
                "wait 3.5", "click Bt_Enter", "type InputName Marie", "type InputMail marie@x.be", "click Bt_Validate", "wait 2.5",
                "click Bt_House0", "wait 1", "click Bt_Play", "click Bt_AskQuote", "show ErrorPanel");
            silent.Stop();
            // The commands alone wait 3.5 + 2.5 + 1 = 7 s. The 30 s bound leaves room for the
            // checks' own waits but fails if they hang.
            Assert.InRange(clock.Elapsed.TotalSeconds, 0, 30);
            Assert.Equal("active", Harness.Shown(output, "ErrorPanel"));
            Assert.Contains("querytype=User", File.ReadAllText(Path.Combine(hung, "telmedex.dat")));
        }
    }

    /// <summary>Browsing houses, views, floors and the configurator's steps.</summary>
    public class Views
    {
        /// <summary>
        /// With the School in its configurator and the first-person view, Bt_NextHouse must bring
        /// the next house up in the bird-eye view. The configurator's confirmation shows there and
        /// its dialog stays hidden.
        /// </summary>
        [Fact]
        public void Job04_BrowseHouses()
        {
            string output = Run(Harness.NewData(), out _, null, House(3, "click Bt_Play", "click Bt_Configure",
                "click Bt_NextStep", "click Bt_NextStep", "click Bt_NextStep", "click Bt_FPS", "wait 0.1", "click Bt_NextHouse",
                "wait 0.1", "show HouseName", "show CameraBirdEye", "show Player", "show ConfigConfirmation", "show ConfigDialog",
                "click Bt_PreviousHouse", "show HouseName", "click Bt_ScreenshotMode", "wait 0.1", "show HouseNameUpper"));
            // HouseName is shown twice, so index 0 is the line before Bt_PreviousHouse, and
            // Harness.Shown gives the later one.
            Assert.Contains("text=\"Bungalow\"", All(output, "HouseName")[0]); // 3 wraps to 0
            Assert.StartsWith("active", Harness.Shown(output, "CameraBirdEye"));
            Assert.StartsWith("inactive", Harness.Shown(output, "Player"));
            Assert.Equal("active", Harness.Shown(output, "ConfigConfirmation"));
            Assert.Equal("inactive", Harness.Shown(output, "ConfigDialog"));
            Assert.Contains("text=\"Ecole\"", Harness.Shown(output, "HouseName")); // 0 wraps to 3, School in fr-BE
            Assert.Contains("text=\"SCHOOL\"", Harness.Shown(output, "HouseNameUpper"));
        }

        /// <summary>
        /// Uses a fresh data folder, so the tutorials show. The same folder is reused below to
        /// check that they stay hidden the second time.
        /// </summary>
        [Fact]
        public void Job05_ChangeView()
        {
            string data = Harness.NewData();
            string output = Run(data, out _, null, House(0, "show Tutorial", "click Bt_Play", "show Tutorial",
                "show Middle_Right_Menu", "show CameraBirdEye", "show Player", "key space", "wait 0.1", "show Player",
                "show Joystick", "show TutorialFPS", "click Bt_TouchUp", "show CameraBirdEye", "key space", "wait 0.1",
                "show Player", "click Bt_TouchDown", "show CameraBirdEye", "click Bt_TouchUp", "show CameraBirdEye",
                "click Bt_RoomKitchen", "key space", "wait 0.1", "show PlayerCamera", "show House0KitchenCamera",
                "click Bt_NextHouse", "wait 0.1", "key space", "wait 0.1", "show PlayerCamera"));
            // The first Tutorial line is read before Bt_Play, the second after it.
            Assert.Equal(new[] { "active", "inactive" }, All(output, "Tutorial"));
            Assert.Equal("active", Harness.Shown(output, "Middle_Right_Menu"));
            // Player is inactive before the first space, active after it and inactive after the
            // second, at the same position (0, 0, 5) each time.
            Assert.Equal(new[] { "inactive", "active at (0, 0, 5)", "inactive at (0, 0, 5)" }, All(output, "Player"));
            Assert.Equal("active", Harness.Shown(output, "Joystick"));
            Assert.Equal("active", Harness.Shown(output, "TutorialFPS"));
            // The four bird-eye lines are read before any space, after a space and Bt_TouchUp,
            // after a second space and Bt_TouchDown, and after Bt_TouchUp again. So TouchDown
            // turns orbit off, and TouchUp turns it on only while the bird-eye camera is active.
            Assert.Equal(new[] { "active at (0, 10, -20) orbit=on", "inactive at (0, 10, -20) orbit=off",
                "active at (0, 10, -20) orbit=off", "active at (0, 10, -20) orbit=on" }, All(output, "CameraBirdEye"));
            // The player camera takes over from a room camera, and again after a house change sent the view back.
            Assert.Equal(new[] { "active", "active" }, All(output, "PlayerCamera").Select(s => s.Split(' ')[0]));
            Assert.Equal("inactive", Harness.Shown(output, "House0KitchenCamera"));

            // Same data folder: neither tutorial shows again, and Bt_FPS brings the player to the
            // same spot the space key did.
            string next = Run(data, out _, null, House(0, "show Tutorial", "show Middle_Right_Menu", "click Bt_FPS",
                "show TutorialFPS", "show Player"));
            Assert.Equal("inactive", Harness.Shown(next, "Tutorial"));
            Assert.Equal("active", Harness.Shown(next, "Middle_Right_Menu"));
            Assert.Equal("inactive", Harness.Shown(next, "TutorialFPS"));
            Assert.Equal("active at (0, 0, 5)", Harness.Shown(next, "Player"));
        }

        /// <summary>
        /// In the Villa, Bt_FloorAttic hides the roof and Bt_FloorGround hides the second floor and
        /// enlarges its own button. A bathroom click swaps the bird-eye camera for the bathroom
        /// camera with the first floor shown, and Bt_RoomPaint brings back the roof and the
        /// full-floor button.
        /// </summary>
        [Fact]
        public void Job06_ViewFloorsAndRooms()
        {
            string output = Run(Harness.NewData(), out _, null, House(2, "click Bt_Play", "click Bt_FloorAttic",
                "show House2Roof", "show Bt_FloorAttic", "click Bt_FloorGround", "show House2Second", "show Bt_FloorGround",
                "show Bt_FloorAttic", "click Bt_RoomBathroom", "show House2BathroomCamera", "show CameraBirdEye",
                "show House2First", "click Bt_RoomPaint", "show CameraBirdEye", "show House2Roof", "show Bt_FloorFull",
                "click Bt_NextHouse", "click Bt_RoomBathroom", "show CameraBirdEye", "show House3BathroomCamera"));
            Assert.Equal(new[] { "inactive", "active" }, All(output, "House2Roof"));
            Assert.Equal("inactive", Harness.Shown(output, "House2Second"));
            Assert.Contains("isBig=True", Harness.Shown(output, "Bt_FloorGround"));
            // attic[0] is read right after its own click and attic[1] after Bt_FloorGround, so the
            // big state has moved to the ground button.
            var attic = All(output, "Bt_FloorAttic");
            Assert.Contains("isBig=True", attic[0]);
            Assert.Contains("isBig=False", attic[1]);
            Assert.Equal("active", Harness.Shown(output, "House2BathroomCamera"));
            Assert.Equal("active", Harness.Shown(output, "House2First")); // the Villa's bathroom floor
            Assert.Contains("isBig=True", Harness.Shown(output, "Bt_FloorFull"));
            // The three bird-eye lines are read in the Villa's bathroom, after Bt_RoomPaint, and
            // in the School after its bathroom button, which leaves the view unchanged.
            var birdEye = All(output, "CameraBirdEye");
            Assert.StartsWith("inactive", birdEye[0]);
            Assert.StartsWith("active", birdEye[1]);
            Assert.StartsWith("active", birdEye[2]); // the School has no bathroom
            Assert.Equal("inactive", Harness.Shown(output, "House3BathroomCamera"));
        }

        /// <summary>
        /// Bt_Configure starts at the attic step with its button lit and locked. The School's
        /// missing bathroom is passed over, so the second step is the frames; after three steps the
        /// bottom menu is closed and the bird-eye view is back.
        /// </summary>
        [Fact]
        public void Job07_ConfigureStepByStep()
        {
            string output = Run(Harness.NewData(), out _, null, House(3, "click Bt_Play", "click Bt_Configure",
                "show Bt_RoomAttic", "show SubMenuAttic", "show OrangeLineAttic", "click Bt_NextStep", "show Bt_RoomAttic",
                "show Bt_RoomBathroom", "show Bt_RoomFrames", "show SubMenuFrames", "show OrangeLineFrames", "show SubMenuAttic",
                "click Bt_NextStep", "click Bt_NextStep", "wait 0.1", "show BottomMenu", "show CameraBirdEye", "show Bt_RoomAttic"));
            // The event carries School while the fr-BE label of the same house is Ecole.
            Assert.Contains("GA event: AppUsage / HouseConfig / School / 0", output);
            var attic = All(output, "Bt_RoomAttic");
            // Full-line equality pins the whole show format of a button: state, sprite, color,
            // fill and interactable.
            Assert.Equal("active sprite=Bt_RoomAtticOn color=RGBA(1, 1, 1, 1) fill=1 interactable=False", attic[0]);
            // The trailing space after the sprite name keeps Bt_RoomAttic from also matching
            // Bt_RoomAtticOn; the same pattern recurs in later checks.
            Assert.Contains("sprite=Bt_RoomAttic ", attic[1]);
            // attic[2], read after the last step, is clickable again.
            Assert.Contains("interactable=True", attic[2]);
            Assert.Equal(new[] { "active", "inactive" }, All(output, "SubMenuAttic"));
            Assert.Equal("active", Harness.Shown(output, "OrangeLineAttic"));
            Assert.Contains("sprite=Bt_RoomBathroom ", Harness.Shown(output, "Bt_RoomBathroom")); // skipped: no bathroom
            Assert.Contains("sprite=Bt_RoomFramesOn ", Harness.Shown(output, "Bt_RoomFrames"));
            Assert.Equal("active", Harness.Shown(output, "SubMenuFrames"));
            Assert.Equal("active", Harness.Shown(output, "OrangeLineFrames"));
            Assert.Contains("isOpen=False", Harness.Shown(output, "BottomMenu"));
            Assert.StartsWith("active", Harness.Shown(output, "CameraBirdEye"));
        }
    }

    /// <summary>Room options, paint, quote, contact and lighting.</summary>
    public class Choices
    {
        /// <summary>
        /// From the Bungalow, Bt_NextHouse opens the Cottage, whose attic, kitchen, kitchen
        /// position and bathroom are chosen before a round trip to the next house and back.
        /// </summary>
        [Fact]
        public void Job08_ChooseRoomOptions()
        {
            string output = Run(Harness.NewData(), out _, null, House(0, "click Bt_Play", "click Bt_NextHouse",
                "show House1Kitchen1", "click Bt_RoomAttic", "click Bt_Attic1",
                "show AtticPartitioned", "show AtticSimple", "show Bt_Attic0", "click Bt_RoomKitchen", "show SubMenuAttic",
                "show OrangeLineKitchen", "click Bt_Kitchen1", "show House1Kitchen0", "show House1Kitchen1", "show Bt_Kitchen1",
                "click Bt_RoomKitchenPos", "click Bt_KitchenPos2", "click Bt_RoomBathroom", "click Bt_Bathroom2", "show BathLarge",
                "click Bt_NextHouse", "click Bt_PreviousHouse", "click Bt_RoomAttic", "show Bt_Attic1"));
            Assert.Equal("active", Harness.Shown(output, "AtticPartitioned"));
            Assert.Equal("inactive", Harness.Shown(output, "AtticSimple"));
            Assert.Contains("sprite=Bt_Attic0 ", Harness.Shown(output, "Bt_Attic0"));
            Assert.Equal("inactive", Harness.Shown(output, "SubMenuAttic"));
            Assert.Equal("active", Harness.Shown(output, "OrangeLineKitchen"));
            Assert.Equal("inactive", Harness.Shown(output, "House1Kitchen0"));
            Assert.Equal(new[] { "inactive", "active" }, All(output, "House1Kitchen1")); // one kitchen at a time
            Assert.Contains("sprite=Bt_Kitchen1On ", Harness.Shown(output, "Bt_Kitchen1"));
            Assert.Equal("active", Harness.Shown(output, "BathLarge"));
            // Back on the Cottage: the house kept its choices and the reopened sub-menu highlights the chosen attic.
            Assert.Contains("Kitchen Position : 2\nBathroom : 2\nAttic : 1\n", output.Substring(output.IndexOf("> click Bt_PreviousHouse")));
            Assert.Contains("sprite=Bt_Attic1On ", Harness.Shown(output, "Bt_Attic1"));
        }

        /// <summary>
        /// In the Villa, Bt_PaintPrevious from the first paint lands on the last one, and
        /// Bt_PaintNext from there wraps to the first. The Bungalow's walls are read to show that
        /// its paint is separate.
        /// </summary>
        [Fact]
        public void Job09_Paint()
        {
            string output = Run(Harness.NewData(), out _, null, House(2, "click Bt_Play", "click Bt_RoomPaint",
                "click Bt_PaintPrevious", "show PaintSample", "show House2Walls", "show House0Walls", "click Bt_PaintNext",
                "show PaintName", "click Bt_BrickTexture2", "click Bt_ChassisPaint0", "show House2Frames", "click Bt_RoomFrames",
                "click Bt_Frame2", "click Bt_NextTexture", "show House2Interior", "click Bt_NextHouse", "click Bt_PreviousHouse",
                "show House2Walls", "show House2Frames", "show PaintName"));
            Assert.Contains("sprite=SamplePerla ", Harness.Shown(output, "PaintSample")); // 0 wraps back to the last paint
            // Walls and frames each have two lines. The second is read after the house round trip
            // and must still show the brick texture and frame picked before leaving.
            var walls = All(output, "House2Walls");
            Assert.Contains("texture=BrickPerla ", walls[0]);
            Assert.Contains("texture=BrickCayenneBeige ", Harness.Shown(output, "House0Walls"));
            var paint = All(output, "PaintName"); // wraps to 0, translated, also after a house change
            Assert.Equal(2, paint.Length);
            Assert.All(paint, p => Assert.Contains("text=\"Cayenne beige\"", p));
            var frames = All(output, "House2Frames");
            Assert.Contains("texture=Frame0 ", frames[0]);
            Assert.Contains("texture=Interior1 ", Harness.Shown(output, "House2Interior"));
            Assert.Contains("texture=BrickBruyereBlanc ", walls[1]);
            Assert.Contains("texture=Frame2 ", frames[1]);
            Assert.Contains("Frame : 2", output.Substring(output.IndexOf("> click Bt_PreviousHouse")));
        }

        /// <summary>
        /// The whole quotes.txt is compared, so field order, the trailing newline and every value
        /// matter. userID is 0 because House skips registration.
        /// </summary>
        [Fact]
        public void Job10_AskAQuote()
        {
            // A type command enters the rest of the line, spaces included, as the street address
            // shows. The 0.8 s wait after Bt_CloseMenu matches Job16, where Bt_AskQuote turns
            // active only after that wait.
            string output = Run(Harness.NewData(), out string records, null, House(2, "click Bt_Play", "click Bt_RoomBathroom",
                "click Bt_Bathroom1", "click Bt_RoomKitchenPos", "click Bt_KitchenPos2", "click Bt_RoomPaint", "click Bt_PaintNext",
                "click Bt_PaintNext", "click Bt_PaintNext", "click Bt_CloseMenu", "wait 0.8", "click Bt_AskQuote",
                "type QuoteFirstName Jean", "type QuoteLastName Dupont", "type QuoteAddress Rue Haute 1", "type QuotePostCode 1000",
                "type QuoteCity Bruxelles", "type QuotePhone 0470123456", "type QuoteMail jean@example.be", "choose QuoteBuildType 2",
                "type QuoteOther Extension", "type QuoteLandAddress Chemin 2", "type QuoteLandPostCode 1300",
                "type QuoteLandCity Wavre", "click Bt_SendQuote", "wait 1", "show QuoteSent", "show QuoteForm"));
            // QuoteLastName is recorded as name and QuoteFirstName as surname, and dropdown option
            // 2 as wantToBuild=Autre.
            Assert.Equal("userID=0\tname=Dupont\ttelephone=0470123456\temail=jean@example.be\tproductRequestCode=MM2MU3CC1GR0SB1CP2CT0\t" +
                "surname=Jean\tstreetAddress=Rue Haute 1\tpostCode=1000\tCity=Bruxelles\twantToBuild=Autre\tother=Extension\t" +
                "addressTerrain=Chemin 2\tpostCodeTerrain=1300\tcityTerrain=Wavre\tlocalisationID=fr-BE\n", Record(records, "quotes.txt"));
            Assert.Equal("active", Harness.Shown(output, "QuoteSent"));
            Assert.Equal("inactive", Harness.Shown(output, "QuoteForm"));
            Assert.Contains("GA event: Goal / Quote_Sent /  / 0", output);
            Assert.Contains("GA event: Quoted / Villa / Sdb Base + douche / 0", output);
            Assert.Contains("GA event: Quoted / Villa / Brique Bruyere gris / 0", output);
        }

        /// <summary>
        /// With only name, phone and message, Bt_SendMail stays disabled; after TogglePhoneOrMail
        /// it is enabled. The message typed last is the one recorded, with an empty email.
        /// </summary>
        [Fact]
        public void Job12_ContactTheBuilder()
        {
            string output = Run(Harness.NewData(), out string records, null, House(0, "type ContactName Jean",
                "type ContactPhone 0470", "type ContactMessage Bonjour", "show Bt_SendMail", "click TogglePhoneOrMail",
                "type ContactMessage Bonjour !", "show Bt_SendMail", "click Bt_SendMail", "wait 1", "show SuccessPanel",
                "click Bt_LinkWebsite"));
            var send = All(output, "Bt_SendMail");
            Assert.Contains("interactable=False", send[0]); // phone and mail both needed
            Assert.Contains("interactable=True", send[1]); // either is enough
            Assert.Equal("name=Jean\ttelephone=0470\temail=\tmessage=Bonjour !\n", Record(records, "mails.txt"));
            Assert.Equal("active", Harness.Shown(output, "SuccessPanel"));
            // Bt_LinkWebsite goes through Application.OpenURL, which in Values.cs prints "OpenURL:
            // " followed by the address.
            Assert.Contains("OpenURL: http://www.quotes-server.example/", output);
        }

        /// <summary>
        /// Sun intensity is read at the default lighting, after Bt_Lighting1 and after
        /// Bt_Lighting2; the window glass tint is read in the Lighting1 state.
        /// </summary>
        [Fact]
        public void Job17_Lighting()
        {
            string output = Run(Harness.NewData(), out _, null, House(0, "show Sun", "click Bt_Lighting1", "show Sun",
                "show WindowsGlass", "click Bt_Lighting2", "show Sun"));
            Assert.Equal(new[] { "active intensity=1", "active intensity=0.6", "active intensity=0.2" }, All(output, "Sun"));
            Assert.Contains("color=RGBA(1, 0.8, 0.5, 1)", Harness.Shown(output, "WindowsGlass"));
        }
    }

    /// <summary>Screenshots, sharing, language and the menus.</summary>
    public class Media
    {
        /// <summary>
        /// MainMenu is hidden one second into screenshot mode and shown again after
        /// Bt_TakeScreenshot. The picture is saved as picture 1 in the data folder's Gallery
        /// directory.
        /// </summary>
        [Fact]
        public void Job13_TakeAScreenshot()
        {
            string data = Harness.NewData();
            string output = Run(data, out _, null, House(0, "click Bt_Play", "click Bt_OpenMenu", "click Bt_ScreenshotMode",
                "show BottomMenu", "wait 1", "show MainMenu", "show ScreenShotMenu", "click Bt_TakeScreenshot", "wait 0.1",
                "show MainMenu", "show ScreenShotDone"));
            Assert.Contains("isOpen=False", Harness.Shown(output, "BottomMenu"));
            Assert.Equal(new[] { "inactive", "active" }, All(output, "MainMenu"));
            Assert.Equal("active", Harness.Shown(output, "ScreenShotMenu"));
            Assert.Equal("active", Harness.Shown(output, "ScreenShotDone"));
            Assert.Contains("GA event: Goal / Image_Saved /  / 0", output);
            Assert.Contains("GA event: Saved / House / Bungalow / 0", output);
            Assert.True(new FileInfo(Path.Combine(data, "Gallery", "Telmedex1.jpg")).Length > 0);

            // Same data folder, so the next picture is numbered 2. In the first-person view,
            // screenshot mode disables both joysticks.
            string fps = Run(data, out _, null, House(0, "click Bt_FPS", "wait 0.1", "click Bt_ScreenshotMode", "show JoystickLeft",
                "show JoystickRight", "click Bt_TakeScreenshot", "wait 0.1"));
            Assert.EndsWith("disabled", Harness.Shown(fps, "JoystickLeft"));
            Assert.EndsWith("disabled", Harness.Shown(fps, "JoystickRight"));
            Assert.True(File.Exists(Path.Combine(data, "Gallery", "Telmedex2.jpg")));
        }

        /// <summary>
        /// Each share writes its message and image as postN files in a directory under the data
        /// folder. Switching to Dutch between the two shares changes the second message.
        /// </summary>
        [Fact]
        public void Job14_Share()
        {
            string data = Harness.NewData();
            string output = Run(data, out _, null, House(0, "click Bt_ScreenshotMode", "click Bt_TakeScreenshot", "wait 0.1",
                "click Bt_Share", "wait 0.1", "show ShareSuccess", "click Bt_ToDutch", "click Bt_Share", "wait 0.1"));
            string posts = Path.Combine(data, "Facebook");
            // Each post file holds the request line, then the message.
            Assert.Equal("POST me/photos\nRegardez ma nouvelle maison !", File.ReadAllText(Path.Combine(posts, "post1.txt")));
            Assert.Equal("POST me/photos\nKijk naar mijn nieuwe huis !", File.ReadAllText(Path.Combine(posts, "post2.txt")));
            Assert.True(new FileInfo(Path.Combine(posts, "post1.jpg")).Length > 0);
            Assert.Equal("active", Harness.Shown(output, "ShareSuccess"));
            // Split gives one more piece than there are matches, so Length - 1 counts them: two
            // sign-ins and two sign-outs for two posts.
            Assert.Equal(2, output.Split("Facebook: signed in").Length - 1); // signed out after each post
            Assert.Equal(2, output.Split("Facebook: signed out").Length - 1);
        }

        /// <summary>
        /// Dutch is chosen before entering the School, and French again before the second
        /// Bt_PaintNext, so the two PaintName lines are read in different languages. Each switch
        /// sends a LangChanged event.
        /// </summary>
        [Fact]
        public void Job15_SwitchLanguage()
        {
            string output = Run(Harness.NewData(), out _, null, "wait 3.5", "click Bt_Enter", "click Bt_ToDutch", "show Bt_ToDutch", "show Bt_ToFrench",
                "click Bt_Skip", "click Bt_House3", "wait 1", "show HouseName", "click Bt_RoomPaint", "click Bt_PaintNext",
                "show PaintName", "click Bt_ToFrench", "click Bt_PaintNext", "show PaintName");
            Assert.Contains("GA event: Market / LangChanged / nl-BE / 0", output);
            Assert.Contains("GA event: Market / LangChanged / fr-BE / 0", output);
            Assert.StartsWith("inactive", Harness.Shown(output, "Bt_ToDutch"));
            Assert.StartsWith("active", Harness.Shown(output, "Bt_ToFrench"));
            Assert.Contains("text=\"Scholen\"", Harness.Shown(output, "HouseName"));
            var paint = All(output, "PaintName");
            Assert.Contains("text=\"Cayenne donkergrijs\"", paint[0]);
            Assert.Contains("text=\"Bruyere blanc\"", paint[1]);
        }

        /// <summary>
        /// Works through the scene-0 menus, pages, popups, fade panel and slides before the start
        /// page, then opens house 0 in the first-person view to check the bottom menu.
        /// </summary>
        [Fact]
        public void Job16_MenusAndSlides()
        {
            string output = Run(Harness.NewData(), out _, null, "wait 0.1", "click Bt_CarouselLeft", "click Bt_Page30",
                "show Page5", "show Popup1", "click Bt_SubMenu2", "show SubMenu2", "show MenuBt0", "click Bt_FadeRight", "wait 0.3",
                "show FadePanel", "wait 2", "show Slide0", "show Slide1", "show Slide2", "click Bt_CarouselRight", "wait 2.1",
                "click Bt_CarouselRight", "wait 2.1", "show Slide0", "show Slide1", "show Slide2", "click Bt_Enter", "click Bt_Skip",
                "click Bt_House0", "wait 1", "click Bt_Play", "click Bt_FPS", "wait 0.1", "click Bt_OpenMenu",
                "show BottomMenu", "show Bt_AskQuote", "show JoystickLeft", "click Bt_CloseMenu", "show BottomMenu",
                "show JoystickLeft", "wait 0.8", "show Bt_AskQuote");
            Assert.Equal("active", Harness.Shown(output, "Page5"));
            Assert.Equal("active", Harness.Shown(output, "Popup1"));
            Assert.Equal("active", Harness.Shown(output, "SubMenu2"));
            Assert.Equal("inactive", Harness.Shown(output, "MenuBt0"));
            Assert.Contains("sprite=HouseView1 ", Harness.Shown(output, "FadePanel"));
            // Left slid Slide1 out to the left and Slide2 into the centre; right, right brought Slide1, then Slide0 back.
            string At(string shown) => System.Text.RegularExpressions.Regex.Match(shown, @"at \([^)]*\)|$").Value;
            Assert.Equal(new[] { "at (1000, 0, 0)", "" }, All(output, "Slide0").Select(At)); // "" is the centre
            Assert.Equal(new[] { "at (-1000, 0, 0)", "at (1000, 0, 0)" }, All(output, "Slide1").Select(At));
            Assert.Equal(new[] { "", "at (-1000, 0, 0)" }, All(output, "Slide2").Select(At));
            // BottomMenu is read with the menu open and right after Bt_CloseMenu.
            Assert.Equal(new[] { "active animator isOpen=True", "active animator isOpen=False" }, All(output, "BottomMenu"));
            // Bt_AskQuote is inactive while the menu is open and turns active only after the 0.8 s
            // wait. JoystickLeft, by contrast, is enabled again right after Bt_CloseMenu.
            Assert.Equal(new[] { "inactive", "active" }, All(output, "Bt_AskQuote").Select(s => s.Split(' ')[0]));
            var joystick = All(output, "JoystickLeft");
            Assert.EndsWith("disabled", joystick[0]);
            Assert.DoesNotContain("disabled", joystick[1]);
        }
    }
}
