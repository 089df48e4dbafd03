/*
 * Serializable row linking an int sound_id and a filename string to an int caption_id.
 */
using System;
using UnityEngine;

[Serializable]
public class Dialog_SoundData {
  	[SerializeField]
	private int sound_id;
	/// <summary>
	/// The filename is stored as given; no path or existence check happens here.
	/// </summary>
	[SerializeField]
	private string sound_filename;
	[SerializeField]
	private int caption_id;
	
	[ExposeProperty]
	public int Sound_id
	{
	  get { return sound_id; }
	  set { sound_id = value; }
	}
	
	[ExposeProperty]
	public string Sound_filename
	{
	  get { return sound_filename; }
	  set { sound_filename = value; }
	}
	
	[ExposeProperty]
	public int Caption_id
	{
	  get { return caption_id; }
	  set { caption_id = value; }
	}
	
	public Dialog_SoundData() {}
}
