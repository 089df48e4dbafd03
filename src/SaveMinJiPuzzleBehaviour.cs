/*
 * Runs a countdown for the rescue sequence, sized by difficulty. OnStart turns off saving and
 * shows the time-attack UI. OnEnd or disabling the component hides the UI again. When time runs
 * out, the timeout trigger fires if it is active, and OnQueryStarted reports the running state to
 * the trigger system.
 */
using UnityEngine;

public class SaveMinJiPuzzleBehaviour : MonoBehaviour
{
	public EventTrigger timeoutTrigger;

	bool started = false;

	void OnDisable()
	{
		if (GameManager.isLoadingComplete)
		{
			GameManager.instance.UI.timeAttack.Hide();
		}
		started = false;
	}

	public void OnStart(EventTriggerMessage message)
	{
		GameManager.instance.isSaveEnable = false;
		// Difficulty is used as a one-based index, so difficulty 1 reads the first entry of
		// bigBabyTimeAttack.
		GameManager.instance.UI.timeAttack.Show(Constants.bigBabyTimeAttack[(int)Global.playerInfo.difficulty - 1], OnOutOfTime);
		started = true;
	}

	public void OnEnd()
	{
		GameManager.instance.UI.timeAttack.Hide();
		GameManager.instance.isSaveEnable = true;
		started = false;
	}

	public void OnQueryStarted(EventTriggerMessage message)
	{
		// Writes 0 while the countdown runs and 1 otherwise.
		message.result = started ? 0 : 1;
	}

	void OnOutOfTime()
	{
		if (timeoutTrigger != null && timeoutTrigger.gameObject.activeInHierarchy)
		{
			timeoutTrigger.Trigger();
		}
	}
}
