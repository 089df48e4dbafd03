/*
 * Serializable row with int id and type plus title and description strings, each exposed through
 * an unchecked property.
 */
using System;
using UnityEngine;

[Serializable]
public class DocumentsData {
  	[SerializeField]
	private int id;
	/// <summary>
	/// type is an unrestricted int; any value, including negatives, is stored as is.
	/// </summary>
	[SerializeField]
	private int type;
	[SerializeField]
	private string title;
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
	public string TITLE
	{
	  get { return title; }
	  set { title = value; }
	}
	
	[ExposeProperty]
	public string DESC
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	public DocumentsData() {}
}
