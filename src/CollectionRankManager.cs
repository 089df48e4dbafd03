/*
 * Records which collection ranks are complete and whether each rank's reward was claimed, next to
 * per-rank SCORE and REWARD values from a CollectionRank asset. The asset comes through
 * ResourceLoader from the AT_DATAS bundle under the same name as the save file. Each setter
 * changes one entry and rewrites the whole save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CollectionRankManager 
{
	/// <summary>
	/// The enum overloads pass these values as ints into the same completeRankIndexList; e.g.
	/// CollectionRank_2 checks for 6.
	/// </summary>
	public enum RankIndex
	{
		CollectionRank_1 = 4,
		CollectionRank_2 = 6,
		CollectionRank_3 = 8,
		CollectionRank_4 = 10,
	}

	private List<CollectionRankData> mDataList;
	private CollectionRankSaveData mSaveData;
	public const string FILE_NAME = "CollectionRank";

	public CollectionRankManager()
	{
		mDataList = new List<CollectionRankData>();

		CollectionRank collectionRank = ResourceLoader.Instance.Load<CollectionRank>(ResourceLoader.ASSETBUNDLE.AT_DATAS,FILE_NAME);
		for (int i = 0; i < collectionRank.dataArray.Length; i++) 
		{
			mDataList.Add(collectionRank.dataArray[i]);
		}

		if (File.Exists(CommonUtil.GetSaveFilePath(FILE_NAME)) == false) 
		{
			SaveData();
		} else 
		{
			LoadData();
		}
	}

	public bool CheckCollectionComplete(int rankIndex)
	{
		// FindIndex gives -1 when no entry matches.
		if (mSaveData.completeRankIndexList.FindIndex(x => x == rankIndex) > -1)
		{
			return true;
		}
		return false;
	}

	public bool CheckRankReward(int rankIndex)
	{// -1であれば報酬無しという判定

		// rankIndex is a position in mDataList, as in GetScore and GetRankReward; a value outside
		// the list makes the indexer throw.
		if (mDataList[rankIndex].REWARD == -1)return false;
		return true;
	}
	public int GetScore( int rankIndex )
	{
		return mDataList[ rankIndex ].SCORE;
	}
	public void CollectionRank(int rankIndex)
	{
		// The check keeps completeRankIndexList free of duplicates.
		if (CheckCollectionComplete(rankIndex) == false) 
		{
			mSaveData.completeRankIndexList.Add(rankIndex);
			SaveData();			
		}
	}

	public int GetRankReward(int rankIndex)
	{
		return mDataList[rankIndex].REWARD;	
	}

	private void SaveData()
	{
		string save_data_file = CommonUtil.GetSaveFilePath(FILE_NAME);
		
		// まだ存在しないときだけセーブデータ初期化
		if (File.Exists(save_data_file) == false) {
			string save_data_dir = Path.GetDirectoryName(save_data_file);
			Directory.CreateDirectory(save_data_dir);
			InitSaveData();
		}
		
		// save
		CommonUtil.BinarySerialize(mSaveData, save_data_file);
	}

	public void UpdateData ()
	{
		LoadData ();
	}
	
	private void LoadData()
	{
		string save_data_file = CommonUtil.GetSaveFilePath(FILE_NAME);
		mSaveData = CommonUtil.BinaryDeserialize<CollectionRankSaveData> (save_data_file);
	}
	
	private void InitSaveData()
	{
		mSaveData = new CollectionRankSaveData();
		mSaveData.completeRankIndexList = new List<int>();
		// All four RankIndex keys start false, so in a freshly initialized record the indexer in
		// CheckCollectionReward finds any named rank.
		mSaveData.collectionRewardDic = new Dictionary<RankIndex, bool>();
		mSaveData.collectionRewardDic.Add(RankIndex.CollectionRank_1, false);
		mSaveData.collectionRewardDic.Add(RankIndex.CollectionRank_2, false);
		mSaveData.collectionRewardDic.Add(RankIndex.CollectionRank_3, false);
		mSaveData.collectionRewardDic.Add(RankIndex.CollectionRank_4, false);

	}

	public bool CheckCollectionReward(RankIndex rankIndex)
	{
		return mSaveData.collectionRewardDic[rankIndex];
	}
	public bool CheckCollectionComplete(RankIndex rankIndex)
	{
		return CheckCollectionComplete((int)rankIndex);
	}

	public void SetCollectionReward(RankIndex rankIndex)
	{
		mSaveData.collectionRewardDic[rankIndex] = true;
		SaveData();
	}
}
