/*
 * Views and their managers: ViewManager, parts, the make-up panel, house banners, the pop-up and
 * localised text.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Puts a ViewManager on a bare UI root and adds only the views each test needs, inactive, each
/// with an Image and a view component. The tests check how views, parts, banners, the pop-up and
/// localised text open, close and fill, through mediator messages, button taps and the managers'
/// static calls. CountingView counts OnOpened calls so a test can see a view was opened exactly
/// once. Results are read from activeSelf flags, sprite names, texts and Application.openedURL.
/// </summary>
public class ViewTests : SceneTest
{
    class CountingView : BaseView
    {
        public int opened;

        public override void OnOpened()
        {
            opened++;
        }
    }

    /// <summary>
    /// Each view name is what openView looks up; the test below opens "b" by name.
    /// </summary>
    static Transform UI(params string[] views)
    {
        Transform ui = Scene.Make("UI", null, true, typeof(ViewManager)).transform;
        foreach (string view in views)
        {
            Scene.Make(view, ui, false, typeof(Image), typeof(CountingView));
        }
        return ui;
    }

    static Image Button(Transform view, string name)
    {
        return Scene.Trigger(view, name);
    }

    [Fact]
    public void OpenView_OpensTheNamedViewAndCloseClosesIt()
    {
        CountingView view = UI("a", "b").Find("b").GetComponent<CountingView>();
        // Console.Error is captured to catch the message for an unknown view name. It is restored
        // before the asserts, so later output goes to the real stream.
        StringWriter errors = new StringWriter();
        TextWriter standardError = Console.Error;
        Console.SetError(errors);

        Mediator.SendMassage("openView", "b");
        Mediator.SendMassage("openView", "missing");
        Console.SetError(standardError);

        Assert.True(view.gameObject.activeSelf);
        // Opening "b" leaves sibling "a" closed and calls OnOpened once. "missing" only writes an
        // error naming it.
        Assert.Equal(1, view.opened);
        Assert.False(view.transform.parent.Find("a").gameObject.activeSelf);
        Assert.Contains("missing", errors.ToString());
        view.Close();
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void Parts_OpenByClickOrOpenAndCloseByButtonOrSolvedLock()
    {
        Transform ui = UI();
        Transform partView = Scene.Make("partView", ui, false, typeof(Image), typeof(PartView)).transform;
        Image close = Button(partView, "closeButton");
        PartManager parts = Scene.Make("parts", null, false, typeof(PartManager)).GetComponent<PartManager>();
        // Fields are set while parts is inactive and it is activated only afterwards, as a loaded
        // scene does.
        parts.m_Parts = new[] { Scene.Make("part0", null, false), Scene.Make("part1", null, false) };
        parts.m_Overalls = new[] { Scene.Make("overall0"), Scene.Make("overall1") };
        parts.m_PartView = partView.GetComponent<PartView>();
        Scene.Activate(parts);
        OpenPart open = Scene.Make("door", null, true, typeof(OpenPart), typeof(OpenOverall)).GetComponent<OpenPart>();
        open.id = 1;
        int opened = 0;
        open.OnOpened.AddListener(() => opened++);

        // A click on OpenPart with id 1 shows part 1 and the part view and keeps part 0 hidden;
        // the close button hides both.
        open.OnPointerClick(new PointerEventData());
        Assert.True(parts.m_Parts[1].activeSelf && partView.gameObject.activeSelf);
        Assert.False(parts.m_Parts[0].activeSelf);
        Scene.Tap(close);
        Assert.False(parts.m_Parts[1].activeSelf || partView.gameObject.activeSelf);

        // With clickToTrigger false a click does nothing, but Open() still opens part 1. opened is
        // 2, one for the click and one for Open, so OnOpened fires on both routes.
        open.clickToTrigger = false;
        open.OnPointerClick(new PointerEventData());
        Assert.False(partView.gameObject.activeSelf);
        open.Open();
        Assert.True(parts.m_Parts[1].activeSelf);
        Assert.Equal(2, opened);
        LockClickBase lockBase = Scene.Inactive<LockClickBase>(1);
        lockBase.m_Key = "0";
        lockBase.m_Part = parts;
        // Tapping trigger 0 with m_Key "0" solves the lock tied to parts, and that closes the open
        // part and the part view.
        Scene.Tap(Scene.Activate(lockBase), 0);
        Assert.False(parts.m_Parts[1].activeSelf || partView.gameObject.activeSelf);

        open.GetComponent<OpenOverall>().id = 1;
        // OpenOverall with id 1 shows overall 1 and hides overall 0.
        open.GetComponent<OpenOverall>().OnPointerClick(new PointerEventData());
        Assert.False(parts.m_Overalls[0].activeSelf);
        Assert.True(parts.m_Overalls[1].activeSelf);
    }

    [Fact]
    public void MakeUp_CloseButtonClosesThroughTheManager()
    {
        Transform ui = UI();
        Transform makeUp = Scene.Make("makeUpView", ui, false, typeof(Image), typeof(MakeUpView)).transform;
        Image close = Button(makeUp, "closeButton");
        Mediator.SendMassage("openView", "makeUpView");

        Scene.Tap(close);

        Assert.False(makeUp.gameObject.activeSelf);
    }

    [Fact]
    public void LocalBanners_ShowInTheirSlotsHideAndOpenTheirAddress()
    {
        Transform ui = UI();
        Transform view = Scene.Make("localBannerView", ui, false, typeof(Image), typeof(LocalBannerView)).transform;
        Image top = Button(view, "topBanner");
        Image center = Button(view, "centerBanner");
        Image bottom = Button(view, "bottomBanner");
        // Init runs before any ShowLocalBanner call.
        LocalAdManager.GetInstance().Init();

        LocalAdManager.GetInstance().ShowLocalBanner(LocalBannerType.Banner, LocalBannerPosition.Top);
        Assert.True(top.gameObject.activeSelf);
        Assert.StartsWith("banner", top.sprite.name);
        // Calls the inactive bottom slot's onClick directly, past Tap's activity check; it does
        // not open the address the cube banner opens later.
        bottom.GetComponent<Button>().onClick.Invoke();
        Assert.NotEqual("https://store.example/app/10005", Application.openedURL);

        // A cube banner uses the center slot even when Bottom is asked for, and hides the top and
        // bottom slots.
        LocalAdManager.GetInstance().ShowLocalBanner(LocalBannerType.CubeBanner, LocalBannerPosition.Bottom);
        Assert.False(top.gameObject.activeSelf || bottom.gameObject.activeSelf);
        Assert.Equal("cube1", center.sprite.name);
        Scene.Tap(center);
        Assert.Equal("https://store.example/app/10005", Application.openedURL);

        LocalAdManager.GetInstance().ShowLocalBanner(LocalBannerType.Banner, LocalBannerPosition.Bottom);
        Assert.True(bottom.gameObject.activeSelf);
        // Hides all three slots, whichever type is showing.
        LocalAdManager.GetInstance().HideLocalBanner();
        Assert.False(top.gameObject.activeSelf || center.gameObject.activeSelf || bottom.gameObject.activeSelf);
    }

    [Fact]
    public void PopUp_ShowsTextsAndRunsTheLatestActions()
    {
        Transform ui = UI();
        Transform view = Scene.Make("popUpsView", ui, false, typeof(Image), typeof(PopUpsManager)).transform;
        Scene.Make("titleText", view, true, typeof(Text));
        Scene.Make("contentText", view, true, typeof(Text));
        foreach (string name in new[] { "okButton", "cancelButton" })
        {
            Scene.Make("Text", Button(view, name).transform, true, typeof(Text));
        }
        string ran = "";
        // This pop-up is replaced before any tap. ran ends as "okcancel" with no "old", so only
        // the latest actions run.
        PopUpsManager.ShowPopUps("t0", "c0", () => ran += "old", () => ran += "old", "o0", "n0");

        PopUpsManager.ShowPopUps("Title", "Content", () => ran += "ok", () => ran += "cancel", "Yes", "No");
        Scene.Tap(view.Find("okButton").GetComponent<Image>());
        // This tap still registers, so the cancel button is still active in the hierarchy after OK
        // is tapped.
        Scene.Tap(view.Find("cancelButton").GetComponent<Image>());

        Assert.Equal("okcancel", ran);
        Assert.Equal("Title", view.Find("titleText").GetComponent<Text>().text);
        Assert.Equal("Content", view.Find("contentText").GetComponent<Text>().text);
        Assert.Equal("Yes", view.Find("okButton/Text").GetComponent<Text>().text);
        Assert.Equal("No", view.Find("cancelButton/Text").GetComponent<Text>().text);
        PopUpsManager.HidePopUps();
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void LanguageComponent_ReplacesAKnownKeyAndKeepsTheTextOtherwise()
    {
        Text[] texts = new Text[2];
        string[] keys = { "22", "no such key" };
        for (int i = 0; i < 2; i++)
        {
            // The text and key are set while the object is inactive, so LanguageComponent sees
            // them when it activates. Key "22" is found and replaced by Cancel, and the unknown
            // key keeps the authored text.
            GameObject obj = Scene.Make("text", null, false, typeof(Text), typeof(LanguageComponent));
            texts[i] = obj.GetComponent<Text>();
            texts[i].text = "authored";
            obj.GetComponent<LanguageComponent>().key = keys[i];
            obj.SetActive(true);
        }

        Assert.Equal("Cancel", texts[0].text);
        Assert.Equal("authored", texts[1].text);
    }
}
