/*
 * Shows save slots inside an options screen. On enable it scales the slot area to the panel width.
 * It then either hides every slot behind invalidPanel when saving is disallowed, or fills each
 * slot from stored save info. Clicking a slot opens a confirmation popup whose Confirm spends one
 * item 40040 and starts an asynchronous save, refreshing the slots on success. Saving is
 * disallowed when the game manager forbids it or when an EventTrigger flagged isSaveDisabledOnBusy
 * is busy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavePanelInOptionBehaviour : MonoBehaviour
{
	public GameObject[] saveSlots;
	public GameObject invalidPanel;
	public Text uiTextMarkerCnt;
     
    /// <summary>
    /// Set only while OnClickSaveSlot runs and cleared before it returns, so it does not span the
    /// popup or the save.
    /// </summary>
    private bool isLock;

    public RectTransform saveSlotRectTransform;

    /// <summary>
    /// Scales the slot area by the panel's pixel-adjusted width divided by 920; for example, a
    /// 1380-pixel width gives 1.5 on x and y, with z left at 1.
    /// </summary>
    void Resize() {
        float DefaultWidth = 920;
        Rect rect = RectTransformUtility.PixelAdjustRect(gameObject.GetComponent<RectTransform>(), gameObject.GetComponent<Canvas>());
        float scaleCoefficient = rect.width / DefaultWidth;
        saveSlotRectTransform.localScale = new Vector3(scaleCoefficient, scaleCoefficient, 1f);
    }

	void OnEnable() {
        isLock = false;
        Resize();
		UpdateSaveSlot();
	}

    /// <summary>
    /// Returns false as soon as the game manager disallows saving or any EventTrigger in the scene
    /// has both isSaveDisabledOnBusy and isBusy set; it searches the scene on every call.
    /// </summary>
    private bool IsSaveEnabled()
    {
        if (GameManager.instance.isSaveEnable == false)
        {
            return false;
        }

        EventTrigger[] eventTriggerList = GameObject.FindObjectsOfType<EventTrigger>();
        for (int i = 0; i < eventTriggerList.Length; ++i)
        {
            if( eventTriggerList[i].isSaveDisabledOnBusy && eventTriggerList[i].isBusy )
            {
                return false;
            }
        }

        return true;
    }

	void UpdateSaveSlot() {
		// The item count is written before the null and save checks, so it is refreshed even when
		// the slots end up hidden.
		uiTextMarkerCnt.text = string.Format( Global.stringManager.GetString("UI_SAVE_MARKER_CNT"), Global.playerInfo.GetItemQuantity(40040) );
		if(saveSlots == null) {
			return;
		}

        // When saving is disallowed, all slots are hidden and invalidPanel is shown in their
        // place.
        if (IsSaveEnabled() == false)
        {
            if (invalidPanel != null)
            {
                invalidPanel.SetActive(true);
            }
            for (int i = 0; i < saveSlots.Length; i++)
            {
                saveSlots[i].SetActive(false);
            }
            return;
        }

		SaveSlotInfo info = null;
		GameObject go;
		Text text;

		for(int i = 0; i < saveSlots.Length; i++) {
			info = Plugins.SaveAndLoad.GetSaveDataInfo(i);
			// 장소
			go = GameHelper.HardFindGameObject(saveSlots[i], "Desc");
			text = go.GetComponent<Text>();
			if(text != null) {
				if(info != null) {
					string mapTypeString = GameHelper.GetMapTypeString(info.mapID);
					text.text = mapTypeString != string.Empty ? mapTypeString : "???";
				} else {
					text.text = string.Empty;
				}
			}

			// 시간
			go = GameHelper.HardFindGameObject(saveSlots[i], "Time");
			text = go.GetComponent<Text>();
			if(text != null) {
				if(info != null) {
					// Splits play time in seconds into clock fields; for example, 125 gives
					// 00:02:05.
					int hour = (int)(info.playTime / 3600.0f);
					int minute = (int)(info.playTime / 60.0f) % 60;
					int second = (int)info.playTime % 60;
					text.text = string.Format("{0:D02}:{1:D02}:{2:D02}", hour, minute, second);
				} else {
					text.text = "--:--:--";
				}
			}

            // Empty slots hide the picture and clear the level text; slots with data show the
            // scenario sprite and the difficulty.
            if (info == null) {
				go = GameHelper.HardFindGameObject(saveSlots[i], "Image_pic");
				go.SetActive(false);

				go = GameHelper.HardFindGameObject(saveSlots[i], "Text_level");
				text = go.GetComponent<Text>();
                text.text = string.Empty;
			} else {
				go = GameHelper.HardFindGameObject(saveSlots[i], "Image_pic");
				go.SetActive(true);
				go.GetComponent<Image>().sprite = SpriteListData.GetSprite(GameHelper.GetScenarioSpriteString(info.mapID));

				go = GameHelper.HardFindGameObject(saveSlots[i], "Text_level");
				text = go.GetComponent<Text>();
				text.text = GameHelper.GetLevelString(info.levelDifficulty);
			}

            // Reactivated here because an earlier refresh with saving disallowed may have hidden
            // it.
            saveSlots[i].SetActive(true);
        }

        if (invalidPanel != null)
        {
            invalidPanel.SetActive(false);
        }
	}
	
    /// <summary>
    /// Checks the same conditions as the in-game panel, plus busy triggers; the slot index is
    /// captured by the Confirm closure, and the popup's Cancel does nothing.
    /// </summary>
    public void OnClickSaveSlot(int index) {
        if (isLock || !IsSaveEnabled() || Global.playerInfo.difficulty == LevelofDifficulty.VeryHard || !Global.playerInfo.HasItem(40040)) {
            return;
        }

        isLock = true;
        SaveSlotInfo info = Plugins.SaveAndLoad.GetSaveDataInfo(index);
        if(info == null) {
            UIPopupAlert popup = Singleton<PopupManager>.Instance.Generate<UIPopupAlert>().SetTitle(null).SetMessage(Global.stringManager.GetString("UI_POPUP_SAVE_ALERT1")).SetPositiveListener(Global.stringManager.GetString("COMFIRM"), ()=>{
                    SaveSlot(index);
                }).SetNegativeListener(Global.stringManager.GetString("CANCEL"), ()=>{
                });
            popup.selectableGroup.enableSelectIndex = 1;
            popup.Show();
                                        
        } else {
            string mapTypeString = GameHelper.GetMapTypeString(info.mapID);
            int hour = (int)(info.playTime / 3600.0f);
            int minute = (int)(info.playTime / 60.0f) % 60;
            int second = (int)info.playTime % 60;
            string message = Global.stringManager.GetString("UI_POPUP_SAVE_ALERT2");
            // Turns <br> into a newline; the message then takes the place as {0} and the hours,
            // minutes and seconds as {1} to {3}.
            message = message.Replace("<br>", "\n");

            UIPopupAlert popup = Singleton<PopupManager>.Instance.Generate<UIPopupAlert>().SetTitle(null).SetMessage(string.Format(message, mapTypeString != string.Empty ? mapTypeString : "???", hour, minute, second)).SetPositiveListener(Global.stringManager.GetString("COMFIRM"), ()=>{
                    SaveSlot(index);
                }).SetNegativeListener(Global.stringManager.GetString("CANCEL"), ()=>{
                });
            popup.selectableGroup.enableSelectIndex = 1;
            popup.Show();
        }
        isLock = false;
    }
    
	/// <summary>
	/// Spends one item 40040 before saving; a successful result rebuilds the slots and the count,
	/// and a failed one changes nothing further here.
	/// </summary>
	void SaveSlot(int index) {		
		Global.playerInfo.RemoveItem(40040, 1);
		SaveAndLoadManager.SaveDelegate resultCallback = delegate(bool isSuccess, object[] list){
			if(isSuccess) {
				UpdateSaveSlot();
			}
		};
		SaveAndLoadManager.Save(index, resultCallback);
	}
}
