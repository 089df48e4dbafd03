/*
 * Holds the story-ending rows imported from a spreadsheet as a Unity asset. sheetName and
 * worksheetName record where the rows came from. They are hidden from the default inspector but
 * are reachable through the properties marked ExposePropertyAttribute. OnEnable makes sure
 * dataArray is never null after load.
 */
using System;
using UnityEngine;


[System.Serializable]
public class CollectionEnding : ScriptableObject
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

	public CollectionEndingData[] dataArray;

	/// <summary>
	/// An asset saved without rows would otherwise leave dataArray null, so callers can always loop
	/// over it.
	/// </summary>
	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new CollectionEndingData[0];
		}
	}
}
/// <summary>
/// One ending row. Unity serializes the private fields through SerializeField, and code reads them
/// through the uppercase properties.
/// </summary>
[System.Serializable]
public class CollectionEndingData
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
	private int level;
	[ExposePropertyAttribute]
	public int LEVEL
	{
		get { return level; }
		set { level = value; }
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
	private string replay_scene;
	[ExposePropertyAttribute]
	public string REPLAY_SCENE
	{
		get { return replay_scene; }
		set { replay_scene = value; }
	}
	[SerializeField]
	private string replay_trigger;
	[ExposePropertyAttribute]
	public string REPLAY_TRIGGER
	{
		get { return replay_trigger; }
		set { replay_trigger = value; }
	}
	[SerializeField]
	private string ending_name;
	[ExposePropertyAttribute]
	public string ENDING_NAME
	{
		get { return ending_name; }
		set { ending_name = value; }
	}
}
