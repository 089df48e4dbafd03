/*
 * Base list row that holds its data item and shows a selected or normal look. On and Off are
 * guarded by mIsOn, so repeated calls do nothing. They switch the graphic state between Pressed
 * and Normal and show or hide selectImg.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryListItem : GraphicStateTransition
{
	protected InventoryListItemData mData;
	public Image selectImg;
	private bool mIsOn;

	public int index;

	private void Awake()
	{
		// Starts in the normal look with the selection image hidden.
		DoStateTransition(GraphicStateTransition.SelectionState.Normal, true);

		if (selectImg)
			selectImg.enabled = false;
	}

	public virtual void SetData(InventoryListItemData inventoryListItemData)
	{
		mData = inventoryListItemData;
	}

	public virtual InventoryListItemData GetData()
	{
		return mData;
	}

	public virtual void On()
	{
		if (mIsOn == false)
		{
			mIsOn = true;
			DoStateTransition(GraphicStateTransition.SelectionState.Pressed, false);

			if (selectImg)
				selectImg.enabled = true;
		}
	}

	public virtual void Off()
	{
		if (mIsOn == true)
		{
			mIsOn = false;
			DoStateTransition(GraphicStateTransition.SelectionState.Normal, false);

			if (selectImg)
				selectImg.enabled = false;
		}
	}

	public virtual void Clear()
	{
		mData = null;
	}
}
