/*
 * Keeps one global current ambience and decides whether a new one may replace it. When trigger
 * zones overlap, the smaller box wins. Other kinds fade out the previous ambience and take over.
 * isLock refuses all requests, and the stop calls clear the current slot only when it is the one
 * being stopped.
 */
using UnityEngine;

//环境音的调度管理
public class AmbienceManager
{
	public static bool isLock = false;
	
    private static AmbienceAudio m_AmbienceAudio;
    
    public static AmbienceAudio GetPlayedAmbienceAudio()
    {
    	return m_AmbienceAudio;
    }

    public static bool PlayAmbience(AmbienceAudio ambienceAudio)
    {
    	if (isLock)
    		return false;
    	
    	bool doPlay = false;
    	if (m_AmbienceAudio == null)
    	{
    		doPlay = true;
    	}
    	//当前的不为空，且不等于传入的对象 有两种情况 1.从A进入B 2.在A直接进入了B，没有进入C这样
        else if (m_AmbienceAudio != ambienceAudio)
        {
        	//只针对trigger类型的做处理
        	AmbienceAudioTrigger preTrigger = m_AmbienceAudio as AmbienceAudioTrigger;
        	AmbienceAudioTrigger curTrigger = ambienceAudio as AmbienceAudioTrigger;
        	if (preTrigger && curTrigger)
        	{
	        	if (preTrigger.EnteredTrigger)
	        	{
	        		// Both zones contain the player, so their local box sizes are compared by
	        		// squared magnitude. A previous box of (10,4,10) gives 216 and a new one of
	        		// (2,2,2) gives 12, so the previous stops and the new one plays. In the
	        		// reverse case the new zone is refused and retries from its stay callback.
	        		Vector3 preSizeSq = preTrigger.BoxColliderCache.size;
	        		Vector3 curSizeSq = curTrigger.BoxColliderCache.size;
	        		if (preSizeSq.sqrMagnitude > curSizeSq.sqrMagnitude)
	        		{
	        			preTrigger.TriggerStop();
        				doPlay = true;
	        		}
	        	}
	        	else
	        	{
        			// The previous trigger's player has already left, so that zone no longer holds
        			// the ambience.
        			doPlay = true;
				}
        	}
        	else
        	{
        		//把前面播放的缓慢停掉，
        		m_AmbienceAudio.FadeOutStop();
        		
        		doPlay = true;
        	}
        }
        

        // doPlay stays false when the same ambience is requested again or a larger overlapping
        // zone is entered, and the caller then sees false.
        if (doPlay)
        {
			m_AmbienceAudio = ambienceAudio;
            m_AmbienceAudio.PlayAudio();
        }
        
        return doPlay;
    }
	
    public static void StopAmbience(AmbienceAudio ambienceAudio, bool destroy = false)
    {
    	//当前如果正在播放的是该环境音，则停止
		if (m_AmbienceAudio == ambienceAudio)
		{
			m_AmbienceAudio = null;
		}

		if (destroy)
		{
			ambienceAudio.FadeOutAndDestroy();
    	}
    	else
	    {
			ambienceAudio.FadeOutStop();
    	}
    }

    public static void StopCurrentAmbienceAudio(bool destroy = false)
    {
		if (m_AmbienceAudio != null)
		{
			if (destroy)
			{
	    		m_AmbienceAudio.FadeOutAndDestroy();
	    	}
	    	else
		    {
				m_AmbienceAudio.FadeOutStop();
	    	}
	    	
			m_AmbienceAudio = null;
		}
    }
    
    public static void ClearAmbienceAudio()
    {
        if (m_AmbienceAudio != null)
        {
            m_AmbienceAudio.Destroy();
        }
    }
}
