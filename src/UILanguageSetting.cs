/*
 * Connects a settings page of left/right pickers to Global.config. OnEnable resets the page and
 * copies eleven config values into the menu slots by fixed index. Each change handler writes its
 * slot back to the config, applies it where needed, and sets mModify. OnDisable saves the config
 * only when mModify is set. OnSubmitLanguageSetting sets mIsSetting and reports true through
 * settingCallback. A later Cancel input clears it, re-initialises the menu and reports false.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILanguageSetting : MonoBehaviour {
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

    /// <summary>
    /// Both flags are reset on every enable, so the save in OnDisable reflects only changes made
    /// during this visit. Slot indexes 0 to 10 are fixed. Every slot must be a LeftRightSelectable,
    /// or the as cast yields null and the next member access throws.
    /// </summary>
    void OnEnable() {

        menuListGroup.SetInteractive(true);
        menuListGroup.Init();
        mModify = false;

        mIsSetting = false;

        // Paired with the false broadcast in OnDisable, so listeners see one true and one false
        // for each show and hide of this page.
        EventDispatcher.Dispatch(new EventObject("setting_content_active", true));

        LeftRightSelectable languageSelectable = menuListGroup.GetSelectable(0) as LeftRightSelectable;
        // The option list is filled before the selection is set, so SelectIndexByDataIndex can
        // find the entry whose data index equals config.language.
        languageSelectable.SetTextLanguaage();
        languageSelectable.SelectIndexByDataIndex = Global.config.language;

        LeftRightSelectable dialogSelectable = menuListGroup.GetSelectable(1) as LeftRightSelectable;
        // A value of true for disableDialog is shown as index 1. OnValueChangedDialog maps any
        // index above 0 back to true.
        dialogSelectable.SelectIndex = Global.config.disableDialog ? 1 : 0;

        LeftRightSelectable voiceSelectable = menuListGroup.GetSelectable(2) as LeftRightSelectable;
        voiceSelectable.SetVoiceLanguaage();
        voiceSelectable.SelectIndex = Global.config.voice;

        LeftRightSelectable tutorialSelectable = menuListGroup.GetSelectable(3) as LeftRightSelectable;
        // This slot is inverted: disableTutorial true shows index 0. OnValueChangedTutorial maps
        // index 0 back to disableTutorial true and index 1 to false.
        tutorialSelectable.SelectIndex = Global.config.disableTutorial ? 0 : 1;

        LeftRightSelectable bloomSelectable = menuListGroup.GetSelectable(4) as LeftRightSelectable;
        bloomSelectable.SelectIndex = Global.config.bloomEffect ? 1 : 0;

        LeftRightSelectable ssaoSelectable = menuListGroup.GetSelectable(5) as LeftRightSelectable;
        ssaoSelectable.SelectIndex = Global.config.ssao ? 1 : 0;

        LeftRightSelectable dofSelectable = menuListGroup.GetSelectable(6) as LeftRightSelectable;
        dofSelectable.SelectIndex = Global.config.depthOfField ? 1 : 0;

        LeftRightSelectable shadowSelectable = menuListGroup.GetSelectable(7) as LeftRightSelectable;
        shadowSelectable.SelectIndex = Global.config.shadow ? 1 : 0;

        LeftRightSelectable resolutionSelectable = menuListGroup.GetSelectable(8) as LeftRightSelectable;
        // Resolution options are built before the stored resolutionIndex is selected, so the index
        // refers to the freshly built list.
        resolutionSelectable.SetResolution();
        resolutionSelectable.SelectIndex = Global.config.resolutionIndex;

        LeftRightSelectable frameSelectable = menuListGroup.GetSelectable(9) as LeftRightSelectable;
        // Only exactly 30 selects index 0. Any other stored rate, for example 45, shows index 1,
        // and OnValueChangeFrame turns index 1 into 60.
        frameSelectable.SelectIndex = Global.config.frameRates == 30 ? 0 : 1;

        LeftRightSelectable fullScreenSelectable = menuListGroup.GetSelectable(10) as LeftRightSelectable;
        fullScreenSelectable.SelectIndex = Global.config.FullScreen ? 1 : 0;
    }

    /// <summary>
    /// Saving waits until the page is hidden, so several changes made in one visit produce one Save
    /// call.
    /// </summary>
    void OnDisable() {

        EventDispatcher.Dispatch(new EventObject("setting_content_active", false));

        if (mModify) {
            Global.config.Save();
        }
    }

#region OnValueChangeEvents
    /// <summary>
    /// Reads the option's data index rather than its position, matching SelectIndexByDataIndex in
    /// OnEnable. The equality check skips the reload when the user lands back on the current
    /// language.
    /// </summary>
    public void OnChangeLanguage() {
        int language = (this.menuListGroup.GetSelectable(0) as LeftRightSelectable).GetSelectData().index;
        if (Global.config.language != language) {
            mModify = true;
            // The config is updated before LoadDataFiles, so the reload reads the new language.
            // The "language_change" event and LanguageChange then relabel other listeners and this
            // page's own pickers.
            Global.config.language = language;
            Global.LoadDataFiles();
            EventDispatcher.Dispatch(new EventObject("language_change"));
            LanguageChange();
        }
    }

    /// <summary>
    /// Same pattern as the language handler but for voice: it reloads data files only when the data
    /// index actually differs, and relabels nothing.
    /// </summary>
    public void OnChangeVoice() {
        int voice = (this.menuListGroup.GetSelectable(2) as LeftRightSelectable).GetSelectData().index;
        if (Global.config.voice != voice) {
            mModify = true;
            Global.config.voice = voice;
            Global.LoadDataFiles();
        }
    }

    public void OnValueChangedDialog() {
        mModify = true;
        Global.config.disableDialog = (this.menuListGroup.selectAbles[1] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedTutorial() {
        mModify = true;
        Global.config.disableTutorial = (this.menuListGroup.selectAbles[3] as LeftRightSelectable).SelectIndex > 0 ? false : true;
    }

    public void OnValueChangedBloom() {
        mModify = true;
        Global.config.bloomEffect = (this.menuListGroup.selectAbles[4] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedSSAO() {
        mModify = true;
        Global.config.ssao = (this.menuListGroup.selectAbles[5] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedDOF() {
        mModify = true;
        Global.config.depthOfField = (this.menuListGroup.selectAbles[6] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedShadow() {
        mModify = true;
        // A single picker drives two config fields, charShadow and shadow, with the same value.
        // OnEnable reads only shadow.
        Global.config.charShadow = (this.menuListGroup.selectAbles[7] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        Global.config.shadow = Global.config.charShadow;
    }

    public void OnValueChangeResolution() {
        int resolutionIndex = (this.menuListGroup.GetSelectable(8) as LeftRightSelectable).GetSelectData().index;
        // mModify is set even when the index is unchanged, so this handler alone triggers a save
        // on hide. The player settings are reapplied only on a real change.
        mModify = true;
        if (Global.config.resolutionIndex != resolutionIndex) {
            mModify = true;
            Global.config.resolutionIndex = resolutionIndex;
            Global.UpdatePlayerSettings();
        }
    }

    public void OnValueChangeFrame() {
        mModify = true;
        // Index 0 maps to 30 and any higher index to 60. SetFrame applies the new rate immediately
        // instead of waiting for the save.
        bool highFrameRate = (this.menuListGroup.selectAbles[9] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        if (!highFrameRate) {
            Global.config.frameRates = 30;
        } else {
            Global.config.frameRates = 60;
        }
        Global.SetFrame();
    }

    public void OnValueChangeFullScreen() {
        mModify = true;
        // UpdatePlayerSettings is called on every change so the screen mode switches at once.
        Global.config.FullScreen = (this.menuListGroup.selectAbles[10] as LeftRightSelectable).SelectIndex > 0 ? true : false;
        Global.UpdatePlayerSettings();
    }

#endregion

    /// <summary>
    /// Collects every LeftRightSelectable below this object, inactive ones included because of the
    /// true argument, and refreshes its label. The outer loop repeats the full pass once per direct
    /// child, so with three children each label is updated three times. With no children, nothing
    /// is updated.
    /// </summary>
    public void LanguageChange() {
        for (int i = 0; i < transform.childCount; i++) {
            LeftRightSelectable[] selectables = gameObject.GetComponentsInChildren<LeftRightSelectable>(true);
            foreach (LeftRightSelectable selectable in selectables) {
                selectable.UpdateLabel();
            }
        }
    }

#region 输入事件

    /// <summary>
    /// The click sound plays on every Cancel. State changes only while mIsSetting is true. In that
    /// case msg.proceed is set to true and the callback reports false. Cancel while not setting
    /// leaves msg unchanged.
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
    /// Marks the page as being edited so that the next Cancel is handled by OnInputEvent above.
    /// </summary>
    public void OnSubmitLanguageSetting() {
        mIsSetting = true;
        if (settingCallback != null) {
            settingCallback.Invoke(true);
        }
    }
}
