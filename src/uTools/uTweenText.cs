/*
 * Counts a UI Text label from one number to another, using the value blending in uTweenValue and
 * writing each rounded step as the label's text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{

    [AddComponentMenu("uTools/Tween/Tween Text(uTools)")]
    public class uTweenText : uTweenValue
    {


        Text mText;
        public int digits;


        public Text cacheText
        {
            get
            {
                // The Text component is fetched anew on every access.
                mText = GetComponent<Text>();
                return mText;
            }

        }



        protected override void ValueUpdate(float value, bool isFinished)
        {
            // For example, a value of 12.345 with digits 1 shows "12.3", and with digits 0 it
            // shows "12". Math.Round accepts only 0 to 15 digits.
            cacheText.text = (Math.Round(value, digits)).ToString();
        }


        static public uTweenText Begin(Text label, float duration, float delay, float from, float to)
        {
            uTweenText tween = uTweener.Begin<uTweenText>(label.gameObject, duration);

            tween.from = from;
            tween.to = to;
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
