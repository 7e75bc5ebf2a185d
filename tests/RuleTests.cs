// Rules and error paths under the jobs that the job tests don't take: wrap-arounds, form checks, the view's
// fall-back and DataBase's answers through the example; Carousel, QuoteCode, SubMenuUI and blank text in-process.
using UnityEngine;
using Xunit;

namespace Tests;

/// <summary>
/// Drives the whole example through the harness against a local server, one command list per test.
/// Each test reads back the lines printed by its "show" commands and, where needed, the files that
/// the server or the player prefs left behind.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// The text that a "show" answer prints for a pure red colour. The form checks use it to find
    /// labels painted with the wrong-input colour.
    /// </summary>
    const string Red = "RGBA(1, 0, 0, 1)";

    /// <summary>
    /// Starts a fresh server for a single play. It hands back the server's records folder through
    /// `records` so that callers can inspect what was written. The server is disposed only after
    /// `Play` returns, so every command runs while it is still listening.
    /// </summary>
    static string Run(string data, out string records, params string[] commands)
    {
        using var server = Harness.StartServer(out records);
        return Harness.Play(data, server.BaseUrl, null, commands);
    }

    /// <summary>Every "show NAME" answer for NAME, in order.</summary>
    static string[] All(string output, string name) =>
        output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();

    /// <summary>
    /// Keeps the order of the answers, so a test can compare the button's state after each
    /// successive "show" as a sequence.
    /// </summary>
    static bool[] Interactable(string output, string name) => All(output, name).Select(s => s.Contains("interactable=True")).ToArray();

    [Fact]
    public void FadeLeftFromTheFirstPictureWrapsToTheLast()
    {
        // Stepping left once from the first picture must land on HouseView3. That shows the index
        // wrapped from the start to the last picture instead of stopping or going negative.
        string output = Run(Harness.NewData(), out _, "click Bt_FadeLeft", "wait 0.2", "show FadePanel");
        Assert.StartsWith("active sprite=HouseView3 ", Harness.Shown(output, "FadePanel"));
    }

    [Fact]
    public void FormsKeepSendingDisabledUntilNameMessageAndContactsAreValid()
    {
        // The waits and the click on Bt_Skip move from registration to the contact form. The same
        // fields are then retyped step by step, with a "show" after each change, so each answer
        // captures one rule.
        string output = Run(Harness.NewData(), out string records,
            "wait 3.5", "click Bt_Enter", "type InputName Jean", "type InputMail bad@", "click Bt_Validate", "show InfosPanel", "show Catalogue",
            "type InputMail jean@example.be", "show Bt_Validate", "type InputName", "show Bt_Validate", "show LabelName",
            "click Bt_Skip", "click Bt_House0", "wait 1",
            "type ContactName Jean", "type ContactMessage Hello", "type ContactPhone 0470", "type ContactMail bad@",
            "show Bt_SendMail", "show ContactLabelMail", "type ContactMail a@b.be", "show Bt_SendMail",
            "type ContactMessage", "show Bt_SendMail", "show ContactLabelMessage", "type ContactMessage Hello",
            // Toggle on (PhoneAndMail false): the phone alone is enough, neither is not.
            "click TogglePhoneOrMail", "type ContactMail bad", "show Bt_SendMail", "type ContactPhone", "show Bt_SendMail");

        // Registration: a bad e-mail keeps the panel; then valid; then a blank name.
        Assert.Contains("Bt_Validate is not interactable", output);
        // The failed click left the registration panel up and the catalogue hidden.
        Assert.Equal("active", Harness.Shown(output, "InfosPanel"));
        Assert.Equal("inactive", Harness.Shown(output, "Catalogue"));
        // No users file means the invalid form never reached the server.
        Assert.False(File.Exists(Path.Combine(records, "users.txt")));
        // The first answer comes after a valid e-mail was typed. The second comes after the name
        // was cleared, which disables the button again.
        Assert.Equal(new[] { true, false }, Interactable(output, "Bt_Validate"));
        Assert.Contains("color=" + Red, Harness.Shown(output, "LabelName"));
        // Contact: bad e-mail, valid, blank message, phone alone, neither.
        Assert.Equal(new[] { false, true, false, true, false }, Interactable(output, "Bt_SendMail"));
        Assert.Contains("color=" + Red, Harness.Shown(output, "ContactLabelMail"));
        Assert.Contains("color=" + Red, Harness.Shown(output, "ContactLabelMessage"));
    }

    [Fact]
    public void RoomWithoutTheOptionFallsBackToBirdEyeAndFullHouse()
    {
        // School has an attic (its camera and floor) but no bathroom (bird's-eye, whole house).
        string output = Run(Harness.NewData(), out _,
            "wait 3.5", "click Bt_Enter", "click Bt_Skip", "click Bt_House3", "wait 1", "click Bt_Play",
            "click Bt_RoomAttic", "show House3AtticCamera", "show CameraBirdEye", "show House3Roof", "show Bt_FloorAttic",
            "click Bt_RoomBathroom", "show House3AtticCamera", "show CameraBirdEye", "show House3Roof", "show Bt_FloorFull");

        // Each name is shown twice: first after choosing the attic, then after choosing the
        // bathroom.
        Assert.Equal(new[] { "active", "inactive" }, All(output, "House3AtticCamera"));
        // The bird's-eye answer carries more after its state, so only the first word is compared.
        Assert.Equal(new[] { "inactive", "active" }, All(output, "CameraBirdEye").Select(s => s.Split(' ')[0]));
        Assert.Equal(new[] { "inactive", "active" }, All(output, "House3Roof"));
        // The attic picks its own floor button, while the bathroom, which has no option, picks the
        // full-house floor button.
        Assert.Contains("isBig=True", Harness.Shown(output, "Bt_FloorAttic"));
        Assert.Contains("isBig=True", Harness.Shown(output, "Bt_FloorFull"));
    }

    [Fact]
    public void DataBaseKeepsTheAnsweredUserIdAndTellsQuoteErrorsFromSentQuotes()
    {
        using var server = Harness.StartServer(out string records);
        File.WriteAllText(Path.Combine(records, "users.txt"), "name=Earlier\n"); // so the server answers user 2
        string data = Harness.NewData();
        string output = Harness.Play(data, server.BaseUrl, null,
            "wait 3.5", "click Bt_Enter", "type InputName Jean", "type InputMail jean@example.be", "click Bt_Validate", "wait 0.5",
            "click Bt_House0", "wait 1", "click Bt_Play",
            // Without e-mail or telephone the server answers an error.
            "click Bt_AskQuote", "click Bt_SendQuote", "wait 0.5", "show QuoteSendError", "show QuoteSent",
            "click Bt_AskQuote", "show QuoteForm", "show SuccessPanel",
            "type QuoteMail jean@example.be", "click Bt_SendQuote", "wait 0.5", "show QuoteSent",
            "click Bt_AskQuote", "show QuoteForm", "show SuccessPanel");

        // The prefs file stores each key as name, type and value separated by tabs. The stored id
        // is the one the server answered, not a count kept by the client.
        Assert.Contains("UserID\tint\t2", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        Assert.Equal("active", Harness.Shown(output, "QuoteSendError"));
        // The second quote includes an e-mail and is the only one on record.
        Assert.Single(File.ReadAllLines(Path.Combine(records, "quotes.txt"))); // the failed quote left no record
        // After the error the form opens again; within 60 s of a sent quote the success panel shows instead.
        Assert.Equal(new[] { "inactive", "active" }, All(output, "QuoteSent"));
        Assert.Equal(new[] { "active", "inactive" }, All(output, "QuoteForm"));
        Assert.Equal(new[] { "inactive", "active" }, All(output, "SuccessPanel"));
    }
}

