/*
 * Stores the character costume rows imported from a spreadsheet. It uses the same layout as the
 * other tables: hidden source sheet names exposed through properties, and a row array that
 * OnEnable never leaves null. Each CostumeData row links a costume to integer character and bundle
 * fields and to string names for its prefab, icon and collection.
 */
using System;
using UnityEngine;


[System.Serializable]
public class Costume : ScriptableObject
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

	public CostumeData[] dataArray;

	void OnEnable()
	{
		// A null row list becomes an empty array, so lookups over costumes simply find nothing.
		if (dataArray == null)
		{
			dataArray = new CostumeData[0];
		}
	}
}
/// <summary>
/// A plain serializable row, not a Unity object, so its own name field does not collide with
/// Object.name.
/// </summary>
[System.Serializable]
public class CostumeData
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
	private int character;
	[ExposePropertyAttribute]
	public int Character
	{
		get { return character; }
		set { character = value; }
	}
	[SerializeField]
	private int bundle;
	[ExposePropertyAttribute]
	public int Bundle
	{
		get { return bundle; }
		set { bundle = value; }
	}
	[SerializeField]
	private string prefabname;
	[ExposePropertyAttribute]
	public string Prefabname
	{
		get { return prefabname; }
		set { prefabname = value; }
	}
	[SerializeField]
	private string name;
	[ExposePropertyAttribute]
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	[SerializeField]
	private string desc;
	[ExposePropertyAttribute]
	public string Desc
	{
		get { return desc; }
		set { desc = value; }
	}
	[SerializeField]
	private string icon;
	[ExposePropertyAttribute]
	public string Icon
	{
		get { return icon; }
		set { icon = value; }
	}
	[SerializeField]
	private string collection;
	[ExposePropertyAttribute]
	public string Collection
	{
		get { return collection; }
		set { collection = value; }
	}
	/// <summary>
	/// The locomotion set a costume's wearer uses (the Animator's locomotion parameter); Normal
	/// is the plain one.
	/// </summary>
	public enum AniType
	{
		Normal = 0,
	}
	/// <summary>
	/// Animation is stored as an integer, like Character and Bundle.
	/// </summary>
	[SerializeField]
	private int animation;
	[ExposePropertyAttribute]
	public int Animation
	{
		get { return animation; }
		set { animation = value; }
	}
}
