/*
 * Keeps Global.config in step with the lobby graphics panel. Awake hides the selector widgets,
 * shows the gamma object and connects the second brightness slider to OnValueChangedBrightness.
 * OnEnable writes fixed selections and the saved gamma into the widgets and shows GammaRender;
 * OnDisable saves the config and hides it again. Update watches Screen.fullScreen for changes made
 * outside the panel and copies them into the config and the fullscreen selector, setting
 * bKeyboardEvent so the next OnValueChangedFullScreen call is skipped instead of writing the value
 * back. Each handler stores a selector index or slider value in Global.config, and some then call
 * Global.UpdatePlayerSettings.
 */
using UnityEngine;

public class UILobbyGraphicSetting : UILobbyMonobehaviour
{
	private UILobbyGraphicSettingVariable variable;
	public CC_Levels levels;
	public GameObject GammaRender;

	/// <summary>
	/// Set by Update when the fullscreen state changed outside the panel; the next
	/// OnValueChangedFullScreen call clears it and returns without writing anything.
	/// </summary>
	private bool bKeyboardEvent;

	public UILobbyGraphicSettingVariable Variable
	{
		get { return variable; }
		set { variable = value; }
	}

	private void Awake()
	{
		variable = GetComponent<UILobbyGraphicSettingVariable>();
		variable.V_Resolution.gameObject.SetActive(false);
		variable.V_Prologue.gameObject.SetActive(false);
		variable.V_AntiAliasing.gameObject.SetActive(false);
		variable.V_Shadow.gameObject.SetActive(false);
		variable.V_DynamicLight.gameObject.SetActive(false);
		variable.V_DepthOfField.gameObject.SetActive(false);
		variable.V_BloomEffect.gameObject.SetActive(false);
		variable.V_SSAO.gameObject.SetActive(false);
		variable.V_ScreenFilter.gameObject.SetActive(false);
		variable.V_FullScreen.gameObject.SetActive(false);
		variable.V_Brightness.gameObject.SetActive(false);
		variable.GammaObject.SetActive(true);

		// Only this slider is wired from code here, so it drives gamma even though V_Brightness is
		// the one that was hidden.
		variable.V_BrightnessforPS4.onValueChanged.AddListener((float sel) =>
		{
			this.OnValueChangedBrightness(sel);
		});

		//gamma navigation disable
		UnityEngine.UI.Navigation tempNavi = variable.V_BrightnessforPS4.navigation;
		// Navigation is a struct, so a copy is changed and assigned back; with mode None,
		// directional input does not move focus off the slider.
		tempNavi.mode = UnityEngine.UI.Navigation.Mode.None;
		variable.V_BrightnessforPS4.navigation = tempNavi;
	}

	private void OnEnable()
	{
		// These selections are fixed and do not read Global.config; the selectors themselves were
		// hidden in Awake.
		variable.V_Resolution.SelectByUserData(3);
		variable.V_Prologue.selected = 1;
		variable.V_AntiAliasing.selected = 1;
		variable.V_Shadow.selected = 1;
		variable.V_DynamicLight.selected = 1;
		variable.V_DepthOfField.selected = 1;
		variable.V_BloomEffect.selected = 1;
		variable.V_SSAO.selected = 1;
		variable.V_ScreenFilter.selected = 1;

		variable.V_FullScreen.selected = 1;
		variable.V_Brightness.value = Global.config.gamma;
		variable.V_BrightnessforPS4.value = Global.config.gamma;

		GammaRender.SetActive(true);
	}

	private void OnDisable()
	{
		Global.config.Save();

		if (GammaRender != null)
		{
			GammaRender.SetActive(false);
		}
	}

	private void Update()
	{
		// Mirrors outside fullscreen changes into the config and the selector, e.g. one made with
		// a keyboard shortcut.
		if (Screen.fullScreen != Global.config.FullScreen)
		{
			bKeyboardEvent = true;
			Global.config.FullScreen = Screen.fullScreen;
			variable.V_FullScreen.selected = (Global.config.FullScreen ? 1 : 0);
		}
	}


