/// <summary>
/// Map row data that adds the name shown in the row.
/// </summary>
public class MapListItemData : InventoryListItemData
{
	public string mapName;
}
