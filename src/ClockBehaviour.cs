/*
 * Turns two clock hands to match the player's play time. The time is offset so that zero play time
 * reads 10:00 and is capped at 18:00. The hands are set once on enable and again every 50 seconds
 * while enabled. When Global is not initialized, the last playTime is reused, which starts at
 * zero.
 */
using UnityEngine;
using System.Collections;

public class ClockBehaviour : MonoBehaviour
{

    public GameObject hour;
    public GameObject minute;

    private float playTime;

    private Vector3 minuteRotation;
    private Vector3 hourRotation;

    float waitTick = 50.0f;

    float basicsTime = 36000.0f;
    float MaxTime = 64800.0f;   // 18:00

    WaitForSeconds m_WaitForSeconds;

    void Awake()
    {
        m_WaitForSeconds = new WaitForSeconds(waitTick);
    }

    private void OnEnable()
    {
        initClock();
        StartCoroutine("UpdateCoroutine");
    }

    private void OnDisable()
    {
        StopCoroutine("UpdateCoroutine");
    }

    private void initClock()
    {
        if (Global.IsInitialized)
        {
            playTime = Global.playerInfo.playTime;
        }

        float ClockTime = playTime + basicsTime;
        if (ClockTime >= MaxTime)
        {
            ClockTime = MaxTime;
        }
        
        // Example: playTime 5430 gives 41430 seconds, so hour 11 and minute 30. The minute hand
        // goes to 180 degrees and the hour hand to 330 + 15 = 345. Leftover seconds are dropped.
        int TimeHour = (int)ClockTime / 3600;
        int TimeMin = (int)(ClockTime % 3600) / 60;

        // Only the z angle is replaced. The x and y angles keep the hand's current local rotation.
        minuteRotation = minute.transform.localRotation.eulerAngles;
        minuteRotation.z = TimeMin * 6;
        minute.transform.localRotation = Quaternion.Euler(minuteRotation);

        hourRotation = hour.transform.localRotation.eulerAngles;
        hourRotation.z = (TimeHour * 30 )+ (float)(TimeMin * 0.5);
        hour.transform.localRotation = Quaternion.Euler(hourRotation);

    }
   
    IEnumerator UpdateCoroutine()
    {

        while (true)
        {

            // initClock has already set the hands, so the first refresh comes 50 seconds after
            // enable.
            yield return m_WaitForSeconds;

            if (Global.IsInitialized)
            {
                playTime = Global.playerInfo.playTime;
            }

   
            float ClockTime = playTime + basicsTime;
            if (ClockTime >= MaxTime)
            {
                ClockTime = MaxTime;
            }
            
            int TimeHour = (int)ClockTime / 3600;
            int TimeMin = (int)(ClockTime % 3600) / 60;

            minuteRotation = minute.transform.localRotation.eulerAngles;
            minuteRotation.z = TimeMin * 6;
            minute.transform.localRotation = Quaternion.Euler(minuteRotation);

            hourRotation = hour.transform.localRotation.eulerAngles;
            hourRotation.z = (TimeHour * 30) + (float)(TimeMin * 0.5);
            hour.transform.localRotation = Quaternion.Euler(hourRotation);

            yield return null;
        }
    }
}
