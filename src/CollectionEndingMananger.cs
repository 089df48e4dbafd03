/*
 * Records which of ten endings the player has reached on each difficulty, keeps that record in a
 * binary save file, and derives clear counts and completion percentages from it. The constructor
 * loads the ending table from Resources into an ID lookup, then either writes a fresh save or
 * loads the existing one, so every other method expects mEndingCollectionSaveData to be populated.
 * SetCollectEnding is the only method that adds entries; it also raises a per-difficulty clear
 * counter, saves, and reports achievements. The read flags and the reward flag have their own
 * setters, and each one saves at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class CollectionEndingMananger
{
    private CollectionEnding mCollectionEnding = null;
    private Dictionary<int, CollectionEndingData> dataDic = null;
	public EndingCollectionSaveData mEndingCollectionSaveData = null;
	public const string FILE_NAME = "EndingCollectionData";
    /// <summary>
    /// Ending number that HasCollectedAnyEnding can skip.
    /// </summary>
    readonly int yawEndingIndex = 8;

    public CollectionEndingMananger()
    {
        mCollectionEnding = Resources.Load("Datas/CollectionEnding", typeof(CollectionEnding)) as CollectionEnding ;
        dataDic = new Dictionary<int, CollectionEndingData>();
        // Each table row is keyed by its ID, and a repeated ID makes Add throw, which stops
        // construction.
        for (int i = 0; i < mCollectionEnding.dataArray.Length; ++i )
        {
            dataDic.Add(mCollectionEnding.dataArray[i].ID, mCollectionEnding.dataArray[i]);
        }

		// With no file yet, SaveData creates the folder and the initial data; otherwise the stored
		// progress is read back.
		if( !File.Exists(CommonUtil.GetSaveFilePath(FILE_NAME)) )
		{
			SaveData ();
		}
		else
		{
			LoadData();
		}
    }

    public CollectionEndingData[] GetDataArray()
    {
        return mCollectionEnding.dataArray;
    }

    public CollectionEndingData GetData(int index)
    {
        if (!dataDic.ContainsKey(index))
            return null;
        return dataDic[index];
    }

	void InitSaveData()
	{
		mEndingCollectionSaveData = new EndingCollectionSaveData ();
        mEndingCollectionSaveData.collectionReward = false;
	}

	public      void SaveData()
	{		
		string savefilePath = CommonUtil.GetSaveFilePath( FILE_NAME );
	
		// 폴더 없으면 생성
		if(!File.Exists (savefilePath))
		{
			string dir = Path.GetDirectoryName ( savefilePath );
			Directory.CreateDirectory( dir );		
			// 데이터 없으면 초기 데이터 생성
			InitSaveData();
		}

		CommonUtil.BinarySerialize<EndingCollectionSaveData>( mEndingCollectionSaveData, savefilePath);
	}

	public	void UpdateData()
	{
        // Replaces the in-memory progress with what is on disk, so changes made directly on the
        // data object and never saved are lost.
        LoadData();
	}

	void LoadData()
	{
		string savefilePath = CommonUtil.GetSaveFilePath( FILE_NAME );
		// The deserialized object replaces the field as a whole; SetCollectEnding rebuilds the
		// clear-count dictionary if a loaded save lacks one.
		mEndingCollectionSaveData = CommonUtil.BinaryDeserialize<EndingCollectionSaveData>( savefilePath );
	}

    public void SetCollectEnding(int frontNumber)
    {
        // A None difficulty or an ending number outside 1 to 10 records nothing, counts nothing
        // and reports nothing.
        if (Global.playerInfo.difficulty == LevelofDifficulty.None)
            return;

        if (frontNumber < 1 || frontNumber > 10)
            return;

		int collectionIndex = frontNumber;

        Global.playerInfo.endingIndex = frontNumber;

        LevelofDifficulty collectDifficulty = Global.playerInfo.difficulty;

        if ( collectDifficulty == LevelofDifficulty.Hard )
            Singleton<AccountManager>.Instance.HardLevelClear();
        
		// Adding the entry is what marks the ending as collected on this difficulty; an existing
		// entry keeps its read flag, so clearing an ending again does not turn it back to unread.
		if (!mEndingCollectionSaveData.collectionDic.ContainsKey(collectionIndex))
			mEndingCollectionSaveData.collectionDic.Add(collectionIndex, new Dictionary<LevelofDifficulty, bool>());
		if (!mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(collectDifficulty))
			mEndingCollectionSaveData.collectionDic[collectionIndex].Add(collectDifficulty, false);

        if (mEndingCollectionSaveData.endingLevelClearCountDic == null)
            mEndingCollectionSaveData.endingLevelClearCountDic = new Dictionary<LevelofDifficulty, int>();

        if (!mEndingCollectionSaveData.endingLevelClearCountDic.ContainsKey(collectDifficulty))
            mEndingCollectionSaveData.endingLevelClearCountDic.Add(collectDifficulty, 0);
        // Grows on every call, repeats included; clearing ending 3 twice on Easy leaves Easy at 2.
        mEndingCollectionSaveData.endingLevelClearCountDic[collectDifficulty]++;

        // Saved before the achievement step, so progress is kept even when the game service is not
        // signed in.
        SaveData();

        // Ending 8 is still saved and counted but reports no achievements.
        if (frontNumber == 8) return;

        //---------업적 완료
        if (Plugins.GameCenter.IsAuthenticated())
        {
            // Each difficulty reports its own achievement, and VeryHard also reports two more with
            // the values 7 and 10.
            switch (collectDifficulty)
            {
                case LevelofDifficulty.VeryEasy:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_10", 1);
                    break;
                case LevelofDifficulty.Easy:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_11", 1);
                    break;
                case LevelofDifficulty.Normal:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_12", 1);
                    break;
                case LevelofDifficulty.Hard:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_13", 1);
                    break;
                case LevelofDifficulty.VeryHard:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_14", 1);
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_15", 7);
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_16", 10);
                    break;
            }

            // Endings 1 to 7, 9 and 10 each report one achievement; the early return means case 8
            // is never reached here.
            switch (frontNumber) 
            {
                case 1:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_17", 1);
                    break;
                case 2:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_18",1);
                    break;
                case 3:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_19",1);
                    break;
                case 4:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_20",1);
                    break;
                case 5:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_21",1);
                    break;
                case 6:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_22",1);
                    break;
                case 7:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_23",1);
                    break;
                case 8:
                    break;
                case 9:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_25",1);
                    break;
                case 10:
                    Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_26",1);
                    break;
            }
        }
    }

    public int GetEndingClearCount(LevelofDifficulty level)
    {
        // A difficulty that was never cleared reads as 0.
        if (mEndingCollectionSaveData.endingLevelClearCountDic == null
            || !mEndingCollectionSaveData.endingLevelClearCountDic.ContainsKey(level))
            return 0;
        return mEndingCollectionSaveData.endingLevelClearCountDic[level];
    }

    public bool CheckCollectionEnding(int frontNumber, LevelofDifficulty level)
    {
        int collectionIndex = frontNumber;

        // Here the key alone means collected; the stored bool is the read flag, which this check
        // ignores.
        if (!mEndingCollectionSaveData.collectionDic.ContainsKey(collectionIndex)
            || !mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(level))
        {
            return false;
        }
        return true;
    }

    public bool CheckCollectionEndingRead(int frontNumber, LevelofDifficulty level)
    {
        int collectionIndex = frontNumber;

        // False both for an ending never collected and for one collected but not yet marked read.
        if (!mEndingCollectionSaveData.collectionDic.ContainsKey(collectionIndex)
            || !mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(level))
        {
            return false;
        }
        return mEndingCollectionSaveData.collectionDic[collectionIndex][level];
    }

    public void ReadCollectionEnding(int frontNumber, LevelofDifficulty level)
    {
        int collectionIndex = frontNumber;

        // Only turns an existing false flag to true, and saves only then; calling this on an
        // ending never collected on that difficulty adds nothing, so it never counts as collecting
        // it.
        if (mEndingCollectionSaveData.collectionDic.ContainsKey(collectionIndex)
            && mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(level))
        {
            if (mEndingCollectionSaveData.collectionDic[collectionIndex][level] == false)
            {
                mEndingCollectionSaveData.collectionDic[collectionIndex][level] = true;
                SaveData();
            }
        }
    }

    public int GetCollectEndingCount(int endingIndex)
    {
        // Takes an index scaled by 100; integer division recovers the ending number, so 305 gives
        // ending 3. The result is how many of the five listed difficulties have an entry, from 0
        // to 5.
        int collectionIndex = (int)( endingIndex / 100);
        int count = 0;
        if ( !mEndingCollectionSaveData.collectionDic.ContainsKey(collectionIndex))
            return count;

        if( mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(LevelofDifficulty.VeryEasy))
            count++;
        if( mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(LevelofDifficulty.Easy))
            count++;
        if( mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(LevelofDifficulty.Normal))
            count++;
        if( mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(LevelofDifficulty.Hard))
            count++;
        if( mEndingCollectionSaveData.collectionDic[collectionIndex].ContainsKey(LevelofDifficulty.VeryHard))
            count++;

        return count;
    }

    public bool HasCollectedAnyEnding(bool includeYawEnding)
    {
        // Only endings 1 to 8 are scanned, so endings 9 and 10 never make this true.
        for (int i = 1; i <= 8; ++i)
        {
            if (i == yawEndingIndex && !includeYawEnding) continue;
            // Using ++ on the enum visits every value declared from VeryEasy through VeryHard, in
            // order.
            for (LevelofDifficulty difficulty = LevelofDifficulty.VeryEasy; difficulty <= LevelofDifficulty.VeryHard; ++difficulty)
            {
                // Asks the manager held by the AccountManager singleton, not this instance's
                // fields.
                if (Singleton<AccountManager>.Instance.CollectionEnding.CheckCollectionEnding(i, difficulty))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsEnabledSubScenario()
    {
        for (int i = 1; i <= 3; ++i)
        {
            // True once any of endings 1 to 3 is collected on Normal or on a difficulty declared
            // after it, up to VeryHard.
            for (LevelofDifficulty difficulty = LevelofDifficulty.Normal; difficulty <= LevelofDifficulty.VeryHard; ++difficulty)
            {
                if (Singleton<AccountManager>.Instance.CollectionEnding.CheckCollectionEnding(i, difficulty))
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 백분율
    public int GetCollectEdingPercent(int endingIndex)
    {
        int count100 = GetCollectEndingCount(endingIndex);
        // Each of the five counted difficulties is worth 20 percent, so 3 entries give 60.
        return count100 * 20;
    }

    public int GetAllCollectEdingPercent()
    {
        int count = 0;
        foreach (KeyValuePair<int, Dictionary<LevelofDifficulty, bool>> item in mEndingCollectionSaveData.collectionDic)
        {
            // Multiplying by 100 undoes the division in GetCollectEndingCount.
            count += GetCollectEndingCount(item.Key * 100);
        }
        int max = 10;
        // One enum value is left out of the count. If the enum holds None plus the five counted
        // difficulties, this is 5, giving 10 × 5 = 50 slots, and 23 entries then yield 0.46, which
        // is 46 percent.
        int difficultyCount = Enum.GetValues(typeof(LevelofDifficulty)).Length -1;

        float rate = (float)count / ((float)max * difficultyCount);
        
        // The cast truncates, so 100 comes back only when every slot is filled.
        return (int)(rate * 100);
    }

    public int GetMainCollectEdingPercent()
    {
        int count = 0;
        foreach (KeyValuePair<int, Dictionary<LevelofDifficulty, bool>> item in mEndingCollectionSaveData.collectionDic)
        {
            // Only endings 1 to 8 count here; with five difficulties that makes 40 slots.
            if (item.Key >= 1 && item.Key <= 8)
                count += GetCollectEndingCount(item.Key * 100);
        }
        int max = 8;
        int difficultyCount = Enum.GetValues(typeof(LevelofDifficulty)).Length - 1;

        float rate = (float)count / ((float)max * difficultyCount);

        return (int)(rate * 100);
    }

    public int GetSubCollectEdingPercent()
    {
        int count = 0;
        foreach (KeyValuePair<int, Dictionary<LevelofDifficulty, bool>> item in mEndingCollectionSaveData.collectionDic)
        {
            // Only endings 9 and 10 count here; with five difficulties each entry is worth 10
            // percent.
            if (item.Key >= 9 && item.Key <= 10)
                count += GetCollectEndingCount(item.Key * 100);
        }
        int max = 2;
        int difficultyCount = Enum.GetValues(typeof(LevelofDifficulty)).Length - 1;

        float rate = (float)count / ((float)max * difficultyCount);

        return (int)(rate * 100);
    }

    public EndingCollectionSaveData GetCollectionSaveData()
    {
        // Returns the live object, so changes made through it are written by the next SaveData.
        return mEndingCollectionSaveData;
    }

    public bool CheckCollectionComplete()
    {
        // Depends only on endings 1 to 8; endings 9 and 10 do not affect completion.
        return GetMainCollectEdingPercent() == 100;
    }

    public bool CheckCollectionReward()
    {
        return mEndingCollectionSaveData.collectionReward;
    }

    public void SetCollectionReward()
    {
        // Set and saved at once; no method here clears it.
        mEndingCollectionSaveData.collectionReward = true;
        SaveData();
    }

}

/// <summary>
/// Payload that SaveData writes and LoadData reads. collectionDic maps ending number to difficulty
/// to read flag, where a key being present means collected. endingLevelClearCountDic holds clears
/// per difficulty, and collectionReward holds the reward flag.
/// </summary>
[Serializable]
public class       EndingCollectionSaveData
{
    public Dictionary<int, Dictionary<LevelofDifficulty, bool>> collectionDic = new Dictionary<int, Dictionary<LevelofDifficulty, bool>>();
    public Dictionary<LevelofDifficulty, int> endingLevelClearCountDic = new Dictionary<LevelofDifficulty, int>();
    public bool collectionReward;
    public string hash;
}
