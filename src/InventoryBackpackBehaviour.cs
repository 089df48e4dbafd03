/*
 * Drives the backpack page of the inventory: it lists the player's items for the selected tab,
 * shows the chosen item's name, description, quantity and 3D model, and consumes usable items.
 * OnEnable restores the last tab and rebuilds the list through UpdateList, and OnDisable stores
 * the tab and scroll position back into InventoryCache through Clear. The selection per tab lives
 * in InventoryCache.backPackListCurrentIndices, and UpdateItem, the focus moves and item use all
 * read and write it. The model in GameManager's item renderer spins on its own, can be turned by
 * drag, mouse or right stick, and can be clicked to raycast for tagged triggers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryBackpackBehaviour : MonoBehaviour
{
    public InventoryBehaviour inventory;
	public InventoryTabMenu tabMenu;
	public InventoryList inventoryList;
	public RawImage itemImage;
	public Text itemName;
	public Text itemDescription;
	public Text itemQuantity;
	public GameObject itemUse;
	
	public string selectAudioName = "SFX_UI_Select";
	
	public UnityEngine.EventSystems.EventTrigger dragBox;
	/// <summary>
	/// When true, OnEnable keeps the tab that ShowLastItem chose instead of restoring the cached
	/// tab; ShowLastItem sets it only while this object is inactive.
	/// </summary>
	private bool isShowLastItem = false;
	/// <summary>
	/// Set on pointer down and cleared by any drag, so OnPointerUp raycasts only for a press
	/// released without dragging.
	/// </summary>
	private bool pointerClick = false;
	private bool mUsedItem = false;
    /// <summary>
    /// Baselines of the two achievement counters taken in OnEnable; OnDisable compares against them
    /// to decide whether the counters need saving.
    /// </summary>
    private int startSoymilkAchievementCount = 0;
    private int startTranquilizerAchievementCount = 0;
	/// <summary>
	/// True while mouse or right-stick input is rotating the model; Update skips the automatic spin
	/// for as long as it stays true.
	/// </summary>
	private bool mBeginItemRotation = false;

	public bool IsShowLastItem { get { return isShowLastItem; } set { isShowLastItem = value; } }

	#region Unity Methods
	
	protected void Awake() {

		// The drag, press and release handlers are hooked up only when a drag area is assigned.
		if(dragBox != null)
		{
			GameHelper.AddEventTriggerListener(dragBox, UnityEngine.EventSystems.EventTriggerType.Drag, OnDrag);
			GameHelper.AddEventTriggerListener(dragBox, UnityEngine.EventSystems.EventTriggerType.PointerDown, OnPointerDown);
			GameHelper.AddEventTriggerListener(dragBox, UnityEngine.EventSystems.EventTriggerType.PointerUp, OnPointerUp);
		}

		// The tab menu changes SelectIndex before it invokes this callback, so OnSelectTab can
		// read the tab being left from PrevSelectIndex.
		tabMenu.selectCallback.AddListener((int index) => {
			OnSelectTab(index);
		});
	}
	
	protected void OnEnable()
	{
        // Achievement counts are recorded on open so that OnDisable saves only when using items
        // changed them.
        startSoymilkAchievementCount = Singleton<AccountManager>.Instance.AchievementCount.GetAchieveMentCount("ACHIEVEMENT_41");
        startTranquilizerAchievementCount = Singleton<AccountManager>.Instance.AchievementCount.GetAchieveMentCount("ACHIEVEMENT_42");
        mUsedItem = false;
		if(Global.IsInitialized)
		{
			Global.soundManager.PlayAudioUI("inventory_backpack_open", string.Empty);

            // When ShowLastItem ran while this page was hidden, the tab it picked is left alone;
            // otherwise the tab open at the last Clear comes back.
            if (isShowLastItem)
            {
            }
            else
            {
                tabMenu.SelectIndex = InventoryCache.backPackTabMenuCurrentIndex;
            }

            UpdateList();
			
			EventDispatcher.Dispatch(new EventObject("control_guide_type", LobbyControlGuide.ControlGuideType.MoveViewSelectBackTab));
		}
	}
	
	protected void OnDisable()
	{
        int soymilkAchievementCount = Singleton<AccountManager>.Instance.AchievementCount.GetAchieveMentCount("ACHIEVEMENT_41");
        int tranquilizerAchievementCount = Singleton<AccountManager>.Instance.AchievementCount.GetAchieveMentCount("ACHIEVEMENT_42");

        // The save runs only if either counter moved while the page was open, which avoids a write
        // on every close.
        if (startSoymilkAchievementCount != soymilkAchievementCount || startTranquilizerAchievementCount != tranquilizerAchievementCount)
        {
            Singleton<AccountManager>.Instance.AchievementCount.SaveData();
        }
		
		// Clear copies the tab and scroll position into InventoryCache before it releases the
		// list, so the next open can restore them.
		Clear();

		pointerClick = false;
	}
	
	void Update()
	{
        if (GameManager.instance != null)
        {
            if (GameManager.instance.itemRenderer != null && GameManager.instance.itemRenderer.item != null)
            {
                // The automatic spin uses unscaled time, so it keeps turning at -20 per second
                // even while Time.timeScale is 0; it checks the flag that OnJoyStickMove set on
                // the previous frame.
                if (mBeginItemRotation == false)
                {
                    GameManager.instance.itemRenderer.Rotate(Time.unscaledDeltaTime * -20, 0, 0);
                }
            }

            if (GameManager.instance.itemRenderer != null)
            {
                // Called every frame, so the rotation flag tracks whether any stick or mouse axis
                // input is present right now.
                OnJoyStickMove();

                // Joystick Button Select
                if (Input.GetKey((KeyCode)Global.config.joypadSelect) || Input.GetMouseButtonDown(0))
                {
                    OnJoySticSelect();
                }
            }
        }
	}
	
	#endregion

	#region Private Methods

    /// <summary>
    /// Shows list entry index in the detail panel: the entry's itemIndex points into
    /// Global.playerInfo.items, whose First gives the id for the item lookup and whose Second gives
    /// the count. An index of -1, or any entry without item info, empties the panel and clears the
    /// renderer; callers pass -1 first so the old item is cleared before the new one is drawn.
    /// </summary>
    private void UpdateItem(int index)
    {
        ItemInfo itemInfo = null;
        InventoryListItem listItem = inventoryList.GetListItem(index);
        // An entry whose itemIndex is at or beyond the player's item count is treated the same as
        // no entry at all.
        if (listItem != null && index > -1 && listItem.GetData().itemIndex < Global.playerInfo.items.Count)
        {
            itemInfo = Global.itemManager.GetItemInfo(Global.playerInfo.items[listItem.GetData().itemIndex].First);
        }

        if (itemInfo == null)
        {
            if (itemImage != null)
            {
                itemImage.gameObject.SetActive(false);
            }

            if (itemName != null)
            {
                itemName.text = string.Empty;
            }

            if (itemDescription != null)
            {
                itemDescription.text = string.Empty;
            }

            if (itemQuantity != null)
            {
                itemQuantity.gameObject.SetActive(false);
            }

            if (itemUse != null)
            {
                itemUse.SetActive(false);
            }

            if (GameManager.isLoadingComplete && GameManager.instance.itemRenderer != null)
            {
                GameManager.instance.itemRenderer.Clear();
            }

            return;
        }

        if (itemName != null)
        {
            itemName.text = itemInfo.name;
        }

        if (itemDescription != null)
        {
            // Item descriptions mark line breaks with "<br>", which the UI text needs turned into
            // real newlines.
            itemDescription.text = itemInfo.desc.Replace("<br>", "\n");
        }

        if (itemQuantity != null)
        {
            int count = Global.playerInfo.items[listItem.GetData().itemIndex].Second;
            // A single unit hides the quantity line; a count of 3 shows the localized QUANTITY
            // label followed by " : 3".
            if (count > 1)
            {
                itemQuantity.text = string.Format("{0} : {1}", Global.stringManager.GetString("QUANTITY"), count.ToString());

                itemQuantity.gameObject.SetActive(true);
            }
            else
            {
                itemQuantity.gameObject.SetActive(false);
            }
        }

        if (itemUse != null)
        {
            // The use button appears only for items of type 2, which is also the only type
            // OnClickItemUse accepts.
            itemUse.SetActive((itemInfo.type == 2 ? true : false));
        }
        
        if (itemImage != null)
        {
            itemImage.gameObject.SetActive(true);
        }

        if (GameManager.instance.itemRenderer != null)
        {
            GameManager.instance.itemRenderer.RenderItem(itemInfo.id);
        }

        // The list highlight moves only after a real item is shown; the -1 clearing call returns
        // earlier and never reaches it.
        inventoryList.SetSelectItem(index);
    }
	
	/// <summary>
	/// Saves the backpack view state to InventoryCache, frees the list entries and blanks the
	/// detail panel; the renderer is cleared only once loading has completed.
	/// </summary>
	public void Clear()
	{
        // The saving has to come before Release, because Release empties the list whose scroll
        // position is being saved.
        InventoryCache.backPackTabMenuCurrentIndex = tabMenu.SelectIndex;
        InventoryCache.backPackListCurrentPositions[tabMenu.SelectIndex] = inventoryList.scrollRect.content.anchoredPosition;
        inventoryList.Release();

		if (itemImage != null)
		{
			itemImage.gameObject.SetActive(false);
		}
		
		if (itemName != null)
		{
			itemName.text = string.Empty;
		}
		
		if (itemDescription != null)
		{
			itemDescription.text = string.Empty;
		}
		
		if (itemQuantity != null)
		{
			itemQuantity.gameObject.SetActive(false);
		}
		
		if (itemUse != null)
		{
			itemUse.SetActive(false);
		}

        if (GameManager.isLoadingComplete && GameManager.instance.itemRenderer != null)
        {
            GameManager.instance.itemRenderer.Clear();
        }
	}
	
	public void OnJoyStickMove()
	{
        if (GameManager.instance.itemRenderer != null)
        {
            Vector2 axisMouseAndAnalogR = GameHelper.GetAxisMouseAndAnalogR();
            // Any nonzero axis on either component counts as manual rotation and suspends the
            // automatic spin.
            if (axisMouseAndAnalogR.x != 0 || axisMouseAndAnalogR.y != 0)
            {
                mBeginItemRotation = true;
            }
            else
            {
                mBeginItemRotation = false;
            }

            GameManager.instance.itemRenderer.Rotate(axisMouseAndAnalogR.x, axisMouseAndAnalogR.y, 0);
        }
    }
	
	/// <summary>
	/// Joystick version of a click on the model: it casts a ray from an offset of the item camera
	/// along the camera's forward direction and fires "Trigger" on any collider tagged
	/// "EventTrigger".
	/// </summary>
	public void OnJoySticSelect()
	{
        if (GameManager.instance.itemRenderer != null && GameManager.instance.itemRenderer != null && GameManager.instance.itemRenderer.camera.gameObject.activeInHierarchy)
        {
            RectTransform rect = dragBox.transform as RectTransform;
            // The camera's own position, scaled by the inverse of the drag area's vertical scale
            // and the fixed factor, is turned into the camera's local frame and added to the
            // camera position to give the ray origin.
            Vector3 pos = GameManager.instance.itemRenderer.camera.transform.position * (1 / rect.lossyScale.y) * 0.00065f;
            pos = GameManager.instance.itemRenderer.camera.transform.position + GameManager.instance.itemRenderer.camera.transform.TransformDirection(pos);

            RaycastHit hit;
            // Only colliders within 2 units in front of the origin can be hit.
            if (Physics.Raycast(pos, GameManager.instance.itemRenderer.camera.transform.forward, out hit, 2.0f))
            {
                if (hit.collider.CompareTag("EventTrigger"))
                {
                    hit.collider.SendMessage("Trigger");
                }
            }
        }
    }
	
	#endregion
	
	/// <summary>
	/// Each pixel of drag turns the model by -0.3, so a 10-pixel drag to the right gives -3 on the
	/// first axis.
	/// </summary>
	public void OnDrag(BaseEventData eventData)
	{
		PointerEventData pointerData = (PointerEventData)eventData;
		if(GameManager.instance.itemRenderer != null)
		{
			GameManager.instance.itemRenderer.Rotate(-pointerData.delta.x * 0.3f, -pointerData.delta.y * 0.3f, 0);
		}
		
		// Any drag turns the current press into a rotation rather than a click.
		pointerClick = false;
	}
	
	public void OnPointerDown(BaseEventData eventData)
	{
		pointerClick = true;
	}
	
	public void OnPointerUp(BaseEventData eventData)
	{
		PointerEventData pointerData = (PointerEventData)eventData;

		// The raycast runs only for a press without drag and only while the item camera's object
		// is active in the hierarchy.
		if(pointerClick && GameManager.instance.itemRenderer != null && GameManager.instance.itemRenderer.camera.gameObject.activeInHierarchy)
		{
			RectTransform rect = dragBox.transform as RectTransform;
			// The pointer's offset from the drag area's position is scaled by the inverse of its
			// vertical scale and the fixed factor, then mapped into the camera's frame, so the ray
			// starts where the press lands on the model view.
			Vector3 pos = ((Vector3)pointerData.position - rect.position) * (1 / rect.lossyScale.y) * 0.00065f;
			pos = GameManager.instance.itemRenderer.camera.transform.position + GameManager.instance.itemRenderer.camera.transform.TransformDirection(pos);
			
			RaycastHit hit;
			if(Physics.Raycast(pos, GameManager.instance.itemRenderer.camera.transform.forward, out hit, 2.0f))
			{
				if(hit.collider.CompareTag("EventTrigger"))
				{
					hit.collider.SendMessage("Trigger");
				}
			}
		}

		pointerClick = false;
	}
	
	/// <summary>
	/// Consumes one unit of the selected usable item: it applies its HP and breath effects, reports
	/// achievements, plays a sound and, when the last unit goes, removes the list entry and moves
	/// the selection.
	/// </summary>
	private void OnClickItemUse()
	{
		if(!itemUse.activeSelf) return;
		
		// The selection comes from the per-tab cache, not from the list control.
		int listIndex = InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex];

        ItemInfo itemInfo = null;
        InventoryListItem listItem = inventoryList.GetListItem(listIndex);
        int itemIndex = listItem.GetData().itemIndex;
        if (listItem != null && listIndex > -1 && listIndex < Global.playerInfo.items.Count)
        {
            itemInfo = Global.itemManager.GetItemInfo(Global.playerInfo.items[itemIndex].First);
        }

        if (itemInfo == null || itemInfo.type != 2) return;
		
        int count = Global.playerInfo.items[itemIndex].Second;
		float hpEffect = 0;
		float breathEffect = 0;
		string sfxAudioName = string.Empty;
		
		// Each known id sets fixed HP and breath changes and a sound; an id with no case changes
		// nothing and plays nothing, but one unit is still removed.
		switch(itemInfo.id)
		{
			case 30000:
				hpEffect = 30;
				sfxAudioName = "SFX_Item_Drink_Use";

                if (Plugins.GameCenter.IsAuthenticated())
                {
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_41", 100);
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_35", 1);
                }
				break;
			case 30010:
				hpEffect = 40;
				breathEffect = 40;
				
				sfxAudioName = "SFX_Item_Lunchbox_Use";
				break;
			case 30020:
				hpEffect = 100;

				sfxAudioName = "SFX_Item_FirstAidKit_Use";
				break;
			case 30030:
				breathEffect = 100;

				sfxAudioName = "SFX_Item_Drink_Use";

                if (Plugins.GameCenter.IsAuthenticated())
                {
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_42", 100);
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_36", 1);
                }
				break;
			case 30040:
				hpEffect = 30;
				breathEffect = -30;

				sfxAudioName = "SFX_Item_Drink_Use";
				break;
		}

		// HP stays within 0 and maxHP: with curHP 90, maxHP 100 and an effect of +30, the result
		// is 100.
		Global.playerInfo.curHP = Mathf.Clamp(Global.playerInfo.curHP + hpEffect, 0, Global.playerInfo.maxHP);

        VibrationManager.Instance.SetLightBar();
		
		// UpdateBreath is called even when the effect is 0.
		GameManager.instance.UpdateBreath(breathEffect);
		
		GameManager.instance.RemoveItem(itemInfo.id, 1);
		
		if(!string.IsNullOrEmpty(sfxAudioName))
		{
			Global.soundManager.PlayAudioUI(sfxAudioName, string.Empty);
		}
		
		// count was read before removal, so 1 means this use consumed the last unit and its list
		// entry must go.
		if(count == 1)
		{
			for(int i=0; i<inventoryList.GetItemCount(); ++i)
			{
                InventoryListItem curListItem = inventoryList.GetListItem(i);
                if (curListItem != null)
                {
                    InventoryListItemData curListItemData = curListItem.GetData();
                    // The other entries are renumbered as if the consumed entry had left
                    // Global.playerInfo.items: when itemIndex 5 is consumed, an entry at 7 becomes
                    // 6 and one at 3 stays 3.
                    if (curListItemData.itemIndex > itemIndex)
                    {
                        curListItemData.itemIndex--;
                    }
                }
			}

            inventoryList.RemoveItem(listIndex);

			// Layout sizes are recalculated right away so that UpdateListPosition scrolls using
			// the shortened list.
			inventoryList.verticalLayoutGroup.CalculateLayoutInputVertical();
			inventoryList.scrollRect.CalculateLayoutInputVertical();

            listIndex--;
            // The selection moves to the previous entry: removing entry 2 selects 1, removing
            // entry 0 gives -1 and is clamped to 0, and removing the only entry clamps to 0 and
            // then to -1, which leaves nothing selected.
            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = Mathf.Clamp(listIndex, 0, inventoryList.GetItemCount() - 1);

            inventoryList.UpdateListPosition(InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex]);
		}
		
        // Refreshes the panel so the new quantity, or the newly selected item, is shown.
        UpdateItem(-1);
        UpdateItem(InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex]);
	}

    /// <summary>
    /// Selects the item whose id equals the argument: it switches to the tab matching that item's
    /// type and stores the item's position among that tab's entries. If the page is hidden, the
    /// list is rebuilt later by OnEnable rather than now.
    /// </summary>
    public void ShowLastItem(int itemIndex)
    {
        if (Global.playerInfo.items.Count > 0)
        {
            ItemInfo itemInfo = Global.itemManager.GetItemInfo(itemIndex);
						
			// Tab indices equal item types; UpdateList also filters entries by type ==
			// SelectIndex.
			tabMenu.SelectIndex = itemInfo.type;
			
            int index = 0;
            for (int i = 0; i < Global.playerInfo.items.Count; i++)
            {
                itemInfo = Global.itemManager.GetItemInfo(Global.playerInfo.items[i].First);

                // The position counts only items of the same type that come before the target:
                // with same-type ids A, B, C in order and target C, index is 2. If no id matches,
                // index ends up as the type's item count, and UpdateList clamps that to the last
                // entry.
                if (itemInfo != null && itemInfo.type == tabMenu.SelectIndex)
                {
                    if (itemInfo.id == itemIndex)
                        break;

                    index++;
                }
            }

            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = index;
        }
        else
        {
            // With an empty bag there is nothing to select, so the cached selection is set to -1
            // and the first tab is shown.
            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = -1;
            tabMenu.SelectIndex = 0;
        }

        // isShowLastItem tells OnEnable to keep the tab chosen here instead of restoring the
        // cached tab.
        if (gameObject.activeInHierarchy)
        {
            isShowLastItem = false;
            UpdateList();
        }
        else
        {
            isShowLastItem = true;
        }
    }

	#region Event Handling

	/// <summary>
	/// Handles input events. proceed is cleared for Menu and, when the inventory was opened
	/// directly, for Cancel; every other input leaves it true.
	/// </summary>
	private void OnInputEvent(InputEventMessage msg)
	{
		msg.proceed = true;
		
		switch(msg.type)
		{
			case InputEventType.Menu:
				msg.proceed = false;
				break;
			
			case InputEventType.Up:
            case InputEventType.CrossUp:
			case InputEventType.AxisUp:					
				MoveListFocusUp();
				break;
				
			case InputEventType.Down:
            case InputEventType.CrossDown:
            case InputEventType.AxisDown:					
				MoveListFocusDown();
				break;
				
			case InputEventType.Submit:
				OnClickItemUse();
				break;
				
			// Outside direct-open mode, Cancel hides this page and its parent and shows the
			// inventory main menu again.
			case InputEventType.Cancel:

                WGUI.PlaySound("button_click2");

                if (inventory.DirectInventoryOpened)
                {
                    msg.proceed = false;
                }
                else
                {
                    gameObject.SetActive(false);
                    transform.parent.gameObject.SetActive(false);

                    inventory.ActiveMainMenu(true);
                }
				break;
		}
	}
	
	/// <summary>
	/// Rebuilds the list for the current tab from Global.playerInfo.items, keeps the cached
	/// selection in range, shows the selected item and restores the cached scroll position for the
	/// tab.
	/// </summary>
	private void UpdateList()
	{
        // The cached selection is read before the list is released and rebuilt.
        int currentIndex = InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex];
        inventoryList.Release();

		if (itemImage != null)
		{
			itemImage.gameObject.SetActive(false);
		}
		
		if (itemName != null)
		{
			itemName.text = string.Empty;
		}
		
		if (itemDescription != null)
		{
			itemDescription.text = string.Empty;
		}
		
		if (itemQuantity != null)
		{
			itemQuantity.gameObject.SetActive(false);
		}
		
		if (itemUse != null)
		{
			itemUse.SetActive(false);
		}

        for (int i = 0; i < Global.playerInfo.items.Count; i++)
        {
            ItemInfo itemInfo = Global.itemManager.GetItemInfo(Global.playerInfo.items[i].First);
            // Items with no info, or whose type differs from the tab index, are left out of this
            // tab.
            if (itemInfo == null || itemInfo.type != tabMenu.SelectIndex) continue;
			
			Sprite itemSprite = null;
            // The icon is the first UI sprite whose name equals the item's icon field; without a
            // match the entry gets a null sprite.
            for (int j = 0; j < GameManager.instance.UI.itemIcons.Length; j++)
            {
                if (itemInfo.icon == GameManager.instance.UI.itemIcons[j].name)
                {
                    itemSprite = GameManager.instance.UI.itemIcons[j];
                    break;
                }
            }

            BackpackListItemData listitemData = new BackpackListItemData();
            // itemIndex is the item's position in Global.playerInfo.items, not its position in
            // this list.
            listitemData.itemIndex = i;
            listitemData.sprite = itemSprite;

            inventoryList.CreateItem(listitemData);
        }

        // An out-of-range selection falls back to the last entry; for example, a cached 4 with
        // only 3 entries becomes 2. An empty tab stores -1.
        if (inventoryList.GetItemCount() > 0)
        {
            if (currentIndex <= -1 || currentIndex >= inventoryList.GetItemCount())
            {
                InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = inventoryList.GetItemCount() - 1;
            }
        }
        else
        {
            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = -1;
        }

        // Clears the panel first, then shows the selected entry; with -1 the second call also
        // leaves it blank.
        UpdateItem(-1);
        UpdateItem(InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex]);
        // Brings back the scroll offset that Clear or OnSelectTab saved for this tab.
        inventoryList.InitListPosition(InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex], InventoryCache.backPackListCurrentPositions[tabMenu.SelectIndex]);
    }
	
    /// <summary>
    /// Moves the selection one entry up; at the top, IsValidItem rejects the index and nothing
    /// changes, not even the sound.
    /// </summary>
    private void MoveListFocusUp()
    {
        int listIndex = InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] - 1;

        // Storing the index before UpdateItem keeps the cache and the shown item in step.
        if (inventoryList.IsValidItem(listIndex))
        {
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = listIndex;
            UpdateItem(-1);
            UpdateItem(listIndex);
            inventoryList.UpdateListPosition(listIndex);
        }
    }
	
    /// <summary>
    /// Mirror of MoveListFocusUp that moves the selection one entry down and stops at the end of
    /// the list.
    /// </summary>
    private void MoveListFocusDown()
    {
        int listIndex = InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] + 1;

        if (inventoryList.IsValidItem(listIndex))
        {
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
            InventoryCache.backPackListCurrentIndices[tabMenu.SelectIndex] = listIndex;
            UpdateItem(-1);
            UpdateItem(listIndex);
            inventoryList.UpdateListPosition(listIndex);
        }
    }

    /// <summary>
    /// Called after the tab menu has switched tabs: it saves the scroll offset of the tab being
    /// left, then rebuilds the list for the new one.
    /// </summary>
    public void OnSelectTab(int index)
    {
        // PrevSelectIndex is used because SelectIndex already holds the new tab by the time this
        // callback runs.
        InventoryCache.backPackListCurrentPositions[tabMenu.PrevSelectIndex] = inventoryList.scrollRect.content.anchoredPosition;
        UpdateList();
    }

	#endregion
}
