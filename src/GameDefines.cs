/*
 * Shared game types: inspector-serializable structs for linking and light settings, a packed sync
 * struct, and map, scene and token enums.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
public struct LinkInfo
{
    public string parentName;
    public GameObject prefab;
    public GameObject instanceObject;
}

public enum MapType
{
    None = 0,

    /// <summary>
    /// Values continue from 100, so MainBuilding2 is 101 and Ceramic is 105.
    /// </summary>
    MainBuilding1 = 100,
    MainBuilding2,
    NewBuilding,
    Hall,
    Maze,
    Ceramic,

    /// <summary>
    /// Numbering restarts at 500, so Intro is 501, Ending is 502 and Max is 503, which is not a
    /// member count.
    /// </summary>
    Openning = 500,
    Intro,
    Ending,

    Max
}

public enum SceneType
{
    None,
    Login,
    Lobby,
    Stage,
    Game,
    Cutscene,

    Max
}

public enum SchoolEventType
{
    Market = 1,
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SyncData
{
    public bool active;
}

public enum TEXTVIER_DIRECTION
{
    TEXTVIRE_DIRECTION_HORIZONTAL,
    TEXTVIER_DIRECTION_VERTICAL,
}

public enum TokenType
{
    Comma,
    Quote,
    Value,
}

[Serializable]
public struct TreeManGroggyLightSetting
{
    public Color color;
    public float intensity;
}
