/*
 * A track of selection keys that rebuilds its action cache from them. Each key becomes one
 * GOSelectionAction that starts at the key's frame, and add_key inserts a key and then refreshes
 * the cache.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class GOSelectionTrack: GOTrack
{
    public GOSelectionTrack() { }

    public override string getTrackType()
    { return "Caption & Selection"; }

    public override void updateCache()
    {
        // The old cache is released and the keys are sorted first, so actions are created in frame
        // order and none from a previous build remain.
        destroy_cache();

        _caches = new List<GOAction>();
        sort_keys();

        for (int i = 0; i < _keys.Count; ++i)
        {
            GOSelectionAction action = ScriptableObject.CreateInstance<GOSelectionAction>();
            action._start_frame = _keys[i]._frame;
            action._selection_id = (_keys[i] as GOSelectionKey)._selection_id;
            action._caption_id = (_keys[i] as GOSelectionKey)._caption_id;
            _caches.Add(action);
        }
        base.updateCache();
    }

    public void add_key(int frame)
    {
        // Only one key is allowed per frame, so a frame that already has a key returns without any
        // change.
        foreach (GOSelectionKey k in _keys)
        {
            if (k._frame == frame)
            {
                return;
            }
        }

        GOSelectionKey key = ScriptableObject.CreateInstance<GOSelectionKey>();
        key._frame = frame;
        key._selection_id = -1;
        _keys.Add(key);

        updateCache();
    }
}
