/*
 * Serializable configuration holding ad-network placement ids and store identifiers as strings for
 * iOS and Android, plus a deleteData flag. Each platform group lists the same kinds of ids.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class GameSetting
{

    public string admobIosUnitId;

    public string admobIosSmartBannerUnitId;

    public string admobIosIntersUnitId;

    public string vungleIosPlacementId;

    public string vungleIosRewardPlacementId;

    public string vungleIosAppId;

    public string unityIosAdsGameId;

    public string unityIosPlacementId;

    public string requestId;

    public string iosDeveloperId;

    public string iosAppId;

    /// <summary>
    /// Android group, mirroring the iOS fields above in the same order.
    /// </summary>
    public string admobAndroidUnitId;

    public string admobAndroidSmartBannerUnitId;

    public string admobAndroidIntersUnitId;

    public string vungleAndroidPlacementId;

    public string vungleAndroidRewardPlacementId;

    public string vungleAndroidAppId;

    public string unityAndroidAdsGameId;

    public string unityAndroidPlacementId;

    public string androidDeveloperId;

    public string androidAppId;

    public bool deleteData;
}
