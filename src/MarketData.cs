/*
 * Serializable row of string fields only: id, costume, name, desc, then four numbered costume
 * slots each with a position and a rotation string, all behind pass-through properties.
 */
using System;
using UnityEngine;

[Serializable]
public class MarketData {
  	/// <summary>
  	/// The id is text, not an int, so any lookup by it compares strings.
  	/// </summary>
  	[SerializeField]
	private string id;
	[SerializeField]
	private string costume;
	[SerializeField]
	private string name;
	[SerializeField]
	private string desc;
	/// <summary>
	/// Position and rotation stay raw strings; this class neither parses them nor checks their
	/// format, so any conversion to numbers must be done by the code that reads them.
	/// </summary>
	[SerializeField]
	private string costume1_pos;
	[SerializeField]
	private string costume1_rot;
	[SerializeField]
	private string costume2_pos;
	[SerializeField]
	private string costume2_rot;
	[SerializeField]
	private string costume3_pos;
	[SerializeField]
	private string costume3_rot;
	[SerializeField]
	private string costume4_pos;
	[SerializeField]
	private string costume4_rot;	
	
	[ExposeProperty]
	public string ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public string Costume
	{
	  get { return costume; }
	  set { costume = value; }
	}
	
	[ExposeProperty]
	public string Name
	{
	  get { return name; }
	  set { name = value; }
	}
	
	[ExposeProperty]
	public string Desc
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	/// <summary>
	/// Each slot has its own pos and rot pair; adding a fifth slot means a new field pair and
	/// matching properties.
	/// </summary>
	[ExposeProperty]
	public string Costume1_pos
	{
	  get { return costume1_pos; }
	  set { costume1_pos = value; }
	}
	
	[ExposeProperty]
	public string Costume1_rot
	{
	  get { return costume1_rot; }
	  set { costume1_rot = value; }
	}
	
	[ExposeProperty]
	public string Costume2_pos
	{
	  get { return costume2_pos; }
	  set { costume2_pos = value; }
	}
	
	[ExposeProperty]
	public string Costume2_rot
	{
	  get { return costume2_rot; }
	  set { costume2_rot = value; }
	}
	
	[ExposeProperty]
	public string Costume3_pos
	{
	  get { return costume3_pos; }
	  set { costume3_pos = value; }
	}
	
	[ExposeProperty]
	public string Costume3_rot
	{
	  get { return costume3_rot; }
	  set { costume3_rot = value; }
	}
	
	[ExposeProperty]
	public string Costume4_pos
	{
	  get { return costume4_pos; }
	  set { costume4_pos = value; }
	}
	
	[ExposeProperty]
	public string Costume4_rot
	{
	  get { return costume4_rot; }
	  set { costume4_rot = value; }
	}
	
	public MarketData() {}
}
