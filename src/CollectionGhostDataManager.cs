/*
 * Tracks, per ghost, whether its story was read and whether it was met, as one bit in each of two
 * integer masks saved to a binary file. Ghost definitions come from a CollectionGhost asset in
 * Resources, and a ghost's ID is its bit position. Collect methods set a bit, save at once and,
 * when Game Center is signed in, report achievements once every ghost in the asset has the
 * matching bit. LoadData reports the same completion achievements on each run, and the reward flag
 * is saved as soon as it is set.
 */
using System.Collections.Generic;
using System.IO;


public class CollectionGhostDataManager 
{
	public const string FILE_NAME = "GhostCollectionData";

	private CollectionGhost mCollectionGhost = null;
	/// <summary>
	/// Keyed by each entry's ID; Dictionary.Add throws if two entries share an ID.
	/// </summary>
	private Dictionary<int,CollectionGhostData> dataDic;
	private GhostCollectionSaveData mSaveData;

	public CollectionGhostDataManager()
	{
		// Loaded before the save file is read, because LoadData counts bits against this array's
		// length.
		mCollectionGhost = UnityEngine.Resources.Load("Datas/CollectionGhost", typeof(CollectionGhost)) as CollectionGhost;

		dataDic = new Dictionary<int,CollectionGhostData>();
		for(int i=0;i<mCollectionGhost.dataArray.Length;i++)
		{
			dataDic.Add(mCollectionGhost.dataArray[i].ID, mCollectionGhost.dataArray[i]);
		}

		if (File.Exists(CommonUtil.GetSaveFilePath(FILE_NAME)) == false) {
			SaveData();
		} else {
			LoadData();
		}
	}

	private void InitSaveData()
	{
		mSaveData = new GhostCollectionSaveData();
		mSaveData.encounter = 0;
		mSaveData.story = 0;
		mSaveData.collectionReward = false;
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
		mSaveData = CommonUtil.BinaryDeserialize<GhostCollectionSaveData> (save_data_file);

		// Runs on every load, including UpdateData, so these achievements are reported again each
		// time, not only when first earned.
		if(Plugins.GameCenter.IsAuthenticated())
		{
			if(GetCurrentGhostStoryCount() == mCollectionGhost.dataArray.Length)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_28",1);
			}
			
			if(GetCurrentGhostEncounterCount() == mCollectionGhost.dataArray.Length)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_27",1);
			}

