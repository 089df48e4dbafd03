/*
 * Runs a typewriter key puzzle. OnStart hides every key and then polls each frame until all keys
 * are active again, then fires the clear trigger and marks the puzzle clear. The clear flag
 * decides whether keys show on enable, end and load, and it is saved as a single byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TypewritterPuzzleBehaviour : MonoBehaviour
{
	public GameObject[] keys;
	public EventTrigger clearTrigger;

	bool isClear = false;

	void OnEnable()
	{
		OnInitialize();
	}

	public void OnInitialize()
	{
		if (keys != null)
		{
			for (int i = 0; i < keys.Length; i++)
			{
				// Keys start visible only once the puzzle is solved.
				keys[i].SetActive(isClear);
			}
		}
	}

	public void OnStart()
	{
		if (isClear)
		{
			return;
		}

		if (keys != null)
		{
			for (int i = 0; i < keys.Length; i++)
			{
				keys[i].SetActive(false);
			}
		}
		// OnEnd stops this polling through StopAllCoroutines and resets the keys from isClear.
		StartCoroutine("CoroutineUpdate");
	}

	public void OnEnd()
	{
		StopAllCoroutines();
		if (keys != null)
		{
			for (int i = 0; i < keys.Length; i++)
			{
				keys[i].SetActive(isClear);
			}
		}
	}

	IEnumerator CoroutineUpdate()
	{
		yield return null;
		int visibledKeyCount = 0;
		while (true)
		{
			visibledKeyCount = 0;
			for (int i = 0; i < keys.Length; i++)
			{
				// activeSelf counts a key as soon as its own object is active, even if a parent is
				// inactive.
				if (keys[i].activeSelf)
				{
					visibledKeyCount++;
				}
			}
			
			// With five keys, all five must be active in the same frame for the puzzle to clear.
			if (visibledKeyCount >= keys.Length)
			{
				if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy)
				{
					clearTrigger.Trigger();
				}
				isClear = true;
				break;
			}

			yield return null;
		}
	}

	void Save(LevelInfoArgs args)
	{
		args.data = new byte[sizeof(bool)];
		Buffer.BlockCopy(BitConverter.GetBytes(isClear), 0, args.data, 0, sizeof(bool));
		args.proceed = true;
	}

	void Load(LevelInfoArgs args)
	{
		isClear = BitConverter.ToBoolean(args.data, 0);
		args.proceed = true;
		// Reapplies key visibility after loading, so a solved puzzle shows its keys at once.
		OnInitialize();
	}
}
