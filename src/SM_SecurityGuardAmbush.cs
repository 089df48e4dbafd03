/*
 * On each completed loop of the animator state, plays the configured sound with probability
 * playProb.
 */
using System;
using UnityEngine;

public class SM_SecurityGuardAmbush : StateMachineBehaviour
{
    [SerializeField]
    private string audioName;
    private int mLoopCnt = 0;

    [SerializeField]
    private float playProb = 0.3f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mLoopCnt = 1;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime passes 1 after the first loop and 2 after the second, so mLoopCnt holds
        // the next loop boundary. With playProb 0.3, about three loops in ten play the sound.
        if(stateInfo.normalizedTime > mLoopCnt)
        {
            mLoopCnt++;
            float prob = UnityEngine.Random.Range(0f, 1f);
            if(prob < playProb)
            {
                Global.soundManager.PlayAudioSFX(audioName, string.Empty, animator.gameObject);
            }
        }
    }
}
