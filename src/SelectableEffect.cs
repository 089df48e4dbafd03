/*
 * Drives a colour tween on a Selectable's target graphic: Awake aims and disables it, StartEffect
 * restarts it, and StopEffect resets and disables it.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

[RequireComponent(typeof(uTweenColorEx))]
[RequireComponent(typeof(Selectable))]
public class SelectableEffect : MonoBehaviour {
	private uTweenColorEx mTweenColor;

	void Awake()
	{
		Selectable selectable = this.GetComponent<Selectable> ();

		mTweenColor = this.GetComponent<uTweenColorEx> ();
		mTweenColor.target = selectable.targetGraphic.transform;
		mTweenColor.enabled = false;
	}

	public void StartEffect()
	{
		// Guards calls made before Awake has cached the tween.
		if( mTweenColor )
		{
			mTweenColor.enabled = true;
			mTweenColor.ReStart();
		}
	}
	public void StopEffect()
	{
		if( mTweenColor )
		{
			mTweenColor.SetCurrentValueToStart();
			mTweenColor.enabled = false;
		}
	}
}
