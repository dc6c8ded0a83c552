/*
 * Does the engine's part and no more: builds the first scene as Unity would load it, runs a frame,
 * then for each argument taps the button at that path under the UI root and runs a frame, and
 * prints what is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene hierarchy by hand and drives it from the command line. FirstScene.Build creates
/// the manager, the camera and a UI root whose children are views found by name, and returns that
/// root. Main runs one frame so the start can open its first view. It then taps each argument's
/// button under the root, with a frame after each tap, and prints the open views with their texts
/// and sprites. Last it prints the coins, the sound flag, any opened address and the clip played.
/// </summary>
public static class FirstScene
{
    /// <summary>
    /// Manager with GameManager and AudioSource; the main camera with Camera and Canvas; the UI
    /// root with ViewManager holding the views the start reaches, inactive. Returns the UI root.
    /// </summary>
    public static Transform Build()
    {
        // Manager and UI are created inactive and only switched on at the end, once every view
        // they look up by name exists.
        GameObject manager = Make("Manager", null, false, typeof(AudioSource), typeof(GameManager));
        GameObject camera = Make("Main Camera", null, true, typeof(Camera), typeof(Canvas));
        camera.tag = "MainCamera";
        Transform ui = Make("UI", null, false, typeof(ViewManager)).transform;

        Transform startMenu = View<StartMenuView>(ui, "startMenuView");
        foreach (string button in new[] { "startButton", "moreGameButton", "likeButton", "soundOffButton", "soundOnButton", "removeAdButton", "Btn_Privacy" })
        {
            // These buttons sit under an inactive view, so they are not active in the hierarchy
            // and cannot be tapped until the start menu is opened.
            Make(button, startMenu, true, typeof(Image), typeof(Button), typeof(ButtonAudio));
        }
        Transform banners = View<LocalBannerView>(ui, "localBannerView");
        foreach (string slot in new[] { "topBanner", "centerBanner", "bottomBanner" })
        {
            Make(slot, banners, true, typeof(Image), typeof(Button));
        }
        Transform popUps = View<PopUpsManager>(ui, "popUpsView");
        Make("titleText", popUps, true, typeof(Text));
        Make("contentText", popUps, true, typeof(Text));
        foreach (string button in new[] { "okButton", "cancelButton" })
        {
            // Each pop-up button gets a child named exactly "Text", which PopUpsManager.SetButton
            // finds to write the label.
            Make("Text", Make(button, popUps, true, typeof(Image), typeof(Button)).transform, true, typeof(Text));
        }
        Transform plot = View<PlotView>(ui, "plotView");
        Make("nameText", plot, true, typeof(Text));
        Make("dialogueText", plot, true, typeof(Text));
        Make("nextButton", plot, true, typeof(Image), typeof(Button));
        // Views the start menu opens that have no class in this code: blank placeholders.
        View<BaseView>(ui, "levelSelectPannal");
        View<BaseView>(ui, "removeAdView");

        // The manager goes first, so its listeners are added before the UI root's components wake.
        manager.SetActive(true);
        ui.gameObject.SetActive(true);
        return ui;
    }

    public static GameObject Make(string name, Transform parent, bool active, params Type[] components)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        obj.transform.SetParent(parent);
        foreach (Type type in components)
        {
            obj.AddComponent(type);
        }
        return obj;
    }

    /// <summary>
    /// Every view carries an Image beside its view class and starts inactive, so it appears only
    /// when "openView" activates it.
    /// </summary>
    public static Transform View<T>(Transform ui, string name) where T : BaseView
    {
        return Make(name, ui, false, typeof(Image), typeof(T)).transform;
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        Transform ui = FirstScene.Build();
        // The first frame lets GameManager.Start send "openView" for the start menu.
        Time.Frame(0.1f);
        foreach (string path in args)
        {
            // The path is relative to the UI root, for example "startMenuView/startButton".
            Transform button = ui.Find(path);
            // A missing, non-button or hidden target ends the run with exit code 1 and skips the
            // remaining taps.
            if (button == null || button.GetComponent<Button>() == null || !button.gameObject.activeInHierarchy)
            {
                Console.WriteLine("No button to tap at " + path);
                return 1;
            }
            Console.WriteLine("Tap " + path);
            button.GetComponent<Button>().onClick.Invoke();
            Time.Frame(0.1f);
        }

        Console.WriteLine("Open views:");
        for (int i = 0; i < ui.childCount; i++)
        {
            Transform view = ui.GetChild(i);
            // activeSelf is enough here because the UI root itself is active.
            if (!view.gameObject.activeSelf)
            {
                continue;
            }
            Console.WriteLine("  " + view.name);
            // The list includes the view itself, so its own Image is skipped by the item != view
            // check; inactive children are left out by default.
            foreach (Transform item in view.GetComponentsInChildren<Transform>())
            {
                Text text = item.GetComponent<Text>();
                Image image = item.GetComponent<Image>();
                if (text != null)
                {
                    Console.WriteLine("    " + item.name + ": " + text.text);
                }
                else if (item != view && image != null && image.sprite != null)
                {
                    Console.WriteLine("    " + item.name + ": " + image.sprite.name);
                }
            }
        }
        // Mediator.GetValue gives null for a key never set, which prints as an empty value.
        Console.WriteLine("Coins: " + Mediator.GetValue("coin"));
        Console.WriteLine("Sound on: " + Mediator.GetValue("soundOn"));
        Console.WriteLine("Address opened: " + (Application.openedURL ?? "none"));
        AudioClip clip = GameObject.Find("Manager").GetComponent<AudioSource>().clip;
        Console.WriteLine("Clip played: " + (clip == null ? "none" : clip.name));
        return 0;
    }
}
