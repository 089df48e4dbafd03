/*
 * Drives a pause-time save screen. Enabling it freezes game time, fills each slot tab from stored
 * save info and fades the panel in. Update then slides the tabs into their recorded positions,
 * scales them by focus state, and dims the screen with an image while a slot is selected. Choosing
 * a tab raises it above the dimming image and asks for confirmation in a popup. Confirming spends
 * one item 40040 and starts an asynchronous save; its callback either refreshes the slots and
 * fades the panel out, or gives the item back. isLock blocks a second request while one is
 * pending, and isShow drives both the fade and the final deactivation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using EventListener = UnityEngine.Events.UnityAction<EventObject>;



public class SavePanelBehaviour : MonoBehaviour {
        
    public CanvasGroup          canvasGroup;
    public Selectable[]         firstSelectables;
    public WTabController       tabController;
    public Image                blank;
    public GameObject           saveButton;
    public Text                 markerCount;

    /// <summary>
    /// Layout positions the tabs had in Awake; UpdateSaveSlots(true) snaps the tabs to the origin
    /// and Update eases them back to these, so this array must be filled before the first Update.
    /// </summary>
    private Vector3[]           localPositions;
    /// <summary>
    /// Set from the click until the popup answer or save result; cancel and a failed save clear it,
    /// and OnEnable resets it each time the panel opens.
    /// </summary>
    private bool                isLock;
    /// <summary>
    /// Makes the step in Update that enables and focuses ActiveSlot run only once per enable.
    /// </summary>
    private bool                endEnableButtonAnim;
    /// <summary>
    /// Seconds since OnEnable, counted in unscaled time because the panel sets Time.timeScale to
    /// zero.
    /// </summary>
    private float               updateTime;

    /// <summary>
    /// True fades the canvas group in; false fades it out, and Update deactivates the object once
    /// alpha reaches zero.
    /// </summary>
    private bool                isShow = true;
    /// <summary>
    /// Last non-negative tab index passed to OnSelectSlot, used to give focus back to that tab when
    /// the selection is cleared.
    /// </summary>
    private int                 PrevSelect = -1;
    /// <summary>
    /// Tab that Update enables and focuses after the intro: the first empty slot, or 0 when every
    /// slot holds data.
    /// </summary>
    private int                 ActiveSlot = -1;
        
    /// <summary>
    /// Target scale for a hovered tab; scale2 is used for focused or toggled-on tabs.
    /// </summary>
    private Vector3             scale1 = Vector3.one * 1.02f;
    private Vector3             scale2 = Vector3.one * 1.2f;
    /// <summary>
    /// Colour of the blank dimming image; only its alpha changes, between 0 and 0.5, so the image
    /// stays black.
    /// </summary>
    private Color               color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        
        
        
        
        
    /// <summary>
    /// Records each tab's layout position before anything moves it, and routes tab value changes to
    /// OnSelectSlot so that choosing a tab starts the save flow.
    /// </summary>
    protected void Awake() {
        if(tabController != null) {
            // 초기 포지션 저장.
            localPositions = new Vector3[tabController.tabs.Length];
            for(int i=0; i<tabController.tabs.Length; i++) {
                localPositions[i] = tabController.tabs[i].transform.localPosition;
            }

            tabController.onValueChanged.AddListener((int sel) => {
                OnSelectSlot(sel);
            });
        }
    }
    
    /// <summary>
    /// Resets per-show state each time the panel opens; UpdateSaveSlots(true) moves the tabs to the
    /// origin, and the zero alpha makes Update fade the panel in from nothing.
    /// </summary>
    protected void OnEnable() {
        // MakeSound
        isShow = true;
        isLock = false;
        endEnableButtonAnim = false;
        WGUI.PlaySound("SFX_UI_Save_Up");
            
        if(tabController != null) {
            // No tab is chosen when the panel appears, which also keeps the blank image fading
            // out.
            tabController.selected = -1;
        }
        if(saveButton != null) {
            saveButton.SetActive(false);
        }
        Global.cursorManager.SetVisible(false);
        if (GameManager.instance != null) {
            GameManager.instance.mouse.SetVisible(false);
        }
        UpdateSaveSlots(true);
        UpdateMarkerCount();
        canvasGroup.alpha = 0.0f;

        updateTime = 0.0f;
        // Pauses gameplay; every panel animation uses unscaled time so it keeps running, and
        // OnDisable or a successful save sets the scale back to 1.
        Time.timeScale = 0.0f;
        
        if(StandaloneGameInputModule.current != null){
        	StandaloneGameInputModule.current.sendNavigationEvents = true;
    	}

    	EventDispatcher.Dispatch(new EventObject("control_guide_type", LobbyControlGuide.ControlGuideType.MoveSelectBack));
    }
    
    /// <summary>
    /// Undoes OnEnable's input and time changes whenever the panel is deactivated, including by
    /// Cancel or after the fade-out.
    /// </summary>
    protected void OnDisable() {
        if(StandaloneGameInputModule.current != null){
        	StandaloneGameInputModule.current.sendNavigationEvents = false;
    	}
		
        Global.cursorManager.SetVisible(false);
        if (GameManager.instance != null) {
            GameManager.instance.mouse.SetVisible(false);
        }
        Time.timeScale = 1.0f;

        // Ends a point camera view that is still active as play resumes.
        if (GameManager.instance.pointCamera.camera.enabled && GameManager.instance.pointCamera.viewType != PointCameraBehaviour.ViewType.None) {
            GameManager.instance.pointCamera.EndPointCamera(true);
        }
    	
    	EventDispatcher.Dispatch(new EventObject("control_guide_enable", false));
    }
    
    /// <summary>
    /// A non-negative index moves the blank image and then the chosen tab to the end of the sibling
    /// list, so the tab draws above the dimmer, and opens the save prompt. A negative index clears
    /// the selection and gives focus back to the PrevSelect tab.
    /// </summary>
    protected void OnSelectSlot(int selected) {
        if(selected >= 0) {
            // Selected
            PrevSelect = selected;
            
            blank.transform.SetAsLastSibling();
            tabController.tabs[selected].transform.SetAsLastSibling();
            
            OnClickSave();
        } else {
            // not
            tabController.selected = -1;
            tabController.tabs[PrevSelect].Select();
        }
    }

    /// <summary>
    /// Fills each tab's Place, Time, Image and Difficulty children from the save info with the same
    /// index, leaves empty slots blank and picks ActiveSlot. When instant is true, it also puts the
    /// tabs at the origin at unit scale so Update can ease them into place.
    /// </summary>
    protected void UpdateSaveSlots(bool instant) {        
        if(tabController != null && tabController.tabs == null) {
            return;
        }

        bool active = false;
        for(int i = 0; i < tabController.tabs.Length; i++) {
            if(tabController.tabs[i] == null) {
                continue;
            }

            SaveSlotInfo info = Plugins.SaveAndLoad.GetSaveDataInfo(i);
            if(instant) {
                tabController.tabs[i].transform.localPosition = Vector3.zero;
                tabController.tabs[i].transform.localScale = Vector3.one;
            }

            // Place
            Text placeText = GameHelper.HardFindGameObject(tabController.tabs[i].gameObject, "Place").GetComponent<Text>();
            if(info != null) {
                string mapTypeString = GameHelper.GetMapTypeString(info.mapID);
                // An empty map name is shown as "???", so a slot with data never shows a blank
                // place.
                placeText.text = mapTypeString != string.Empty ? mapTypeString : "???";
            } else {
                placeText.text = string.Empty;
            }
            
            // Time
            Text timeText = GameHelper.HardFindGameObject(tabController.tabs[i].gameObject, "Time").GetComponent<Text>();
            if(info != null) {
                // Splits play time in seconds into clock fields. For example, 3725.9 gives 1 hour;
                // 62.09 minutes truncated to 62, and 62 % 60 = 2 minutes; 3725 % 60 = 5 seconds,
                // shown as 01:02:05.
                int hour = (int)(info.playTime / 3600.0f);
                int minute = (int)(info.playTime / 60.0f) % 60;
                int second = (int)info.playTime % 60;
                timeText.text = string.Format("{0:D02}:{1:D02}:{2:D02}", hour, minute, second);
            } else {
                timeText.text = "--:--:--";
            }
            
            // Image
            GameObject saveImageObject = GameHelper.HardFindGameObject(tabController.tabs[i].gameObject, "Image");
            Image saveImage = saveImageObject.GetComponent<Image>();
            if(info != null) {
                saveImage.sprite = SpriteListData.GetSprite(GameHelper.GetScenarioSpriteString(info.mapID));
                saveImage.gameObject.SetActive(true);
            } else {
                saveImage.gameObject.SetActive(false);
            }

            // Difficulty
            Text difficultyText = GameHelper.HardFindGameObject(tabController.tabs[i].gameObject, "Difficulty").GetComponent<Text>();
            if (info != null) {
                difficultyText.text = GameHelper.GetLevelString(info.levelDifficulty);
            } else {
                difficultyText.text = string.Empty;
            }

            // Only the first empty slot is recorded, because active stays true afterwards.
            if (info == null && !active) {
                ActiveSlot = i;
                active = true;
            }
        }
        
        // With no empty slot, the first tab gets focus instead.
        if(!active) {
            ActiveSlot = 0;
        }
    }

    protected void UpdateMarkerCount() {
        // Shows the held count of item 40040 through the localised UI_SAVE_MARKER_CNT format
        // string.
        markerCount.text = string.Format(Global.stringManager.GetString("UI_SAVE_MARKER_CNT"), Global.playerInfo.GetItemQuantity(40040));
    }

    /// <summary>
    /// Clearing the selection also makes Update fade the blank image back out.
    /// </summary>
    public void OnClickBackground() {
        if(tabController != null){
            tabController.selected = -1;
        }
    }

    public void OnClickSave() {
        // Does nothing while a request is pending, with no tab selected, when the game disallows
        // saving, on VeryHard difficulty, or without at least one item 40040.
        if (isLock || tabController.selected < 0 || !GameManager.instance.isSaveEnable || Global.playerInfo.difficulty == LevelofDifficulty.VeryHard || !Global.playerInfo.HasItem(40040)) {
            return;
        }

        // Locked before the popup opens, so repeated clicks or tab changes cannot open a second
        // prompt.
        isLock = true;
        SaveSlotInfo info = Plugins.SaveAndLoad.GetSaveDataInfo(tabController.selected);
        // An empty slot gets the plain alert; a slot with data gets a message describing the save
        // that would be overwritten.
        if(info == null) {
            UIPopupAlert popup = Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
                                            .SetTitle(null)
                                            .SetMessage(Global.stringManager.GetString("UI_POPUP_SAVE_ALERT1"))
                                            .SetPositiveListener(Global.stringManager.GetString("COMFIRM"), ()=>{
                                                // tabController.selected is read when Confirm is
                                                // pressed, not when the popup opened.
                                                DoSave(tabController.selected);
                                            })
                                            .SetNegativeListener(Global.stringManager.GetString("CANCEL"), ()=>{
                                                OnSelectSlot(-1);
                                                isLock = false;
                                            });
            popup.selectableGroup.enableSelectIndex = 1;
            popup.Show();
                                        
        } else {
            string mapTypeString = GameHelper.GetMapTypeString(info.mapID);
            int hour = (int)(info.playTime / 3600.0f);
            int minute = (int)(info.playTime / 60.0f) % 60;
            int second = (int)info.playTime % 60;
            string message = Global.stringManager.GetString("UI_POPUP_SAVE_ALERT2");
            // Turns the localised <br> markers into real line breaks; the message then takes the
            // place as {0} and the hours, minutes and seconds as {1} to {3}.
            message = message.Replace("<br>", "\n");

            UIPopupAlert popup = Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
                                            .SetTitle(null)
                                            .SetMessage(string.Format(message, mapTypeString != string.Empty ? mapTypeString : "???", hour, minute, second))
                                            .SetPositiveListener(Global.stringManager.GetString("COMFIRM"), ()=>{
                                                DoSave(tabController.selected);
                                            })
                                            .SetNegativeListener(Global.stringManager.GetString("CANCEL"), ()=>{
                                                OnSelectSlot(-1);
                                                isLock = false;
                                            });
            popup.selectableGroup.enableSelectIndex = 1;
            popup.Show();
        }
    }

    /// <summary>
    /// Spends one item 40040 before saving. On success, the callback refreshes the slots and the
    /// count, clears isShow so Update fades and closes the panel, and resumes time. On failure, it
    /// unlocks, clears the selection and returns the item, so the quantity only drops when a save
    /// succeeds.
    /// </summary>
    void DoSave(int index) {
        Global.playerInfo.RemoveItem(40040, 1);
        SaveAndLoadManager.SaveDelegate resultCallback = delegate(bool isSuccess, object[] list)
        {
            if(isSuccess) {
                GameManager.instance.UI.monologueMessageBar.SetText(Global.stringManager.GetString("MONOLOGUE_SAVED"), false);
                // false leaves the tabs where they are instead of snapping them to the origin.
                UpdateSaveSlots(false);
                UpdateMarkerCount();
                isShow = false;
                // Resumes time at once, before the fade ends; OnDisable sets the same value again
                // later.
                Time.timeScale = 1.0f;
            }
            else {
                OnSelectSlot(-1);
                isLock = false;
                Global.playerInfo.AddItem(40040, 1);
            }
        };
        SaveAndLoadManager.Save(index, resultCallback);
    }

    void OnInputEvent(InputEventMessage msg) {
        switch(msg.type) {
            case InputEventType.Up:
            case InputEventType.Down:
            case InputEventType.Left:
            case InputEventType.Right:
            case InputEventType.CrossUp:
            case InputEventType.CrossDown:
            case InputEventType.CrossLeft:
            case InputEventType.CrossRight:
            case InputEventType.AxisUp:
            case InputEventType.AxisDown:
            case InputEventType.AxisLeft:
            case InputEventType.AxisRight: {
                // When nothing is focused, any direction input focuses the first active entry in
                // firstSelectables and sets msg.proceed.
                if(EventSystem.current != null && EventSystem.current.currentSelectedGameObject == null && firstSelectables != null) {
                    for(int i = 0; i < firstSelectables.Length; i++) {
                        if(firstSelectables[i].gameObject.activeInHierarchy) {
                            firstSelectables[i].Select();
                            msg.proceed = true;
                            break;
                        }
                    }
                }
            }
            break;
            
            case InputEventType.Cancel: {
                // Cancel with no selection closes the panel, and OnDisable then restores time.
                // With a selection it only clears the selection, so leaving a chosen slot takes
                // two presses.
                if(tabController.selected < 0) {
                    gameObject.SetActive(false);
                } else {
                    tabController.selected = -1;
                    msg.proceed = true;
                }
            }
            break;
        }
    }

    IEnumerator CoroutineClose() {
        GameManager.instance.UI.monologueMessageBar.SetText(Global.stringManager.GetString("MONOLOGUE_SAVED"), false);
        UpdateSaveSlots(false);
        UpdateMarkerCount();
        isShow = false;
        yield return null;
    }
    
    void Update() {
        updateTime += Time.unscaledDeltaTime;

        for(int i = 0; i < tabController.tabs.Length; i++) {
            if(tabController.tabs[i] == null) {
                continue;
            }

            // Tabs start easing toward their recorded positions after 0.5 s, each 0.07 s later
            // than the one before; for example, tab 5 starts at 0.85 s. A Lerp factor of dt*10
            // closes a fixed share of the remaining gap each frame.
            if(updateTime > 0.5f + 0.07f * i) {
                tabController.tabs[i].transform.localPosition = Vector3.Lerp(tabController.tabs[i].transform.localPosition, localPositions[i], Time.unscaledDeltaTime * 10.0f);
            }

            // The checks run in priority order: disabled, focused (only while shown and unlocked),
            // toggled on, hovered, idle. Every case but idle moves the tab to sibling index 6 so
            // it draws over the others; idle tabs go to index 0.
            if(!tabController.tabs[i].interactable) {
                tabController.tabs[i].transform.SetSiblingIndex(6);
                tabController.tabs[i].transform.localScale = Vector3.Lerp(tabController.tabs[i].transform.localScale, Vector3.one, Time.unscaledDeltaTime * 20.0f);
            }
            else if(tabController.tabs[i].isFocused && isShow && !isLock) {
                tabController.tabs[i].transform.SetSiblingIndex(6);
                tabController.tabs[i].transform.localScale = Vector3.Lerp(tabController.tabs[i].transform.localScale, scale2, Time.unscaledDeltaTime * 20.0f);
            }
            else if(tabController.tabs[i].isOn) {
                tabController.tabs[i].transform.localScale = Vector3.Lerp(tabController.tabs[i].transform.localScale, scale2, Time.unscaledDeltaTime * 20.0f); 
                tabController.tabs[i].transform.SetSiblingIndex(6);
            }
            else if(tabController.tabs[i].isMouseOver) {
                tabController.tabs[i].transform.localScale = Vector3.Lerp(tabController.tabs[i].transform.localScale, scale1, Time.unscaledDeltaTime * 20.0f);
                tabController.tabs[i].transform.SetSiblingIndex(6);
            } else {
                tabController.tabs[i].transform.localScale = Vector3.Lerp(tabController.tabs[i].transform.localScale, Vector3.one, Time.unscaledDeltaTime * 20.0f);
                tabController.tabs[i].transform.SetSiblingIndex(0);
            }
        }

        // 0.05 s after the last tab starts sliding, ActiveSlot becomes interactable and is
        // focused, once per enable; with six tabs this is 0.55 + 0.42 = 0.97 s.
        if(updateTime > 0.55f + 0.07f * tabController.tabs.Length && !endEnableButtonAnim) {
            endEnableButtonAnim = true;
            tabController.tabs[ActiveSlot].interactable = true;
            tabController.tabs[ActiveSlot].Select();
        }
        
        if(blank != null) {
            // The dimming alpha moves at 10 per second, up while a tab is selected and down
            // otherwise, clamped to 0..0.5, so a full dim takes 0.05 s. The image only catches
            // raycasts while it is visible.
            color.a = Mathf.Clamp(color.a + (tabController.selected < 0 ? -Time.unscaledDeltaTime : Time.unscaledDeltaTime) * 10.0f, 0.0f, 0.5f);
            blank.color = color;
            blank.raycastTarget = color.a > Mathf.Epsilon;
        }
        
        if(canvasGroup != null) {
            // Canvas alpha moves at 3 per second, so a full fade takes about a third of a second;
            // once isShow is cleared and alpha reaches zero, the object deactivates itself.
            canvasGroup.alpha = Mathf.Clamp(canvasGroup.alpha + (isShow ? Time.unscaledDeltaTime : -Time.unscaledDeltaTime) * 3.0f, 0.0f, 1.0f);
            if(!isShow && canvasGroup.alpha < Mathf.Epsilon) {
                gameObject.SetActive(false);
            }
        }
    }
}
