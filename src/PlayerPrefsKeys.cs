/*
 * Holds the PlayerPrefs key names for saved flags and settings, so every read and write of a
 * setting uses the same string.
 */
using UnityEngine;

public class PlayerPrefsKeys  {

    public const string PREV_PLAY_GAME = "prev_play_game";
    public const string TUTORIAL_CLEAR = "tutorial_clear";
    public const string COSTUME_VIEW_INDEX = "costume_view_index";
    public const string CONSENT_TERMS = "consent_terms";

    public const string ASSETBUNDLE_CHECK_COMPLETE = "assetbundle_check_complete";
}
