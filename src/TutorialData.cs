/*
 * One row of the Tutorial table (Tutorial.dataArray): the tutorial's ID, its title string, the
 * name of its picture and its description text. TutorialManager copies each row into a
 * TutorialInfo. The private fields are what the table asset stores (id, title, image, desc).
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialData {
  	[SerializeField]
	private int id;
	[SerializeField]
	private string title;
	[SerializeField]
	private string image;
	[SerializeField]
	private string desc;
	
	[ExposeProperty]
	public int ID
	{
	  get { return id; }
	  set { id = value; }
	}
	
	[ExposeProperty]
	public string TITLE
	{
	  get { return title; }
	  set { title = value; }
	}
	
	[ExposeProperty]
	public string IMAGE
	{
	  get { return image; }
	  set { image = value; }
	}
	
	[ExposeProperty]
	public string DESC
	{
	  get { return desc; }
	  set { desc = value; }
	}
	
	public TutorialData() {}
}
