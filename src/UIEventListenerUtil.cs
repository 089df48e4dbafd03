/*
 * Attaches a single handler to a button, toggle or slider and passes the control itself to it.
 * Existing runtime listeners are removed first, so calling again replaces the handler instead of
 * adding a second one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEventListenerUtil : MonoBehaviour 
{
	public delegate void	OnClickButton(Button button);
	public delegate void	OnValueChangedSlider(Slider slider, float value);
	public delegate void 	OnValueChangedToggle(Toggle toggle, bool value);

	public static void SetButtonListener(Button button, OnClickButton listener)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(()=>{listener(button);});
	}

	public static void SetToggleListener(Toggle toggle, OnValueChangedToggle listener)
	{
		toggle.onValueChanged.RemoveAllListeners();
		toggle.onValueChanged.AddListener((value)=>{listener(toggle, value);});
	}

	public static void SetSliderListener(Slider slider, OnValueChangedSlider listener)
	{
		slider.onValueChanged.RemoveAllListeners();
		slider.onValueChanged.AddListener((value)=>{listener(slider, value);});	
	}
}
