/*
 * Serializable row with int id and type and four strings: mesh, icon, name and desc, all behind
 * pass-through properties.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemsData {
  	/// <summary>
  	/// Duplicate ids are not prevented here.
  	/// </summary>
  	[SerializeField]
	private int id;
	[SerializeField]
	private int type;
	/// <summary>
	/// mesh and icon are plain strings; nothing here loads or checks the resources they may name.
	/// </summary>
	[SerializeField]
	private string mesh;
	[SerializeField]
	private string icon;
	[SerializeField]
	private string name;
	[SerializeField]
	private string desc;
	
	[ExposeProperty]
	public int ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public int TYPE
	{
	  get { return type; }
	  set { type = value; }
	}
	
	[ExposeProperty]
	public string MESH
	{
	  get { return mesh; }
	  set { mesh = value; }
	}
	
	[ExposeProperty]
	public string ICON
	{
	  get { return icon; }
	  set { icon = value; }
	}
	
	[ExposeProperty]
	public string NAME
	{
	  get { return name; }
	  set { name = value; }
	}
	
	[ExposeProperty]
	public string DESC
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	public ItemsData() {}
}
