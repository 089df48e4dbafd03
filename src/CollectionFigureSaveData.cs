/*
 * Serializable record of collected figure IDs, reward flag and hash.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CollectionFigureSaveData
{
	public List<CollectionFigureManager.FigureID> figureList;
	public bool collectionReward;
	public string hash;
}
