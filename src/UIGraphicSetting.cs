/*
 * Runs the brightness page: on enable it loads the saved gamma into the slider, shows the preview
 * and resets the selectable group. Slider changes write the config and the preview at once, and
 * the config is saved on disable only if something changed. OnSubmitGraphicSetting and a Cancel
 * input switch an adjusting state on and off, and settingCallback reports each switch.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SettingEvent : UnityEvent<bool>
{
}

public class UIGraphicSetting : MonoBehaviour
{
    public SelectableGroup selectAbleGroup;
    public SelectableSlider gammaSlider;
    public CC_Levels levels;
    public GameObject gammaRender;
    private bool mIsSetting;
    public SettingEvent settingCallback;
    void OnEnable()
    {
        mIsSetting = false;
        mModify = false;
        EventDispatcher.Dispatch(new EventObject("setting_content_active",true));
        gammaSlider.slider.value = Global.config.gamma;
        gammaRender.SetActive(true);

        selectAbleGroup.SetInteractive(true);
        selectAbleGroup.Init();
    }

    void OnDisable()
    {
        EventDispatcher.Dispatch(new EventObject("setting_content_active", false));
        // mModify is set only by a real gamma change, so simply opening and closing the page saves
        // nothing.
        if (mModify)
        {
           Global.config.Save();
        }
        if (gammaRender)
        {
            gammaRender.SetActive(false);
        }
    }

    public void OnChangedGammaValue()
    {
        float value = gammaSlider.slider.value;
        // Equal values are skipped so reloading the slider does not count as a change; the mapping
        // gives inputGammaL 0.6 at 0, 0.9 at 0.5 and 1.2 at 1.
        if (Global.config.gamma != value)
        {
            mModify = true;
            Global.config.gamma = value;
            levels.inputGammaL = 0.6f + value * 0.6f;
            Global.UpdatePlayerSettings();
        }
    }

    void OnInputEvent(InputEventMessage msg)
    {
        InputEventType eventType = msg.type;

        switch (eventType)
        {
            case InputEventType.Cancel:
                {
                    WGUI.PlaySound("button_click2");
                    // Cancel is marked proceed only while adjusting; otherwise the message is left
                    // as it came.
                    if (mIsSetting)
                    {
                        mIsSetting = false;
                        selectAbleGroup.Init();
                        msg.proceed = true;

                        if (settingCallback != null)
                            settingCallback.Invoke(false);
                    }
                }
                break;
        }
    }

    private bool mModify;

    public void OnSubmitGraphicSetting()
    {
        mIsSetting = true;
        if (settingCallback != null)
            settingCallback.Invoke(true);
    }
}
