/*
 * Lets the player rebind one movement or action key by clicking a button and then pressing a key.
 * A click backs up all seven key settings in Global.config into an array shared by every binder,
 * then zeroes them, so the game reads no bindings while it waits. While waiting, the label blinks
 * "?". A key press, a second click, losing UI focus or disabling the object restores all seven
 * from the backup. Only a key press then also writes the new code into this binder's slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KeyboardButtonBinderBehaviour : MonoBehaviour
{
    /// <summary>
    /// 바인딩되는 InputManager.BTN의 종류
    /// </summary>
    public enum InputType
    {
        Left,
        Right,
        Forward,
        Backward,
        Run,
        Hide,
        Lighter,
        MAX,
    }

    /// <summary>
    /// 이전 키코드 정보 백업
    /// </summary>
    static private int[] keyCodes = null;

    private Button button;
    private Text text;
    private bool isBinding;

    /// <summary>
    /// Chooses which Global.config field this binder edits. Left at MAX, GetKeyCode returns -1, the
    /// label shows "-1" and SetKeyCode changes nothing.
    /// </summary>
    public InputType inputType = InputType.MAX;

    /***********************************************************/
    // Private
    /***********************************************************/

    // Use this for initialization
    private void Awake()
    {
        this.button = this.GetComponentInChildren<Button>();

        if (this.button != null)
        {
            // Clears any listeners wired in the editor, so a click only toggles binding here.
            this.button.onClick.RemoveAllListeners();
            this.button.onClick.AddListener(this.OnClick);
            this.text = this.button.GetComponentInChildren<Text>();
        }
    }

    private void OnEnable()
    {
        this.isBinding = false;
        UpdateText();
    }

    void OnDisable()
    {
        this.RestoreKeyCodes();
        this.isBinding = false;
    }

    public void OnClick()
    {
        if (this.isBinding)
        {
            this.RestoreKeyCodes();
            UpdateText();
            this.isBinding = false;
        }
        else
        {
            // Clears held input for a frame, so the click or key that pressed the button is not
            // read back as the new binding on the next Update.
            Input.ResetInputAxes();
            this.BackupKeyCodes();
            if (this.text != null)
                this.text.text = string.Empty;
            this.isBinding = true;
        }
    }

    /// <summary>
    /// onUpdate
    /// </summary>
    private void Update()
    {
        if (!this.isBinding)
            return;

        if (this.text != null)
            this.text.text = (((int)(Time.unscaledTime*2)) & 1 ) > 0 ? "?" : string.Empty;

        // 다른 버튼을 누르면 unfocus 되니까 그것을 감지함
        if (EventSystem.current != null)
        {
            // Selecting any other UI element cancels the binding and puts every key back as it
            // was.
            if (EventSystem.current.currentSelectedGameObject == null ||
                EventSystem.current.currentSelectedGameObject != this.button.gameObject)
            {
                this.RestoreKeyCodes();
                this.UpdateText();
                this.isBinding = false;
                return;
            }
        }

        // Scans every KeyCode value from 0 up to Menu, which leaves out the mouse and joystick
        // codes that follow it; the lowest held code wins.
        for (int i = 0; i<=(int)KeyCode.Menu; ++i)
        {
            if (Input.GetKey((KeyCode)i))
            {
                // Restoring first is required, because it writes the backed-up values over all
                // seven fields; setting this slot afterwards is what keeps the new key.
                this.RestoreKeyCodes();
                this.SetKeyCode(this.inputType, i);
                UpdateText();
                this.isBinding = false;
                break;
            }
        }
    }

    private void UpdateText()
    {
        if (this.text == null)
            return;

        this.text.text = ((KeyCode)this.GetKeyCode(this.inputType)).ToString();
    }

    private int GetKeyCode(InputType btnType)
    {
        switch (btnType)
        {
            case InputType.Left:        return Global.config.keyLeft;
            case InputType.Right:       return Global.config.keyRight;
            case InputType.Forward:     return Global.config.keyForward;
            case InputType.Backward:    return Global.config.keyBackward;
            case InputType.Run:         return Global.config.keyRun;
            case InputType.Hide:        return Global.config.keyHide;
            case InputType.Lighter:     return Global.config.keyLighter;
        }

        return -1;
    }

    private void SetKeyCode(InputType btnType, int keyCode)
    {
        switch (btnType)
        {
            case InputType.Left:        Global.config.keyLeft       = keyCode; break;
            case InputType.Right:       Global.config.keyRight      = keyCode; break;
            case InputType.Forward:     Global.config.keyForward    = keyCode; break;
            case InputType.Backward:    Global.config.keyBackward   = keyCode; break;
            case InputType.Run:         Global.config.keyRun        = keyCode; break;
            case InputType.Hide:        Global.config.keyHide       = keyCode; break;
            case InputType.Lighter:     Global.config.keyLighter    = keyCode; break;
        }
    }

    /// <summary>
    /// 이전 키코드 백업
    /// 키 무력화
    /// </summary>
    private void BackupKeyCodes()
    {
        // A backup already present means another binder is waiting, and copying again would save
        // the zeroed values in place of the real bindings.
        if (KeyboardButtonBinderBehaviour.keyCodes == null)
        {
            KeyboardButtonBinderBehaviour.keyCodes = new int[(int)InputType.MAX];
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Left]         = Global.config.keyLeft;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Right]        = Global.config.keyRight;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Forward]      = Global.config.keyForward;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Backward]     = Global.config.keyBackward;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Run]          = Global.config.keyRun;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Hide]         = Global.config.keyHide;
            KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Lighter]      = Global.config.keyLighter;

            // Zero is KeyCode.None, so no binding fires while the player is choosing a key.
            Global.config.keyLeft       = 0;
            Global.config.keyRight      = 0;
            Global.config.keyForward    = 0;
            Global.config.keyBackward   = 0;
            Global.config.keyRun        = 0;
            Global.config.keyHide       = 0;
            Global.config.keyLighter    = 0;
        }
    }

    /// <summary>
    /// 이전 키코드 복원
    /// </summary>
    private void RestoreKeyCodes()
    {
        if (KeyboardButtonBinderBehaviour.keyCodes != null)
        {
            Global.config.keyLeft       = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Left];
            Global.config.keyRight      = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Right];
            Global.config.keyForward    = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Forward];
            Global.config.keyBackward   = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Backward];
            Global.config.keyRun        = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Run];
            Global.config.keyHide       = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Hide];
            Global.config.keyLighter    = KeyboardButtonBinderBehaviour.keyCodes[(int)InputType.Lighter];

            // Clearing the backup lets the next click take a fresh copy and makes a second restore
            // do nothing.
            KeyboardButtonBinderBehaviour.keyCodes = null;
        }
    }
}
