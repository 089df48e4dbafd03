/*
 * MailTimeManager reads the TIME column of a MailTimes asset from Resources once, in its
 * constructor, into an ordered string list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 메일 타임 관리. </summary>
public class MailTimeManager
{
	public List<string> times = new List<string>();

	public MailTimeManager( string fname )
	{
		times.Clear ();
		if( string.IsNullOrEmpty( fname ) )
			return;

		UnityEngine.Object obj = Resources.Load (fname, typeof(MailTimes));
		MailTimes items = obj as MailTimes;
		// Unity's Object bool conversion is false for a missing or destroyed asset, so the list
		// stays empty.
		if (items) {
			for (int i =0; i< items.dataArray.Length ; ++i)
				times.Add(items.dataArray[i].TIME);
		}
	}
}
