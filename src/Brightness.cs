/*
 * Sets the brightness of the linked CC_BrightnessContrastGamma effect to the slider value whenever
 * the slider moves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class Brightness : MonoBehaviour
{
    void Start()
    {
        slider = GetComponent<Slider>();
        slider.onValueChanged.AddListener((float a) => { OnValueChanged(); });
    }
	public CC_BrightnessContrastGamma _brightness_shader;
    Slider slider;
    public void OnValueChanged()
    {
        _brightness_shader.brightness = slider.value;
    }
}
