/*
 * Serializable record: story and encounter bitmasks by ghost ID, reward flag, hash.
 */
using UnityEngine;

[System.Serializable]
public class GhostCollectionSaveData
{
	public int story;
	public int encounter;
	public bool collectionReward;
	public string hash;
}
