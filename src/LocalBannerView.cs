/*
 * Shows locally stored promotional banners in three fixed slots when a "showLocalBanner"
 * notification arrives, hides them all on "hideLocalBanner", and opens the shown banner's link
 * when its slot is tapped. Awake finds each slot's image and button, hides the slots and registers
 * with Mediator. OnNotify loads a sprite from Resources and remembers the LocalBanner for that
 * slot, and the click handlers read that remembered entry. OnDestroy unregisters so Mediator stops
 * calling a destroyed view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalBannerView : BaseView, IListener , IBanner
{
    /// <summary>
    /// Each slot has an Image, a Button on the same object, and the LocalBanner last shown there.
    /// The banner fields stay null until a matching show notification arrives.
    /// </summary>
    Image topBanner;
    Image centerBanner;
    Image bottomBanner;

    Button topBannerBut;
    Button centerBannerBut;
    Button bottomBannerBut;

    LocalBanner topB;
    LocalBanner centerB;
    LocalBanner bottomB;

    void Awake()
    {
        this.topBanner = this.transform.Find("topBanner").GetComponent<Image>();
        this.centerBanner = this.transform.Find("centerBanner").GetComponent<Image>();
        this.bottomBanner = this.transform.Find("bottomBanner").GetComponent<Image>();

        this.topBannerBut = this.topBanner.transform.GetComponent<Button>();
        this.centerBannerBut = this.centerBanner.transform.GetComponent<Button>();
        this.bottomBannerBut = this.bottomBanner.GetComponent<Button>();

        this.topBannerBut.onClick.AddListener(OnTopBannerButClick);
        this.centerBannerBut.onClick.AddListener(OnCenterBannerButClick);
        this.bottomBannerBut.onClick.AddListener(OnBottomBannerButClick);

        // Slots start hidden, so nothing shows until a banner is assigned to it.
        this.topBanner.gameObject.SetActive(false);
        this.centerBanner.gameObject.SetActive(false);
        this.bottomBanner.gameObject.SetActive(false);

        Mediator.AddListener(this, "showLocalBanner", "hideLocalBanner");
    }
    void OnDestroy()
    {
        Mediator.RemoveListener(this);
    }


    public void OnNotify(string notify, object args)
    {
        switch (notify)
        {
            case "showLocalBanner":

                // args must be an Args whose list holds the LocalBanner, a placement kind and a
                // slot name in that order. Any other shape throws here or on the ToString calls
                // below.
                Args arg = args as Args;
                LocalBanner banner = arg.args[0] as LocalBanner;

                string bannerType = arg.args[1].ToString();
                string slot = arg.args[2].ToString();

                // "Banner" chooses top or bottom from the third value, while "CubeBanner" always
                // fills the center slot and ignores that value. "All" and unknown values change
                // nothing.
                switch (bannerType)
                {
                    case "Banner":
                        switch (slot)
                        {
                            case "Top":
                                this.topBanner.gameObject.SetActive(true);
                                // The path is Image/LocalBanner/ plus the banner's sprite name, so
                                // sprite "x" loads Image/LocalBanner/x. A missing resource assigns
                                // no sprite, but the slot is still activated.
                                this.topBanner.sprite = Resources.Load<Sprite>("Image/LocalBanner/" + banner.sprite);
                                topB = banner;
                                break;
                            case "Bottom":
                                this.bottomBanner.gameObject.SetActive(true);
                                this.bottomBanner.sprite = Resources.Load<Sprite>("Image/LocalBanner/" + banner.sprite);
                                bottomB = banner;
                                break;
                            case "All":
                                break;
                        }
                        break;
                    case "CubeBanner":
                        this.centerBanner.gameObject.SetActive(true);
                        this.centerBanner.sprite = Resources.Load<Sprite>("Image/LocalBanner/" + banner.sprite);
                        centerB = banner;
                        break;
                }
                break;
            // Hiding keeps topB, centerB and bottomB, so they are replaced only by the next show.
            case "hideLocalBanner":
                this.topBanner.gameObject.SetActive(false);
                this.centerBanner.gameObject.SetActive(false);
                this.bottomBanner.gameObject.SetActive(false);
                break;
        }
    }
    void OnTopBannerButClick()
    {
        // Guards against a slot tapped before any banner was assigned to it.
        if(topB == null)
        {
            return;
        }
        Application.OpenURL(topB.url);
    }
    void OnCenterBannerButClick()
    {
        if (centerB == null)
        {
            return;
        }
        Application.OpenURL(centerB.url);
    }
    void OnBottomBannerButClick()
    {
        if (bottomB == null)
        {
            return;
        }
        Application.OpenURL(bottomB.url);
    }
}
