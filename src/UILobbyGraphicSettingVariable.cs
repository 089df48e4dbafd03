/*
 * Holds the inspector references for the graphics panel's selectors, its two brightness sliders
 * and the gamma object; UILobbyGraphicSetting fetches it in Awake.
 */
using UnityEngine;

public class UILobbyGraphicSettingVariable : MonoBehaviour
{
	public WSelectButton V_Resolution;
	public WSelectButton V_Prologue;
	public WSelectButton V_AntiAliasing;
	public WSelectButton V_Shadow;
	public WSelectButton V_DynamicLight;
	public WSelectButton V_DepthOfField;
	public WSelectButton V_BloomEffect;
	public WSelectButton V_SSAO;
	public WSelectButton V_ScreenFilter;
	public WSelectButton V_FullScreen;
	public WSlider V_Brightness;
	public WSlider V_BrightnessforPS4;

	public GameObject GammaObject;
}
