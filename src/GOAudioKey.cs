/*
 * A timeline audio key that adds a sound id, a channel and a loop flag to the frame it inherits
 * from GOKey; each setter changes one field and reports whether the stored value actually
 * differed.
 */
using UnityEngine;

[System.Serializable]
public class GOAudioKey : GOKey
{
	// Audio
	public int _audio_id;
	public int _audio_channel;
	public bool _loop;
	
	public GOAudioKey()
	{
	}
	
	// returns true if the key changed
	public bool set_channel(int channel)
	{
		if (_audio_channel != channel)
		{
			_audio_channel = channel;
			return true;
		}
		return false;
	}
	
	// returns true if the key changed
	public bool set_audio_id(int id)
	{
		if (_audio_id != id)
		{
			_audio_id = id;
			return true;
		}
		return false;	
	}
	
	// returns true if the key changed
	public bool set_loop(bool loop)
	{
		if (_loop != loop)
		{
			_loop = loop;
			return true;
		}
		return false;	
	}
	
	public override GOKey create_clone()
	{
		// The copy is built with ScriptableObject.CreateInstance, not new, and gets the frame and
		// all three audio fields.
		GOAudioKey key = ScriptableObject.CreateInstance<GOAudioKey>();
		key._frame = this._frame;
		key._audio_id = this._audio_id;
		key._audio_channel = this._audio_channel;
		key._loop = this._loop;
		
		return key;
	}
}
