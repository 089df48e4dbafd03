using UnityEngine;

public enum EnviormentAudioType
{
    OneShot,
    LoopEnd
}

public enum EnviormentAudioOutput
{
    TwoD,
    ThreeD
}
