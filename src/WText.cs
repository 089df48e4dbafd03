/*
 * Text label that, in play mode, replaces its wording with WGUI.LocalizationText(textLanguageID)
 * on Awake and again on each StringTranslation call; an empty ID keeps whatever text was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class WText : Text
{
    //=========================================================================
    /* 公開変数 */
    public string textLanguageID;
    //=========================================================================

    protected override void Awake()
    {
        base.Awake();
        // Edit mode returns here, so the serialized text stays as authored.
        if(!Application.isPlaying){ return; }

        if(!string.IsNullOrEmpty(textLanguageID)){
            text = WGUI.LocalizationText(textLanguageID);
        }
    }

    //多言語切り替え
    public void StringTranslation(){
        if(!string.IsNullOrEmpty(textLanguageID)){
            text = WGUI.LocalizationText(textLanguageID);
        }
    }
}
