/*
 * Loads the event icon table of the current language (EventIcon<language> in the datas bundle):
 * for each icon ID that the school server names in its events, the character face and background
 * images and the description shown for that event.
 */
using System.Collections.Generic;

public class EventDataManager
{
	string[] fileNames;
	Dictionary<string, EventIconData> mDataDic = new Dictionary<string, EventIconData>();

	public EventDataManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	public void LoadDataFile( Language language )
	{
		string fileName = ( fileNames != null ) ? fileNames[ (int)language ] : string.Empty;
		if( string.IsNullOrEmpty( fileName ) )
			return;

		mDataDic.Clear();

		EventIcon table = ResourceLoader.Instance.Load<EventIcon>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		if (table == null)
		{
			Utils.WDLogger.LogError("ERROR : Cannot load the event icon table " + fileName);
			return;
		}

		for (int i = 0; i < table.dataArray.Length; ++i)
		{
			mDataDic.Add(table.dataArray[i].ID, table.dataArray[i]);
		}
	}

	/// <summary> The row of this event icon ID, or null if the table has none. </summary>
	public EventIconData GetData( string iconID )
	{
		EventIconData data;
		if (!string.IsNullOrEmpty(iconID) && mDataDic.TryGetValue(iconID, out data))
			return data;

		return null;
	}
}
