/*
 * Serializable banner entry: an id, sprite name, url and a LocalBannerType tag.
 */
using UnityEngine;
[System.Serializable]
public class LocalBanner
{
    public int id;
    public string sprite;
    public LocalBannerType type;
    public string url;
}
//Banner类型
public enum LocalBannerType
{
    Image,
    Url,
    Sur,
    Banner,
    CubeBanner
}
