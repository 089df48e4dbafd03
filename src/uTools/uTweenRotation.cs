/*
 * Drives a RectTransform's local rotation from one set of Euler angles to another as the tween
 * advances. Each update blends the angle vectors and then converts the result to a quaternion.
 * Begin gets the component from uTweener.Begin and sets its endpoints and timing. With a zero or
 * negative duration, Begin applies the end rotation at once and disables the component.
 */
using UnityEngine;

namespace uTools
{

    [AddComponentMenu("uTools/Tween/Tween Rotation(uTools)")]
    public class uTweenRotation : uTweener
    {
        public Vector3 from;
        public Vector3 to;

        RectTransform mRectTransfrom;
        public RectTransform target;

        public RectTransform cacheRectTransfrom
        {
            get
            {
                // Target is checked on every access, so assigning it later redirects the tween.
                // When it is null, the tween's own RectTransform is used.
                if (target == null)
                {
                    mRectTransfrom = GetComponent<RectTransform>();
                }
                else
                {
                    mRectTransfrom = target;
                }
                return mRectTransfrom;

            }


        }

        public Quaternion value
        {
            get
            {
                return cacheRectTransfrom.localRotation;
            }
            set
            {
                cacheRectTransfrom.localRotation = value;
            }
        }

        protected override void OnUpdate(float _factor, bool _isFinished)
        {

            // The Euler angles are blended before conversion, so from (0,0,0) to (0,0,360) at
            // factor 0.5 gives 180 degrees and makes a full turn rather than the shortest path.
            value = Quaternion.Euler(Vector3.Lerp(from, to, _factor));

        }

        static public uTweenRotation Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenRotation tween = uTweener.Begin<uTweenRotation>(go, duration);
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