/// <summary>
/// The in-process tests share the engine's global state, such as the HouseManager singleton, so
/// this collection runs them one at a time.
/// </summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>In-process, on the engine stand-in's shared state: each test destroys what it made.</summary>
[Collection("engine")]
public class InProcessRuleTests
{
    /// <summary>
    /// The colours handed to the forms for wrong and good input, so a test can tell which one a
    /// label received.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0);

    /// <summary>
    /// Adds a HouseManager and confirms that it became the singleton that the other components look
    /// up. It then writes the private `activeHouse` field directly instead of going through a house
    /// choice.
    /// </summary>
    static HouseManager Manager(GameObject root, House house)
    {
        var manager = Make.Add<HouseManager>(root);
        Assert.Same(manager, HouseManager.Instance);
        Make.Set(manager, "activeHouse", house);
        return manager;
    }

    [Fact]
    public void CarouselPanelOrderWrapsBothWays()
    {
        var root = new GameObject("RuleCarousel");
        try
        {
            // With three panels, setting -1 must read back as 2 and setting 3 must read back as 0,
            // so the setter wraps in both directions.
            var carousel = Make.Add<Carousel>(root, ("panelReference", new UnityEngine.UI.Image[3]));
            carousel.PanelOrder = -1;
            Assert.Equal(2, carousel.PanelOrder);
            carousel.PanelOrder = 3;
            Assert.Equal(0, carousel.PanelOrder);
        }
        finally { UnityEngine.Object.DestroyImmediate(root); }
    }

