/*
 * Picks a random pose for a costume preview each time its animator state finishes one play. It
 * counts the state's length in seconds from entry, then sets a bool parameter named by a number
 * from 1 to triggerCnt. While it waits, it watches the character's current costume, and a MOB1,
 * MOB2 or MOB3 costume from bundle 5 adds one pose to the count. Leaving the state clears that
 * bool and restores the count taken on entry.
 */
using UnityEngine;

public class CostumePoseController : StateMachineBehaviour
{
    public int triggerCnt;
    private float time = 0.0f;
    private string mSelectTriggerName = null;

    private bool check = false;
    private int initTriggerCnt = 0;

    private CostumeRender mCostumeRender = null;
    private CostumeData mCostumeData = null;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        initTriggerCnt = triggerCnt;
        if( mCostumeRender == null ) 
            mCostumeRender = animator.gameObject.GetComponent<CostumeRender>();

        check = true;
        time = 0.0f;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        check = false;
        animator.SetBool(mSelectTriggerName, false);
        triggerCnt = initTriggerCnt;
        // Forgetting the costume makes the next entry compare afresh and apply the bundle rule
        // again.
        mCostumeData = null;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        if( check )
        {
            time += Time.deltaTime;
            if( time >= stateInfo.length )
            {
                // Random.Range with ints excludes its upper bound, so triggerCnt 3 gives Range(1,
                // 4) and picks the name "1", "2" or "3".
                mSelectTriggerName = UnityEngine.Random.Range(1, triggerCnt + 1).ToString();
                check = false;
                animator.SetBool(mSelectTriggerName, true);
            }
            else if( mCostumeData != mCostumeRender.mCurrentCostumeData )
            {
                mCostumeData = mCostumeRender.mCurrentCostumeData;
                if( mCostumeData != null )
                {
                    if( mCostumeData.Character == (int)CharacterType.MOB1 || 
                        mCostumeData.Character == (int)CharacterType.MOB2 || 
                        mCostumeData.Character == (int)CharacterType.MOB3 )
                    {
                        if( mCostumeData.Bundle == 5 )
                        {
                            triggerCnt = initTriggerCnt + 1;
                        }
                        else
                        {
                            triggerCnt = initTriggerCnt;
                        }
                    }
                }
            }
        }
    }
}
