/*
 * Enums shared by the scripts. LocalBannerView compares LocalBannerPosition by name. PropsType,
 * ConsumType, ProductType1 and AssetBundleNames name no member anywhere in the code, so they have
 * none.
 */
public enum LocalBannerPosition
{
    Top,
    Bottom,
    All
}

public enum Direction
{
    Up,
    Down,
    Left,
    Right
}

public enum RouteType
{
    Loop,
    Yoyo
}

public enum LaserType
{
    Up,
    Down,
    Left,
    Right
}

public enum PropsType
{
}

public enum ConsumType
{
}

public enum ProductType1
{
}

public enum AssetBundleNames
{
}