    [Fact]
    public void RoomOptionWithoutTextSampleRestoresItsLookWhenItsMenuCloses()
    {
        var root = new GameObject("RuleKeeper");
        try
        {
            // An EventManager is present before the keeper is added, so the keeper can find one
            // when it is enabled.
            Make.Add<EventManager>(root);
            Manager(root, Make.Add<House>(Make.Obj("RuleHouse", root)));
            var menu = Make.Obj("RuleMenu", root, false);
            var button = Make.Button("RuleAttic0", menu);
            Make.Add<ExtendButtonColorKeeper>(button.gameObject, ("room", RoomUI.Attic), ("groupControlName", "RuleAttic0"),
                ("mainMenuEvent", false), ("newSprite", Make.Sprite("RuleAttic0On")));
            // Activating the menu lets the keeper compare its room option with the house and swap
            // in `newSprite`. Deactivating the menu must put the button's own sprite back.
            menu.SetActive(true);
            Assert.Equal("RuleAttic0On", button.GetComponent<UnityEngine.UI.Image>().sprite.name); // the house's attic 0 is the chosen one
            menu.SetActive(false);
            Assert.Equal("RuleAttic0", button.GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
        finally { UnityEngine.Object.DestroyImmediate(root); }
    }

    [Fact]
    public void QuoteCodeShiftsHouseNumbersAboveNine()
    {
        var root = new GameObject("RuleQuote");
        try
        {
            var manager = Manager(root, Make.Add<House>(Make.Obj("RuleHouse", root)));
            var quote = Make.Add<QuoteCode>(root);
            // Nine is written as MM9. Ten becomes MM11 instead of MM10, so house numbers above
            // nine are coded one higher.
            Make.Set(manager, "activeHouseNb", 9);
            Assert.Equal("MM9MU0CC1GR0SB0CP0CT0", quote.GenerateCode());
            Make.Set(manager, "activeHouseNb", 10);
            Assert.Equal("MM11MU0CC1GR0SB0CP0CT0", quote.GenerateCode());
        }
        finally { UnityEngine.Object.DestroyImmediate(root); }
    }

    [Fact]
    public void SubMenuMatchesLayoutNamesDifferingByOneTrailingSpace()
    {
        var root = new GameObject("RuleSubMenu");
        try
        {
            // The bathroom's layouts are named "Shower" and "Bath ", the second with one trailing
            // space.
            var room = Make.Add<Room>(Make.Obj("RuleRoom", root),
                ("roomConfiguration", new[] { Make.Obj("Shower", root), Make.Obj("Bath ", root) }));
            Manager(root, Make.Add<House>(Make.Obj("RuleHouse", root), ("bathRoomList", new[] { room })));
            var buttons = Make.Objs("RuleOption", root, 4, true);
            // Among the control names, "Shower " and "Bath" each differ from a layout by exactly
            // one trailing space, on either side. "Shower  " has two extra spaces and " Shower"
            // has a leading space. The expected states are therefore true, false, false, true.
            var menu = Make.Add<SubMenuUI>(root, ("subMenuButtonList", buttons), ("roomType", RoomType.Bathroom),
                ("controlName", new[] { "Shower ", "Shower  ", " Shower", "Bath" }), ("noOption", Make.Obj("RuleNoOption", root)));
            menu.CheckNeededButton();
            Assert.Equal(new[] { true, false, false, true }, buttons.Select(b => b.activeSelf));
        }
        finally { UnityEngine.Object.DestroyImmediate(root); }
    }

    [Fact]
    public void WhitespaceOnlyNameOrMessageCountsAsBlank()
    {
        // The example's "type" trims its line, so whitespace-only text can only be given here.
        var root = new GameObject("RuleForms");
        try
        {
            var next = Make.Obj("RuleNext", root, false);
            // `actualPanel` is the test's root and `nextPanel` starts hidden. Whether `CheckInfos`
            // switches panels can then be read from their active flags.
            var infos = Make.Add<SaveInfos>(root, ("wrongRegex", Red), ("goodRegex", Green), ("actualPanel", root), ("nextPanel", next));
            var name = Make.Field("RuleName", root);
            var mail = Make.Field("RuleMail", root);
            var nameLabel = Make.Label("RuleLabelName", root);
            infos.tName = nameLabel.gameObject;
            infos.tEmail = Make.Label("RuleLabelMail", root).gameObject;
            infos.btnValidate = Make.Button("RuleValidate", root);
            // A valid e-mail is checked first, so the button's state depends only on the name from
            // here on.
            mail.text = "jean@example.be";
            infos.CheckEmail(mail);
            name.text = "Jean";
            infos.CheckName(name);
            Assert.True(infos.btnValidate.interactable);
            // A tab surrounded by spaces holds no visible character and must be treated like an
            // empty name.
            name.text = " \t ";
            infos.CheckName(name);
            Assert.False(infos.btnValidate.interactable);
            Assert.Equal(Red, nameLabel.color);
            // With the name invalid, the root stays active and the next panel stays hidden.
            infos.CheckInfos();
            Assert.True(root.activeSelf);
            Assert.False(next.activeSelf);

            var query = Make.Add<OutsideQuery>(root, ("wrongRegex", Red), ("goodRegex", Green));
            var message = Make.Field("RuleMessage", root);
            var messageLabel = Make.Label("RuleLabelMessage", root);
            query.tMessage = messageLabel.gameObject;
            // The private message field is set directly so that `CheckFormValidity` reads the same
            // input that was just checked.
            Make.Set(query, "contactMessage", message);
            message.text = "Bonjour";
            query.CheckMessage(message);
            // Only the message has been given. It is enough for validity here, before the
            // whitespace-only message turns the result false.
            Assert.True(query.CheckFormValidity());
            message.text = "   ";
            query.CheckMessage(message);
            Assert.False(query.CheckFormValidity());
            Assert.Equal(Red, messageLabel.color);
        }
        finally { UnityEngine.Object.DestroyImmediate(root); }
    }
}
