/*
 * Turns the player's accumulated play time into a clock reading that starts at 36000 s and is
 * capped at 64800 s. It writes that reading once at Start, choosing one of two localized formats
 * depending on whether the result is past 43200 s.
 */
using UnityEngine;

public class TimeCalculationBehaviour : MonoBehaviour
{
    public UnityEngine.UI.Text uiText;

    private float playTime = 0;
    private float basicsTime = 36000;
    private float referenceTime = 43200;
    private float MaxTime = 64800;

    void Start()
    {
        SetTextforTime();
    }

    void SetTextforTime()
    {
        // Without initialized globals playTime stays 0, so the text shows hour 10, minute 0 in the
        // first format.
        if (Global.IsInitialized)
        {
            playTime = Global.playerInfo.playTime;
        }

        var calTime = playTime + basicsTime;

        if (calTime >= MaxTime)
        {
            calTime = MaxTime;
        }

        var stringFormat = Global.stringManager.GetString("NOTICE_LOCATION_MAINBUILDING1_TEXT2");
        if(calTime > referenceTime)
        {
            stringFormat = Global.stringManager.GetString("NOTICE_LOCATION_NEWBUILDING2_TEXT2");
            // Past the reference the value is rebased, e.g. playTime 9000 gives 45000, minus 43200
            // is 1800: hour 0, minutes 30, in the second format.
            calTime = calTime - referenceTime;
        }

        var hour = (int)calTime / 3600;
        var minutes = (int)(calTime % 3600) / 60;

        uiText.text = string.Format(stringFormat, hour, minutes);
    }
}