	#region Event Functions

	protected void OnValueChangedResolution(int sel)
	{
		// sel indexes the selector's values list; the config stores that entry's userData, not the
		// index.
		Global.config.resolution = variable.V_Resolution.values[sel].userData;
		Global.UpdatePlayerSettings();
	}

	protected void OnValueChangedPrologue(int sel)
	{
		// Any index above 0 counts as on, so 0 is off and 1 is on.
		Global.config.prologue = (sel > 0 ? true : false);
	}

	protected void OnValueChangedAntiAliasing(int sel)
	{
		Global.config.antiAliasing = (sel > 0 ? true : false);
		Global.UpdatePlayerSettings();
	}

	protected void OnValueChangedShadow(int sel)
	{
		Global.config.shadow = (sel > 0 ? true : false);
	}

	protected void OnValueChangedDynamicLights(int sel)
	{
		Global.config.dynamicLights = (sel > 0 ? true : false);
	}

	protected void OnValueChangedDepthOfField(int sel)
	{
		Global.config.depthOfField = (sel > 0 ? true : false);
	}

	protected void OnValueChangedBloomEffect(int sel)
	{
		Global.config.bloomEffect = (sel > 0 ? true : false);
	}

	protected void OnValueChangedSSAO(int sel)
	{
		Global.config.ssao = (sel > 0 ? true : false);
	}

	/// <summary>
	/// The brightness slider can only be used while the screen filter is on.
	/// </summary>
	protected void OnValueChangedScreenFilter(int sel)
	{
		Global.config.screenEffect = (sel > 0 ? true : false);
		Global.UpdatePlayerSettings();

		variable.V_Brightness.interactable = Global.config.screenEffect;
	}

	protected void OnValueChangedBrightness(float value)
	{
		Global.config.gamma = value;

		//0.6f ~ 1.2f
		levels.inputGammaL = 0.6f + (value *  (1.2f - 0.6f)); ;
		Global.UpdatePlayerSettings();
	}

	protected void OnValueChangedFullScreen(int sel)
	{
		// Consumes the one-shot flag from Update, so a change that came from Screen.fullScreen is
		// not pushed back to the screen.
		if (bKeyboardEvent)
		{
			bKeyboardEvent = false;
		}
		else
		{
			Global.config.FullScreen = (sel > 0 ? true : false);
			Screen.fullScreen = (sel > 0 ? true : false);
			Global.UpdatePlayerSettings();
		}
	}

	#endregion

	public void GraphicSettingTranslation()
	{
		// variable is set in Awake, so this returns at once if called before Awake has run; each
		// widget below is checked with Unity's bool operator for a missing reference.
		if (variable == null)
		{
			return;
		}
		
		if (variable.V_Resolution)
		{
			variable.V_Resolution.WSelectButtonTranslation();
		}

		if (variable.V_Prologue)
		{
			variable.V_Prologue.WSelectButtonTranslation();
		}

		if (variable.V_AntiAliasing)
		{
			variable.V_AntiAliasing.WSelectButtonTranslation();
		}

		if (variable.V_Shadow)
		{
			variable.V_Shadow.WSelectButtonTranslation();
		}

		if(variable.V_DynamicLight)
		{
			variable.V_DynamicLight.WSelectButtonTranslation();
		}

		if (variable.V_DepthOfField)
		{
			variable.V_DepthOfField.WSelectButtonTranslation();
		}

		if (variable.V_BloomEffect)
		{
			variable.V_BloomEffect.WSelectButtonTranslation();
		}

		if (variable.V_SSAO)
		{
			variable.V_SSAO.WSelectButtonTranslation();
		}

		if (variable.V_ScreenFilter)
		{
			variable.V_ScreenFilter.WSelectButtonTranslation();
		}
		
		if (variable.V_FullScreen)
		{			
			variable.V_FullScreen.WSelectButtonTranslation();
		}

		if (variable.V_Brightness)
		{
			variable.V_Brightness.WSliderTranslation();
		}
	}
}
