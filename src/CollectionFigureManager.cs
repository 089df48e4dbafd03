/*
 * Records which of the seven FigureID figures the player has collected and whether the completion
 * reward was claimed, in a binary save file. The constructor writes a fresh empty record when no
 * file exists and loads it otherwise. Each mutator rewrites the whole record at once, queries read
 * the in-memory copy, and UpdateData re-reads the file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class CollectionFigureManager
{
	public enum FigureID
	{
		HM = 50240,
		SY = 50250,
		SA = 50260,
		JH = 50270,
		BG = 50280,
		DS = 50290,
		EM = 50300,
	}

	public const int COLLECTION_FIGURE_NONE = 0;
	public const int COLLECTION_FIGURE_CHECK = 1;
	public const int COLLECTION_FIGURE_REWARD = 2;
	public const int COLLECTION_FIGURE_CLEAR = 3;

	private CollectionFigureSaveData mSaveData;
	public const string FILE_NAME = "CollectionFigure";

	public CollectionFigureManager()
	{
		// CollectionFigure.SaveData
		if (File.Exists(CommonUtil.GetSaveFilePath(FILE_NAME)) == false) {
			SaveData();
		} else {
			LoadData();
		}
	}

	public void UpdateData ()
	{
		LoadData ();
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

	public void CollectionFigure(int figureID)
	{
		// Accepts the inclusive span from HM to EM; anything outside it is ignored and nothing is
		// saved.
		if(figureID >= 50240 && figureID <= 50300)
		{
			bool add = true;
			// The scan keeps the list free of duplicates, so Count is the number of distinct
			// figures collected.
			for(int i = 0; i < mSaveData.figureList.Count; ++i)
			{
				if((int)mSaveData.figureList[i] == figureID)
				{
					add = false;
				}
			}

			if(add)
			{
				mSaveData.figureList.Add((FigureID)figureID);
				SaveData ();
			}
			else
			{
			}
		}
	}

	public int CollectionCount()
	{
		return 7;
	}

	public bool CheckCollectionFigure(FigureID figureID)
	{
		 // Find returns default(FigureID), which is 0, when nothing matches; no member is 0, so a
		 // nonzero result means the figure is present.
		 return mSaveData.figureList.Find (x => x==figureID) != 0;
	}

	public bool CheckCollectionFigure(int figureID)
	{
		for(int i = 0; i < mSaveData.figureList.Count; ++i)
		{
			if((int)mSaveData.figureList[i] == figureID)
			{
				return true;			
			}
		}
		return false;
	}


	private void LoadData()
	{
		string save_data_file = CommonUtil.GetSaveFilePath(FILE_NAME);
		mSaveData = CommonUtil.BinaryDeserialize<CollectionFigureSaveData> (save_data_file);
	}
	
	private void InitSaveData()
	{
		mSaveData = new CollectionFigureSaveData ();
		mSaveData.figureList = new List<FigureID>();
		mSaveData.collectionReward = false;
	}

	public bool CheckCollectionComplete()
	{
		return mSaveData.figureList.Count == System.Enum.GetValues (typeof(FigureID)).Length;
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
