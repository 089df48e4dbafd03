/*
 * Binds the lobby sound panel's three on/off selectors and three volume sliders to the global
 * config. Awake wires each control to its handler once. OnEnable copies the stored values into the
 * controls. Each change writes back to the config and reapplies the audio settings straight away.
 * The config is only saved to storage when the panel is disabled.
 */
using UnityEngine;

public class UILobbySoundSetting : UILobbyMonobehaviour
{
    //=============================================
    // UIVariable
    //=============================================

    private UILobbySoundSettingVariable variable;
    public UILobbySoundSettingVariable Variable
    {
        get { return variable; }
        set { variable = value; }
    }

    //=============================================
    // UnityCallback
    //=============================================

    private void Awake()
    {
        variable = GetComponent<UILobbySoundSettingVariable>();

        #region Listener Connecting
        variable.V_EnableMaster.onValueChanged.AddListener((int sel) => { OnValueChangedMuteMaster(sel); });
        variable.V_MasterVolume.onValueChanged.AddListener((float val) => { OnValueChangedMasterVolume(val); });
        variable.V_EnableEffect.onValueChanged.AddListener((int sel) => { OnValueChangedMuteEffect(sel); });
        variable.V_EffectVolume.onValueChanged.AddListener((float val) => { OnValueChangedEffectVolume(val); });
        variable.V_EnableBGM.onValueChanged.AddListener((int sel) => { OnValueChangedMuteBGM(sel); });
        variable.V_BGMVolume.onValueChanged.AddListener((float val) => { OnValueChangedBGMVolume(val); });
        #endregion
    }

    private void OnEnable()
    {
        variable.V_EnableMaster.selected = Global.config.enableMaster ? 1 : 0;
        variable.V_MasterVolume.value = Global.config.masterVolume;
        variable.V_EnableEffect.selected = Global.config.enableEffect ? 1 : 0;
        variable.V_EffectVolume.value = Global.config.effectVolume;
        variable.V_EnableBGM.selected = Global.config.enableBGM ? 1 : 0;
        variable.V_BGMVolume.value = Global.config.bgmVolume;
    }

    private void OnDisable()
    {
        // Changes take effect live but are only persisted here, so closing the panel is what keeps
        // them.
        Global.config.Save();
    }

    //=============================================
    // UIEventHandler
    //=============================================

    public void OnValueChangedMuteMaster(int sel)
    {
        // Reads the control's current selection rather than sel; 0 mutes the channel and any value
        // above zero enables it.
        Global.config.enableMaster = variable.V_EnableMaster.selected > 0 ? true : false;
        Global.UpdateAudioSettings();
    }
    public void OnValueChangedMasterVolume(float value)
    {
        // The slider's own value is stored as given, with no clamping or scaling here.
        Global.config.masterVolume = variable.V_MasterVolume.value;
        Global.UpdateAudioSettings();
    }
    public void OnValueChangedMuteEffect(int sel)
    {
        Global.config.enableEffect = variable.V_EnableEffect.selected > 0 ? true : false;
        Global.UpdateAudioSettings();
    }
    public void OnValueChangedEffectVolume(float value)
    {
        Global.config.effectVolume = variable.V_EffectVolume.value;
        Global.UpdateAudioSettings();
    }
    public void OnValueChangedMuteBGM(int sel)
    {
        Global.config.enableBGM = variable.V_EnableBGM.selected > 0 ? true : false;
        Global.UpdateAudioSettings();
    }
    public void OnValueChangedBGMVolume(float value)
    {
        Global.config.bgmVolume = variable.V_BGMVolume.value;
        Global.UpdateAudioSettings();
    }

    /// <summary>
    /// Returns early if Awake has not yet run, because variable is only assigned there.
    /// </summary>
    public void SoundSettingTranslation()
    {
        if (variable == null)
            return;

        variable.V_EnableMaster.WSelectButtonTranslation();
        variable.V_MasterVolume.WSliderTranslation();

        variable.V_EnableEffect.WSelectButtonTranslation();
        variable.V_EffectVolume.WSliderTranslation();

        variable.V_EnableBGM.WSelectButtonTranslation();
        variable.V_BGMVolume.WSliderTranslation();
    }
}
