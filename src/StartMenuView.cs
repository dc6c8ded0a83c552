/*
 * Start menu that wires the play, sound, remove-ads, more-games, rating and privacy buttons. Sound
 * is shown as a pair of buttons with exactly one active: soundOnButton while sound is on and
 * soundOffButton while it is off. Tapping either one sends the opposite Mediator message and swaps
 * them. Awake syncs the pair with the stored "soundOn" value. OnOpened hides the bottom banner
 * each time the menu appears, and the play button shows the banner again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenuView : BaseView
{
    Button startButton;
    Button moreGameButton;
    Button likeButton;
    Button soundOffButton;
    Button soundOnButton;
    Button removeAdButton;
    Button BtnPrivacy;

    void Awake()
    {
        this.startButton = this.transform.Find("startButton").GetComponent<Button>();
        this.moreGameButton = this.transform.Find("moreGameButton").GetComponent<Button>();
        this.likeButton = this.transform.Find("likeButton").GetComponent<Button>();
        this.soundOffButton = this.transform.Find("soundOffButton").GetComponent<Button>();
        this.soundOnButton = this.transform.Find("soundOnButton").GetComponent<Button>();
        this.removeAdButton = this.transform.Find("removeAdButton").GetComponent<Button>();
        this.BtnPrivacy = this.transform.Find("Btn_Privacy").GetComponent<Button>();

        startButton.onClick.AddListener(OnStartButtonClick);
        moreGameButton.onClick.AddListener(OnMoreGameButtonClick);
        likeButton.onClick.AddListener(OnLikeButtonClick);
        soundOffButton.onClick.AddListener(OnSoundOffButtonClick);
        soundOnButton.onClick.AddListener(OnSoundOnButtonClick);
        removeAdButton.onClick.AddListener(OnRemoveAdButtonClick);
        BtnPrivacy.onClick.AddListener(Btn_Privacy);
        // This call must come after the lookups above, because it toggles both sound buttons.
        this.ShowSoundOnButton();
    }
    public override void OnOpened()
    {
        AdManager.Instance.HidenBottomBanner();
    }
    void ShowSoundOnButton()
    {
        // The value is compared as text, so only one that renders as "True" counts as on. Any
        // other value resends "soundOff" so the rest of the game matches the button shown.
        if (Mediator.GetValue("soundOn").ToString() == "True")
        {
            this.soundOnButton.gameObject.SetActive(true);
            this.soundOffButton.gameObject.SetActive(false);
        }
        else
        {
            Mediator.SendMassage("soundOff");
            this.soundOnButton.gameObject.SetActive(false);
            this.soundOffButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens level selection and brings back the banner that was hidden in OnOpened.
    /// </summary>
    void OnStartButtonClick()
    {
        Mediator.SendMassage("openView", "levelSelectPannal");
        AdManager.Instance.ShowBannerAd();
    }
    void OnMoreGameButtonClick()
    {
        Application.OpenURL("https://store.example/developer/10001");
    }
    void OnLikeButtonClick()
    {
        Application.OpenURL("https://store.example/app/10002");
    }
    /// <summary>
    /// This button is visible while sound is off, so tapping it turns sound on.
    /// </summary>
    void OnSoundOffButtonClick()
    {
        Mediator.SendMassage("soundOn");
        this.soundOnButton.gameObject.SetActive(true);
        this.soundOffButton.gameObject.SetActive(false);
    }
    void OnSoundOnButtonClick()
    {
        Mediator.SendMassage("soundOff");
        this.soundOnButton.gameObject.SetActive(false);
        this.soundOffButton.gameObject.SetActive(true);
    }
    void OnRemoveAdButtonClick()
    {
        Mediator.SendMassage("openView", "removeAdView");

    }
    public void Btn_Privacy()
    {
        Application.OpenURL("http://www.gamestudio.example/privacy.html");
    }
}
