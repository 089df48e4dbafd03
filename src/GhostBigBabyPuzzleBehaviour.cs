/*
 * Runs a countdown on the shared time-attack UI, with its length set by difficulty, from OnStart
 * until OnEnd, and fires the timeout trigger when told that time ran out, if that trigger is
 * active.
 */
using UnityEngine;

public class GhostBigBabyPuzzleBehaviour : MonoBehaviour
{
    public EventTrigger timeoutTrigger;

    private void OnDisable()
    {
        if (GameManager.isLoadingComplete)
        {
            GameManager.instance.UI.timeAttack.Hide();
        }
    }

    public void OnStart(EventTriggerMessage message)
    {
        // Difficulty is read one-based: a difficulty value of 1 reads index 0 of the table.
        GameManager.instance.UI.timeAttack.Show(Constants.saveMinJiTimeAttack[(int)Global.playerInfo.difficulty - 1], OnOutOfTime);
    }

    public void OnEnd()
    {
        GameManager.instance.UI.timeAttack.Hide();
    }

    private void OnOutOfTime()
    {
        if (timeoutTrigger != null && timeoutTrigger.gameObject.activeInHierarchy)
        {
            timeoutTrigger.Trigger();
        }
    }
}
