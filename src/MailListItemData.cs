/*
 * Mail row data that adds a time string and an icon sprite.
 */
using UnityEngine;

public class MailListItemData : InventoryListItemData
{
	public string timeText;
	public Sprite icon;
}
