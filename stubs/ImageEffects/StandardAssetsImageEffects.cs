/*
 * Stand-in for the Standard Assets image effects the main camera carries (Bloom, FXAA,
 * ScreenSpaceAmbientObscurance): the game switches them on and off (Behaviour.enabled) and sets Bloom's
 * threshold and intensity, so they are plain components that keep their values and draw nothing. Bloom's option enums (BloomScreenBlendMode, HDRBloomMode …)
 * are defined in the game's src/ and are not needed here.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour
	{
		public float bloomThreshold = 0.5f;
		public float bloomIntensity = 0.5f;
	}

	public class FXAA : MonoBehaviour { }

	public class ScreenSpaceAmbientObscurance : MonoBehaviour { }
}
