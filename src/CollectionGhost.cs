/*
 * Stores the ghost-collection rows imported from a spreadsheet, following the same pattern as the
 * ending table: the source sheet names are kept, and OnEnable guarantees a non-null row array.
 */
using System;
using UnityEngine;


[System.Serializable]
public class CollectionGhost : ScriptableObject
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

	public CollectionGhostData[] dataArray;

	/// <summary>
	/// An empty array replaces a missing one, so code reading dataArray needs no null check.
	/// </summary>
	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new CollectionGhostData[0];
		}
	}
}
/// <summary>
/// One ghost row. GHOSTIMG is kept as a string, and DOCID is a separate integer from ID.
/// </summary>
[System.Serializable]
public class CollectionGhostData
{
	[SerializeField]
	private int id;
	[ExposePropertyAttribute]
	public int ID
	{
		get { return id; }
		set { id = value; }
	}
	[SerializeField]
	private string namestring;
	[ExposePropertyAttribute]
	public string NAMESTRING
	{
		get { return namestring; }
		set { namestring = value; }
	}
	[SerializeField]
	private string ghostimg;
	[ExposePropertyAttribute]
	public string GHOSTIMG
	{
		get { return ghostimg; }
		set { ghostimg = value; }
	}
	[SerializeField]
	private int docid;
	[ExposePropertyAttribute]
	public int DOCID
	{
		get { return docid; }
		set { docid = value; }
	}
}
