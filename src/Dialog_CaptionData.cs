/*
 * Serializable row with an int caption_id, a KR string, four int fields, then nine more string
 * fields; every field is private and serialized, reached through pass-through properties.
 */
using System;
using UnityEngine;

[Serializable]
public class Dialog_CaptionData {
  	/// <summary>
  	/// Private with SerializeField so Unity still saves the value while code goes through the
  	/// property.
  	/// </summary>
  	[SerializeField]
	private int caption_id;
	[SerializeField]
	private string kr;
	/// <summary>
	/// Four int fields sit between KR and EN; they hold plain numbers with no range check here.
	/// </summary>
	[SerializeField]
	private int sunga;
	[SerializeField]
	private int jihyeon;
	[SerializeField]
	private int soyoung;
	[SerializeField]
	private int jiMin;
	/// <summary>
	/// Every field from here to the end is a string; setters store whatever they get, including
	/// null or empty, without trimming or validation.
	/// </summary>
	[SerializeField]
	private string en;
	[SerializeField]
	private string es;
	[SerializeField]
	private string fr;
	[SerializeField]
	private string it;
	[SerializeField]
	private string de;
	[SerializeField]
	private string jp;
	[SerializeField]
	private string cs;
	[SerializeField]
	private string ct;
	[SerializeField]
	private string ru;
	
	[ExposeProperty]
	public int Caption_id
	{
	  get { return caption_id; }
	  set { caption_id = value; }
	}
	
	[ExposeProperty]
	public string KR
	{
	  get { return kr; }
	  set { kr = value; }
	}
	
	[ExposeProperty]
	public int Sunga
	{
	  get { return sunga; }
	  set { sunga = value; }
	}
	
	[ExposeProperty]
	public int Jihyeon
	{
	  get { return jihyeon; }
	  set { jihyeon = value; }
	}
	
	[ExposeProperty]
	public int Soyoung
	{
	  get { return soyoung; }
	  set { soyoung = value; }
	}
	
	[ExposeProperty]
	public int JiMin
	{
	  get { return jiMin; }
	  set { jiMin = value; }
	}
	
	[ExposeProperty]
	public string EN
	{
	  get { return en; }
	  set { en = value; }
	}
	
	[ExposeProperty]
	public string ES
	{
	  get { return es; }
	  set { es = value; }
	}
	
	[ExposeProperty]
	public string FR
	{
	  get { return fr; }
	  set { fr = value; }
	}
	
	[ExposeProperty]
	public string IT
	{
	  get { return it; }
	  set { it = value; }
	}
	
	[ExposeProperty]
	public string DE
	{
	  get { return de; }
	  set { de = value; }
	}
	
	[ExposeProperty]
	public string JP
	{
	  get { return jp; }
	  set { jp = value; }
	}
	
	[ExposeProperty]
	public string CS
	{
	  get { return cs; }
	  set { cs = value; }
	}
	
	[ExposeProperty]
	public string CT
	{
	  get { return ct; }
	  set { ct = value; }
	}
	
	[ExposeProperty]
	public string RU
	{
	  get { return ru; }
	  set { ru = value; }
	}
	
	/// <summary>
	/// Parameterless constructor lets a new row be created before its fields are filled one by one.
	/// </summary>
	public Dialog_CaptionData() {}
}
