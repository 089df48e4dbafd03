/*
 * Runs the keyboard binding page. Choosing a row calls OnEditKey, which copies the ten bindings
 * from Global.config into mCachedKeys and zeroes them in config, then StartEdit marks that row
 * with red question marks. Update waits out a short lock, then takes the next key or mouse press
 * and writes it into the cache, swapping with any row that already held it. CancelEdit then copies
 * the cache back, refreshes the labels and resets the list before the config is saved. Disabling
 * the page or pressing Cancel during capture also goes through CancelEdit, so config is not left
 * zeroed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIKeyboardSetting : MonoBehaviour
{
    public MenuListGroup menuListGroup;
    public UIPadSetting uiPadSetting;
    private bool isEditing;

    // 마우스 키 값
    public enum MouseKey
    {
        None,
        LeftButton,
        RrightButton,
        MiddleButton,

        Max
    }

    // 키보드에 할당된 모든 키(일단 위부터 순서대로 넣어본다. 이 순서 역시 리스트 노드 순서와 동일)
    private enum ControlKey
    {
        None = -1,
      
        /// <summary>
        /// The order must match keyConfigs, mCachedKeys and the menu rows, because the enum value
        /// is the index into all of them.
        /// </summary>
        Forward,
        Backward,
        Left,
        Right,

        Run,
        Hide,
        Lighter,

        Cancel,
        Menu,
        Select,

        Max
    }

  
    /// <summary>
    /// Row being captured, or None when no capture is pending.
    /// </summary>
    private ControlKey mInputKey = ControlKey.None;
    /// <summary>
    /// Holds the bindings in ControlKey order while a capture is pending; it is null otherwise, and
    /// then RestoreKeyCodes does nothing.
    /// </summary>
    private int[] mCachedKeys;

    public SettingEvent settingCallback;

    // 키보드 버튼 조작 락(두개가 연달아 호출되지 않도록)
    private float mEditLockTime = 0.1f;

    void OnEnable()
    {
        if (settingCallback != null)
        {
            settingCallback.Invoke(true);
        }

        InitMenuList();
        UpdateButtonTexts();
    }

    void OnDisable()
    {
        if (settingCallback != null)
        {
            settingCallback.Invoke(false);
        }

        // Restores any pending cache, so leaving during a capture does not leave config zeroed.
        CancelEdit();
    }

    // 버튼 텍스트 업데이트
    private void UpdateButtonTexts()
    {
        int[] keyConfigs = new int[] 
        {
            Global.config.keyForward,
            Global.config.keyBackward,
            Global.config.keyLeft,
            Global.config.keyRight,
                
            Global.config.keyRun,
            Global.config.keyHide,
            Global.config.keyLighter,

            Global.config.keyCancel,
            Global.config.keyMenu,
            Global.config.keySelect 
        };

        // The last two rows of the group are skipped; the others map one-to-one to keyConfigs by
        // index.
        for (int i = 0; i < menuListGroup.selectAbles.Count - 2; ++i)
        {
            Transform textTransform = menuListGroup.GetSelectable(i).transform.FindChild("Button").FindChild("Text");
            if (textTransform != null)
            {
                Text text = textTransform.GetComponent<Text>();
                if (text != null)
                {
                    // Mouse buttons get fixed names instead of KeyCode names, and gray replaces
                    // the red capture marking set by StartEdit.
                    if (keyConfigs[i] == (int)KeyCode.None)
                    {
                        text.text = string.Empty;
                    }
                    else if (keyConfigs[i] == (int)KeyCode.Mouse0)
                    {
                        text.text = "LeftButton";
                    }
                    else if (keyConfigs[i] == (int)KeyCode.Mouse1)
                    {
                        text.text = "RightButton";
                    }
                    else if (keyConfigs[i] == (int)KeyCode.Mouse2)
                    {
                        text.text = "MiddleButton";
                    }
                    else
                    {
                        text.text = ((KeyCode)keyConfigs[i]).ToString();
                    }

                    text.color = Color.gray;
                }
            }
        }
    }

    public void OnClose()
    {
        this.gameObject.SetActive(false);
        uiPadSetting.gameObject.SetActive(true);
    }

    public void OnDeaultKeySetting()
    {
        Global.config.keyLeft = (int)KeyCode.A;
        Global.config.keyRight = (int)KeyCode.D;
        Global.config.keyForward = (int)KeyCode.W;
        Global.config.keyBackward = (int)KeyCode.S;

        Global.config.keyRun = (int)KeyCode.LeftShift;
        Global.config.keyHide = (int)KeyCode.LeftControl;
        Global.config.keyLighter = (int)KeyCode.R;

        Global.config.keyCancel = (int)KeyCode.Mouse1;
        Global.config.keyMenu = (int)KeyCode.Tab;
        Global.config.keySelect = (int)KeyCode.Space;

        Global.config.Save();

        // Store followed by Restore leaves config on the defaults just set and empties
        // mCachedKeys, dropping the cache of any pending capture.
        StoreKeyCodes();
        RestoreKeyCodes();

        UpdateButtonTexts();
        InitMenuList();
    }

    private void InitMenuList()
    {
        mEditLockTime = 0.1f;
        isEditing = false;
        menuListGroup.SetInteractive(true);
        menuListGroup.Init();      
    }

    private void StoreKeyCodes()
    {
        mCachedKeys = new int[] 
        {
            Global.config.keyForward,
            Global.config.keyBackward,
            Global.config.keyLeft,
            Global.config.keyRight,

            Global.config.keyRun,
            Global.config.keyHide,
            Global.config.keyLighter,

            Global.config.keyCancel,
            Global.config.keyMenu,
            Global.config.keySelect   
        };

        // While a capture is pending, config holds 0 (KeyCode.None) for every binding, and the
        // real values live only in mCachedKeys.
        Global.config.keyForward = 0;
        Global.config.keyBackward = 0;
        Global.config.keyLeft = 0;
        Global.config.keyRight = 0;

        Global.config.keyRun = 0;
        Global.config.keyHide = 0;
        Global.config.keyLighter = 0;

        Global.config.keyCancel = 0;
        Global.config.keyMenu = 0;
        Global.config.keySelect = 0;
    }

    private void RestoreKeyCodes()
    {
        if (mCachedKeys == null) 
            return;

        Global.config.keyForward = mCachedKeys[0];
        Global.config.keyBackward = mCachedKeys[1];
        Global.config.keyLeft = mCachedKeys[2];
        Global.config.keyRight = mCachedKeys[3];

        Global.config.keyRun = mCachedKeys[4];
        Global.config.keyHide = mCachedKeys[5];
        Global.config.keyLighter = mCachedKeys[6];

        Global.config.keyCancel = mCachedKeys[7];
        Global.config.keyMenu = mCachedKeys[8];
        Global.config.keySelect = mCachedKeys[9];

        // Clearing the cache makes a second restore do nothing.
        mCachedKeys = null;
    }

    public void OnEditKey(int key)
    {
        // A capture still pending is undone first; otherwise StoreKeyCodes would cache the zeroed
        // config and the old bindings would be lost.
        if (mInputKey != ControlKey.None)
        {   
            // 기존 키 취소
            RestoreKeyCodes();
            UpdateButtonTexts();
        }

        // 새 키 등록
        StoreKeyCodes();

        // key is read as a ControlKey index, so 4 is Run.
        mInputKey = (ControlKey)key;

        StartEdit();       
    }

    private void CancelEdit()
    {
        RestoreKeyCodes();
        UpdateButtonTexts();

        mInputKey = ControlKey.None;

        InitMenuList();
    }

    private void StartEdit()
    {
        if (isEditing) return;

        mEditLockTime = 0.1f;
        isEditing = true;
        // This static flag stays set until Update has counted the lock down again after the
        // capture ends.
        StandaloneGameInputModule.isEditing = true;

        int index = (int)mInputKey;
        Transform textTransform = menuListGroup.GetSelectable(index).transform.FindChild("Button").FindChild("Text");
        if (textTransform != null)
        {
            Text text = textTransform.GetComponent<Text>();
            if (text != null)
            {
                text.text = "???";
                text.color = Color.red;
            }
        }
    }

    void Update()
    {
        if (isEditing)
        {
            // 잠금
            if (mEditLockTime > 0f)
            {
                // Unscaled time keeps the 0.1 s lock running even when Time.timeScale is 0.
                mEditLockTime -= Time.unscaledDeltaTime;
                return;
            }

            // 어떤 키가 눌리면
            if (Input.anyKeyDown)
            {
                // Scans every KeyCode up to Mouse6; Escape and left click are never bound.
                for (KeyCode key = KeyCode.None; key <= KeyCode.Mouse6; key++)
                {
                    if(key == KeyCode.Escape || key == KeyCode.Mouse0)
                        continue; // ESC에도 클릭에도 반응하지 않는다.


                    bool pressed = false;
                    if (key < KeyCode.Mouse0)
                    {
                        if (Input.GetKeyDown(key))
                            pressed = true;
                      }
                    else
                    {
                        // Mouse codes become button numbers, so Mouse1 gives button 1.
                        if (Input.GetMouseButtonDown((int)key - (int)KeyCode.Mouse0))
                            pressed = true;
                    }

                    if(pressed)
                    {
                        if (mCachedKeys != null)
                        {
     
                            // 키 충돌 처리
                            bool exchange = false;
                            int originalIndex = 0;
                            int originalKey = 0;
                            // Swap example: capturing Run (slot 4, LeftShift) while W sits in
                            // Forward (slot 0) moves LeftShift to slot 0 and W to slot 4, so no
                            // key is bound twice. A key found in no slot changes only the edited
                            // slot.
                            for (int i = 0; i < mCachedKeys.Length; ++i)
                            {
                                if (mCachedKeys[i] == (int)key)
                                {                                   
                                    originalIndex = i;
                                    originalKey = mCachedKeys[i];
                                    exchange = true;
                                }
                            }

                            if (exchange)
                                mCachedKeys[originalIndex] = mCachedKeys[(int)mInputKey];

                            mCachedKeys[(int)mInputKey] = (int)key;
                        }

                        // CancelEdit writes the cache back into config before Save, and resets the
                        // lock so the input module flag clears 0.1 s later.
                        CancelEdit();    
                        Global.config.Save();                   
                        // Only the first pressed key the scan finds, the lowest KeyCode, is taken.
                        break;
                    }
                }
            }
        }
        else
        {
            if (mEditLockTime > 0f)
            {
                mEditLockTime -= Time.unscaledDeltaTime;
            }
            else
            {
                // Reached only after the lock has run out since the last capture ended.
                StandaloneGameInputModule.isEditing = false;
            }
        }
    }

    void OnInputEvent(InputEventMessage msg)
    {
        InputEventType eventType = msg.type;
        
        // 취소 입력은 키 편집 중이면 편집 취소, 아니면 창을 닫음

        switch (eventType)
        {
            case InputEventType.Cancel:
                {
                    // Cancel during a capture keeps the old binding; otherwise it plays the click
                    // and switches to the pad page, and OnDisable then restores any pending cache.
                    if (isEditing)
                    {
                        CancelEdit();
                    }
                    else
                    {
                        WGUI.PlaySound("button_click2");
                        OnClose();
                    }
                }
                break;
        }

        // Every message is marked proceed, whichever branch ran.
        msg.proceed = true;
     }
}
