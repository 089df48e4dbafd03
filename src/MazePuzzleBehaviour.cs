/*
 * Shows a countdown while the maze runs and fires the failure trigger when it runs out. The
 * countdown is hidden on end, on timeout, and when the object is disabled after loading has
 * completed.
 */
using UnityEngine;

public class MazePuzzleBehaviour : MonoBehaviour
{
    public EventTrigger failedTrigger = null;

    void OnDisable()
    {
        if (GameManager.isLoadingComplete)
            GameManager.instance.UI.timeAttack.Hide();
    }
    public void OnStart()
    {
        // Time limits are indexed by difficulty minus one, so the lowest difficulty value must be
        // 1 or more.
        GameManager.instance.UI.timeAttack.Show(Constants.mazeTimeAttack[(int)Global.playerInfo.difficulty - 1], new TimeAttackAlarmBehaviour.Callback(OnOutOfTime));
    }

    public void OnEnd()
    {
        GameManager.instance.UI.timeAttack.Hide();
    }

    void OnOutOfTime()
    {
        if (this.failedTrigger != null && this.failedTrigger.gameObject.activeInHierarchy)
        {
            this.failedTrigger.Trigger();
        }
        this.OnEnd();
    }
}
