/*
 * Dissolves a ghost's mesh away. StartEffect(time) lowers _DissolvePower on the material of every
 * renderer at or below this object from 1 to 0 over time seconds (DissolveTest's direction),
 * switching them to dissolveShader first when one is set; a new start restarts the effect.
 * GhostSkinnyGirlBehaviour and GhostBlackboardGirlBehaviour call it; GhostLyingGirlBehaviour sends
 * "StartEffect" with the seconds to its mesh.
 */
using UnityEngine;
using System.Collections;

public class DissolveEffectBehaviour : MonoBehaviour
{
	public Shader dissolveShader;

	public void StartEffect(float time)
	{
		StopCoroutine("CoroutineEffect");
		StartCoroutine("CoroutineEffect", time);
	}

	IEnumerator CoroutineEffect(float time)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		if (dissolveShader != null)
		{
			for (int i = 0; i < renderers.Length; ++i)
				renderers[i].material.shader = dissolveShader;
		}

		float elapsed = 0f;
		while (true)
		{
			float power = time > 0f ? Mathf.Clamp01(1f - elapsed / time) : 0f;
			for (int i = 0; i < renderers.Length; ++i)
				renderers[i].material.SetFloat("_DissolvePower", power);

			if (power <= 0f)
				yield break;

			yield return null;
			elapsed += Time.deltaTime;
		}
	}
}
