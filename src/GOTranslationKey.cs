/*
 * A timeline key holding a position for a translation track; set_position reports whether the
 * stored value changed, and create_clone copies the frame, ease and position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GOTranslationKey : GOKey
{
	public Vector3 _position;

	public GOTranslationKey() { }

	public bool set_position(Vector3 position)
	{
		if (_position != position)
		{
			_position = position;
			return true;
		}
		return false;
	}

	public override GOKey create_clone()
	{
		GOTranslationKey key = ScriptableObject.CreateInstance<GOTranslationKey>();
		key._frame = _frame;
		key._ease_type = _ease_type;
		key._custom_ease = new List<float>(_custom_ease);
		key._position = _position;
		return key;
	}
}
