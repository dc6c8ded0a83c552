/*
 * Shows and hides the bottom banner. No ad network is on these machines, so the banner is a house
 * banner from LocalAdManager.
 */
public class AdManager
{
    private static AdManager m_Instance;

    public static AdManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AdManager();
            }
            return m_Instance;
        }
    }

    public void ShowBannerAd()
    {
        LocalAdManager.GetInstance().ShowLocalBanner(LocalBannerType.Banner, LocalBannerPosition.Bottom);
    }

    public void HidenBottomBanner()
    {
        LocalAdManager.GetInstance().HideLocalBanner();
    }
}
