/*
 * Stores a light setup as plain floats and flags and saves it through ISerializable. GetObjectData
 * writes every field under its own name, and the SerializationInfo constructor reads them back by
 * the same names. The two must stay in step: if a saved stream lacks a name the constructor asks
 * for, such as a field added later, GetValue throws on load.
 */
using System.Runtime.Serialization;

[System.Serializable]
public class GOSaveLightInfo : ISerializable
{
	/// <summary>
	/// The direction group keeps its rotation as three separate floats and its colour as r, g and b
	/// only, so no alpha is saved or restored.
	/// </summary>
	public float direction_rotation_x;
	public float direction_rotation_y;
	public float direction_rotation_z;
	public float direction_color_r;
	public float direction_color_g;
	public float direction_color_b;
	public float direction_intensity; 
	public bool direction_active;
	public bool direction_char_light; 

	/// <summary>
	/// The point group is independent of the direction group. Each group has its own active flag,
	/// and only the direction group carries direction_char_light.
	/// </summary>
	public float point_position_x;
	public float point_position_y;
	public float point_position_z;
	public float point_color_r;
	public float point_color_g;
	public float point_color_b;
	public float point_intensity;
	public bool point_active;

	/// <summary>
	/// This parameterless constructor builds an instance in code, before its public fields are
	/// filled.
	/// </summary>
	public GOSaveLightInfo() { }

    /// <summary>
    /// The formatter calls this on load. Each value is fetched with its declared type and unboxed
    /// with a cast, so these types must match what GetObjectData wrote.
    /// </summary>
    public GOSaveLightInfo(SerializationInfo info, StreamingContext text)
    {
        this.direction_rotation_x = (float)info.GetValue("direction_rotation_x", typeof(float));
        this.direction_rotation_y = (float)info.GetValue("direction_rotation_y", typeof(float));
        this.direction_rotation_z = (float)info.GetValue("direction_rotation_z", typeof(float));
		this.direction_color_r = (float)info.GetValue("direction_color_r", typeof(float));
        this.direction_color_g = (float)info.GetValue("direction_color_g", typeof(float));
        this.direction_color_b = (float)info.GetValue("direction_color_b", typeof(float));
        this.direction_intensity = (float)info.GetValue("direction_intensity", typeof(float));
        this.direction_active = (bool)info.GetValue("direction_active", typeof(bool));
        this.direction_char_light = (bool)info.GetValue("direction_char_light", typeof(bool));

		this.point_position_x = (float)info.GetValue("point_position_x", typeof(float));
		this.point_position_y = (float)info.GetValue("point_position_y", typeof(float));
		this.point_position_z = (float)info.GetValue("point_position_z", typeof(float));
		this.point_color_r = (float)info.GetValue("point_color_r", typeof(float));
		this.point_color_g = (float)info.GetValue("point_color_g", typeof(float));
		this.point_color_b = (float)info.GetValue("point_color_b", typeof(float));
		this.point_intensity = (float)info.GetValue("point_intensity", typeof(float));
		this.point_active = (bool)info.GetValue("point_active", typeof(bool));
    }

    /// <summary>
    /// The formatter calls this on save. A field added to the class without a line here and in the
    /// constructor is silently left unsaved.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext text)
    {
        info.AddValue("direction_rotation_x", this.direction_rotation_x);
        info.AddValue("direction_rotation_y", this.direction_rotation_y);
        info.AddValue("direction_rotation_z", this.direction_rotation_z);
        info.AddValue("direction_color_r", this.direction_color_r);
        info.AddValue("direction_color_g", this.direction_color_g);
        info.AddValue("direction_color_b", this.direction_color_b);
        info.AddValue("direction_intensity", this.direction_intensity);
        info.AddValue("direction_active", this.direction_active);
        info.AddValue("direction_char_light", this.direction_char_light);

		info.AddValue("point_position_x", this.point_position_x);
		info.AddValue("point_position_y", this.point_position_y);
		info.AddValue("point_position_z", this.point_position_z);
		info.AddValue("point_color_r", this.point_color_r);
		info.AddValue("point_color_g", this.point_color_g);
		info.AddValue("point_color_b", this.point_color_b);
		info.AddValue("point_intensity", this.point_intensity);
		info.AddValue("point_active", this.point_active);
    }
}
