/*
 * Stores how many times each achievement ID has been counted, in its own binary save file. The
 * constructor creates that file with an empty dictionary on first run and loads it otherwise, and
 * UpdateData rereads it. SetAchieveMentCount increments a count and usually saves at once. An ID
 * that has never been counted reads as zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using HTTP;

/**
 * @brief 업적 횟수를 저장하는 기능
 * 사용방법
 * 1. 해당 클래스 생성
 * 		첫 실행에서 사용하면 저장 파일을 생성 
 * 2. SetAchieveMentCount 호출 -> 값 추가횟수 변경  
 */ 

public class AchievementCountManager
{
	private AchievementSaveData mSaveData = null;
	/// <summary>
	/// Used only as the dictionary's initial capacity; more IDs than this can still be added.
	/// </summary>
	private const int ACHIVEMENT_MAX = 43;
	public const string FILE_NAME = "AchievementInfo";		 /**< 파일 이름 */

	/**@fn AchievementCountManager.AchievementCountManager()
   	 * @brief 기존 데이터 읽기, 없으면 생성
    */

	public AchievementCountManager()
	{
		if (File.Exists (CommonUtil.GetSaveFilePath (FILE_NAME)) == false)
		{
			SaveData();
		} else {
			LoadData();
		}
	}

	/**@fn AchievementCountManager.UpdateData()
   	 * @brief 업데이트 
     * @return void
    */

	public void UpdateData()
	{
		LoadData ();
	}

	/**@fn AchievementCountManager.SaveData()
   	 * @brief mSaveData 저장
     * @return void
    */

	public void SaveData()
	{
		string strFilePath = CommonUtil.GetSaveFilePath( FILE_NAME );
		
		// The first save creates the folder and an empty dictionary; later saves write mSaveData
		// over the file.
		if ( File.Exists( strFilePath ) == false )
		{
			string strDirectory = Path.GetDirectoryName( strFilePath );
			Directory.CreateDirectory( strDirectory );
			
			InitSaveData ();
		}

		CommonUtil.BinarySerialize( mSaveData, strFilePath );

	}

	/**@fn AchievementCountManager.GetAchieveMentCount(string AchievementID)
   	 * @brief 인자로 받은 AchievementID 있는지 없는지 체크,횟수 반환
     * @param[in] string AchievementID
     * @return int 업적 횟수
    */
	public int GetAchieveMentCount(string AchievementID)
	{
		// Needs mSaveData loaded, which the constructor ensures.
		bool bInsert = mSaveData.AchievementCountDic.ContainsKey(AchievementID);
		int iAchievementCount = 0;
		
		if(bInsert)
		{
			iAchievementCount = mSaveData.AchievementCountDic[AchievementID];
		}
		
		return iAchievementCount;
	}
	
	/**@fn AchievementCountManager.SetAchieveMentCount(string AchievementID)
   	 * @brief 업적의 횟수를 올린다
     * @return bool 성공 여부
    */
	public bool SetAchieveMentCount(string AchievementID)
	{
		bool bResult = false;
		
		int iAchievementCount = GetAchieveMentCount(AchievementID);
		
		if(-1 < iAchievementCount)
		{
			// An unseen ID goes from 0 to 1 and is added; a seen ID stored as 4 becomes 5.
			iAchievementCount++;

			if(mSaveData.AchievementCountDic.ContainsKey(AchievementID))
			{
				mSaveData.AchievementCountDic[AchievementID] = iAchievementCount;

			} else {

				mSaveData.AchievementCountDic.Add(AchievementID,iAchievementCount);
			}

			// 41번 42번은 여기서 저장하지 않는다
			if(AchievementID != "ACHIEVEMENT_41" && AchievementID != "ACHIEVEMENT_42")
			{
				SaveData();
			}

			bResult = true;
		}
		
		return bResult;
	}


	/**@fn AchievementCountManager.LoadData()
   	 * @brief 파일에 저장된 정보 읽기 
     * @return void
    */

	void LoadData()
	{
		string strFilePath = CommonUtil.GetSaveFilePath(FILE_NAME);
		mSaveData = CommonUtil.BinaryDeserialize<AchievementSaveData>(strFilePath);
	}

	/**@fn AchievementCountManager.InitSaveData()
   	 * @brief 파일 생성하면서 초기화 해준다 
     * @return void
    */
	void InitSaveData()
	{
		mSaveData = new AchievementSaveData ();
		mSaveData.AchievementCountDic = new Dictionary<String, int>(ACHIVEMENT_MAX);
	}
}

[Serializable]
public class CostumSaveData
{
	/// <summary>
	/// Marked Serializable so it can pass through binary serialization.
	/// </summary>
	public Dictionary<string,int> CostumSaveDataDic; /**< key -> 해당 스킷 결과 , value ->수집가능여부, 0 불가능 , 1 가능 */
}
