/*
 * ScriptableObject asset for DocumentsData rows, with two serialized names that the Inspector does
 * not display.
 */
using UnityEngine;
using System;

[Serializable]
public class Documents : ScriptableObject {
	public DocumentsData[] dataArray;
	[SerializeField, HideInInspector]
	public string sheetName = string.Empty;
	[SerializeField, HideInInspector]
	public string worksheetName = string.Empty;
	
	[ExposeProperty]
	public string SheetName {
		get { return sheetName; }
		set { sheetName = value; }
	}
	[ExposeProperty]
	public string WorksheetName {
		get { return worksheetName; }
		set { worksheetName = value; }
	}
	
	/// <summary>
	/// Replaces a null array with an empty one when loaded, so callers iterating after load see
	/// zero rows instead of null.
	/// </summary>
	void OnEnable() {
		if (dataArray == null) dataArray = new DocumentsData[0];
	}
}
