using UnityEngine;
using System.Collections.Generic;

#if UNITY_PS4
using UnityEngine.ps4;
#endif

#if UNITY_PS4
using System;
using Sony.NP;
using Sony.PS4.SaveData;
#endif

public class WDSlotDataManager
{
    private static WDSlotDataManager _instance = null;
	
	//manager objecy constructor return value.
	public static WDSlotDataManager Instance
	{
		get
		{
            if (_instance == null)
            {
                _instance = new WDSlotDataManager();
            }

            if (_slotDataDic == null)
            {
                _slotDataDic = new Dictionary<string, string>();
            }
			
			return _instance;
		}
    }

    // ---------------------------
    // CommonSaveGroupIndex
    public enum CommonSaveGroupIndex : int
	{
		accountInfo = 0,
		collectionfigure,
		collectionending,
		collectionghost,
		collectionrank,
		achievement,
	}

    // ---------------------------
    // save file slot index
    public enum slotstate : int
    {
        slot0 = 0,
        slot1 = 1,
        slot2 = 2,
        slot3 = 3,
        slot4 = 4,

        autosaveslot = int.MaxValue,
    }

    public CryptoBase	mCrypto				= CryptoFactory.createCryptoForPlayerPrefs(
														"AqrV5th26JosnbqWQ3nhp/r3Nqb7EFN7hWxsoym1Zm0=",
														"BSyDPIm7Phat58jm9mmlIXsQRCaEyoI6" );

    //saved Slot data key/value
    private	static	Dictionary<string, string>		_slotDataDic;

	public void SetSlotInfo(int slotIndex, byte[] buff)
	{
		string strKey = string.Empty;
		string strValue = null;
		
		strKey = Plugins.SaveAndLoad.GetFileName(slotIndex);
		
		if(strKey == null)
		{
			return;
		}
		
        byte[] temp;
		temp = WDSlotDataManager.Instance.mCrypto.Encrypt(buff);
		
		if(temp != null)
		{
			strValue = System.Convert.ToBase64String(temp);
		}
		
		//save file
		if(string.IsNullOrEmpty(strValue) == false)
		{
            if (IsSaveFile(slotIndex))
			{						
				// remove key and value dictionary data
				if(_slotDataDic != null && _slotDataDic.ContainsKey(strKey) == true)
				{
					_slotDataDic.Remove(strKey);
				}				
				
				//save dictionary manager
				_slotDataDic.Add(strKey, strValue);
			}
			else
			{
				PlayerPrefs.DeleteKey(strKey);
				PlayerPrefs.SetString(strKey,     strValue);		
				PlayerPrefs.Save();
			}
		}
		else
		{
			Utils.WDLogger.LogError(string.Format("SetSlotInfo slot{0} set fail", slotIndex));
		}
	}
	
	public byte[] GetSlotInfolByteArray(int slotIndex)
	{
		if(slotIndex < 0)
		{
			return null;
		}
		
		return GetByteArray(slotIndex);
	}
	
	public SaveSlotInfo GetSlotSaveSlotInfo(int slotIndex)
	{
		if(slotIndex < 0)
		{
			return null;
		}
		
		byte[] buff = GetByteArray(slotIndex);
		string fileKey = Plugins.SaveAndLoad.GetFileName(slotIndex);
		SaveSlotInfo data = null;
		
		if ( ( string.IsNullOrEmpty(fileKey) == false ) && ( buff != null ) && ( buff.Length > 1 ) )
		{
			data = SaveDataFormat3000.MakeSlotInfoData(fileKey, buff);
		}
		
		return data;
	}
	
	private	byte[] GetByteArray( int slotIndex )
	{
		if( slotIndex < 0 )
		{
			return null;
		}
		
        byte[]	buff     	= null;
		string  fileKey     = Plugins.SaveAndLoad.GetFileName(slotIndex);
        string  byteString	= null;

        if (IsSaveFile(slotIndex))
		{
	        if( ( _slotDataDic != null ) && ( _slotDataDic.ContainsKey(fileKey) == true ) )
	        {
	            byteString = _slotDataDic[fileKey];
	        }		
		}
		else
		{
			byteString = PlayerPrefs.GetString(fileKey);
		}
        	
        if( string.IsNullOrEmpty(byteString) == false )
        {
        	byte[] temp;
					
			temp = System.Convert.FromBase64String(byteString);
            buff = WDSlotDataManager.Instance.mCrypto.Decrypt(temp);
				
        }
        return buff;
	}
	
