public enum FootAudioType
{
    Wood,
    Stone,
    Tile,
    Carpet,
    Vent,
    Maze,
    Water,
}

/// <summary>
/// 좌우 발을 식별합니다.
/// </summary>
public enum FootDir
{
    Left,
    Right,
}
