/*
 * Serializable record of completed rank indices, per-rank reward-claimed flags and a hash string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CollectionRankSaveData
{
	public List<int> completeRankIndexList;
	public Dictionary<CollectionRankManager.RankIndex, bool> collectionRewardDic;
	public string hash;
}
