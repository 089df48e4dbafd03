/*
 * Tints every Graphic under target (target itself and, with includeChildren, its children) from
 * one colour to another as the tween advances; SelectableEffect uses it to pulse a button's
 * graphic. SetCurrentValueToStart puts the start colour back, so a stopped effect leaves the
 * graphics as they began.
 */
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	[AddComponentMenu("uTools/Tween/Tween Color Ex(uTools)")]
	public class uTweenColorEx : uTweener
	{
		public Color from = Color.white;
		public Color to = Color.white;
		public Transform target;
		public bool includeChildren = false;

		Graphic[] mGraphics;
		Transform mGraphicsOf;

		Graphic[] CacheGraphics
		{
			get
			{
				Transform t = (target != null) ? target : transform;
				if (mGraphics == null || mGraphicsOf != t)
				{
					mGraphicsOf = t;
					mGraphics = includeChildren ? t.GetComponentsInChildren<Graphic>(true) : t.GetComponents<Graphic>();
				}
				return mGraphics;
			}
		}

		public Color value
		{
			set
			{
				foreach (Graphic graphic in CacheGraphics)
				{
					graphic.color = value;
				}
			}
		}

		protected override void OnUpdate(float factor, bool isFinished)
		{
			value = Color.Lerp(from, to, factor);
		}

		public void SetCurrentValueToStart()
		{
			value = from;
		}

		public static uTweenColorEx Begin(GameObject go, Color from, Color to, float duration = 1f, float delay = 0f)
		{
			uTweenColorEx tween = uTweener.Begin<uTweenColorEx>(go, duration);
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
