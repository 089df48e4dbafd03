/*
 * Tweens a single float. Each update computes from + factor*(to-from), stores it, and passes it to
 * ValueUpdate for subclasses to display.
 */
using UnityEngine;

namespace uTools
{
    public class uTweenValue : uTweener
    {
        public float from;
        public float to;

        float mValue;
        public float value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;

            }
        }

        /// <summary>
        /// Empty by default, so the base tween only tracks value.
        /// </summary>
        protected virtual void ValueUpdate(float value, bool isFinished)
        {

        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = from + factor * (to - from);

            ValueUpdate(value, isFinished);


        }





    }




}
