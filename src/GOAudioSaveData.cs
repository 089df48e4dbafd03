/*
 * Stores one audio cue (its frame, sound id, channel and loop flag) and writes and reads these
 * values by name through ISerializable.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class GOAudioSaveData : ISerializable
{
    /// <summary>
    /// When the empty constructor is used, -1 marks the frame, id and channel as not yet set.
    /// </summary>
    public int frame = -1;
	
    public int audioID = -1;
    public int audioChannel = -1;
    public bool loop;

    public GOAudioSaveData() { }

    /// <summary>
    /// This reads the same four names that GetObjectData writes; if a name is missing, GetValue
    /// throws.
    /// </summary>
    public GOAudioSaveData(SerializationInfo info, StreamingContext text)
    {
        frame = (int)info.GetValue("frame", typeof(int));
        audioID = (int)info.GetValue("audioID", typeof(int));
        audioChannel = (int)info.GetValue("audioChannel", typeof(int));
        loop = (bool)info.GetValue("loop", typeof(bool));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext text)
    {
        info.AddValue("frame", frame);
        info.AddValue("audioID", audioID);
        info.AddValue("audioChannel", audioChannel);
        info.AddValue("loop", loop);
    }
}
