/*
 * Holds imported default-string rows in a Unity asset, with the same source sheet names and
 * non-null array rule as the other tables.
 */
using System;
using UnityEngine;


[System.Serializable]
public class DefaultStrings : ScriptableObject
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

	public DefaultStringsData[] dataArray;

	void OnEnable()
	{
		// A missing array becomes empty on load.
		if (dataArray == null)
		{
			dataArray = new DefaultStringsData[0];
		}
	}
}
