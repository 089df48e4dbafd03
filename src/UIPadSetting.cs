/*
 * Connects a controller settings page to Global.config. OnEnable sets the ranges and values of
 * three sliders, the states of three left/right toggles, and activates slot 6. Each change handler
 * copies one control back into the config and sets mModify, which OnDisable checks before saving.
 * OnKeyboardSetting swaps this page for the keyboard page. mIsSetting and settingCallback follow
 * the same enter/Cancel pattern as the other setting pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPadSetting : MonoBehaviour {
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
    /// Page that OnKeyboardSetting activates in place of this one.
    /// </summary>
    public UIKeyboardSetting uiKeyboardSetting;

    /// <summary>
    /// Flags are reset on each show, so only changes made during this visit cause a save. Slots 0
    /// to 2 must be SelectableSlider and slots 3 to 5 LeftRightSelectable, or the as casts return
    /// null and throw.
    /// </summary>
    void OnEnable() {

        menuListGroup.SetInteractive(true);
        menuListGroup.Init();
        mModify = false;

        mIsSetting = false;

        // Range is set before value on each slider because a Unity Slider clamps its value to the
        // current min and max. For example, a cursor speed of 8 assigned while the range was 1 to
        // 5 would be cut to 5. Cursor speed uses 5 to 10 and both stick speeds use 1 to 5.
        EventDispatcher.Dispatch(new EventObject("setting_content_active", true));

        (menuListGroup.selectAbles[0] as SelectableSlider).slider.minValue = 5;
        (menuListGroup.selectAbles[0] as SelectableSlider).slider.maxValue = 10;
        (menuListGroup.selectAbles[0] as SelectableSlider).slider.value = Global.config.VirtualMouseSpeed;

        (menuListGroup.selectAbles[1] as SelectableSlider).slider.minValue = 1;
        (menuListGroup.selectAbles[1] as SelectableSlider).slider.maxValue = 5;
        (menuListGroup.selectAbles[1] as SelectableSlider).slider.value = Global.config.JoypadVertivalSpeed;

        (menuListGroup.selectAbles[2] as SelectableSlider).slider.minValue = 1;
        (menuListGroup.selectAbles[2] as SelectableSlider).slider.maxValue = 5;
        (menuListGroup.selectAbles[2] as SelectableSlider).slider.value = Global.config.JoypadHorizontalSpeed;

        // Each toggle shows index 1 for true and 0 for false, the same mapping the handlers use
        // when writing back.
        LeftRightSelectable joypadHorizontalReversalSelectable = (menuListGroup.selectAbles[3] as LeftRightSelectable);
        joypadHorizontalReversalSelectable.SelectIndex = Global.config.JoyPadHorizontalReversal ? 1 : 0;

        LeftRightSelectable joypadVertivalReversalSelectable = (menuListGroup.selectAbles[4] as LeftRightSelectable);
        joypadVertivalReversalSelectable.SelectIndex = Global.config.JoyPadVertivalReversal ? 1 : 0;

        LeftRightSelectable joypadVibrationSelectable = (menuListGroup.selectAbles[5] as LeftRightSelectable);
        joypadVibrationSelectable.SelectIndex = Global.config.JoyPadVibrationEnable ? 1 : 0;

        // Slot 6 is activated on every show and is not read by any handler here.
        menuListGroup.selectAbles[6].gameObject.SetActive(true);
    }

    void OnDisable() {

        EventDispatcher.Dispatch(new EventObject("setting_content_active", false));

        if (mModify) {
            Global.config.Save();
        }
    }

#region OnValueChangeEvents
    /// <summary>
    /// The equality test keeps mModify false when the slider reports its current value, such as
    /// when OnEnable assigns the stored speed. Only a real difference marks the page for saving.
    /// </summary>
    public void OnValueChangedCursorSpeed() {
        float value = (this.menuListGroup.selectAbles[0] as SelectableSlider).slider.value;
        if (Global.config.VirtualMouseSpeed != value) {
            mModify = true;
            Global.config.VirtualMouseSpeed = value;
        }
    }

    public void OnValueChangedVerticalSpeed() {
        float value = (this.menuListGroup.selectAbles[1] as SelectableSlider).slider.value;
        if (Global.config.JoypadVertivalSpeed != value) {
            mModify = true;
            Global.config.JoypadVertivalSpeed = value;
        }
    }

    public void OnValueChangedHorizontalSpeed() {
        float value = (this.menuListGroup.selectAbles[2] as SelectableSlider).slider.value;
        if (Global.config.JoypadHorizontalSpeed != value) {
            mModify = true;
            Global.config.JoypadHorizontalSpeed = value;
        }
    }

    /// <summary>
    /// The reversal and vibration handlers mark the page modified unconditionally and store index
    /// above 0 as true.
    /// </summary>
    public void OnValueChangedHorizontalReversal() {
        mModify = true;
        Global.config.JoyPadHorizontalReversal = (this.menuListGroup.selectAbles[3] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedVertivalReversal() {
        mModify = true;
        Global.config.JoyPadVertivalReversal = (this.menuListGroup.selectAbles[4] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

    public void OnValueChangedVibration() {
        mModify = true;
        Global.config.JoyPadVibrationEnable = (this.menuListGroup.selectAbles[5] as LeftRightSelectable).SelectIndex > 0 ? true : false;
    }

#endregion

#region OnClickEvents

    /// <summary>
    /// This page is deactivated first, so its OnDisable runs: it broadcasts false and saves if
    /// needed before the keyboard page is enabled.
    /// </summary>
    public void OnKeyboardSetting() {
        gameObject.SetActive(false);
        uiKeyboardSetting.gameObject.SetActive(true);
    }

#endregion

#region 输入事件

    /// <summary>
    /// Cancel always plays the click sound. It only restores the menu, sets msg.proceed and reports
    /// false when the page had been entered through OnSubmitPadSetting.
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
    /// Sets the flag that the next Cancel in OnInputEvent checks, and reports true to the listener.
    /// </summary>
    public void OnSubmitPadSetting() {
        mIsSetting = true;
        if (settingCallback != null) {
            settingCallback.Invoke(true);
        }
    }
}
