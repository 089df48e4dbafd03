/*
 * Stand-in for the Colorful image-effect components (CC_Levels, CC_RadialBlur,
 * CC_BrightnessContrastGamma): camera components that keep the values the game sets and draw nothing.
 * Defaults are the neutral settings (gamma 1, no brightness change, blur centred on the screen).
 */
using UnityEngine;

public class CC_Levels : MonoBehaviour
{
	public float inputGammaL = 1f;
	public float inputGammaR = 1f;
	public float inputGammaG = 1f;
	public float inputGammaB = 1f;
}

public class CC_RadialBlur : MonoBehaviour
{
	public float amount = 0.1f;
	public Vector2 center = new Vector2(0.5f, 0.5f);
}

public class CC_BrightnessContrastGamma : MonoBehaviour
{
	public float brightness = 0f;
}
