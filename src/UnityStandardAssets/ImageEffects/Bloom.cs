/*
 * Integer-backed options for how bloom blends onto the screen and whether HDR is used.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode : int
    {
        Screen = 0,
        Add = 1
    }

    public enum HDRBloomMode : int
    {
        Auto = 0,
        On = 1,
        Off = 2
    }
}
