/*
 * Holds an ambient colour as separate r, g, b floats plus an intensity, and saves and restores
 * those four values by name through ISerializable.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class GOAmbientSaveInfo : ISerializable
{	
	public float r, g, b, intensity;

	public GOAmbientSaveInfo(){}
	
	/// <summary>
	/// This deserialization constructor reads each value by name, so every name here must match one
	/// written in GetObjectData, or GetValue throws.
	/// </summary>
	public GOAmbientSaveInfo(SerializationInfo info, StreamingContext text)
	{
		r = (float)info.GetValue("r", typeof(float)); 
		g = (float)info.GetValue("g", typeof(float)); 
		b = (float)info.GetValue("b", typeof(float)); 
		
		intensity = (float)info.GetValue("intensity", typeof(float));
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext text)
	{
		info.AddValue("r", r);
		info.AddValue("g", g);
		info.AddValue("b", b);
		
		info.AddValue("intensity", intensity);
	}

}
