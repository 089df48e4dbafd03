/*
 * Counts floor treads. Once the count reaches maxTreadCount, it shows the floor object and fires
 * the clear trigger. The count is saved and loaded as four bytes, so OnInitialize can turn off the
 * whole puzzle when a loaded count shows it already solved.
 */
using System;
using UnityEngine;

public class SoundsFloorPuzzleBehaviour : MonoBehaviour
{
	public GameObject floor;
	public EventTrigger clearTrigger;
	public int maxTreadCount = 5;

	int curTreadCount = 0;

	public void OnInitialize()
	{
		if (curTreadCount >= maxTreadCount)
		{
			gameObject.SetActive(false);
			return;
		}

		if (floor != null)
		{
			floor.SetActive(false);
		}
	}

	public void OnTread()
	{
		curTreadCount++;
		// With the default of 5, the fifth tread clears. Every later tread meets this test again
		// and fires the trigger again.
		if (curTreadCount >= maxTreadCount)
		{
			if (floor != null)
			{
				floor.SetActive(true);
			}
			if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy)
			{
				clearTrigger.Trigger();
			}
		}
	}

	void Save(LevelInfoArgs args)
	{
		args.data = new byte[sizeof(int)];
		Buffer.BlockCopy(BitConverter.GetBytes(curTreadCount), 0, args.data, 0, sizeof(int));
		args.proceed = true;
	}

	void Load(LevelInfoArgs args)
	{
		// Reads the four bytes written by Save, so the data must hold at least that many.
		curTreadCount = BitConverter.ToInt32(args.data, 0);
		args.proceed = true;
	}
}
