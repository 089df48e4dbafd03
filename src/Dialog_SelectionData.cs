/*
 * Serializable row of three ints: selection_id and two caption numbers, each behind a pass-through
 * property.
 */
using System;
using UnityEngine;

[Serializable]
public class Dialog_SelectionData {
  	[SerializeField]
	private int selection_id;
	/// <summary>
	/// Kept as plain ints; nothing here checks that they match any caption row.
	/// </summary>
	[SerializeField]
	private int caption_1;
	[SerializeField]
	private int caption_2;
	
	[ExposeProperty]
	public int Selection_id
	{
	  get { return selection_id; }
	  set { selection_id = value; }
	}
	
	[ExposeProperty]
	public int Caption_1
	{
	  get { return caption_1; }
	  set { caption_1 = value; }
	}
	
	[ExposeProperty]
	public int Caption_2
	{
	  get { return caption_2; }
	  set { caption_2 = value; }
	}
	
	public Dialog_SelectionData() {}
}
