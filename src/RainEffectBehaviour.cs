/*
 * Turns a rain particle system and its sound on only while a target comes within maxDistance. Each
 * instance adds itself to the shared effects list on Awake, and some outside caller runs OnUpdate
 * on every entry. Indoors, the rain counts only when the target is on the same floor band, and
 * then only horizontal distance matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
public class RainEffectBehaviour : MonoBehaviour
{
	/// <summary>
	/// Every instance adds itself here in Awake, so callers can loop over all rain sources.
	/// </summary>
	public static List<RainEffectBehaviour> effects = new List<RainEffectBehaviour>();

	public ParticleSystem particle;

	public AudioSource audio;

	private bool isOn;

	private float minHeight;

	private float maxHeight;

	private static float distance;

	private static Vector3 vec = Vector3.zero;

	public float maxDistance = 5f;

	private void Awake()
	{
		if (this.particle != null)
		{
			this.particle.gameObject.SetActive(false);
		}
		if (this.audio != null)
		{
			this.audio.gameObject.SetActive(false);
		}
		// Floors are treated as 3 units tall; for floor 2 the band runs from 2.9 to 6, and the
		// -0.1 lets a target standing exactly on the floor count.
		this.minHeight = (float)(GameHelper.GetCurrentFloor(base.transform.position) - 1) * 3f - 0.1f;
		this.maxHeight = (float)(GameHelper.GetCurrentFloor(base.transform.position) - 1) * 3f + 3f;
		RainEffectBehaviour.effects.Add(this);
	}

	public void OnUpdate(Transform target, bool isOpenSpace)
	{
		// Infinity is the default, so a target outside the floor band always switches the effect
		// off.
		RainEffectBehaviour.distance = float.PositiveInfinity;
		if (isOpenSpace)
		{
			RainEffectBehaviour.vec = target.transform.position - base.transform.position;
			RainEffectBehaviour.distance = RainEffectBehaviour.vec.sqrMagnitude;
		}
		else if (target.position.y > this.minHeight && target.position.y < this.maxHeight)
		{
			RainEffectBehaviour.vec = target.transform.position - base.transform.position;
			// Ignoring height here means only horizontal distance counts indoors.
			RainEffectBehaviour.vec.y = 0f;
			RainEffectBehaviour.distance = RainEffectBehaviour.vec.sqrMagnitude;
		}
		// Both sides are squared, so no square root is needed; isOn makes the objects change only
		// when the state flips.
		if (RainEffectBehaviour.distance < this.maxDistance * this.maxDistance)
		{
			if (!this.isOn)
			{
				if (this.particle != null)
				{
					this.particle.gameObject.SetActive(true);
				}
				if (this.audio != null)
				{
					this.audio.gameObject.SetActive(true);
				}
				this.isOn = true;
			}
		}
		else if (this.isOn)
		{
			if (this.particle != null)
			{
				this.particle.gameObject.SetActive(false);
			}
			if (this.audio != null)
			{
				this.audio.gameObject.SetActive(false);
			}
			this.isOn = false;
		}
	}
}
