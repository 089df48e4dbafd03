/*
 * Runs a timed puzzle in which every haunted pot must be cleansed before the clock runs out.
 * OnStart shows the time-attack display with a limit chosen by difficulty. It also activates the
 * boss, sets every pot to polluted and starts a coroutine that checks the pots once a second. When
 * all pots report dead, that coroutine finishes them off, stuns the boss and fires the clear
 * trigger. If time expires first, OnOutOfTime fires the timeout trigger, and OnEnd hides the
 * display and stops polling.
 */
using UnityEngine;
using System.Collections;

public class GhostTreeManPuzzleBehaviour : MonoBehaviour
{
    public GhostTreeManBehaviour ghostTreeMan;
    public HauntedPotBehaviour[] hauntedPots;

    
    public EventTrigger clearHauntedPotsTrigger;
    public EventTrigger timeoutTrigger;

    void OnDisable()
    {
        if (GameManager.isLoadingComplete)
        {
            GameManager.instance.UI.timeAttack.Hide();
        }
    }

    public void OnStart()
    {
        // The difficulty minus one indexes the limit table, so difficulty values start at 1:
        // difficulty 2 reads element 1. OnOutOfTime is passed in as the expiry callback.
        GameManager.instance.UI.timeAttack.Show(Constants.treeManTimeAttack[(int)Global.playerInfo.difficulty - 1], OnOutOfTime);

        if (ghostTreeMan != null)
        {
            ghostTreeMan.gameObject.SetActive(true);
        }

        if (hauntedPots != null)
        {
            for (int i = 0; i < hauntedPots.Length; i++)
            {
                hauntedPots[i].OnChangeState(HauntedPotBehaviour.State.Polluted);
            }
        }

        // The coroutine is started by name, and StopAllCoroutines in OnEnd is what stops it.
        StartCoroutine("CoroutineCheckHauntedPots");
    }

    public void OnEnd()
    {
        GameManager.instance.UI.timeAttack.Hide();
        StopAllCoroutines();
    }

    void OnOutOfTime()
    {
        // With the player dead, the timeout trigger does not fire and OnEnd is not called, so the
        // display and the polling coroutine keep running.
        if(GameManager.instance.player.isDead)
        {
            return;
        }

        if(timeoutTrigger != null && timeoutTrigger.gameObject.activeInHierarchy)
        {
            timeoutTrigger.Trigger();
        }

        OnEnd();
    }

    IEnumerator CoroutineCheckHauntedPots()
    {
        yield return null;

        bool cleard = false;
        while (true)
        {
            cleard = true;
            // The scan stops at the first live pot, so cleard stays true only if every pot is
            // dead; an empty array counts as cleared on the first check.
            for (int i = 0; i < hauntedPots.Length; i++)
            {
                if (hauntedPots[i].isDead == false)
                {
                    cleard = false;
                    break;
                }
            }

            if (cleard == true)
            {
                break;
            }

            // Checks run once a second, so the puzzle can react up to a second after the last pot
            // dies.
            yield return new WaitForSeconds(1.0f);
        }

        // OnDead is called on every pot even though each already reports isDead.
        for (int i = 0; i < hauntedPots.Length; i++)
        {
            hauntedPots[i].OnDead();
        }

        if (ghostTreeMan != null)
        {
            ghostTreeMan.OnGroggy();
        }

        // The trigger fires only while its object is active in the hierarchy.
        if (clearHauntedPotsTrigger != null && clearHauntedPotsTrigger.gameObject.activeInHierarchy)
        {
            clearHauntedPotsTrigger.Trigger();
        }
    }
}
