/*
 * ItemManager keeps a per-language table of ItemInfo rows keyed by item ID. LoadDataFile picks the
 * asset name at the language's index, clears the table, loads an Items asset through
 * ResourceLoader, and copies each row into an ItemInfo. GetItemInfo looks rows up by ID.
 */
using System.Collections.Generic;

/// <summary>
/// 아이템 정보
/// </summary>
public class ItemInfo
{
	public int			id = 0;
	public int			type = 0;
	public string		mesh = string.Empty;
	public string		icon = string.Empty;
	public string		name = string.Empty;
	public string		desc = string.Empty;

	public ItemInfo(	int			id,
						int			type,
						string		mesh,
						string		icon,
						string		name,
						string		desc )
	{
		this.id = id;
		this.type = type;
		this.mesh = mesh;
		this.icon = icon;
		this.name = name;
		this.desc = desc;
	}
}

/// <summary>
/// 아이템 관리.
/// </summary>
public class ItemManager
{
	public string[]			fileNames;
	public Dictionary<int,ItemInfo>	itemInfos = new Dictionary<int, ItemInfo>();

	public ItemManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	public void LoadDataFile( Language language )
	{
		// A null array or an empty entry returns before Clear, so the previously loaded table
		// stays.
		string fileName = ( fileNames != null ) ? fileNames[ (int)language ] : string.Empty;
		if (string.IsNullOrEmpty(fileName))
			return;

		itemInfos.Clear();

		Items items = ResourceLoader.Instance.Load<Items>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		if(items != null)
		{
			for (int i = 0; i < items.dataArray.Length; ++i)
			{
				// Dictionary.Add throws on a duplicate ID, leaving the table filled only up to
				// that row.
				itemInfos.Add( items.dataArray[i].ID, new ItemInfo(	items.dataArray[i].ID,
																	items.dataArray[i].TYPE,
																	items.dataArray[i].MESH,
																	items.dataArray[i].ICON,
																	items.dataArray[i].NAME,
																	items.dataArray[i].DESC));
			}
		}
	}

	public ItemInfo GetItemInfo( int id )
	{
		// Returns null for an unknown ID.
		if(itemInfos.ContainsKey(id))
			return itemInfos[id];

		return null;
	}
}
