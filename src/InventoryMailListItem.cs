/*
 * List row for a mail entry, showing its time text and icon from a MailListItemData; null data is
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryMailListItem : InventoryListItem
{
	public Text timeText;
	public Image icon;

	public override void SetData(InventoryListItemData inventoryListItemData)
	{
		if (inventoryListItemData == null)
			return;

		mData = inventoryListItemData;
		// Non-mail data gives a null cast here.
		MailListItemData mailItem = mData as MailListItemData;

		timeText.text = mailItem.timeText;
		icon.sprite = mailItem.icon;
	}

	protected void OnDisable()
	{
		mData = null;
	}

	public override void Clear()
	{
		icon.sprite = null;
		base.Clear();
	}
}
