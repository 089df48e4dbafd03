/*
 * Holds one rotation keyframe and its instant-invoke flag. Each setter writes only when the value
 * differs and returns whether it changed. create_clone copies the key into a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GORotationKey: GOKey
{
    public Quaternion _rotation;		//rotation at this key.
	public bool _instant_invoke;

    public GORotationKey() { }

	public bool set_instant_invoke(bool value)
	{
		if(_instant_invoke!=value)
		{
			_instant_invoke = value;
			return true;
		}
		return false;
	}

    public bool set_rotation(Vector3 rot)
    {
        // Unity's Quaternion inequality uses a tolerance, so an Euler input that differs by a tiny
        // amount reports no change and leaves the stored rotation as it is.
        if(_rotation!=Quaternion.Euler(rot))
        {
            _rotation = Quaternion.Euler(rot);
            return true;
        }
        return false;
    }
    public Vector3 get_rotation()
    {
        return _rotation.eulerAngles;
    }
    public bool set_rotation_quaternion(Vector4 rot)
    {
        Quaternion new_q = new Quaternion(rot.x, rot.y, rot.z, rot.w);

        if (_rotation != new_q)
        {
            _rotation = new_q;
            return true;
        }
        return false;
    }
    public Vector4 get_rotation_quaternion()
    {
        return new Vector4(_rotation.x, _rotation.y, _rotation.z, _rotation.w);
    }
    public override GOKey create_clone()
    {
        GORotationKey n = GORotationKey.CreateInstance<GORotationKey>();

        n._frame = _frame;
        n._rotation = _rotation;
        n._ease_type = _ease_type;
        // The ease list is copied into a new list, so editing the clone's custom ease leaves this
        // key's list untouched.
        n._custom_ease = new List<float>(_custom_ease);

		// A clone carries over this key's instant invoke flag.
		n._instant_invoke = _instant_invoke;

        return n;
    }
}
