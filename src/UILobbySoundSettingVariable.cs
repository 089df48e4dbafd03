/*
 * Inspector references for the sound panel: one on/off selector and one volume slider each for
 * master, effect and BGM audio.
 */
using UnityEngine;

public class UILobbySoundSettingVariable : MonoBehaviour
{
    //=============================================
    // UIVariable
    //=============================================

    public WSelectButton V_EnableMaster;
    public WSlider V_MasterVolume;
    public WSelectButton V_EnableEffect;
    public WSlider V_EffectVolume;
    public WSelectButton V_EnableBGM;
    public WSlider V_BGMVolume;
}
