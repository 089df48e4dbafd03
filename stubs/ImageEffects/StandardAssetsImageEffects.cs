/*
 * Stand-in for the Standard Assets image effects the main camera carries (Bloom, FXAA,
 * ScreenSpaceAmbientObscurance): the game only switches them on and off (Behaviour.enabled), so they
 * are plain components that draw nothing. Bloom's option enums (BloomScreenBlendMode, HDRBloomMode …)
 * are defined in the game's src/ and are not needed here.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour { }

	public class FXAA : MonoBehaviour { }

	public class ScreenSpaceAmbientObscurance : MonoBehaviour { }
}