			// Needs both masks full; the two checks above do not imply each other.
			if(GetCurrentGhostStoryCount() == mCollectionGhost.dataArray.Length && GetCurrentGhostEncounterCount() == mCollectionGhost.dataArray.Length)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_29",1);
			}	
		}
	}


	public CollectionGhostData[] GetDataArray()
	{
		return mCollectionGhost.dataArray;
	}
	
	public CollectionGhostData GetData(int index)
	{
		// An unknown ID yields null instead of a KeyNotFoundException.
		if(dataDic.ContainsKey(index)==false)return null;
		return dataDic[index];
	}

	// 遊戯_夜勤幽霊ID.xlsから取得するストーリーけど登録はIDの並びになっているので変換テーブルから取得するバージョン
	public void CollectGhostStoryAtGhostID(int index)
	{
		// Uses the argument directly as the bit position, with no DOCID lookup and no achievement
		// reporting.
		int ghostStory = mSaveData.story;
		ghostStory |= 1 << index;
		mSaveData.story = ghostStory;
		SaveData();
	}

	// 遊戯_夜勤幽霊ID.xlsから取得するストーリー
	public void CollectGhostStory(int storyIndex)
	{
		// Stays 0 when no entry has this DOCID, so an unknown story index sets bit 0.
		int ghostStoryIndex = 0;
		for(int i=0;i<mCollectionGhost.dataArray.Length;i++)
		{
			if(mCollectionGhost.dataArray[i].DOCID == storyIndex)
			{
				ghostStoryIndex = mCollectionGhost.dataArray[i].ID;
				break;
			}
		}
		
		int ghostStory = mSaveData.story;
		// Example: a DOCID whose entry has ID 3 turns story 0b0001 into 0b1001; setting a bit
		// twice changes nothing.
		ghostStory |= 1 << ghostStoryIndex;
		mSaveData.story = ghostStory;
		SaveData ();

		if (Plugins.GameCenter.IsAuthenticated())
		{
			// Achievement 29 is checked only inside this branch because it also needs every story
			// bit.
			if(GetCurrentGhostStoryCount() == mCollectionGhost.dataArray.Length)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_28",1);

				if(GetCurrentGhostEncounterCount() == mCollectionGhost.dataArray.Length)
				{
					Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_29",1);
				}
			}
		}
	}


	public bool CheckGhostStoryAtGhostID(int index)
	{
		int bit = mSaveData.story;
		
		// C# uses only the low five bits of an int shift count, so index 33 tests bit 1; with the
		// > 0 test, only bits 0 to 30 can read as set, as bit 31 gives a negative value.
		if((bit & (1 << index )) > 0)
		{
			return true;
		}
		return false;
	}
	
	public bool CheckGhostStory(int storyIndex)
	{
		// Same DOCID lookup as CollectGhostStory, including the fallback to bit 0.
		int index = 0;
		for(int i=0;i<mCollectionGhost.dataArray.Length;i++)
		{
			if(mCollectionGhost.dataArray[i].DOCID == storyIndex)
			{
				index = mCollectionGhost.dataArray[i].ID;
				break;
			}
		}
		
		int bit = mSaveData.story;
		
		if((bit & (1 << index )) > 0)
		{
			return true;
		}
		return false;
	}
	
	public int GetCurrentGhostStoryCount()
	{
		int bit = mSaveData.story;
		int cnt = 0;
		// Counts only bits at IDs that appear in the asset. Example: story 0b1011 with IDs 0, 1
		// and 2 gives 2, because bit 3 is ignored.
		for(int i=0;i<mCollectionGhost.dataArray.Length;i++)
		{
			if((bit & (1 << mCollectionGhost.dataArray[i].ID )) > 0)
			{
				cnt++;
			}
		}
		return cnt;
	}

	public void CollectGhostEncounter( int index )
	{
		int ghostIndex = mSaveData.encounter;

		ghostIndex |= 1 << index;
		
		mSaveData.encounter = ghostIndex;
		SaveData ();

		if (Plugins.GameCenter.IsAuthenticated())
		{
			// Index 12 reports two further achievements on each call, separately from the
			// completion checks below.
			if(index == 12)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_39",30);
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_33",1);
			}

			if(GetCurrentGhostEncounterCount() == mCollectionGhost.dataArray.Length)
			{
				Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_27",1);

				if(GetCurrentGhostStoryCount() == mCollectionGhost.dataArray.Length)
				{
					Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_29",1);
				}
			}
		}

	}

	public bool CheckGhostEncounter( int index )
	{
		int bit = mSaveData.encounter;

		if((bit & (1 << index )) > 0)
		{
			return true;
		}
		return false;
	}

	public int GetCurrentGhostEncounterCount()
	{
		int bit = mSaveData.encounter;
		int cnt = 0;
		for(int i=0;i<mCollectionGhost.dataArray.Length;i++)
		{
			if((bit & (1 << mCollectionGhost.dataArray[i].ID )) > 0)
			{
				cnt++;
			}
		}
		return cnt;
	}

	public bool CheckCollectionComplete()
	{
		// True only when both masks cover every ghost in the asset.
		bool enc = (mCollectionGhost.dataArray.Length == GetCurrentGhostEncounterCount());
		bool sto = (mCollectionGhost.dataArray.Length == GetCurrentGhostStoryCount());
		return enc&&sto;
	}

	public bool CheckCollectionReward()
	{
		return mSaveData.collectionReward;
	}

	public void SetCollectionReward()
	{
		mSaveData.collectionReward = true;
		SaveData();
	}
}
