/*
 * Serializable ID and text pair, both strings, stored in private serialized fields and exposed
 * without validation.
 */
using System;
using UnityEngine;

[Serializable]
public class SubtitleData {
  	[SerializeField]
	private string id;
	[SerializeField]
	private string text;
	
	[ExposeProperty]
	public string ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public string TEXT
	{
	  get { return text; }
	  set { text = value; }
	}
	
	public SubtitleData() {}
}
