/*
 * Tracks background music in two places: one current BGM set by eBT_PLAYING tracks, and a map of
 * stacked tracks keyed by their AudioSource name, which Unity reports as the GameObject name.
 * StopBgm stops both kinds with the chosen fade setting. ClearBgm stops everything immediately and
 * empties the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgmManager
{
    private static BGMAudio m_PlayingBGMAudio;
    private static Dictionary<string, BGMAudio> mStackPlayingBgmMap = new Dictionary<string, BGMAudio>();

    //是否正在播放通用的BGM
    public static bool IsPlayingStackBgm()
    {
        return mStackPlayingBgmMap.Count > 0;
    }

    //是否正在播放制定的通用BGM
    public static bool ContainsPlayingStackBgm(string audioName)
    {
        return mStackPlayingBgmMap.ContainsKey(audioName);
    }

    //添加通用播放的BGM
    public static void AddStackBgm(BGMAudio bgmAudio)
    {
        // A second track with an already registered name is ignored, so the first one stays in the
        // map.
        if (!ContainsPlayingStackBgm(bgmAudio.AudioSourceCache.name))
        {
            mStackPlayingBgmMap[bgmAudio.AudioSourceCache.name] = bgmAudio;
        }
    }

    //删除通用播放的BGM
    public static void RemovePlayStackBgm(BGMAudio bgmAudio)
    {
        if (bgmAudio.AudioSourceCache != null && ContainsPlayingStackBgm(bgmAudio.AudioSourceCache.name))
        {
            mStackPlayingBgmMap.Remove(bgmAudio.AudioSourceCache.name);
        }
    }

    //获取正在播放的通用BGM
    public static BGMAudio GetPlayStackBgm(string audioName)
    {
        if (ContainsPlayingStackBgm(audioName))
        {
            return mStackPlayingBgmMap[audioName];
        }

        return null;
    }

    //设定BGM
    public static void SetPlayBgm(BGMAudio bgmAudio)
    {
        m_PlayingBGMAudio = bgmAudio;
    }

    //停止当前播放的BGM
    public static void StopBgm(bool useFade)
    {
        if (m_PlayingBGMAudio != null)
        {
            m_PlayingBGMAudio.UseFade = useFade;
            m_PlayingBGMAudio.Stop();
        }

        // The values are copied first because a Stop without fade destroys the track, which
        // removes it from the map, and changing a Dictionary while enumerating it throws.
        List<BGMAudio> list = new List<BGMAudio>();
        foreach (KeyValuePair<string, BGMAudio> kv in mStackPlayingBgmMap)
        {
            list.Add(kv.Value);
        }

        for (int i = 0; i < list.Count; i++)
        {
            list[i].UseFade = useFade;
            list[i].Stop();
        }
    }

    //销毁当前播放的BGM
    public static void ClearBgm()
    {
        StopBgm(false);
        mStackPlayingBgmMap.Clear();
    }
}
