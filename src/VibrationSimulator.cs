/*
 * Drives a gamepad-controlled test panel for controller vibration: the left stick's vertical axis
 * moves a highlight over eight menu rows, the D-pad and shoulder buttons change the value in the
 * selected row, and button 0 on the last row starts playback. Update runs both input handlers each
 * frame, then advances an on-screen timer until it passes the chosen total time. Every edit is
 * clamped and then shown through TextRefresh. Rows 0 to 6 map to left and right base strength,
 * left and right modifiers, then total, vibration and interval time; row 7 is the start button.
 */
using UnityEngine;
using XInputDotNetPure;
using UnityEngine.UI;

public class VibrationSimulator : MonoBehaviour {

    /// <summary>
    /// Minimum seconds between menu moves while the stick is held; menudelaytime accumulates toward
    /// it.
    /// </summary>
    private float def_menudelaytime = 0.5f;
    /// <summary>
    /// Minimum seconds between repeated D-pad value edits; valuedelaytime accumulates toward it.
    /// </summary>
    private float def_valuedelaytime = 0.1f;
    /// <summary>
    /// Base strengths are clamped to 0..255 and modifiers to -255..255 after each edit.
    /// </summary>
    private int defaultVibrationL = 0;
    private int defaultVibrationR = 0;
    private int modifierL = 0;
    private int modifierR = 0;
    /// <summary>
    /// Times in seconds, clamped at zero with no upper bound.
    /// </summary>
    private float totalTime = 0;
    private float vibrationTime = 0;
    private float intervalTime = 0;
    /// <summary>
    /// Seven labels, indexed in the same order as rows 0 to 6.
    /// </summary>
    public Text[] valueText;
    /// <summary>
    /// MenuSelect colours the Text child of the entry whose index equals selectindex.
    /// </summary>
    public GameObject[] menuObject;

    /// <summary>
    /// Highlighted row, kept within 0..7.
    /// </summary>
    private int selectindex = 0;
    private float menudelaytime = 0;
    private float valuedelaytime = 0;
    public Text Timer;

    private bool isStart = false;
    /// <summary>
    /// Seconds elapsed since the last VibrationStart, compared with totalTime every frame.
    /// </summary>
    private float m_totalTime = 0;

    void Start()
    {
        valueText[0].text = defaultVibrationL.ToString();
        valueText[1].text = defaultVibrationR.ToString();
        valueText[2].text = modifierL.ToString();
        valueText[3].text = modifierR.ToString();
        valueText[4].text = totalTime.ToString();
        valueText[5].text = vibrationTime.ToString();
        valueText[6].text = intervalTime.ToString();
        
        MenuSelect();
    }

    void Update () {

        KeyInput();
        MenuInput();

        // The timer stops once elapsed time exceeds totalTime, but the label is still written that
        // frame, so it ends slightly above totalTime.
        if(isStart)
        {
            m_totalTime += Time.deltaTime;
            if(m_totalTime > totalTime)
            {
                isStart = false;
            }

            Timer.text = m_totalTime.ToString();
        }
	}
    
    #region MenuInput
    public void MenuInput()
    {
        // Menu to L Joystick
        float MenuInputValueY = Input.GetAxis("JoystickAxis2");

        // The delay grows every frame even with the stick centred, so the first push after a pause
        // moves at once and holding it repeats every 0.5 s.
        menudelaytime += Time.deltaTime;

        //UP
        if (MenuInputValueY < -0.5f)
        {
            if (menudelaytime < def_menudelaytime)
                return;
            menudelaytime = 0;

            selectindex--;

            if (selectindex < 0)
            {
                selectindex = 0;
            }
            MenuSelect();
        }
        //DOWN
        else if (MenuInputValueY > 0.5f)
        {
            if (menudelaytime < def_menudelaytime)
                return;

            menudelaytime = 0;

            selectindex++;

            //start Button
            if(selectindex > 7)
            {
                selectindex = 7;
            }
            MenuSelect();
        }
        //Select Joystick Button 0
        else if (Input.GetKeyDown(KeyCode.JoystickButton0) && selectindex == 7)
        {
            VibrationStart();
        }
    }

    #endregion

