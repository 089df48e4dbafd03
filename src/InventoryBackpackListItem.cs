/*
 * List row that shows a backpack entry's sprite; SetData ignores null data, and disabling or
 * clearing the row blanks the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryBackpackListItem : InventoryListItem
{
	public Image dataImage;

	public override void SetData(InventoryListItemData inventoryListItemData)
	{
		if (inventoryListItemData == null)
			return;

		mData = inventoryListItemData;
		// The data is assumed to be a BackpackListItemData; any other type makes the cast null.
		dataImage.sprite = (inventoryListItemData as BackpackListItemData).sprite;
	}

	protected void OnDisable()
	{
		dataImage.sprite = null;
		mData = null;
	}

	public override void Clear()
	{
		dataImage.sprite = null;
		base.Clear();
	}
}
