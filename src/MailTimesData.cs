/*
 * Serializable row holding one time value as an unparsed string.
 */
using System;
using UnityEngine;

[Serializable]
public class MailTimesData {
  	[SerializeField]
	private string time;
	
	[ExposeProperty]
	public string TIME
	{
	  get { return time; }
	  set { time = value; }
	}
	
	public MailTimesData() {}
}
