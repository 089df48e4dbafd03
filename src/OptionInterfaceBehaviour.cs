/*
 * Binds the options panel to Global.config. Enabling copies the config into the controls. Every
 * frame the controls are written back and player settings are reapplied, and disabling saves the
 * config.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionInterfaceBehaviour : MonoBehaviour {

    public Toggle[] languages;
    public Toggle[] controlTypes;
    public Slider sightSensitivity;
    public Toggle highQualityTexture;
    public Toggle antiAliasing;
    public Toggle anisotropicFiltering;
    public Toggle animationBlend;
    public Toggle screenEffect;
    public Slider gamma;
    public Toggle enableSound;
    public Toggle enableMusic;
    public Slider musicVolume;

    void OnEnable ()
    {
        UpdateUI();
    }

    void OnDisable()
    {
        Global.config.Save();
    }

    public void UpdateUI()
    {
        languages[Global.config.language].isOn = true;

        // Sensitivity maps piecewise onto the slider: 0.5 to 1 fills its lower half and 1 to 2 its
        // upper half. ApplyToConfig uses the inverse, so 0.8 gives 0.375, and 0.375 gives back
        // 0.8.
        sightSensitivity.value = Global.config.controlSensitivity < 1.0f ? (Global.config.controlSensitivity-0.5f)/Global.config.controlSensitivity : Global.config.controlSensitivity*0.5f; 
        highQualityTexture.isOn = Global.config.textureQuality == 0;
        antiAliasing.isOn = Global.config.antiAliasing;
        anisotropicFiltering.isOn = Global.config.anisotropicFiltering > 0;
        animationBlend.isOn = Global.config.blendWeights > 2;
        screenEffect.isOn = Global.config.screenEffect;
        gamma.value = Global.config.gamma;
    }

    public void ApplyToConfig()
    {
        // The last toggle that is on wins; if none is on, the language stays as it was.
        for(int i = 0; i < languages.Length; ++i)
        {
            if(languages[i].isOn)
            {
                Global.config.language = i;
            }
        }

        Global.config.controlSensitivity = sightSensitivity.value < 0.5f ? 0.5f / (1.0f - sightSensitivity.value) : sightSensitivity.value*2.0f;
        Global.config.textureQuality = highQualityTexture.isOn ? 0 : 1;
        Global.config.antiAliasing = antiAliasing.isOn;
        Global.config.anisotropicFiltering = anisotropicFiltering.isOn ? 1 : 0;
        // Blend weights are stored as 4 when on and 2 when off, which matches the greater-than-two
        // test in UpdateUI.
        Global.config.blendWeights = animationBlend.isOn ? 4 : 2;
        Global.config.screenEffect = screenEffect.isOn;
        Global.config.gamma = gamma.value;
    }

    void Update()
    {
        ApplyToConfig();
        Global.UpdatePlayerSettings();
    }
}
