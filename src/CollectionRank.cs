/*
 * Keeps the score-rank rows with their rewards, imported from a spreadsheet, with the same
 * sheet-name bookkeeping and empty-array default as the other tables.
 */
using System;
using UnityEngine;


[System.Serializable]
public class CollectionRank : ScriptableObject
{
	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string worksheetName = string.Empty;

	[ExposePropertyAttribute]
	public string SheetName
	{
		get { return sheetName; }
		set { sheetName = value; }
	}
	[ExposePropertyAttribute]
	public string WorksheetName
	{
		get { return worksheetName; }
		set { worksheetName = value; }
	}

	public CollectionRankData[] dataArray;

	void OnEnable()
	{
		// Unity calls OnEnable when the asset loads, and this turns a missing row list into an
		// empty one.
		if (dataArray == null)
		{
			dataArray = new CollectionRankData[0];
		}
	}
}
/// <summary>
/// A row has no ID. RANK is free text, and nothing here orders rows by SCORE.
/// </summary>
[System.Serializable]
public class CollectionRankData
{
	[SerializeField]
	private string rank;
	[ExposePropertyAttribute]
	public string RANK
	{
		get { return rank; }
		set { rank = value; }
	}
	[SerializeField]
	private int score;
	[ExposePropertyAttribute]
	public int SCORE
	{
		get { return score; }
		set { score = value; }
	}
	[SerializeField]
	private int reward;
	[ExposePropertyAttribute]
	public int REWARD
	{
		get { return reward; }
		set { reward = value; }
	}
}
