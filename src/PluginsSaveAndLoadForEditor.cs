/*
 * Implements the editor save back end as plain files under Application.persistentDataPath:
 * "gamedataN.wdf" per slot and "autosave.wdf" for slot int.MaxValue. SaveDataFormat3000 handles
 * the file format and WDSlotDataManager holds slot metadata. Save and Load are asynchronous
 * chains: the public method stores the caller's callback in a field and starts a format call, and
 * a private callback finishes the work and calls the stored callback. Results travel in object[10]
 * lists: index 0 slot info, 1 slot index, 2 and 3 extra values, 5 bytes or a message, 7 the
 * key/value dictionary. Only version 3000 slots are read; other versions report failure.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class PluginsSaveAndLoadForEditor : PluginsSaveAndLoad
{
    /// <summary>
    /// Shared by every pending chain; starting another before one finishes replaces the callback
    /// the first one will call.
    /// </summary>
    SaveAndLoadManager.LoadDelegate Load_SecondCallback;
    SaveAndLoadManager.SaveDelegate Save_SecondCallback;
    /// <summary>
    /// Slot chosen by the last Save; its load callback reads this to know which file to write.
    /// </summary>
    int SaveIndex = 0;

	public PluginsSaveAndLoadForEditor()
    {

    }
	
	public override void Init()
	{
	}
	
	/// <summary>
	/// If the autosave is version 3000, the autosave file is loaded first and the current level
	/// data is merged into it before the slot is written. With no autosave info, the level data
	/// alone is written. Any other autosave version ends in failure without writing.
	/// </summary>
	public override void Save(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        Save_SecondCallback = _Callback;
        
        // Keys are byte arrays, which the default comparer matches only by reference, so the
        // dictionary is given ByteArrayComparer instead.
        Dictionary<byte[], byte[]> dicSaveData = new Dictionary<byte[], byte[]>(new ByteArrayComparer());

        //저장한 슬롯 인덱스 기억
        SaveIndex = slotIndex;

        object[] list = new object[10];
        list[1] = slotIndex;

        SaveSlotInfo saveslotInfo = GetSaveDataInfo(int.MaxValue);
        if (saveslotInfo != null)
        {
            int nVersion = saveslotInfo.version;

            if (nVersion == 3000)
            {
                SaveAndLoadManager.LoadDelegate loadcallback = new SaveAndLoadManager.LoadDelegate(SaveGetSaveDataInfoCallback_LoadCallback);
                SaveDataFormat3000.Load(saveslotInfo.filename, ref dicSaveData, false, null, loadcallback);
            }
            else if (Save_SecondCallback != null)
            {
                Save_SecondCallback(false, null);
            }
        }
        else
        {
            LevelInfoStorageBehaviour.GetLevelInfos(ref dicSaveData);

            string fileName = GetFileName(slotIndex);
            SaveAndLoadManager.SaveDelegate savecallback = new SaveAndLoadManager.SaveDelegate(SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback);
            SaveDataFormat3000.Save(fileName, ref dicSaveData, savecallback);
        }
    }

    /// <summary>
    /// The loaded autosave dictionary arrives at list[7] and is passed by ref to GetLevelInfos. The
    /// result is written to the slot stored in SaveIndex, not to the autosave file.
    /// </summary>
    private void SaveGetSaveDataInfoCallback_LoadCallback(bool isSuccess, params object[] list)
    {
        Dictionary<byte[], byte[]> dicSaveData = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
        bool bIsSuccess = false;

        if (isSuccess && list != null && list.Length > 0)
        {
            dicSaveData = (Dictionary<byte[], byte[]>)list[7];

            LevelInfoStorageBehaviour.GetLevelInfos(ref dicSaveData);
    
            string fileName = GetFileName(SaveIndex);
            SaveAndLoadManager.SaveDelegate savecallback = new SaveAndLoadManager.SaveDelegate(SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback);
            SaveDataFormat3000.Save(fileName, ref dicSaveData, savecallback);
        }
        else
        {
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(bIsSuccess, null);
            }
        }
    }

    /// <summary>
    /// On success, leftover .tmp files are removed and a collection is forced before the caller's
    /// callback receives the format's result list; on failure the callback gets no list.
    /// </summary>
    private void SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback(bool isSuccess, params object[] list)
    {
        if (!isSuccess)
        {
            Utils.WDLogger.LogError("ERROR : Cannot save data");
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(isSuccess, null);
            }
        }
        else
        {
            ClearAllTempFiles();
            System.GC.Collect();

            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(isSuccess, list);
            }
        }
    }

    /// <summary>
    /// Whenever the file is absent, the slot's entry in WDSlotDataManager is dropped before its
    /// metadata is read. A slot with no metadata, or with a version other than 3000, reports
    /// failure.
    /// </summary>
    public override void Load(int slotIndex, SaveAndLoadManager.LoadDelegate _Callback)
    {
        Load_SecondCallback = _Callback;

        object[] list = new object[10];
        list[1] = slotIndex;

        //slot index 검사 하면서 SlotData 갱신
        if (!IsExistSave(slotIndex))
        {
           WDSlotDataManager.Instance.WDSlotDataIndexDel(slotIndex);
        }

        SaveSlotInfo saveslotInfo = GetSaveDataInfo(slotIndex);

        if (saveslotInfo == null)
        {
            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(false, null);
            }
            return;
        }

        Dictionary<byte[], byte[]> dicSaveData = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
        bool bIsSuccess = false;
        int nVersion = saveslotInfo.version;
        if (nVersion == 3000)
        {
            SaveAndLoadManager.LoadDelegate loadcallback = new SaveAndLoadManager.LoadDelegate(LoadGetSaveDataInfoCallbackLoadCallback);
            SaveDataFormat3000.Load(saveslotInfo.filename, ref dicSaveData, true, null, loadcallback);
        }
        else
        {
            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(bIsSuccess, null);
            }
        }
    }

    /// <summary>
    /// Success needs both a non-empty list and isSuccess; then the dictionary at list[7] is applied
    /// through SetLevelInfos, cleared, and the temp files are removed. A failed load that has a
    /// list reports no list, while a null or empty list forwards false with that list as given.
    /// </summary>
    private void LoadGetSaveDataInfoCallbackLoadCallback(bool isSuccess, params object[] list)
    {
        Dictionary<byte[], byte[]> dicSaveData = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
        bool bIsSuccess = false;

        if (list != null && list.Length > 0)
        {
            dicSaveData = (Dictionary<byte[], byte[]>)list[7];

            if (!isSuccess)
            {
                Utils.WDLogger.LogError("ERROR : Cannot load saved data");
                if (Load_SecondCallback != null)
                {
                    Load_SecondCallback(bIsSuccess, null);
                }
                return;
            }

            // 실제 load 되어지는 부분
            LevelInfoStorageBehaviour.SetLevelInfos(ref dicSaveData);

            //SlotInfolTempInfo 삭제.....
            ClearAllTempFiles();

            dicSaveData.Clear();
            System.GC.Collect();

            //load success
            bIsSuccess = true;
        }

        if (Load_SecondCallback != null)
        {
            Load_SecondCallback(bIsSuccess, list);
        }
    }

    /// <summary>
    /// Reads one slot's file from disk, decrypts it with WDSlotDataManager's crypto, registers the
    /// bytes as that slot's metadata and returns the parsed SaveSlotInfo; list[1] must hold the
    /// slot index and list[2] is carried through. A missing file gives false, and a decryption
    /// exception gives false with returnList[3] set to true to mark that case.
    /// </summary>
    public override void FirstGetSaveDataInfo(object[] list, SaveAndLoadManager.LoadDelegate _Callback)
    {
        bool bIsSuccess = false;

        object[] returnList = new object[10];
        if (list != null && list.Length > 0)
        {
            int SlotIndex;
            byte[] dataInfoBytes = null;

            //파라매터로 넘어온 slotindex를 저장...
            SlotIndex = (int)list[1];

            String FileName = GetFileName(SlotIndex);

            returnList[1] = list[1];

            if (list[2] != null)
            {
                returnList[2] = list[2];
            }

            if (Plugins.SaveAndLoad.ExistSaveFile(SlotIndex) != SaveAndLoadManager.SaveFileStatus.Exist)//파일 유무 확인
            {
                _Callback(bIsSuccess, returnList);
                return;
            }

            byte[] ciphered = File.ReadAllBytes(FileName);
            if (ciphered == null)
            {
                //slot data, 실제 파일 체크 하면서 삭제
                WDSlotDataManager.Instance.WDSlotDataIndexDel(SlotIndex);
                _Callback(bIsSuccess, returnList);
                return;
            }

            try
            {
                dataInfoBytes = WDSlotDataManager.Instance.mCrypto.Decrypt(ciphered);
            }
            catch
            {
                bIsSuccess = false;
                returnList[3] = true;
                _Callback(bIsSuccess, returnList);

                return;
            }

            // Registration needs more than one byte and a non-negative index; the autosave index
            // int.MaxValue passes this check.
            if (dataInfoBytes != null && dataInfoBytes.Length > 1 && SlotIndex > -1)
            {
                WDSlotDataManager.Instance.SetSlotInfo(SlotIndex, dataInfoBytes);
            }
            
            SaveSlotInfo slotInfo = SaveDataFormat3000.MakeSlotInfoData(FileName, dataInfoBytes);

            returnList[1] = SlotIndex;
            returnList[0] = slotInfo;
            returnList[5] = dataInfoBytes;

            bIsSuccess = true;

            if (_Callback != null)
            {
                _Callback(bIsSuccess, returnList);
            }
        }
        else
        {
            if (_Callback != null)
            {
                _Callback(bIsSuccess, null);
            }
        }
    }

    /// <summary>
    /// Asks the format layer whether the autosave can be continued and reports through the stored
    /// callback. With no autosave metadata, or a version other than 3000, the answer is false with
    /// list[2] also false.
    /// </summary>
    public override void IsAutoSaveContinuous(SaveAndLoadManager.SaveDelegate _Callback)
    {
        bool bIsSuccess = false;
        Save_SecondCallback = _Callback;
        object[] list = new object[10];
        list[1] = int.MaxValue;

        SaveSlotInfo saveslotInfo = GetSaveDataInfo(int.MaxValue);
        if (saveslotInfo == null)
        {
            list[0] = saveslotInfo;
            list[2] = bIsSuccess;
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(bIsSuccess, list);
            }
            return;
        }

        int nVersion = saveslotInfo.version;
        if (nVersion == 3000)
        {
            SaveAndLoadManager.SaveDelegate savecallback = new SaveAndLoadManager.SaveDelegate(IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback);
            SaveDataFormat3000.IsSaveDataContinuous(saveslotInfo.filename, savecallback);
        }
        else
        {
            list[2] = bIsSuccess;
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(bIsSuccess, list);
            }
        }
    }

    private void IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback(bool isSuccess, params object[] list)
    {
        if (Save_SecondCallback != null)
        {
            Save_SecondCallback(isSuccess, list);
        }
    }

    /// <summary>
    /// A null callback keeps whatever callback an earlier call stored. With no autosave metadata
    /// the result is false with a message at returnList[5]; otherwise version 3000 files are
    /// continued by SaveDataFormat3000, and other versions report false.
    /// </summary>
    public override void ContinuedAutoSave(SaveAndLoadManager.SaveDelegate _Callback)
    {
        if (_Callback != null)
        {
            Save_SecondCallback = _Callback;
        }

        //저장 불가 케이스... 저장 실패
        object[] returnList = new object[10];
        returnList[1] = int.MaxValue;

        SaveSlotInfo saveslotInfo = GetSaveDataInfo(int.MaxValue);
        if (saveslotInfo == null)
        {
            //데이터가 아예없다. -> 최초 autosave 로직
           returnList[5] = "ContinueAutoSaveGetSaveDataInfoCallback SaveSlotInfo null";
           if (Save_SecondCallback != null)
           {
               Save_SecondCallback(false, returnList);
           }
           return;
        }
        
        int nVersion = saveslotInfo.version;
        if (nVersion == 3000)
        {
            SaveAndLoadManager.SaveDelegate savecallback = new SaveAndLoadManager.SaveDelegate(ContinueAutoSaveGetSaveDataInfoCallback_ContinueAutoSaveCallback);
            SaveDataFormat3000.ContinuedAutoSave(saveslotInfo.filename, savecallback);
        }
        else
        {
            //버젼이 예젼 버젼이면 true로 하지 않는다
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(false, returnList);
            }
        }
    }

    private void ContinueAutoSaveGetSaveDataInfoCallback_ContinueAutoSaveCallback(bool isSuccess, params object[] list)
    {
        if (Save_SecondCallback != null)
        {
            Save_SecondCallback(isSuccess, list);
        }
    }

    /// <summary>
    /// Copying the autosave onto itself succeeds at once. Otherwise the autosave file is deleted
    /// before the source is checked, so a missing source leaves no autosave and reports false. On
    /// success the slot's metadata bytes are also registered under int.MaxValue, so the autosave
    /// entry matches the copied file.
    /// </summary>
    public override void CopySaveDataToAutoSaveSlot(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        bool bIsSuccess = false;
        if (slotIndex == int.MaxValue)
        {
            bIsSuccess = true; 
            _Callback(bIsSuccess, null);
            return;
        }

        //최대로워진 파일은 무조껀 없어지기때문에 지우고 시작...
        String StrSaveData0file2 = GetFileName(int.MaxValue);
        if (File.Exists(StrSaveData0file2))
        {
            File.Delete(StrSaveData0file2);
        }

        String StrSaveData0file = GetFileName(slotIndex);

        if (System.IO.File.Exists(StrSaveData0file))
        {
            System.IO.File.Copy(StrSaveData0file, StrSaveData0file2, true);
            
            byte[] slotInfoBytes = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex);
            WDSlotDataManager.Instance.SetSlotInfo(int.MaxValue, slotInfoBytes);
        
            bIsSuccess = true;
        }
        
        _Callback(bIsSuccess, null);
    }

    /// <summary>
    /// The folder comes from the autosave path, which is persistentDataPath, and every *.tmp file
    /// directly inside it is deleted.
    /// </summary>
    public override void ClearAllTempFiles()
    {
        String tmpFilePath = GetFileName(int.MaxValue);
        string directory = Path.GetDirectoryName(tmpFilePath);
        DirectoryInfo directoryInfo = new DirectoryInfo(directory);
        FileInfo[] tmpFiles = directoryInfo.GetFiles("*.tmp");

        foreach (FileInfo tmpFile in tmpFiles)
        {
            tmpFile.Delete();
        }
    }

    /// <summary>
    /// Reports true whether or not a file existed; the metadata entry is removed only when a file
    /// was deleted.
    /// </summary>
    public override void DeleteAutoSave(SaveAndLoadManager.DeleteDelegate _Callback)
    {
        String StrSaveDataFilefile = GetFileName(int.MaxValue);

        if (File.Exists(StrSaveDataFilefile))
        {
            File.Delete(StrSaveDataFilefile);
            WDSlotDataManager.Instance.WDSlotDataIndexDel(int.MaxValue);
        }

        object[] list = new object[10];
        list[1] = int.MaxValue;

        if (_Callback != null)
        {
            _Callback(true, list);
        }
    }

    // 원하는 슬롯의 file 존재 유무
    public override bool IsExistSave(int slotIndex)
    {
        String StrSaveDataFilefile = GetFileName(slotIndex);

        return File.Exists(StrSaveDataFilefile);
    }

    /// <summary>
    /// This check yields only Exist or NotExist, based on File.Exists alone.
    /// </summary>
    public override SaveAndLoadManager.SaveFileStatus ExistSaveFile(int slotIndex)
    {
        SaveAndLoadManager.SaveFileStatus Result = SaveAndLoadManager.SaveFileStatus.NotExist;
        String FileName = GetFileName(slotIndex);

        bool IsExist = File.Exists(FileName);
        if (IsExist)
        {
            Result = SaveAndLoadManager.SaveFileStatus.Exist;
        }
        else
        {
            Result = SaveAndLoadManager.SaveFileStatus.NotExist;
        }

        return Result;
    }

    /// <summary>
    /// Works like DeleteAutoSave for any slot: the callback always gets true with the slot index at
    /// list[1].
    /// </summary>
    public override void DeleteSaveFile(int slotIndex, SaveAndLoadManager.DeleteDelegate _Callback)
    {
        String StrSaveDataFilefile = GetFileName(slotIndex);

        if (File.Exists(StrSaveDataFilefile))
        {
            File.Delete(StrSaveDataFilefile);
            WDSlotDataManager.Instance.WDSlotDataIndexDel(slotIndex);
        }

        object[] list = new object[10];
        list[1] = slotIndex;

        if (_Callback != null)
        {
            _Callback(true, list);
        }
    }

    /// <summary>
    /// Example: slot 2 gives persistentDataPath + "/gamedata2.wdf", and int.MaxValue gives
    /// "/autosave.wdf"; a negative slot keeps its sign, as in "gamedata-1.wdf".
    /// </summary>
    public override string GetFileName(int slotIndex)
    {
        string StudentIDString = "EDITOR_";
        StudentIDString += AccountManager.Instance.StudentID;

		string StrFilename = Application.persistentDataPath + "/" + (slotIndex == int.MaxValue ? "autosave" : "gamedata" + slotIndex) + ".wdf";

        return StrFilename;
    }

    /// <summary>
    /// If the last segment begins with "gamedata", only the single character after that prefix is
    /// read as the slot number, so ".../gamedata3.wdf" gives 3. Any other name, such as
    /// "autosave.wdf", gives int.MaxValue. The segment needs at least eight characters for the
    /// Substring call.
    /// </summary>
    public override int SlotStringToInt(string StringSlotIndex)
    {
        // 가장 마지막 것을 가져옵니다. /기준으로 잘라서 가장 마지막것.

        int nSlotindex;
        string[] strDivide = StringSlotIndex.Split(new Char[] { '/'});
        string strCut = strDivide[strDivide.Length - 1];
        string strResult = strCut.Substring(0, 8);
        if (strResult.Equals("gamedata"))
        {
            string strNum = strCut.Substring(8, 1);
            nSlotindex = System.Convert.ToInt32(strNum);
        }
        else
        {
            nSlotindex = int.MaxValue;
        }


        return nSlotindex;
    }
}
