/*
 * Base class for lobby panels: routes Button, Toggle and Slider events to virtual handlers that do
 * nothing unless a subclass overrides them.
 */
using UnityEngine;

public class UILobbyMonobehaviour : MonoBehaviour
{
	protected virtual void SetButtonListener(UnityEngine.UI.Button button)
	{
		// Removes listeners added from script first, so calling this again leaves one handler
		// instead of stacking them.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() =>
		{
			// The lambda captures the control, so one override can tell several controls apart.
			this.OnClickButton(button);
		});
	}

	protected virtual void SetToggleListener(UnityEngine.UI.Toggle toggle)
	{
		toggle.onValueChanged.RemoveAllListeners();
		toggle.onValueChanged.AddListener((bool value) =>
		{
			this.OnValueChangedToggle(toggle, value);
		});
	}

	protected virtual void SetSliderListener(UnityEngine.UI.Slider slider)
	{
		slider.onValueChanged.RemoveAllListeners();
		slider.onValueChanged.AddListener((float value) =>
		{
			this.OnValueChangedSlider(slider, value);
		});
	}

	protected virtual void OnClickButton (UnityEngine.UI.Button button)
	{
	}

	protected virtual void OnValueChangedToggle (UnityEngine.UI.Toggle toggle, bool value)
	{
	}

	protected virtual void OnValueChangedSlider (UnityEngine.UI.Slider slider, float value)
	{
	}
}
