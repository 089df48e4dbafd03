/*
 * Names the sound bundles and hash files; a language suffix from SOUND_LAN_PATH fills each {0}
 * slot.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AssetBundleConstants
{
    public static string[] DEFAULT_SOUND_BUNDLE_NAMES = { "sound0.unity3d", "sound_bgm.unity3d" };

    public static string[] SOUND_BUNDLE_NAMES =
    {
        "sound_cinema{0}0.unity3d",
        "sound_cinema{0}1.unity3d",
        "sound_cinema{0}2.unity3d",
        "sound_cinema{0}3.unity3d",
        "sound_interactive{0}.unity3d",
        "sound_voice{0}0.unity3d",
    };

    public static string[] SOUND_LAN_PATH = { "", "_en", "_ch" };

    public const string HASH_NAME = "Hash.xml";

    public const string SOUND_HASH_NAME = "Sound{0}.xml";

    public static string GetSoundHashName(int language)
    {
        // Language 1 gives "Sound_en.xml" and 0 gives "Sound.xml"; an index outside 0 to 2 throws
        // IndexOutOfRangeException.
        return string.Format(SOUND_HASH_NAME, SOUND_LAN_PATH[language]);
    }
}
