/*
 * The start and the shell, through GameManager in the first scene as the example builds it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game from its built first scene. Boot clears the scene, optionally wipes PlayerPrefs,
/// builds the UI through FirstScene.Build and runs one frame. Tests then tap buttons found by path
/// under the returned UI root, send mediator messages, and read the results back through
/// Mediator.GetValue, view activeSelf flags, PlayerPrefs and Application.openedURL. Booting a
/// second time with prefs kept shows which values survive a restart. Listener records the payloads
/// of the notifies a test subscribes to.
/// </summary>
public class StartTests : SceneTest
{
    /// <summary>
    /// Wiping PlayerPrefs gives each test default saved values. Passing false keeps them, so a
    /// second Boot shows what was saved, as the sound and coin tests do. The single frame lets
    /// whatever the built scene does on its first frame happen before the caller looks.
    /// </summary>
    static Transform Boot(bool clearPrefs = true)
    {
        Scene.Clear();
        if (clearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        Transform ui = FirstScene.Build();
        Scene.Frames(1);
        return ui;
    }

    /// <summary>
    /// path is relative to ui through Transform.Find; a wrong path gives null, and GetComponent on
    /// it throws. Scene.Tap ignores images that take no raycasts or are inactive in the hierarchy,
    /// so tapping a hidden button changes nothing.
    /// </summary>
    static void Tap(Transform ui, string path)
    {
        Scene.Tap(ui.Find(path).GetComponent<Image>());
    }

    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy: a view counts as open when its own flag is
    /// set, whatever its parents are.
    /// </summary>
    static bool Open(Transform ui, string path)
    {
        return ui.Find(path).gameObject.activeSelf;
    }

    /// <summary>
    /// Adds a view a test needs under ui, plus one child with an Image and a Button per name, so
    /// Tap(ui, "view/button") can find each of them.
    /// </summary>
    static Transform View<T>(Transform ui, string name, params string[] buttons) where T : BaseView
    {
        Transform view = FirstScene.View<T>(ui, name);
        foreach (string button in buttons)
        {
            FirstScene.Make(button, view, true, typeof(Image), typeof(Button));
        }
        return view;
    }

    [Fact]
    public void Start_LoadsTheTablesSetsTheValuesAndOpensTheStartMenu()
    {
        Transform ui = Boot();

        Assert.True(Open(ui, "startMenuView"));
        Assert.Equal(0, (int)Mediator.GetValue("coin"));
        Assert.Equal(true, Mediator.GetValue("soundOn"));
        Assert.Equal(1, (Mediator.GetValue("nowLevel") as Level).id);
        Assert.Equal(1, (Mediator.GetValue("nowTips") as Tips).levelId);
        Assert.Equal(false, Mediator.GetValue("ownNowTips"));
        Assert.Equal("Butler", NpcManager.GetInstance().GetNpc(2).name);
    }

    [Fact]
    public void StartMenu_PlaysTogglesSoundAndOpensTheAddresses()
    {
        Transform ui = Boot();
        Tap(ui, "startMenuView/startButton");
        Assert.True(Open(ui, "levelSelectPannal"));
        Assert.True(Open(ui, "localBannerView/bottomBanner"));
        // Reopening the start menu through the mediator hides the bottom banner that the start
        // button showed along with level select.
        Mediator.SendMassage("openView", "startMenuView");
        Assert.False(Open(ui, "localBannerView/bottomBanner"));

        Tap(ui, "startMenuView/soundOnButton");
        Assert.True(Open(ui, "startMenuView/soundOffButton"));
        Assert.False(Open(ui, "startMenuView/soundOnButton"));
        Assert.Equal(false, Mediator.GetValue("soundOn"));
        // Prefs are kept, so the rebuilt start menu comes up with sound off; tapping it back on
        // saves 1 under soundOn.
        ui = Boot(false);
        Assert.True(Open(ui, "startMenuView/soundOffButton"));
        Tap(ui, "startMenuView/soundOffButton");
        Assert.True(Open(ui, "startMenuView/soundOnButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("soundOn"));

        Tap(ui, "startMenuView/removeAdButton");
        Assert.True(Open(ui, "removeAdView"));
        // Each link button records its address in Application.openedURL, which the asserts read in
        // place of a browser.
        Tap(ui, "startMenuView/moreGameButton");
        Assert.Equal("https://store.example/developer/10001", Application.openedURL);
        Tap(ui, "startMenuView/likeButton");
        Assert.Equal("https://store.example/app/10002", Application.openedURL);
        Tap(ui, "startMenuView/Btn_Privacy");
        Assert.Equal("http://www.gamestudio.example/privacy.html", Application.openedURL);
    }

    [Fact]
    public void TopBar_ShowsCoinsAndLevelAndOpensHelpAndStore()
    {
        Transform ui = Boot();
        // Builds mainView with help and coin buttons, a Text under coinButton and a levelText,
        // then adds the three empty views that its buttons open.
        Transform main = View<MainView>(ui, "mainView", "helpButton", "coinButton");
        FirstScene.Make("Text", main.Find("coinButton"), true, typeof(Text));
        FirstScene.Make("levelText", main, true, typeof(Text));
        foreach (string name in new[] { "tipsView", "buyTipsView", "storeView" })
        {
            View<BaseView>(ui, name);
        }
        // Opening mainView fills the texts for 0 coins and level 1; addCoin 5 then rewrites the
        // coin text while the view stays open.
        Mediator.SendMassage("openView", "mainView");
        Assert.Equal("0", main.Find("coinButton/Text").GetComponent<Text>().text);
        Assert.Equal("Lv. 1", main.Find("levelText").GetComponent<Text>().text);
        Mediator.SendMassage("addCoin", 5);
        Assert.Equal("5", main.Find("coinButton/Text").GetComponent<Text>().text);

        // Help opens buyTipsView while ownNowTips is false and tipsView once it is true.
        Tap(ui, "mainView/helpButton");
        Assert.True(Open(ui, "buyTipsView"));
        Assert.False(Open(ui, "tipsView"));
        Mediator.SetValue("ownNowTips", true);
        Tap(ui, "mainView/helpButton");
        Assert.True(Open(ui, "tipsView"));
        Tap(ui, "mainView/coinButton");
        Assert.True(Open(ui, "storeView"));

        // Both tip views are closed first so the last assert sees only what this tap opens.
        // passLevel resets ownNowTips and leaves nowTips null (see the PassLevel test), and then
        // help opens neither view.
        ui.Find("tipsView").gameObject.SetActive(false);
        ui.Find("buyTipsView").gameObject.SetActive(false);
        Mediator.SendMassage("passLevel");
        Tap(ui, "mainView/helpButton");
        Assert.False(Open(ui, "tipsView") || Open(ui, "buyTipsView"));
    }

    [Fact]
    public void Pause_ResumeShowsTheBannerAndCloses()
    {
        Transform ui = Boot();
        // View adds the startButton that resumes the game: it closes pauseView and shows the
        // bottom banner.
        View<PauseView>(ui, "pauseView", "startButton");
        Mediator.SendMassage("openView", "pauseView");

        Tap(ui, "pauseView/startButton");

        Assert.False(Open(ui, "pauseView"));
        Assert.True(Open(ui, "localBannerView/bottomBanner"));
    }

    [Fact]
    public void AddCoin_ChangesSavesAndAnnouncesTheCoins()
    {
        Boot();
        // Created after Boot, so it hears only the two addCoin notifies below. Their payloads are
        // the new totals: 0+7 = 7, then 7−2 = 5.
        Listener listener = new Listener("onCoinUpdate");

        Mediator.SendMassage("addCoin", 7);
        Mediator.SendMassage("addCoin", -2);

        Assert.Equal(5, (int)Mediator.GetValue("coin"));
        Assert.Equal(new object[] { 7, 5 }, listener.received.ToArray());
        // The rebuild keeps prefs, and coin is still 5, so addCoin stores the total.
        Boot(false);
        Assert.Equal(5, (int)Mediator.GetValue("coin"));
    }

    [Fact]
    public void PassLevel_MovesToTheNextLevelAndStaysOnTheLast()
    {
        Boot();
        // Set true so the first pass can show that passLevel clears it.
        Mediator.SetValue("ownNowTips", true);

        Mediator.SendMassage("passLevel");
        Assert.Equal(2, (Mediator.GetValue("nowLevel") as Level).id);
        Assert.Null(Mediator.GetValue("nowTips"));
        Assert.Equal(false, Mediator.GetValue("ownNowTips"));

        // Level 3 is the last one: the first of these passes moves to 3 and the second leaves
        // nowLevel at 3. Level 3's tips have id 2.
        Mediator.SendMassage("passLevel");
        Mediator.SendMassage("passLevel");
        Assert.Equal(3, (Mediator.GetValue("nowLevel") as Level).id);
        Assert.Equal(2, (Mediator.GetValue("nowTips") as Tips).id);
    }

    [Fact]
    public void Skips_PayAndOpenWithEnoughCoinsElseOfferTheStore()
    {
        Transform ui = Boot();
        View<BaseView>(ui, "storeView");
        LockSkipComment skip = FirstScene.Make("skip", null, true, typeof(LockSkipComment)).GetComponent<LockSkipComment>();
        skip.m_Lock = Scene.Activate(Scene.Inactive<LockClickBase>(1));
        skip.skipButton = FirstScene.Make("skipButton", null, true);

        // With 0 coins the skip leaves the lock closed and shows the not-enough-coins pop-up. Its
        // OK button closes the pop-up and opens storeView.
        skip.SkipButtonClick();
        Assert.False(Scene.IsOpen(skip.m_Lock));
        Assert.Equal("Not enough coins", ui.Find("popUpsView/titleText").GetComponent<Text>().text);
        Assert.Equal("Go to store", ui.Find("popUpsView/okButton/Text").GetComponent<Text>().text);
        Tap(ui, "popUpsView/okButton");
        Assert.False(Open(ui, "popUpsView"));
        Assert.True(Open(ui, "storeView"));

        Mediator.SendMassage("addCoin", 3);
        // After adding 3 coins the skip opens the lock, hides skipButton and leaves 1 coin, so
        // this skip took 2 (3−2 = 1).
        skip.SkipButtonClick();
        Assert.True(Scene.IsOpen(skip.m_Lock));
        Assert.False(skip.skipButton.activeSelf);
        Assert.Equal(1, (int)Mediator.GetValue("coin"));

        // Needs no lock. It shows its appear object, hides its disappear object and its button,
        // and closes the part and its part view, and coins go from 1 to 0.
        LockSkipNoBase noBase = FirstScene.Make("skipNoBase", null, true, typeof(LockSkipNoBase)).GetComponent<LockSkipNoBase>();
        noBase.skipButton = FirstScene.Make("skipButton", null, true);
        noBase.m_Num = 1;
        noBase.m_ObjectAppear = new[] { FirstScene.Make("shown", null, false) };
        noBase.m_ObjectDisappear = new[] { FirstScene.Make("hidden", null, true) };
        noBase.m_Part = FirstScene.Make("part", null, true, typeof(PartManager)).GetComponent<PartManager>();
        noBase.m_Part.m_Parts = new[] { FirstScene.Make("part0", null, true) };
        noBase.m_Part.m_PartView = View<BaseView>(ui, "partView").GetComponent<BaseView>();
        // The part view is made active first, so the assert proves the skip closed it.
        noBase.m_Part.m_PartView.gameObject.SetActive(true);
        noBase.SkipButtonClick();
        Assert.True(noBase.m_ObjectAppear[0].activeSelf);
        Assert.False(noBase.m_ObjectDisappear[0].activeSelf || noBase.skipButton.activeSelf);
        Assert.False(noBase.m_Part.m_Parts[0].activeSelf || Open(ui, "partView"));
        Assert.Equal(0, (int)Mediator.GetValue("coin"));
    }

    [Fact]
    public void SceneMessages_SendTheirMessagesAndPayloads()
    {
        Transform ui = Boot();
        SendMassage send = FirstScene.Make("send", null, true, typeof(SendMassage), typeof(PassLevel), typeof(PlotTrigger)).GetComponent<SendMassage>();
        Listener listener = new Listener("deleteProps");
        // SendString and SendInt take "message,payload" text. openView opens removeAdView, addCoin
        // adds 4 to the 0 coins after Boot, and delete sends its key as the deleteProps payload.
        send.SendString("openView,removeAdView");
        send.SendInt("addCoin,4");
        send.delete("key");
        Assert.True(Open(ui, "removeAdView"));
        Assert.Equal(4, (int)Mediator.GetValue("coin"));
        Assert.Equal("key", listener.received[0]);

        View<BaseView>(ui, "passLevelView");
        int passed = 0;
        send.GetComponent<PassLevel>().OnPassLevel.AddListener(() => passed++);
        // Pass moves level 1 to 2 and raises OnPassLevel. SendMassag("passLevel") moves 2 to 3
        // without raising it, so passed ends at 1.
        send.GetComponent<PassLevel>().Pass();
        send.SendMassag("passLevel");
        Assert.Equal(3, (Mediator.GetValue("nowLevel") as Level).id);
        Assert.True(Open(ui, "passLevelView"));
        Assert.Equal(1, passed);

        PlotTrigger plot = send.GetComponent<PlotTrigger>();
        plot.id = 1;
        int finished = 0;
        plot.onFinish.AddListener(() => finished++);
        // Shows the dialogue for plot 1 in plotView one line per nextButton tap. The view is
        // closed after the third tap, and onFinish has fired once.
        plot.Trigger();
        Assert.Equal("Detective", ui.Find("plotView/nameText").GetComponent<Text>().text);
        Assert.Equal("The door is locked from the inside.", ui.Find("plotView/dialogueText").GetComponent<Text>().text);
        Tap(ui, "plotView/nextButton");
        Assert.Equal("Butler", ui.Find("plotView/nameText").GetComponent<Text>().text);
        Tap(ui, "plotView/nextButton");
        Tap(ui, "plotView/nextButton");
        Assert.False(Open(ui, "plotView"));
        Assert.Equal(1, finished);

        Tap(ui, "startMenuView/removeAdButton");
        // After a button tap, the AudioSource on the Manager object holds a clip named press.
        Assert.Equal("press", GameObject.Find("Manager").GetComponent<AudioSource>().clip.name);
    }
}

/// <summary>
/// Records the payloads of the notifies it listens for.
/// </summary>
public class Listener : IListener
{
    /// <summary>
    /// Payloads in order of arrival; notify names are not kept.
    /// </summary>
    public readonly System.Collections.Generic.List<object> received = new System.Collections.Generic.List<object>();

    public Listener(params string[] notifies)
    {
        Mediator.AddListener(this, notifies);
    }

    public void OnNotify(string notify, object args)
    {
        received.Add(args);
    }
}
