/*
 * Keeps save slots as encrypted .wdf files under Unity's persistent data path: slot int.MaxValue
 * is the autosave and every other index is a numbered gamedata file. Most operations are
 * asynchronous chains. A public method stores the caller's delegate in Load_SecondCallback or
 * Save_SecondCallback and hands the file to SaveDataFormat3000 with a private callback. That
 * callback finishes the work and forwards the outcome to the stored delegate. Results travel in
 * ten-element object arrays: index 1 carries the slot, index 0 the slot info, and index 7 the
 * key/value dictionary returned by a load. Slot summaries are mirrored into WDSlotDataManager
 * whenever files are read, copied or deleted.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class PluginsSaveAndLoadForSteam : PluginsSaveAndLoad
{
    /// <summary>
    /// Caller's load delegate, reported to by LoadGetSaveDataInfoCallbackLoadCallback; each Load
    /// call overwrites it.
    /// </summary>
    private SaveAndLoadManager.LoadDelegate Load_SecondCallback;
    /// <summary>
    /// Caller's save delegate, shared by Save, IsAutoSaveContinuous and ContinuedAutoSave, so
    /// starting one of them replaces the delegate a pending one will report to.
    /// </summary>
    private SaveAndLoadManager.SaveDelegate Save_SecondCallback;
    /// <summary>
    /// Target slot kept across the asynchronous load inside Save, because the load callback
    /// receives only the result list.
    /// </summary>
    private int SaveIndex;

    public PluginsSaveAndLoadForSteam ()
    {
    }

    /// <summary>
    /// Reads the slot files an earlier run wrote into WDSlotDataManager's cache, which lives only
    /// in memory and is what Load, Save and the slot infos read; a file that cannot be decrypted
    /// stays out of the cache.
    /// </summary>
    public override void Init ()
    {
        foreach (int slotIndex in System.Enum.GetValues (typeof (WDSlotDataManager.slotstate))) {
            FirstGetSaveDataInfo (new object[] { null, slotIndex, null }, this.InitFirstGetSaveDataInfoCallback);
        }
    }

    private void InitFirstGetSaveDataInfoCallback (bool isSuccess, params object[] list)
    {
        if (!isSuccess && list [3] != null) {
            WDLogger.LogError ("ERROR : Cannot read saved data " + GetFileName ((int)list [1]));
        }
    }

    /// <summary>
    /// Save reads the autosave's info (slot int.MaxValue) first, not the target slot's. The
    /// autosave's stored data becomes the base dictionary, current level info is merged into it,
    /// and the result is written to slotIndex.
    /// </summary>
    public override void Save (int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        this.Save_SecondCallback = _Callback;
        // ByteArrayComparer makes byte-array keys match by content; the default comparer would
        // match by reference, so two equal keys would be stored as separate entries.
        Dictionary<byte[], byte[]> dic 						= new Dictionary<byte[], byte[]> (new ByteArrayComparer ());
        this.SaveIndex = slotIndex;

        object[] list = new object[10];
        list [1] = slotIndex;

        SaveSlotInfo info = this.GetSaveDataInfo (int.MaxValue);

        if (info != null) {
            switch (info.version) {
            case SaveDataFormat3000.version:
                SaveAndLoadManager.LoadDelegate _Callback3000 = this.SaveGetSaveDataInfoCallback_LoadCallback;
                // The write happens later, in SaveGetSaveDataInfoCallback_LoadCallback, once this
                // load completes.
                SaveDataFormat3000.Load (info.filename, ref dic, false, null, _Callback3000);
                return;
            default:
                if (this.Save_SecondCallback != null) {
                    this.Save_SecondCallback (false, null);
                }
                return;
            }
        } else {
            // With no autosave, the file is built from current level info alone and written
            // straight away.
            LevelInfoStorageBehaviour.GetLevelInfos (ref dic);

            string filename                         = this.GetFileName (slotIndex);

            SaveAndLoadManager.SaveDelegate _Callback2                 = this.SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback;
            SaveDataFormat3000.Save (filename, ref dic, _Callback2);
        }
    }

    private void SaveGetSaveDataInfoCallback_LoadCallback (bool isSuccess, params object[] list)
    {
        Dictionary<byte[], byte[]> dic                      = new Dictionary<byte[], byte[]> (new ByteArrayComparer ());
        bool isLoadSuccess                                  = false;

        if (isSuccess && list != null && list.Length > 0) {
            // Index 7 of the load result holds the decoded key/value dictionary.
            dic                                             = (Dictionary<byte[], byte[]>) list [7];

            LevelInfoStorageBehaviour.GetLevelInfos (ref dic);

            // Uses the slot remembered by Save, since this callback has no slot argument.
            string filename                                 = this.GetFileName (this.SaveIndex);

            SaveAndLoadManager.SaveDelegate _Callback2                     = this.SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback;
            SaveDataFormat3000.Save (filename, ref dic, _Callback2);
        } else {
            if (this.Save_SecondCallback != null) {
                // isLoadSuccess is still false here, so the caller always sees failure when the
                // load failed or returned no list.
                this.Save_SecondCallback (isLoadSuccess, null);
            }
        }
    }

    /// <summary>
    /// Last step of every save path. On failure the caller gets false and no list; on success
    /// leftover .tmp files are removed and a collection runs before the caller gets true with the
    /// write's result list.
    /// </summary>
    private void SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback (bool isSuccess, params object[] list)
    {
        if (!isSuccess) {
            	WDLogger.LogError("ERROR : Cannot save data");
            
            if (this.Save_SecondCallback != null) {
                this.Save_SecondCallback (isSuccess, null);
            }

            return;
        }	
        
        ClearAllTempFiles ();

        // Forces a full collection now; the dictionary and byte buffers built for the save are no
        // longer referenced after this point.
        System.GC.Collect ();

        if (this.Save_SecondCallback != null) {
            this.Save_SecondCallback (isSuccess, list);
        }
    }

    /// <summary>
    /// Load reports false with no list when the slot has no info or its version is not
    /// SaveDataFormat3000's.
    /// </summary>
    public override void Load (int slotIndex, SaveAndLoadManager.LoadDelegate _Callback)
    {
        this.Load_SecondCallback                            = _Callback;

        object[] list                                       = new object[10];
        list [1]                                            = slotIndex;
        
        // A missing file removes the slot's cached entry from WDSlotDataManager before the load
        // goes on to the info check.
        if (!IsExistSave(slotIndex)) 
        {
            WDSlotDataManager.Instance.WDSlotDataIndexDel(slotIndex);
        }
        

        SaveSlotInfo info                                   = this.GetSaveDataInfo (slotIndex);

        if (info == null) {
            if (this.Load_SecondCallback != null) {
                this.Load_SecondCallback (false, null);
            }

            return;
        }

        Dictionary<byte[], byte[]> dic                      = new Dictionary<byte[], byte[]> (new ByteArrayComparer ());
        bool isSuccess                                      = false;

        switch (info.version) {

            case SaveDataFormat3000.version:
            SaveAndLoadManager.LoadDelegate _Callback3000 = this.LoadGetSaveDataInfoCallbackLoadCallback;
            // Finishes in LoadGetSaveDataInfoCallbackLoadCallback, which applies the data and
            // reports to Load_SecondCallback.
            SaveDataFormat3000.Load (info.filename, ref dic, true, null, _Callback3000);
            break;

        default:
            if (this.Load_SecondCallback != null) {
                this.Load_SecondCallback (isSuccess, null);
            }
            break;
        }
    }

    /// <summary>
    /// Success needs both a returned list and isSuccess true. Only then are level infos applied
    /// from list[7] and temp files cleared. A failed load that still returned a list gets false and
    /// null; a missing list gets false with that missing list.
    /// </summary>
    private void LoadGetSaveDataInfoCallbackLoadCallback (bool isSuccess, params object[] list)
    {
        Dictionary<byte[], byte[]> dic                          = new Dictionary<byte[], byte[]> (new ByteArrayComparer ());
        bool isLoadSuccess                                      = false;

        if (list != null && list.Length > 0) {
            dic                                                 = (Dictionary<byte[], byte[]>)list [7];

            if (!isSuccess) {
                WDLogger.LogError ("ERROR : Cannot load saved data");
                if (this.Load_SecondCallback != null) {
                    this.Load_SecondCallback (isLoadSuccess, null);
                }

                return;
            }
            
            LevelInfoStorageBehaviour.SetLevelInfos (ref dic);
            ClearAllTempFiles ();

            // The dictionary cleared here is the same object held in list[7], so the caller
            // receives it empty.
            dic.Clear ();

            System.GC.Collect ();

            isLoadSuccess = true;
        }

        if (this.Load_SecondCallback != null) {
            this.Load_SecondCallback (isLoadSuccess, list);
        }
    }

    /// <summary>
    /// Reads one slot's summary straight from disk and decrypts it synchronously. The input's
    /// list[1] is the slot and list[2] is passed through. The reply holds slot info at 0, the slot
    /// at 1, the decrypted bytes at 5, and true at 3 when decryption threw.
    /// </summary>
    public override void FirstGetSaveDataInfo (object[] list, SaveAndLoadManager.LoadDelegate _Callback)
    {
        bool isSuccess = false;
        object[] dataList                                       = new object[10];

        if (list != null && list.Length > 0) {
			int slotIndex = 0;
			slotIndex =(int)list[1];
            byte[] decrypt = null;
            		
            string filename                                     = GetFileName (slotIndex);
            
            dataList[1] = list[1];
            if (list[2] != null) {
                dataList[2] = list[2];
            }
            
            // Existence is checked through Plugins.SaveAndLoad; a missing file gets false with
            // only indices 1 and 2 filled.
            if (Plugins.SaveAndLoad.ExistSaveFile(slotIndex) != SaveAndLoadManager.SaveFileStatus.Exist) {
                _Callback(isSuccess, dataList);
                return;
            }
            
            byte[] buf_enc = File.ReadAllBytes (filename);
            if ( buf_enc == null ) {
				WDSlotDataManager.Instance.WDSlotDataIndexDel(slotIndex);

                _Callback(isSuccess, dataList);
                return;
            }
            
            try 
            {
                decrypt = WDSlotDataManager.Instance.mCrypto.Decrypt(buf_enc);
            } 
            catch 
            {
                isSuccess = false;
                // Index 3 marks a file that exists but could not be decrypted, so callers can tell
                // a corrupt slot from an empty one.
                dataList[3] = true;
                _Callback(isSuccess, dataList);
                return;
            }
            
            // The summary is cached only for slot indices of 0 or more with more than one
            // decrypted byte. A one-byte result is not cached, but MakeSlotInfoData still receives
            // it below.
            if(decrypt != null && decrypt.Length > 1 && slotIndex > -1) {
	            WDSlotDataManager.Instance.SetSlotInfo(slotIndex, decrypt);
            }   
                     
            SaveSlotInfo slotInfo = SaveDataFormat3000.MakeSlotInfoData( filename, decrypt );
            dataList[1] = slotIndex;
            dataList[0] = slotInfo;
            dataList[5] = decrypt;
            
            isSuccess = true;
            
            if (_Callback != null)
            {
                _Callback(isSuccess, dataList);
            }
        }
        else 
        {
            if (_Callback != null)
            {
                _Callback(isSuccess, null);
            }
        }
    }

    /// <summary>
    /// Asks whether the autosave can be continued. With no autosave info it reports false with
    /// list[0] null and list[2] false; otherwise SaveDataFormat3000.IsSaveDataContinuous answers
    /// through the stored save delegate.
    /// </summary>
    public override void IsAutoSaveContinuous (SaveAndLoadManager.SaveDelegate _Callback)
    {
        bool isSuccess                                          = false;
        this.Save_SecondCallback                                = _Callback;
        
        object[] list = new object[10];
        list [1] = int.MaxValue;

        SaveSlotInfo info                                       = this.GetSaveDataInfo (int.MaxValue);
        if (info == null) {
            list [0] = info;
            list [2] = isSuccess;

            if (this.Save_SecondCallback != null) {
                this.Save_SecondCallback (isSuccess, list);
            }

            return;
        }
        
        switch (info.version) {

            case SaveDataFormat3000.version:
            SaveAndLoadManager.SaveDelegate _Callback3000 = this.IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback;
            SaveDataFormat3000.IsSaveDataContinuous (info.filename, _Callback3000);
            
            break;

        default:
            list [2] = isSuccess;

            if (this.Save_SecondCallback != null) {
                this.Save_SecondCallback (isSuccess, list);
            }
            
            break;
        }
    }

    /// <summary>
    /// Forwards the answer unchanged to whatever delegate is stored when it arrives.
    /// </summary>
    private void IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback (bool isSuccess, params object[] list)
    {
        if (this.Save_SecondCallback != null) {
            this.Save_SecondCallback (isSuccess, list);
        }
    }

    /// <summary>
    /// A null _Callback keeps the delegate stored by an earlier call, so this can report to a
    /// previous caller's callback.
    /// </summary>
    public override void ContinuedAutoSave (SaveAndLoadManager.SaveDelegate _Callback)
    {
        if (_Callback != null) {
            this.Save_SecondCallback                            = _Callback;
        }

        object[] list = new object[10];
        list [1] = int.MaxValue;

        SaveSlotInfo info                                       = this.GetSaveDataInfo (int.MaxValue);
        if (info == null) {
            // Index 5 carries a text reason on this failure path.
            list [5] = "ContinueAutoSaveGetSaveDataInfoCallback SaveSlotInfo null";

            if (this.Save_SecondCallback != null) {
                this.Save_SecondCallback (false, list);
            }
        
            return;
        }

        switch (info.version) {

            case SaveDataFormat3000.version:
            SaveAndLoadManager.SaveDelegate _ContinueAutoSave = this.ContinueAutoSaveGetSaveDataInfoCallback_ContinueAutoSaveCallback;
            SaveDataFormat3000.ContinuedAutoSave (info.filename, _ContinueAutoSave);
            break;

        default:
            if (this.Save_SecondCallback != null) {
                this.Save_SecondCallback (false, list);
            }

            break;
        }
    }

    private void ContinueAutoSaveGetSaveDataInfoCallback_ContinueAutoSaveCallback (bool isSuccess, params object[] list)
    {
        if (this.Save_SecondCallback != null) {
            this.Save_SecondCallback (isSuccess, list);
        }
    }

    /// <summary>
    /// Copying from the autosave slot onto itself reports success at once. Otherwise the old
    /// autosave is deleted first, so when the source file is missing the autosave is gone and the
    /// result is false.
    /// </summary>
    public override void CopySaveDataToAutoSaveSlot(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        bool isSuccess                                          = false;

        if (slotIndex == int.MaxValue) {
			isSuccess = true;
            _Callback(isSuccess, null);
            return;
        }

        string autosave_filename                                = GetFileName(int.MaxValue);
        
        if (File.Exists( autosave_filename )) {
            File.Delete(autosave_filename);
        }
        
        string savedata_filename                                = GetFileName(slotIndex);
        
        if (File.Exists( savedata_filename )) {
            // Overwrite is allowed; it also covers a file created between the delete above and
            // this copy.
            File.Copy(savedata_filename, autosave_filename, true);

			// The cached summary is copied too, so the autosave shows the same slot info without
			// its file being read again.
			byte[] slotInfo = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex);
			WDSlotDataManager.Instance.SetSlotInfo(int.MaxValue, slotInfo);
			
            isSuccess                                           = true;
        }
        
        _Callback(isSuccess, null);
    }

    /// <summary>
    /// Deletes every .tmp file in the folder holding the saves, whichever slot produced it. The
    /// folder comes from the autosave path because all slot files share persistentDataPath.
    /// GetFiles with a pattern searches only the top level, so subfolders are untouched.
    /// </summary>
    public override void ClearAllTempFiles ()
    {
        string autosavePath                                     = GetFileName (int.MaxValue);
        string directory                                        = Path.GetDirectoryName (autosavePath);

        DirectoryInfo dirInfo                                   = new DirectoryInfo (directory);
        FileInfo[] tmpFiles                                     = dirInfo.GetFiles ("*.tmp");

        for (int i = 0; i < tmpFiles.Length; i++) {
            tmpFiles [i].Delete ();
        }
    }

    /// <summary>
    /// Reports true even when no autosave existed, so callers can treat deletion as already done;
    /// list[1] names the autosave slot.
    /// </summary>
    public override void DeleteAutoSave (SaveAndLoadManager.DeleteDelegate _Callback)
    {
        string filename                                         = GetFileName(int.MaxValue);
        
        if (File.Exists( filename )) {
            File.Delete (filename);
			WDSlotDataManager.Instance.WDSlotDataIndexDel(int.MaxValue);
        }
        
        object[] list                                           = new object[10];
        list [1]                                                = int.MaxValue;

        if (_Callback != null) {
            _Callback(true, list);
        }
    }

    public override bool IsExistSave(int slotIndex)
    {
        string filename                                                 = GetFileName(slotIndex);
        return File.Exists(filename);
    }

    /// <summary>
    /// Only Exist or NotExist can come back, decided by File.Exists alone.
    /// </summary>
    public override SaveAndLoadManager.SaveFileStatus ExistSaveFile(int slotIndex)
    {
        SaveAndLoadManager.SaveFileStatus isExistData                   = SaveAndLoadManager.SaveFileStatus.NotExist;;

        string filename                                                 = GetFileName (slotIndex);
        
        bool isExist                                                    = File.Exists (filename);
        if (isExist) {
            isExistData                                                 = SaveAndLoadManager.SaveFileStatus.Exist;
        } else {
            isExistData                                                 = SaveAndLoadManager.SaveFileStatus.NotExist;
        }
        
        return isExistData;
    }
    
    /// <summary>
    /// Same contract as DeleteAutoSave for a numbered slot: the cached entry is dropped only when a
    /// file was deleted, and the result is always true.
    /// </summary>
    public override void DeleteSaveFile (int slotIndex, SaveAndLoadManager.DeleteDelegate _Callback)
    {
        string filename                                                 = GetFileName (slotIndex);
        
        if (File.Exists (filename)) {
            File.Delete (filename);
			WDSlotDataManager.Instance.WDSlotDataIndexDel(slotIndex);
        }
        
        object[] list                                                   = new object[10];
        list [1]                                                        = slotIndex;
        
        if (_Callback != null) {
            _Callback (true, list);
        }
    }

    /// <summary>
    /// Slot int.MaxValue maps to autosave.wdf and any other slot to gamedata plus its number. For
    /// example, slot 2 gives persistentDataPath + "/gamedata2.wdf", and slot -1 gives
    /// "gamedata-1.wdf".
    /// </summary>
    public override string GetFileName(int slotIndex)
    {
        string m_RestoreFilter                  = "STEAM_";
        m_RestoreFilter                         += Singleton<AccountManager>.Instance.StudentID;

        string filename                         = Application.persistentDataPath + "/" + 
                                                        ((slotIndex == int.MaxValue) ? "autosave" : "gamedata" + slotIndex.ToString() ) + ".wdf";

        return filename;
    }

    /// <summary>
    /// Maps a path back to a slot: it takes the text after the last '/', and when that starts with
    /// gamedata it converts the single character that follows. For example, ".../gamedata3.wdf"
    /// gives 3, and "autosave.wdf" gives int.MaxValue. Reading one character covers slots 0 to 9.
    /// </summary>
    public override int SlotStringToInt(string StringSlotIndex)
    {
        int save_name = 0;
        string[] savedata_filename = StringSlotIndex.Split('/');
        string filename_ = savedata_filename[savedata_filename.Length - 1];
        string tempstr = filename_.Substring(0, 8);
        if (tempstr.Equals("gamedata"))
        {
            string tt = filename_.Substring(8, 1);
            save_name = System.Convert.ToInt32(tt);
        }
        else
        {
            save_name = int.MaxValue;
        }
        return save_name;
    }
}
