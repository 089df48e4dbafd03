/*
 * Plays a looping piano clip while the player is away from the keyboard and checks notes played on
 * it against a code. OnStart silences the loop and clears the entry; OnEnd clears the entry and
 * restarts the loop. OnPushButton keeps the most recent notes and fires the clear trigger on a
 * match, after which the audio stays off. Whether the loop is running is saved and restored.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class PianoPuzzleBehaviour : MonoBehaviour
{
    public string musicSoundName = string.Empty;
    public string password = "1234";
    private string buildPassword = string.Empty;

    public EventTrigger clearTrigger = null;
    bool isStart = false;
    public GameObject pianoAudio;

    private bool mClear = false;

    void OnEnable()
    {
        this.ResetEnteredPassWord();
        if (isStart)
        {
            pianoAudio.SetActive(true);
            OnPlayAudio();
        }
    }

    public void OnStart(EventTriggerMessage message)
    {
        this.ResetEnteredPassWord();
        OnStopAudio();
    }
    public void OnEnd()
    {
        this.ResetEnteredPassWord();
        OnPlayAudio();
    }

    void OnPlayAudio()
    {
        if (mClear == true)
            return;
        // Sets isStart, the value that Save stores and that the loop checks each cycle.
        isStart = true;
        this.StartCoroutine("CoroutineSoundPlay");
    }

    void OnStopAudio()
    {
        if (mClear)
            return;
        pianoAudio.SetActive(false);
        isStart = false;
        this.StopCoroutine("CoroutineSoundPlay");
    }

    public void OnPushButton(EventTriggerMessage message)
    {
        // Only notes 0 to 4 are accepted; others are ignored without touching the entry.
        if (message.intParam < 0 || message.intParam > 4)
        {
            return;
        }

        this.buildPassword += message.intParam.ToString();
        // Keeps only the last password.Length notes: with code 1234, pressing 2 1 2 3 4 gives
        // 21234, trimmed to 1234, which matches.
        if (this.buildPassword.Length > this.password.Length)
        {
            this.buildPassword = this.buildPassword.Substring(this.buildPassword.Length - this.password.Length, this.password.Length);
        }
        if (this.buildPassword == this.password)
        {
            // Clearing happens only when the trigger exists and is active; otherwise a match
            // changes nothing.
            if (this.clearTrigger != null && this.clearTrigger.gameObject.activeInHierarchy)
            {
                this.clearTrigger.Trigger();
                pianoAudio.SetActive(false);
                mClear = true;
                this.StopAllCoroutines();
            }
        }
    }

    void ResetEnteredPassWord()
    {
        this.buildPassword = string.Empty;
    }

    void Save(LevelInfoArgs args)
    {
        int num = 1;
        args.data = new byte[num];
        int i = 0;
        Buffer.BlockCopy(BitConverter.GetBytes(this.isStart), 0, args.data, i, 1);
        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        int i = 0;
        this.isStart = BitConverter.ToBoolean(args.data, i);
        args.proceed = true;
        // A loop that was running when saved is restarted after the load.
        if (isStart)
        {
            OnPlayAudio();
        }
    }

    IEnumerator CoroutineSoundPlay()
    {
        yield return null;

        while (true)
        {
            if (!GameManager.isLoadingComplete || !isStart)
            {
                yield return new WaitForSeconds(3.0f);
                continue;
            }
            // Turning the audio object off and on restarts its clip every 7 seconds; while loading
            // or stopped, the loop checks again every 3 seconds.
            pianoAudio.SetActive(false);
            pianoAudio.SetActive(true);
            yield return new WaitForSeconds(7.0f);
        }
    }
}
