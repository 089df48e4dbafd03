/*
 * MarketDataManager keeps MarketData rows keyed by their string ID for the current language.
 * LoadDataFile clears the table and refills it from a Market asset loaded through ResourceLoader,
 * choosing the asset name at the language's index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary> 
/// 마켓 데이터 관리.
/// </summary>
public class MarketDataManager
{
	private string[] fileNames;

	private Dictionary<string, MarketData> mDataDic;	/// 마켓 데이터 저장

	public MarketDataManager(string[] fileNames)
	{
		this.fileNames = fileNames;

		mDataDic = new Dictionary<string, MarketData>();
	}

	public void LoadDataFile(Language lang)
	{
		string fileName = (fileNames != null) ? fileNames[(int)lang] : string.Empty;
		if (string.IsNullOrEmpty(fileName))
			return;

		mDataDic.Clear();

		Market market = ResourceLoader.Instance.Load<Market>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		MarketData[] markets =  market.dataArray;

		foreach (MarketData data in markets)
		{
			// Add throws on a duplicate ID.
			mDataDic.Add(data.ID, data);
		}
	}

	public MarketData GetData(string id)
	{
		MarketData data;
		// TryGetValue leaves data null when the ID is absent, so callers get null for unknown IDs.
		mDataDic.TryGetValue(id, out data);
		return data;
	}

	public Dictionary<string, MarketData> GetAllMarketData()
	{
		// Returns the live dictionary rather than a copy, so a caller's edits change this
		// manager's data, and the next LoadDataFile clears it.
		return mDataDic;
	}
}
