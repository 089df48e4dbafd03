/*
 * A track of rotation keys for one actor (actor_index, see GOTrack). Each key becomes one
 * GORotationAction from its frame to the next key's frame; the last key's action only sets its
 * rotation. add_key puts a key on a frame, or changes the rotation of the key already there.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GORotationTrack : GOTrack
{
	public GORotationTrack() { }

	public override string getTrackType()
	{
		return "Rotation";
	}

	public override void updateCache()
	{
		destroy_cache();
		_caches = new List<GOAction>();
		sort_keys();
		for (int i = 0; i < _keys.Count; i++)
		{
			GORotationKey key = _keys[i] as GORotationKey;
			GORotationKey next = i + 1 < _keys.Count ? _keys[i + 1] as GORotationKey : null;
			GORotationAction action = ScriptableObject.CreateInstance<GORotationAction>();
			action._track = this;
			action._start_frame = key._frame;
			action._end_frame = next != null ? next._frame : -1;
			action._start_rotation = key._rotation;
			action._end_rotation = next != null ? next._rotation : key._rotation;
			action._ease_type = key._ease_type;
			action._custom_ease = key.has_custom_ease() ? key.get_custom_ease_curve() : null;
			action._instant = next == null || next._instant_invoke;
			_caches.Add(action);
		}
		base.updateCache();
	}

	public GORotationKey add_key(int frame, Vector3 rotation)
	{
		foreach (GORotationKey k in _keys)
		{
			if (k._frame == frame)
			{
				k.set_rotation(rotation);
				updateCache();
				return k;
			}
		}
		GORotationKey key = ScriptableObject.CreateInstance<GORotationKey>();
		key._frame = frame;
		key.set_rotation(rotation);
		_keys.Add(key);
		updateCache();
		return key;
	}
}
