/*
 * Switches the GameObjects in targets on or off, either all of them or only the one at a given
 * array index.
 */
using UnityEngine;

public class IntroEventReceiver : MonoBehaviour
{
	public GameObject[] targets;

	public void OnActiveAllTarget()
	{
		for(int i = 0; i < targets.Length; ++i)
			targets[i].SetActive(true);
	}

	public void OnActiveTargetAt(int index)
	{
		targets[index].SetActive(true);
	}

	public void OnDeActiveAllTarget()
	{
		for(int i = 0; i < targets.Length; ++i)
			targets[i].SetActive(false);
	}

	public void OnDeActiveTargetAt(int index)
	{
		targets[index].SetActive(false);
	}
}
