/*
 * Plays one randomly chosen sound effect the first time the object's position differs from where
 * it stood at Awake, checking once per frame while enabled.
 */
using UnityEngine;
using System.Collections;

public class MazeStonePlaySound : MonoBehaviour
{
    public string[] soundNames;
    private Vector3 m_DefaultPosition;
    private bool playCheck = false;


    private Transform m_TrarnsformCache = null;

    void Awake()
    {
        m_TrarnsformCache = transform;
        m_DefaultPosition = m_TrarnsformCache.position;
    }

    private void OnEnable()
    {
        // playCheck blocks a second coroutine. After the sound plays, the coroutine ends but
        // playCheck stays true, so the sound can only play again after a disable and re-enable.
        if (!playCheck)
        {
            playCheck = true;
            StartCoroutine("UpdateSound");
        }
    }

    private void OnDisable()
    {
        if(playCheck)
        {
            playCheck = false;
            StopCoroutine("UpdateSound");
        }
    }

    private IEnumerator UpdateSound()
    {
        while (true)
        {
            if (m_DefaultPosition != m_TrarnsformCache.position)
            {
                Sound.SoundManager.instance.PlayAudioSFX(soundNames[Random.Range(0, soundNames.Length)], string.Empty, m_TrarnsformCache.position);
                yield break;
            }
            yield return null;
        }
    }

}
