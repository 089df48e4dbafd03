/*
 * The base of the uTools tweens. While enabled it advances a factor from 0 to 1 over duration
 * seconds (after delay seconds), shaped by animationCurve, and hands it to OnUpdate, which each
 * tween turns into its value. loopStyle Once stops at the end (the component disables itself and
 * onFinished fires), Loop starts again from 0 and PingPong turns back. ReStart plays the tween
 * again from its start; Begin<T> gets (or adds) a tween on an object and starts it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	public abstract class uTweener : MonoBehaviour
	{
		public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		public LoopStyle loopStyle = LoopStyle.Once;
		public float delay = 0f;
		public float duration = 1f;
		public bool ignoreTimeScale = true;
		public UnityEvent onFinished = new UnityEvent();

		float mFactor = 0f;
		float mAmountPerDelta = 1000f;
		float mDuration = 0f;
		float mStartTime = -1f;
		bool mStarted = false;

		/// <summary> How far the tween has run, 0 to 1, before the curve. </summary>
		public float factor { get { return mFactor; } }

		/// <summary> The factor change per second; its sign is the play direction. </summary>
		public float amountPerDelta
		{
			get
			{
				if (mDuration != duration)
				{
					mDuration = duration;
					mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
				}
				return mAmountPerDelta;
			}
		}

		public PlayDirection direction { get { return (amountPerDelta < 0f) ? PlayDirection.Reverse : PlayDirection.Forward; } }

		protected virtual void Start()
		{
			Update();
		}

		protected virtual void Update()
		{
			float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

			if (!mStarted)
			{
				mStarted = true;
				mStartTime = time + delay;
			}
			if (time < mStartTime) return;

			mFactor += amountPerDelta * delta;

			if (loopStyle == LoopStyle.Loop)
			{
				if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			}
			else if (loopStyle == LoopStyle.PingPong)
			{
				if (mFactor > 1f)
				{
					mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
					mAmountPerDelta = -mAmountPerDelta;
				}
				else if (mFactor < 0f)
				{
					mFactor = -mFactor;
					mFactor -= Mathf.Floor(mFactor);
					mAmountPerDelta = -mAmountPerDelta;
				}
			}

			if (loopStyle == LoopStyle.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
			{
				mFactor = Mathf.Clamp01(mFactor);
				Sample(mFactor, true);
				enabled = false;
				onFinished.Invoke();
			}
			else
			{
				Sample(mFactor, false);
			}
		}

		/// <summary> Applies the tween at the given factor, through the curve. </summary>
		public void Sample(float factor, bool isFinished)
		{
			float val = Mathf.Clamp01(factor);
			val = (animationCurve != null && animationCurve.length > 0) ? animationCurve.Evaluate(val) : val;
			OnUpdate(val, isFinished);
		}

		/// <summary> Plays the tween again from its start, forward, waiting delay first. </summary>
		public void ReStart()
		{
			mStarted = false;
			mAmountPerDelta = Mathf.Abs(amountPerDelta);
			mFactor = 0f;
			Sample(mFactor, false);
			enabled = true;
		}

		protected abstract void OnUpdate(float factor, bool isFinished);

		/// <summary> The tween T on go (added when missing), reset and enabled to play over duration. </summary>
		public static T Begin<T>(GameObject go, float duration) where T : uTweener
		{
			T comp = go.GetComponent<T>();
			if (comp == null) comp = go.AddComponent<T>();

			comp.mStarted = false;
			comp.duration = duration;
			comp.mFactor = 0f;
			comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
			comp.enabled = true;
			return comp;
		}
	}
}
