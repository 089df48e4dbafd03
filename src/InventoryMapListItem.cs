/*
 * List row that shows a map name taken from MapListItemData; null data is ignored.
 */
using UnityEngine.UI;
using UnityEngine;

public class InventoryMapListItem : InventoryListItem
{
	public Text mapText;

	public override void SetData(InventoryListItemData inventoryListItemData)
	{
		if (inventoryListItemData == null)
			return;

		mData = inventoryListItemData;

		mapText.text = (mData as MapListItemData).mapName;
	}

	protected void OnDisable()
	{
		mData = null;
	}
}
