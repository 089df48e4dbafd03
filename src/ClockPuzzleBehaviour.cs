/*
 * Runs a clock-matching puzzle. OnStart picks a random base hour and turns the reference hand to
 * it. A coroutine then checks about once a second whether every other hand sits at the base hour
 * shifted by its gmtTimes offset, and when all match it fires clearTrigger and stops. Save and
 * Load keep the running flag and base hour, so a restored game resumes checking against the same
 * reference time.
 */
using UnityEngine;
using System.Collections;

public class ClockPuzzleBehaviour : MonoBehaviour
{
    public GameObject[] hours;
    public float[] gmtTimes;
    public EventTrigger clearTrigger;

    private bool isStart;
    private int baseHour;

    public void OnStart()
    {
        // Rerolls until the base hour differs from 12 minus each of the offsets 1 to 3, because
        // that base would give that hand a target of 0 degrees; e.g. with gmtTimes[1] = 3 a base
        // of 9 is rejected, since (9 + 3 + 12) % 12 = 0.
        while (true)
        {
            baseHour = Random.Range(0, 12);
            if (baseHour != (12f - gmtTimes[1]) && baseHour != (12f - gmtTimes[2]) && baseHour != (12f - gmtTimes[3]))
                break;
        }
        
        // Each hour is 30 degrees around local Y, so hour 3 gives 90 degrees.
        hours[0].transform.localRotation = Quaternion.Euler(0f, baseHour * 30f, 0f);

        if (isStart == false)
        {
            isStart = true;
            StartCoroutine("CoroutineUpdate");
        }
    }

    public void OnEnd()
    {
        StopAllCoroutines();
        isStart = false;
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;
        
        while (true)
        {
            if (GameManager.isLoadingComplete == false)
            {
                yield return null;
                continue;
            }

            bool clear = true;

            for (int i=1; i<hours.Length; ++i)
            {
                // Target for hand i is ((baseHour + gmtTimes[i] + 12) % 12) * 30; e.g. base 2 with
                // offset -5 gives 9, so 270 degrees, and adding 12 keeps negative offsets from
                // giving a negative hour. A hand counts as set within 1 degree.
                float diff = Quaternion.Angle(hours[i].transform.localRotation,
                    Quaternion.Euler(0f, ((baseHour + gmtTimes[i] + 12f) % 12) * 30f, 0f));
                
                if (diff > 1f)
                    clear = false;

                // Yields after each hand, so one full check spans several frames.
                yield return null;
            }

            if (clear)
            {
                if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy)
                    clearTrigger.Trigger();
                
                OnEnd();
                break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    void Save(LevelInfoArgs args)
    {
        // Layout is a 1-byte bool followed by a 4-byte int, 5 bytes in all, read back in the same
        // order by Load.
        int bufferLen = sizeof(bool) + sizeof(int);
 
        args.data = new byte[bufferLen];
 
        int offset = 0;
        System.Buffer.BlockCopy(System.BitConverter.GetBytes(isStart), 0, args.data, offset, sizeof(bool));
        offset += sizeof(bool);
        System.Buffer.BlockCopy(System.BitConverter.GetBytes(baseHour), 0, args.data, offset, sizeof(int));
        offset += sizeof(int);

        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        int offset = 0;

        isStart = System.BitConverter.ToBoolean(args.data, offset);
        offset += sizeof(bool);

        baseHour = System.BitConverter.ToInt32(args.data, offset);
        offset += sizeof(int);

        // isStart is already true here, so a later OnStart rerolls the hour without starting a
        // second coroutine.
        if (isStart)
        {
            hours[0].transform.localRotation = Quaternion.Euler(0f, baseHour * 30f, 0f);
            StartCoroutine("CoroutineUpdate");
        }

        args.proceed = true;
    }
}
