/*
 * Per-row data for a backpack list that adds the sprite the row displays.
 */
using UnityEngine;

public class BackpackListItemData : InventoryListItemData
{
	public Sprite sprite;
}