    #region KeyInput
    public void KeyInput()
    {
        float DPadXValue = Input.GetAxis("JoystickAxis6");
        float DPadYValue = Input.GetAxis("JoystickAxis7");

        // One shared delay covers all four D-pad directions, allowing at most one step per 0.1 s;
        // the shoulder buttons use GetKeyDown and bypass it.
        valuedelaytime += Time.deltaTime;

        //select vibrationValue-DefalutL,DefalutL,ModifierL,ModifierR +- 1
        if (DPadXValue < -0.5f)
        {
            if (valuedelaytime < def_valuedelaytime)
                return;
            valuedelaytime = 0;

            VibrationSimulatorValue(-1);
        }
        else if (DPadXValue > 0.5f)
        {
            if (valuedelaytime < def_valuedelaytime)
                return;
            valuedelaytime = 0;

            VibrationSimulatorValue(1);
        }
        //select vibrationTime-vibrationTime,IntervalTime,TotalTime +- 0.1
        else if(DPadYValue < -0.5f)
        {
            if (valuedelaytime < def_valuedelaytime)
                return;
            valuedelaytime = 0;

            // Steps of 0.1 only affect the time rows; DecimalPointValue ignores every other row.
            DecimalPointValue(-0.1f);
        }
        else if(DPadYValue > 0.5f)
        {
            if (valuedelaytime < def_valuedelaytime)
                return;
            valuedelaytime = 0;

            DecimalPointValue(0.1f);
        }
        //select vibrationValue-DefalutL,DefalutL,ModifierL,ModifierR +- 10
        else if (Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            // On time rows this adds 10 whole seconds, since VibrationSimulatorValue also handles
            // rows 4 to 6.
            VibrationSimulatorValue(-10);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton5))
        {
            VibrationSimulatorValue(10);
        }
    }
    #endregion

    #region DecimalPointValue
    public void DecimalPointValue(float _Value)
    {
        
        // Rows 0 to 3 and 7 return without refreshing the labels.
        switch (selectindex)
        {
            case 4:
            totalTime += _Value;
            break;
            case 5:
            vibrationTime += _Value;
            break;
            case 6:
            intervalTime += _Value;
            break;
            default:
            return;
        }

        // Only a lower bound is kept, so 0 minus 0.1 becomes 0; repeated float steps can show
        // values such as 0.3000001.
        if (totalTime < 0)
            totalTime = 0;
        if (vibrationTime < 0)
            vibrationTime = 0;
        if (intervalTime < 0)
            intervalTime = 0;

        TextRefresh();
    }
    #endregion
    #region VibrationSimulatorValue
    public void VibrationSimulatorValue(int _Value)
    {
        // The D-pad passes plus or minus 1 and the shoulders plus or minus 10, added to whichever
        // field the row selects; row 7 returns early.
        switch(selectindex)
        {
            case 0:
            defaultVibrationL+=_Value;
            break;
            case 1:
            defaultVibrationR+=_Value;
            break;
            case 2:
            modifierL+=_Value;
            break;
            case 3:
            modifierR+=_Value;
            break;
            case 4:
            totalTime += _Value;
            break;
            case 5:
            vibrationTime += _Value;
            break;
            case 6:
            intervalTime += _Value;
            break;
            default:
            return;
        }

        // Every field is clamped after each edit, not just the changed one; for example
        // defaultVibrationL at 250 plus 10 gives 260, clamped to 255.
        if (defaultVibrationL < 0)
            defaultVibrationL = 0;
        if (defaultVibrationL > 255)
            defaultVibrationL = 255;

        if (defaultVibrationR < 0)
            defaultVibrationR = 0;
        if (defaultVibrationR > 255)
            defaultVibrationR = 255;

        if (modifierL < -255)
            modifierL = -255;
        if (modifierL > 255)
            modifierL = 255;

        if (modifierR < -255)
            modifierR = -255;
        if (modifierR > 255)
            modifierR = 255;

        if (totalTime < 0)
            totalTime = 0;
        if (vibrationTime < 0)
            vibrationTime = 0;
        if (intervalTime < 0)
            intervalTime = 0;

        TextRefresh();

        if (selectindex == 3 || selectindex ==2)
        {
            VibrationModifi(modifierL, modifierR);
        }
    }
    #endregion

    #region TextRefresh
    public void TextRefresh()
    {
        valueText[0].text = defaultVibrationL.ToString();
        valueText[1].text = defaultVibrationR.ToString();
        valueText[2].text = modifierL.ToString();
        valueText[3].text = modifierR.ToString();
        valueText[4].text = totalTime.ToString();
        valueText[5].text = vibrationTime.ToString();
        valueText[6].text = intervalTime.ToString();
    }
    #endregion
    #region Vibration
    /// <summary>
    /// Copies the current settings into a new VibrationData and starts playback only if the manager
    /// reports nothing playing.
    /// </summary>
    public void VibrationStart()
    {
        VibrationManager.VibrationData VD;

        VD = new VibrationManager.VibrationData();

        VD.defaultVibrationL = defaultVibrationL;
        VD.defaultVibrationR = defaultVibrationR;
        VD.intervalTime = intervalTime;
        VD.vibrationTime = vibrationTime;
        VD.totalTime = totalTime;


        if (!VibrationManager.Instance.isPlay)
        {
            VibrationManager.Instance.StartVibration(VD,0,0,modifierL,modifierR);
        }

        // The local timer restarts on every start press, whether or not the manager accepted the
        // request.
        m_totalTime = 0;
        isStart = true;
    }

    public void VibrationModifi(int _modifierL , int _modifierR)
    {
    }
    #endregion
    #region MenuSelect
    /// <summary>
    /// Recolours every row, yellow for the one matching selectindex and white for the rest,
    /// skipping entries whose found object has no Text component.
    /// </summary>
    public void MenuSelect()
    {
        for (int i = 0; i < menuObject.Length; i++)
        {
            GameObject menu = GameHelper.HardFindGameObject(menuObject[i], "Text", true);
            Text textObject = menu.GetComponent<Text>();

            if (textObject == null)
            {
                continue;
            }

            if (i == selectindex)
            {
                textObject.color = Color.yellow;
            }
            else
            {
                textObject.color = Color.white;
            }
        }
    }
    #endregion
}
