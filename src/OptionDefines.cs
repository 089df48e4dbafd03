/// <summary>
/// Option enums for resolution, texture quality, vsync and voice, with implicit values starting at
/// 0.
/// </summary>
public enum Resolution
{
    Native,
    SD,
    HD,
    FHD,
    QHD,
}

public enum TextureQuality
{
    FullRes,
    HalfRes,
    QuaterRes,
    EighthRes,
}

public enum VSyncCount
{
    Disable,
    EveryVBlank,
    EverySecondVBlank,
}

public enum Voice
{
    Korean = 0,
    /// <summary>
    /// Shares 0 with Korean, so the two names are one value, and Max ends up as 3.
    /// </summary>
    Japanese = 0,
    English = 1,
    Chinese = 2,

    Max
}
