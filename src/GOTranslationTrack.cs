/*
 * A track of position keys for one actor (actor_index, resolved as a translation, see GOTrack).
 * Each key becomes one GOTranslationAction from its frame to the next key's frame; the last
 * key's action only places the actor. add_key puts a key on a frame, or moves the key already there.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GOTranslationTrack : GOTrack
{
	public GOTranslationTrack() { }

	public override string getTrackType()
	{
		return "Translation";
	}

	public override void updateCache()
	{
		destroy_cache();
		_caches = new List<GOAction>();
		sort_keys();
		for (int i = 0; i < _keys.Count; i++)
		{
			GOTranslationKey key = _keys[i] as GOTranslationKey;
			GOTranslationKey next = i + 1 < _keys.Count ? _keys[i + 1] as GOTranslationKey : null;
			GOTranslationAction action = ScriptableObject.CreateInstance<GOTranslationAction>();
			action._track = this;
			action._start_frame = key._frame;
			action._end_frame = next != null ? next._frame : -1;
			action._start_position = key._position;
			action._end_position = next != null ? next._position : key._position;
			action._ease_type = key._ease_type;
			action._custom_ease = key.has_custom_ease() ? key.get_custom_ease_curve() : null;
			_caches.Add(action);
		}
		base.updateCache();
	}

	public GOTranslationKey add_key(int frame, Vector3 position)
	{
		foreach (GOTranslationKey k in _keys)
		{
			if (k._frame == frame)
			{
				k.set_position(position);
				updateCache();
				return k;
			}
		}
		GOTranslationKey key = ScriptableObject.CreateInstance<GOTranslationKey>();
		key._frame = frame;
		key._position = position;
		_keys.Add(key);
		updateCache();
		return key;
	}
}
