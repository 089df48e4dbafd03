/*
 * Saves four shadow settings through ISerializable. GetObjectData writes each float under its
 * field name, and the serialization constructor reads the same names back. If a saved stream lacks
 * one of those names, GetValue throws on load.
 */
using System.Runtime.Serialization;

[System.Serializable]
public class GOShadowSaveInfo : ISerializable
{
	public float strength;
	public float bias;
	public float normalBias;
	public float nearPlane;

	public GOShadowSaveInfo() { }

    public GOShadowSaveInfo(SerializationInfo info, StreamingContext text)
    {
        this.strength = (float)info.GetValue("strength", typeof(float));
        this.bias = (float)info.GetValue("bias", typeof(float));
        this.normalBias = (float)info.GetValue("normalBias", typeof(float));
        this.nearPlane = (float)info.GetValue("nearPlane", typeof(float));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext text)
    {
        info.AddValue("strength", this.strength);
        info.AddValue("bias", this.bias);
        info.AddValue("normalBias", this.normalBias);
        info.AddValue("nearPlane", this.nearPlane);
    }
}
