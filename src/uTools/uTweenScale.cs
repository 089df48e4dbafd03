/*
 * Grows or shrinks a RectTransform's local scale between two vectors as the tween advances, using
 * the same Begin setup as the other tweens.
 */
using UnityEngine;


namespace uTools
{

    [AddComponentMenu("uTools/Tween/Tween Scale(uTools)")]
    public class uTweenScale : uTweener
    {

        RectTransform mRectTransform;
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.one;

        public RectTransform cachedRectTransform
        {
            get
            {
                // The RectTransform is looked up on first use only and then reused.
                if (mRectTransform == null)
                {
                    mRectTransform = GetComponent<RectTransform>();
                }
                return mRectTransform;
            }
        }


        public Vector3 value
        {
            get
            {
                return cachedRectTransform.localScale;
            }
            set
            {
                cachedRectTransform.localScale = value;
            }
        }
        protected override void OnUpdate(float factor, bool isFinished)
        {
            // The blend is plain arithmetic and is not clamped. With from (0,0,0), to (1,1,1) and
            // factor 0.25 it gives (0.25,0.25,0.25), and a factor above 1 overshoots.
            value = from + factor * (to - from);
        }


        static public uTweenScale Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenScale tween = uTweener.Begin<uTweenScale>(go, duration);

            tween.from = from; //기본패턴
            tween.to = to;
            tween.duration = duration;
            tween.delay = delay;

            // A non-positive duration skips the animation: the end scale is written immediately.
            if (duration <= 0f)
            {
                tween.Sample(1f, true);
                tween.enabled = false;
            }

            return tween;
        }








    }
}