	public string GetSlotSaveSlotInfoFileName(int slotIndex)
	{
		if(slotIndex < 0)
		{
			return null;
		}
		
		byte[] buff         = GetByteArray(slotIndex);
		string retFileName	= null;
		
		if( ( buff != null ) && ( buff.Length > 1 ) )
		{
			string fileKey = Plugins.SaveAndLoad.GetFileName(slotIndex);
			
			SaveSlotInfo data = SaveDataFormat3000.MakeSlotInfoData(fileKey, buff);
			retFileName = data.filename;
		}
		return retFileName;
	}
	
	public void WDSlotDataIndexDel(int slotIndex)
	{
		if(slotIndex < 0)
		{
			return;
		}
		
		string strKey = Plugins.SaveAndLoad.GetFileName(slotIndex);
		
        if (IsSaveFile(slotIndex))
		{			
	        // remove key and value dictionary data
	        if( ( _slotDataDic != null ) && ( _slotDataDic.ContainsKey(strKey) == true ) )
	        {
	            _slotDataDic.Remove(strKey);
	        }					
		}
		else
		{
			PlayerPrefs.DeleteKey(strKey);
		}
	}

	//slot dataa all delete
	public void WDSlotDataInit()
	{
		PlayerPrefs.DeleteAll();
		if (_slotDataDic != null) _slotDataDic.Clear();
	}
	
	public bool IsWDSlotDataExist(int slotIndex)
	{
		bool isExist = false;
		
		if(slotIndex < 0)
		{
			return isExist;
		}
		
		byte[] data = GetByteArray(slotIndex);
		
		if( (data != null) && (data.Length > 1) )
		{
			isExist = true;
		}
		
		return isExist;
	}

#region IsSaveFile
	public byte[] GetCommonSaveGroup()
	{
		Dictionary<int, byte[]> group = new Dictionary<int, byte[]>();

		byte[] serialAccountInfo = GetByteArray(6);
		if (serialAccountInfo != null) group.Add(6, serialAccountInfo);
		AccountInfo info = CommonUtil.BinaryToDeserialize<AccountInfo>(serialAccountInfo);

		byte[] collectionFigure = GetByteArray(7);
		if (collectionFigure != null) group.Add(7, collectionFigure);

		byte[] collectionEnding = GetByteArray(8);
		if (collectionEnding != null) group.Add(8, collectionEnding);

		byte[] collectionGhost = GetByteArray(9);
		if (collectionGhost != null) group.Add(9, collectionGhost);

		byte[] collectionRank = GetByteArray(10);
		if (collectionRank != null) group.Add(10, collectionRank);

		byte[] achievement = GetByteArray(11);
		if (achievement != null) group.Add(11, achievement);

		byte[] returnByte = CommonUtil.BinaryToSerialize(group);

		if (returnByte == null)
		{
			Utils.WDLogger.LogError("GetCommonSaveGroup returnByte is null");
			return null;
		}

		return returnByte;
	}

	public void SetCommonSaveGroup(byte[] bytes)
	{
		if (bytes == null)
		{
			Utils.WDLogger.LogError("SetCommonSaveGroup bytes is null !!!!!");
			return;
		}
		Dictionary<int, byte[]> group = CommonUtil.BinaryToDeserialize<Dictionary<int, byte[]>>(bytes);

		byte[] serialAccountInfo; group.TryGetValue(6, out serialAccountInfo);
		byte[] collectionFigure; group.TryGetValue(7, out collectionFigure);
		byte[] collectionEnding; group.TryGetValue(8, out collectionEnding);
		byte[] collectionGhost; group.TryGetValue(9, out collectionGhost);
		byte[] collectionRank; group.TryGetValue(10, out collectionRank);
		byte[] achievement; group.TryGetValue(11, out achievement);

		if (serialAccountInfo != null) WDSlotDataManager.Instance.SetSlotInfo(6, serialAccountInfo);
		if (collectionFigure != null) WDSlotDataManager.Instance.SetSlotInfo(7, collectionFigure);
		if (collectionEnding != null) WDSlotDataManager.Instance.SetSlotInfo(8, collectionEnding);
		if (collectionGhost != null) WDSlotDataManager.Instance.SetSlotInfo(9, collectionGhost);
		if (collectionRank != null) WDSlotDataManager.Instance.SetSlotInfo(10, collectionRank);
		if (achievement != null) WDSlotDataManager.Instance.SetSlotInfo(11, achievement);
	}

	/// <summary>
	/// 저장시 WDSlotDataManager를 통할지 여부
	/// </summary>
	/// <returns><c>true</c>, if file was saved, <c>false</c> otherwise.</returns>
	/// <param name="slotIndex">Slot index.</param>
	public bool IsSaveFile(int slotIndex)
	{
		bool bRet = true;

		if (slotIndex > (int)slotstate.slot4 && slotIndex != (int)slotstate.autosaveslot)
		{
			bRet = false;
		}

		return bRet;
	}
#endregion
}
