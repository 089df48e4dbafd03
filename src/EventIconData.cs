/*
 * Serializable row made entirely of strings: id, ptface, eventiconbg and desc, each read and
 * written through a pass-through property.
 */
using System;
using UnityEngine;

[Serializable]
public class EventIconData {
  	/// <summary>
  	/// Unlike several other rows here, the id is a string, so lookups compare text.
  	/// </summary>
  	[SerializeField]
	private string id;
	[SerializeField]
	private string ptface;
	[SerializeField]
	private string eventiconbg;
	[SerializeField]
	private string desc;
	
	[ExposeProperty]
	public string ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public string Ptface
	{
	  get { return ptface; }
	  set { ptface = value; }
	}
	
	[ExposeProperty]
	public string Eventiconbg
	{
	  get { return eventiconbg; }
	  set { eventiconbg = value; }
	}
	
	[ExposeProperty]
	public string Desc
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	public EventIconData() {}
}
