/*
 * Serializable row pairing an int id with a description string, each behind a pass-through
 * property.
 */
using System;
using UnityEngine;

[Serializable]
public class MailsData {
  	[SerializeField]
	private int id;
	[SerializeField]
	private string desc;
	
	[ExposeProperty]
	public int ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public string DESC
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	public MailsData() {}
}
