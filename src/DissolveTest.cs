/*
 * Dissolves the object's material from on-screen buttons. DISSOLVE swaps in dissolve_shader and
 * sets a flag that Update uses each frame to move _DissolvePower. Past its end value, Update
 * restores complete_shader.
 */
using UnityEngine;

public class DissolveTest : MonoBehaviour {

	public float dissolveSpeed = 0.1f;
	public Shader complete_shader;
	public Shader dissolve_shader;
	public bool	invert;
	private float sliceAmount;
	private bool dissolve;
	private bool mouseOver;

	void Update()
	{
		if(dissolve)
		{
			if(invert)
			{
				// Power is 0.783 × sliceAmount. At speed 0.1 it passes 1 after about 12.8 seconds.
				sliceAmount += Time.deltaTime * dissolveSpeed;
				GetComponent<Renderer>().material.SetFloat("_DissolvePower", Mathf.Sin(0.9f) * sliceAmount);
				if(GetComponent<Renderer>().material.GetFloat("_DissolvePower") > 1)
				{
					dissolve = false; 
					GetComponent<Renderer>().material.shader = complete_shader;
				}
			}
			else
			{
				// Power falls from 1 and drops below 0 after about 12.8 seconds at speed 0.1.
				sliceAmount -= Time.deltaTime * dissolveSpeed;
				GetComponent<Renderer>().material.SetFloat("_DissolvePower", 1+Mathf.Sin(0.9f) * sliceAmount);
				if(GetComponent<Renderer>().material.GetFloat("_DissolvePower") < 0)
				{
					dissolve = false;
					GetComponent<Renderer>().material.shader = complete_shader;
				}
			}
		}
	}

	void OnGUI()
	{
		if(dissolve)
		{
			return;
		}
		if(GUI.Button(new Rect(0,0,100,100),"DISSOLVE"))
		{
			if(GetComponent<Renderer>().material.shader != dissolve_shader)
			{
				GetComponent<Renderer>().material.shader = dissolve_shader;
			}
			dissolve = true; 
		}
		if(GUI.Button(new Rect(0,120,100,100),"RESET"))
		{
			if(invert)
			{
				transform.GetComponent<Renderer>().material.SetFloat("_DissolvePower", 0);
				sliceAmount = 0;
			}
			else
			{
				transform.GetComponent<Renderer>().material.SetFloat("_DissolvePower", 1);
				sliceAmount  = 0;
			}
		}
	}

	void OnMouseEnter()
	{
		mouseOver = true;
	}

	void OnMouseExit()
	{
		mouseOver = false;
	}
}
