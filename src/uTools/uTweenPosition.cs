/*
 * Moves a RectTransform's anchored position from one point to another as the tween advances.
 * target redirects the tween to another RectTransform; without it the tween's own is moved.
 * Begin gets the component from uTweener.Begin and sets its endpoints and timing.
 */
using UnityEngine;

namespace uTools
{
	[AddComponentMenu("uTools/Tween/Tween Position(uTools)")]
	public class uTweenPosition : uTweener
	{
		public Vector3 from;
		public Vector3 to;
		public RectTransform target;

		RectTransform mRectTransform;

		public RectTransform cacheRectTransform
		{
			get
			{
				mRectTransform = (target != null) ? target : GetComponent<RectTransform>();
				return mRectTransform;
			}
		}

		public Vector3 value
		{
			get { return cacheRectTransform.anchoredPosition3D; }
			set { cacheRectTransform.anchoredPosition3D = value; }
		}

		protected override void OnUpdate(float factor, bool isFinished)
		{
			value = from + factor * (to - from);
		}

		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
		{
			uTweenPosition tween = uTweener.Begin<uTweenPosition>(go, duration);
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.delay = delay;

			if (duration <= 0f)
			{
				tween.Sample(1f, true);
				tween.enabled = false;
			}
			return tween;
		}
	}
}
