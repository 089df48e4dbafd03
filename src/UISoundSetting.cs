/*
 * Connects a sound settings page to Global.config. OnEnable reads three on/off toggles and three
 * volume sliders into the menu. Each handler writes its control back, calls
 * Global.UpdateAudioSettings so the change is heard immediately, and marks the page modified.
 * OnDisable saves once if anything changed. mIsSetting and settingCallback follow the same
 * enter/Cancel pattern as the other setting pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoundSetting : UILobbyMonobehaviour {
    /// <summary>
    /// 菜单选择组
    /// </summary>
    public MenuListGroup menuListGroup;

    /// <summary>
    /// 是否设置通知
    /// </summary>
    bool mIsSetting = false;

    /// <summary>
    /// 点击按钮通知
    /// </summary>
    public SettingEvent settingCallback;

    /// <summary>
    /// 设置修改标记
    /// </summary>
    bool mModify = false;

#region 声音设置勾选框

    /// <summary>
    /// Slots alternate by pair: toggles sit at even indexes 0, 2 and 4, and each toggle's volume
    /// slider follows at 1, 3 and 5. The sliders keep whatever range is set on the component,
    /// because no min or max is assigned here.
    /// </summary>
    void OnEnable() {
        menuListGroup.SetInteractive(true);
        menuListGroup.Init();
        mModify = false;
        mIsSetting = false;

        EventDispatcher.Dispatch(new EventObject("setting_content_active", true));

        (menuListGroup.selectAbles[0] as LeftRightSelectable).SelectIndex = Global.config.enableMaster ? 1 : 0;

        (menuListGroup.selectAbles[2] as LeftRightSelectable).SelectIndex = Global.config.enableEffect ? 1 : 0;

        (menuListGroup.selectAbles[4] as LeftRightSelectable).SelectIndex = Global.config.enableBGM ? 1 : 0;

        (menuListGroup.selectAbles[1] as SelectableSlider).slider.value = Global.config.masterVolume;

        (menuListGroup.selectAbles[3]  as SelectableSlider).slider.value = Global.config.effectVolume;

        (menuListGroup.selectAbles[5] as SelectableSlider).slider.value = Global.config.bgmVolume;
    }

#endregion

    /// <summary>
    /// The save is deferred to hide time, so dragging a slider through many values results in one
    /// Save.
    /// </summary>
    void OnDisable() {

        EventDispatcher.Dispatch(new EventObject("setting_content_active", false));

        if (mModify) {
            Global.config.Save();
        }
    }

#region OnValueChangeEvents
    /// <summary>
    /// Each toggle handler stores index above 0 as enabled, then reapplies audio at once, before
    /// the config is saved.
    /// </summary>
    public void OnMasterSoundState() {
        mModify = true;
        Global.config.enableMaster = (this.menuListGroup.selectAbles[0] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        Global.UpdateAudioSettings();
    }

    public void OnEffectSoundState() {
        mModify = true;
        Global.config.enableEffect = (this.menuListGroup.selectAbles[2] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        Global.UpdateAudioSettings();
    }

    public void OnBGMSoundState() {
        mModify = true;
        Global.config.enableBGM = (this.menuListGroup.selectAbles[4] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        Global.UpdateAudioSettings();
    }

    /// <summary>
    /// The float argument is not used; the handler reads the slider directly. The inequality check
    /// means a slider event that repeats the stored value neither marks the page modified nor
    /// reapplies audio.
    /// </summary>
    public void OnValueChangedMasterVolume(float value) {
        float masterVolume = (this.menuListGroup.selectAbles[1] as SelectableSlider).slider.value;
        if (Global.config.masterVolume != masterVolume) {
            mModify = true;
            Global.config.masterVolume = masterVolume;
            Global.UpdateAudioSettings();
        }
    }

    public void OnValueChangedEffectVolume(float value) {
        float effectVolume = (this.menuListGroup.selectAbles[3] as SelectableSlider).slider.value;
        if (Global.config.effectVolume != effectVolume) {
            mModify = true;
            Global.config.effectVolume = effectVolume;
            Global.UpdateAudioSettings();
        }
    }

    public void OnValueChangedBGMVolume(float value) {
        float bgmVolume = (this.menuListGroup.selectAbles[5] as SelectableSlider).slider.value;
        if (Global.config.bgmVolume != bgmVolume) {
            mModify = true;
            Global.config.bgmVolume = bgmVolume;
            Global.UpdateAudioSettings();
        }
    }

#endregion

#region 输入事件

    /// <summary>
    /// Cancel always plays the click sound. Only while mIsSetting is true does it re-enable and
    /// re-init the menu, set msg.proceed and report false to the listener.
    /// </summary>
    void OnInputEvent(InputEventMessage msg) {

        switch (msg.type) {
            case InputEventType.Cancel:
                WGUI.PlaySound("button_click2");
                if (mIsSetting) {
                    mIsSetting = false;
                    menuListGroup.SetInteractive(true);
                    menuListGroup.Init();
                    msg.proceed = true;
                    if (settingCallback != null) {
                        settingCallback.Invoke(false);
                    }
                }
                break;
        }
    }

#endregion
    /// <summary>
    /// Sets the flag checked by the Cancel branch in OnInputEvent and reports true.
    /// </summary>
    public void OnSubmitSoundSetting() {
        mIsSetting = true;
        if (settingCallback != null) {
            settingCallback.Invoke(true);
        }
    }
}
