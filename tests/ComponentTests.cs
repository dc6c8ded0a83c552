/*
 * Components: MulitComplete, JudgeOperation, asset bundles, tables, animations and fades.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a component with Scene.Inactive, sets its public fields, then calls
/// Scene.Activate, so the fields hold their values before activation.
/// </summary>
public class ComponentTests : SceneTest
{
    /// <summary>
    /// Keeps the args of the latest notification; the cast to Args throws InvalidCastException for
    /// any other args type.
    /// </summary>
    class Listener : IListener
    {
        public Args Last;

        public void OnNotify(string notify, object args) => Last = (Args)args;
    }

    /// <summary>
    /// Wraps an action in a UnityEvent so a test can count how often a component fires its result
    /// event.
    /// </summary>
    static UnityEvent Counter(Action action)
    {
        UnityEvent result = new UnityEvent();
        result.AddListener(() => action());
        return result;
    }

    /// <summary>
    /// Makes an active Image tinted white at the given alpha; alpha 0 gives an image that starts
    /// fully transparent.
    /// </summary>
    static Image Image(float alpha = 1)
    {
        Image image = Scene.Make("image", null, true, typeof(Image)).GetComponent<Image>();
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    static RectTransform Rect(string name) => (RectTransform)Scene.Make(name).transform;

    /// <summary>
    /// Rounds to two places so alphas built from many small float steps still compare exactly, for
    /// example 0.4999 reads as 0.5.
    /// </summary>
    static float Alpha(Graphic graphic, int frames)
    {
        Scene.Frames(frames);
        return (float)Math.Round(graphic.color.a, 2);
    }

    [Fact]
    public void MulitComplete_SwitchesOnlyAfterEnoughCompletions()
    {
        // With needNumber 2, the first complete() only counts; the second switches the close
        // object off and the open one on, and fires useRsult once.
        MulitComplete multi = Scene.Inactive<MulitComplete>();
        int results = 0;
        multi.needNumber = 2;
        multi.closeObjects = new[] { Scene.Make("close") };
        // Made inactive, so activeSelf being true later shows that complete() switched it on.
        multi.openObjects = new[] { Scene.Make("open", null, false) };
        multi.useRsult = new[] { Counter(() => results++) };
        Scene.Activate(multi);

        multi.complete();
        Assert.Equal(0, results);
        multi.complete();
        Assert.False(multi.closeObjects[0].activeSelf);
        Assert.True(multi.openObjects[0].activeSelf);
        Assert.Equal(1, results);
    }

    [Fact]
    public void JudgeOperation_PassesWhenBothLocksAreOpenAndFlashesWhenOnlyTheSwitchIs()
    {
        // With m_MaxKey 2 and key {1}, the rotate lock is right after one and three taps and wrong
        // after two, which sets up the three Judge calls below.
        LockRotateUnlock rotate = Scene.Inactive<LockRotateUnlock>(1);
        rotate.m_MaxKey = 2;
        rotate.m_Key = new[] { 1 };
        LockClickSwitch lockSwitch = Scene.Inactive<LockClickSwitch>(2);
        lockSwitch.m_Key = "01";
        JudgeOperation judge = Scene.Inactive<JudgeOperation>();
        int results = 0;
        judge.useRsult = Counter(() => results++);
        judge.isRun = Scene.Activate(rotate);
        judge.isLock = Scene.Activate(lockSwitch);
        judge.liquid3 = Image(0);
        Scene.Activate(judge);

        Scene.Tap(rotate, 0);
        // Only the rotate lock is right, so Judge fires no result and liquid3 does not flash: its
        // alpha is still 0 after 11 frames.
        judge.Judge();
        Assert.Equal(0f, Alpha(judge.liquid3, 11));
        Scene.Tap(lockSwitch, 0, 1);
        Scene.Tap(rotate, 0);
        // The switch now holds its key but the rotate lock is wrong: liquid3 rises within 3 frames
        // and is back at 0 eight frames later, with no result.
        judge.Judge();
        Assert.True(Alpha(judge.liquid3, 3) > 0);
        Assert.Equal(0f, Alpha(judge.liquid3, 8));
        Assert.Equal(0, results);
        Scene.Tap(rotate, 0);
        judge.Judge();
        Assert.Equal(1, results);
        Assert.Equal(1f, Alpha(judge.liquid3, 11));
    }

    /// <summary>
    /// ZipArchiveMode.Create fails on an existing file, so any old file is deleted first;
    /// File.Delete does nothing when there is none.
    /// </summary>
    static void Bundle(string folder, string name, string text)
    {
        File.Delete(folder + name);
        using (ZipArchive zip = ZipFile.Open(folder + name, ZipArchiveMode.Create))
        using (StreamWriter writer = new StreamWriter(zip.CreateEntry("note.txt").Open()))
        {
            writer.Write(text);
        }
    }

    [Fact]
    public void AssetBundleManager_LoadsBundlesAssetsAndLevelsAndRefusesUnknownBundles()
    {
        string folder = Application.streamingAssetsPath + "/AssetBundles/Android/";
        Directory.CreateDirectory(folder);
        // The bundle named after the platform folder gets the text manifest; bundles 0 and 1 get
        // the notes read back below.
        Bundle(folder, "Android", "manifest");
        Bundle(folder, "0", "zero");
        Bundle(folder, "1", "one");
        AssetBundleNames zero = (AssetBundleNames)0, one = (AssetBundleNames)1;
        Scene.Make("Manager");
        AssetBundleManager manager = AssetBundleManager.Instance;
        manager.Init();

        // Before bundle 0 is loaded the four load calls return null or change nothing, and three
        // of them write one line each to standard error, captured here and counted by newlines.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        SceneManager.LoadScene("Start");
        Assert.Null(manager.LoadAsset<TextAsset>(zero, "note"));
        Assert.Null(manager.LoadAssetAsync<TextAsset>(zero, "note"));
        manager.LoadLevel(zero, "Level1");
        Assert.Null(manager.LoadLevelAsync(zero, "Level1"));
        Console.SetError(error);
        Assert.Equal(3, log.ToString().Split('\n').Length - 1);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);

        // After a synchronous load the same calls work: the note reads zero and LoadLevel makes
        // Level1 the active scene.
        manager.LoadAssetBundle(zero);
        Assert.Equal("zero", manager.LoadAsset<TextAsset>(zero, "note").text);
        manager.LoadLevel(zero, "Level1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        AssetBundleCreateRequest request = manager.LoadAssetBundleAsync(one);
        // While bundle 1 is still loading, a second request hands back the same request object.
        Assert.Same(request, manager.LoadAssetBundleAsync(one));
        Assert.True(manager.IsLoadAseetBundle);
        Assert.False(manager.GetLoadedAssetBundle(one, out _));
        // One frame of 0.1 s finishes the load; asking again for an already loaded bundle then
        // gives null.
        Time.Frame(0.1f);
        Assert.False(manager.IsLoadAseetBundle);
        Assert.True(manager.GetLoadedAssetBundle(one, out _));
        Assert.Null(manager.LoadAssetBundleAsync(one));

        UnityEngine.Object asset = null;
        LoadAssetOperationBase load = manager.LoadAssetAsync<TextAsset>(one, "note", loaded => asset = loaded);
        int levels = 0;
        LoadOperationBase level = manager.LoadLevelAsync(one, "Level2", LoadSceneMode.Single, () => levels++);
        // The scene name changes at once, yet neither operation reports done until the next frame,
        // when the asset callback and the level callback each run once.
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(load.IsDown());
        Assert.False(level.IsDown());
        Time.Frame(0.1f);
        Assert.True(load.IsDown());
        Assert.Equal("one", ((TextAsset)asset).text);
        Assert.True(level.IsDown());
        Assert.Equal(1, levels);
    }

    [Fact]
    public void Tables_LoadNpcsAndBannersAndPropsCloneEveryField()
    {
        // NPC id 2 is named Butler in the loaded table; an id with no row gives null.
        NpcManager npcs = NpcManager.GetInstance();
        npcs.Init();
        Assert.Equal("Butler", npcs.GetNpc(2).name);
        Assert.Null(npcs.GetNpc(9));

        Listener listener = new Listener();
        Mediator.AddListener(listener, "showLocalBanner");
        LocalAdManager ads = LocalAdManager.GetInstance();
        ads.Init();
        // The banner goes out through showLocalBanner, with the banner in args[0] and the position
        // in args[2]; the CubeBanner entry has id 3.
        ads.ShowLocalBanner(LocalBannerType.CubeBanner, LocalBannerPosition.Top);
        Assert.Equal(3, ((LocalBanner)listener.Last.args[0]).id);
        Assert.Equal(LocalBannerPosition.Top, listener.Last.args[2]);
        ads.ShowLocalBanner(LocalBannerType.Banner, LocalBannerPosition.Bottom);
        Assert.Equal(LocalBannerType.Banner, ((LocalBanner)listener.Last.args[0]).type);
        Mediator.RemoveListener(listener);

        // Every field gets a distinct value, so a clone that copied one field into another would
        // fail; GetFields lists all public fields, so fields added to Props are checked too.
        Props props = new Props { id = 1, name = "key", icon = "keyIcon", usageCount = 2, resultCount = 3, resultId = 4, type = (PropsType)5, consumType = (ConsumType)6 };
        Props copy = props.Clone();
        Assert.NotSame(props, copy);
        Assert.All(typeof(Props).GetFields(), field => Assert.Equal(field.GetValue(props), field.GetValue(copy)));
    }

    [Fact]
    public void SpriteCyclers_StepThroughTheirSpritesAndFades()
    {
        Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite() };
        ExchangeImage cycler = Scene.Inactive<ExchangeImage>();
        cycler.images = Image();
        cycler.exchange = sprites;
        Exchangeimage2 hider = Scene.Inactive<Exchangeimage2>();
        hider.images = Image();
        hider.exchange = new[] { sprites[0], sprites[1] };
        ButterFlyAnim butterfly = Scene.Inactive<ButterFlyAnim>();
        butterfly.images = new[] { Image(0), Image(0) };
        Scene.Activate(cycler);
        Scene.Activate(hider);
        Scene.Activate(butterfly);

        // Two seconds a step: 7 frames of 0.3 s.
        Scene.Frames(7, 0.3f);
        // After 2.1 s both cyclers have stepped once, and the butterfly's first image is fading in
        // while the second stays clear.
        Assert.Same(sprites[1], cycler.images.sprite);
        Assert.Same(sprites[1], hider.images.sprite);
        Assert.True(butterfly.images[0].color.a > 0);
        Assert.Equal(0f, butterfly.images[1].color.a);
        // At 4.2 s the cycler shows sprite 2, the hider, past its two sprites, disables its image,
        // and the butterfly has moved to its second image.
        Scene.Frames(7, 0.3f);
        Assert.Same(sprites[2], cycler.images.sprite);
        Assert.False(hider.images.enabled);
        Assert.Equal(0f, butterfly.images[0].color.a);
        Assert.True(butterfly.images[1].color.a > 0);
        // At 5.4 s the hider is back at sprite 0; at 6.3 s the three-sprite cycler has wrapped to
        // sprite 0 and both butterfly images are clear.
        Scene.Frames(4, 0.3f);
        Assert.True(hider.images.enabled);
        Assert.Same(sprites[0], hider.images.sprite);
        Scene.Frames(3, 0.3f);
        Assert.Same(sprites[0], cycler.images.sprite);
        Assert.Equal(0f, butterfly.images[0].color.a + butterfly.images[1].color.a);
        // The butterfly stays clear through 11.1 s and has started again by 11.4 s.
        Scene.Frames(16, 0.3f);
        Assert.Equal(0f, butterfly.images[0].color.a);
        Scene.Frames(1, 0.3f);
        Assert.True(butterfly.images[0].color.a > 0);
    }

    [Fact]
    public void Movers_LineFollowsItsPointsSpinnerTurnsMagnetMovesWhileHeld()
    {
        Line line = Scene.Inactive<Line>();
        line.line = Rect("line");
        line.Point1 = Rect("p1");
        line.Point2 = Rect("p2");
        // Points at the origin and (30, 40) lie 50 apart, so the line's width becomes 50 while its
        // height stays 19.
        line.Point2.anchoredPosition = new Vector2(30, 40);
        PreloaderView spinner = Scene.Inactive<PreloaderView>();
        LockMozeButton button = Scene.Inactive<LockMozeButton>();
        button.m_Magnet = Scene.Make("magnet");
        button.m_Dir = Direction.Right;
        Scene.Activate(line);
        Scene.Activate(spinner);
        Scene.Activate(button);

        Time.Frame(0.5f);
        Assert.Equal(new Vector2(50, 19), line.line.sizeDelta);
        // Moving point 1 to (-30, -40) doubles the distance to 100.
        line.Point1.anchoredPosition = new Vector2(-30, -40);
        button.OnPointerDown(new PointerEventData());
        Scene.Frames(2, 0.5f);
        Assert.Equal(new Vector2(100, 19), line.line.sizeDelta);
        // The spinner has run 0.5 + 2 × 0.5 = 1.5 s, so -720 × 1.5 = -1080 degrees means it turns
        // -720 degrees a second.
        Assert.Equal(-720 * 1.5f, spinner.transform.localEulerAngles.z, 3);
        // Held for two 0.5 s frames, the magnet with m_Dir Right stands at x 0.8; after release,
        // two more frames leave it there.
        Assert.Equal(new Vector3(0.8f, 0, 0), button.m_Magnet.transform.localPosition);
        button.OnPointerUp(new PointerEventData());
        Scene.Frames(2, 0.5f);
        Assert.Equal(new Vector3(0.8f, 0, 0), button.m_Magnet.transform.localPosition);
        button.M_pos();
        Assert.Equal(new Vector3(-257, 400, 0), button.m_Magnet.transform.localPosition);
        button.M_pos2();
        Assert.Equal(new Vector3(-159, 246, 0), button.m_Magnet.transform.localPosition);
    }

    [Fact]
    public void Fades_ChangeAlphaOverTimeAndRaycastAtOnce()
    {
        Image image = Image();
        // A fade takes about ten frames: Hide is halfway, at 0.5, after 5 frames and done by 11.
        image.Hide();
        Assert.Equal(0.5f, Alpha(image, 5));
        // The bool sets raycastTarget at once, before any frame runs, while the alpha still fades.
        image.Show(false);
        Assert.False(image.raycastTarget);
        Assert.Equal(1f, Alpha(image, 11));
        image.Hide(true);
        Assert.True(image.raycastTarget);
        Assert.Equal(0f, Alpha(image, 11));
        image.ShowQuick();
        Assert.Equal(1f, Alpha(image, 2));
        image.HideQuick(false);
        Assert.False(image.raycastTarget);
        Assert.Equal(0f, Alpha(image, 2));
        image.Show();
        Assert.Equal(1f, Alpha(image, 11));
        image.HideQuick();
        Assert.Equal(0f, Alpha(image, 2));
        Assert.False(image.raycastTarget);
        image.Visiable(true);
        Assert.True(image.raycastTarget);
        image.Hide();
        image.Visiable();
        Assert.Equal(1f, Alpha(image, 11));
        // InVisiable sets alpha 0 without running a frame.
        image.InVisiable(false);
        Assert.False(image.raycastTarget);
        Assert.Equal(0f, Alpha(image, 0));
        image.Show();
        image.InVisiable();
        Assert.Equal(0f, Alpha(image, 11));

        // The same calls act on a Text with the same timing: 0.5 after 5 frames, settled by 11.
        Text text = Scene.Make("text", null, true, typeof(Text)).GetComponent<Text>();
        text.text = "1234";
        text.Hide(false);
        Assert.False(text.raycastTarget);
        Assert.Equal(0f, Alpha(text, 11));
        text.Show(true);
        Assert.True(text.raycastTarget);
        Assert.Equal(0.5f, Alpha(text, 5));
        text.InVisiable();
        Assert.Equal(0f, Alpha(text, 11));
        text.Show();
        Assert.Equal(1f, Alpha(text, 11));
        text.Hide();
        text.Visiable();
        Assert.Equal(1f, Alpha(text, 11));
        // PasswordRight keeps the digits for at least 3 frames and shows the check mark by the
        // sixth.
        text.PasswordRight();
        Scene.Frames(3);
        Assert.Equal("1234", text.text);
        Scene.Frames(3);
        Assert.Equal("✓", text.text);
    }
}
