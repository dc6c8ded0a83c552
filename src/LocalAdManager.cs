/*
 * Keeps one lazily created shared instance that loads banner entries from the localBannerInfo JSON
 * file under Text/ and splits them by type. ShowLocalBanner first hides any shown banner. It then
 * uses Mediator messages to open the view and show a randomly chosen entry of the requested type,
 * and records that entry in banner. Init must run first, or the lists stay empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tools.Json;
using UnityEngine;

public class LocalAdManager
{
    private static LocalAdManager instance;
    private List<LocalBanner> allBanner = new List<LocalBanner>();
    private List<LocalBanner> bannerList = new List<LocalBanner>();
    private List<LocalBanner> cubeBannerList = new List<LocalBanner>();

    private LocalBanner banner;

    public static LocalAdManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LocalAdManager();

        }
        return instance;
    }

    public void Init()
    {
        allBanner = JsonFile.ReadFromFile<JsonList<LocalBanner>>("Text/", "localBannerInfo").ToList();
        bannerList = allBanner.FindAll((obj) =>
        {
            return (obj.type == LocalBannerType.Banner);
        });
        cubeBannerList = allBanner.FindAll((obj) =>
        {
            return (obj.type == LocalBannerType.CubeBanner);
        });
    }

    public void ShowLocalBanner(LocalBannerType type, LocalBannerPosition position)
    {
        HideLocalBanner();
        Mediator.SendMassage("openView", "localBannerView");
        // Types other than these two open the view without sending a banner.
        switch (type)
        {
            case LocalBannerType.Banner:
                {
                    // Random.Range with ints excludes the max, so four banners give index 0 to 3;
                    // an empty list gives 0 and the indexing throws.
                    int index = UnityEngine.Random.Range(0, bannerList.Count);
                    Mediator.SendMassage("showLocalBanner", new Args(bannerList[index], type, position));
                    banner = bannerList[index];
                }
                break;
            case LocalBannerType.CubeBanner:
                {
                    int index = UnityEngine.Random.Range(0, cubeBannerList.Count);
                    Mediator.SendMassage("showLocalBanner", new Args(cubeBannerList[index], type, position));
                    banner = cubeBannerList[index];
                }
                break;
        }
    }

    public void HideLocalBanner()
    {
        Mediator.SendMassage("hideLocalBanner");
    }
}
