/// <summary>
/// Base data for one inventory list row, with an itemIndex that defaults to zero.
/// </summary>
public class InventoryListItemData
{
	public int itemIndex = 0;
}
