/*
 * Runs PS4 save, load and delete on top of the Sony.PS4.SavedGame plugin, with each slot stored in
 * a directory named by GetFileName and the auto-save kept in slot int.MaxValue. A public call
 * stores the caller's delegate in Save_SecondCallback or Load_SecondCallback. It then goes through
 * either SaveDataFormat3000 or the private SaveGameData, LoadGameData and SaveGameDelete helpers,
 * and finishes when a plugin event handler attached in Init calls the stored ps4 delegate, which
 * in turn calls the caller's. Results travel in ten-element object arrays: index 1 is the slot, 5
 * the raw bytes and 0 a SaveSlotInfo. The pending delegates, selectedIndex and savebytes each sit
 * in a single field, so only one plugin operation can be in flight; Update forwards to
 * Main.Update.
 */
using UnityEngine;
using System.Collections.Generic;
using Sony.PS4.SavedGame;
using Sony.PS4.SavedGame.Messages;
using System.Runtime.InteropServices;

public class PluginsSaveAndLoadForPS4 : PluginsSaveAndLoad
{
    /// <summary>
    /// Caller delegates for the current public operation; each public call overwrites them, so a
    /// second request made before the first completes receives the first one's result.
    /// </summary>
    private SaveAndLoadManager.LoadDelegate Load_SecondCallback;
    private SaveAndLoadManager.SaveDelegate Save_SecondCallback;

    /// <summary>
    /// Completion delegates for the pending plugin operation, one per kind; only the message
    /// handlers below invoke them.
    /// </summary>
    private SaveAndLoadManager.LoadDelegate ps4LoadDone;
    private SaveAndLoadManager.SaveDelegate ps4SaveDone;
    private SaveAndLoadManager.DeleteDelegate ps4DeleteDone;
    /// <summary>
    /// Slot of the plugin operation in flight; handlers echo it in list[1] and use it to update
    /// WDSlotDataManager.
    /// </summary>
    private int selectedIndex;
    /// <summary>
    /// Static, so every instance shares it; holds the bytes given to SaveGameData until OnGameSaved
    /// records them.
    /// </summary>
    private static byte[] savebytes;

    private string iconPathWithinUnity;
    /// <summary>
    /// Slot requested by Save, kept because Save_LoadCallback runs after an asynchronous load and
    /// no longer has the argument.
    /// </summary>
    private int SaveIndex;
    private const int kSaveDataMaxSize = 5242880;

    public override void Init()
    {
        iconPathWithinUnity = Application.streamingAssetsPath + "/images/SaveIcon.png";

        // Every completion path of this class runs through these handlers; without them no ps4
        // delegate would ever be invoked.
        Main.OnLog += OnLog;
        Main.OnLogWarning += OnLogWarning;
        Main.OnLogError += OnLogError;

        SaveLoad.OnGameSaved += OnGameSaved;
        SaveLoad.OnGameLoaded += OnGameLoaded;
        SaveLoad.OnGameDeleted += OnGameDeleted;
        SaveLoad.OnCanceled += OnCanceled;
        SaveLoad.OnSaveError += OnSaveError;
        SaveLoad.OnLoadError += OnLoadError;
        SaveLoad.OnLoadNoData += OnLoadNoData;

        Main.Initialise();
    }

    public override void Save(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        Save_SecondCallback = _Callback;
        // Keys are byte arrays, compared through ByteArrayComparer rather than by reference.
        Dictionary<byte[], byte[]> bufDic = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
        SaveIndex = slotIndex;
        object[] list = new object[10];
        list[1] = slotIndex;
        // int.MaxValue is the auto-save slot; if it exists, its dictionary is loaded first and
        // becomes the base that is written to slotIndex.
        SaveSlotInfo info = GetSaveDataInfo(int.MaxValue);
        if( info != null ){
            int version = info.version;
            switch (version)
            {
            case SaveDataFormat3000.version:	// 3000
                {
                    SaveAndLoadManager.LoadDelegate cb = new SaveAndLoadManager.LoadDelegate(Save_LoadCallback);
                    SaveDataFormat3000.Load(info.filename, ref bufDic, false, null, cb);
                }
                break;
            // Any version other than 3000 fails without writing anything.
            default:
                if (Save_SecondCallback != null)
                {
                    Save_SecondCallback(false, null);
                }
                break;
            }
        }
        else
        {
            // No auto-save yet, so the dictionary starts empty before GetLevelInfos fills it.
            LevelInfoStorageBehaviour.GetLevelInfos(ref bufDic);
            string filename = GetFileName(slotIndex);
            SaveAndLoadManager.SaveDelegate cb = new SaveAndLoadManager.SaveDelegate(SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback);
            SaveDataFormat3000.Save(filename, ref bufDic, cb);
        }
    }

    void Save_LoadCallback(bool isSuccess, params object[] list)
    {
        if (isSuccess && list != null && list.Length > 0)
        {
            // SaveDataFormat3000.Load hands back the filled dictionary at list[7].
            Dictionary<byte[], byte[]> bufDic = (Dictionary<byte[], byte[]>)list[7] as Dictionary<byte[], byte[]>;

            // The dictionary loaded from the auto-save is passed by reference, and whatever it
            // holds afterwards is written to SaveIndex's file.
            LevelInfoStorageBehaviour.GetLevelInfos(ref bufDic);

            string filename = GetFileName(SaveIndex);
            SaveAndLoadManager.SaveDelegate cb = new SaveAndLoadManager.SaveDelegate(SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback);
            SaveDataFormat3000.Save(filename, ref bufDic, cb);
        }
        else if (Save_SecondCallback != null)
        {
            Save_SecondCallback(false, null);
        }
    }

    void SaveGetSaveDataInfoCallbackLoadCallback_SaveCallback(bool isSuccess, params object[] list)
    {
        if (!isSuccess)
        {
            Utils.WDLogger.LogError("ERROR : Cannot save data");
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(isSuccess, null);
            }
            return;
        }

        // Collects garbage only after a successful write, before the caller is told.
        System.GC.Collect();
        
        if (Save_SecondCallback != null)
        {
            Save_SecondCallback(isSuccess, list);
        }
    }

    void AutoSave_Callback(bool isSuccess, params object[] list)
    {
        if (isSuccess)
        {
            list = new object[10];
            list[1] = 5;

            byte[] commonSaveArray = WDSlotDataManager.Instance.GetCommonSaveGroup();
            if( commonSaveArray == null) {
                return;
            }
        }
    }

    public override void Load(int slotIndex, SaveAndLoadManager.LoadDelegate _Callback)
    {
        Load_SecondCallback = _Callback;

        object[] list = new object[10];
        list[1] = slotIndex;

        SaveSlotInfo info = GetSaveDataInfo(slotIndex);
        // With no slot info there is no plugin call; the caller gets false at once.
        if( info == null ){
            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(false, null);
            }
            return;
        }

        Dictionary<byte[], byte[]> bufDic = new Dictionary<byte[], byte[]>(new ByteArrayComparer());

        bool isSuccess = false;

        int version = info.version;
        switch (version)
        {
        case SaveDataFormat3000.version:	// 3000
            {
                SaveAndLoadManager.LoadDelegate cb = new SaveAndLoadManager.LoadDelegate(LoadGetSaveDataInfoCallback_LoadCallback);
                // Passes true as the third argument where Save passes false; completion arrives in
                // LoadGetSaveDataInfoCallback_LoadCallback.
                SaveDataFormat3000.Load(info.filename, ref bufDic, true, null, cb);
            }
            break;
        default:
            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(isSuccess, null);
            }
            break;
        }
    }

    private void LoadGetSaveDataInfoCallback_LoadCallback(bool isSuccess, params object[] list)
    {
        Dictionary<byte[], byte[]> bufDic = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
        bool isSuccess1 = false;
        // A null or empty list reports false even when isSuccess is true; otherwise the dictionary
        // at list[7] replaces the empty one created above.
        if (list != null && list.Length > 0)
        {
            bufDic = (Dictionary<byte[], byte[]>)list[7];
            if (!isSuccess)
            {
                Utils.WDLogger.LogError("ERROR : Cannot load saved data");

                if (Load_SecondCallback != null)
                {
                    Load_SecondCallback(isSuccess1, null);
                }
                return;
            }

            // Level infos are applied only on success, and before the caller is notified.
            LevelInfoStorageBehaviour.SetLevelInfos(ref bufDic);
            ClearAllTempFiles();
            System.GC.Collect();

            isSuccess1 = true;
        }

        if (Load_SecondCallback != null)
        {
            Load_SecondCallback(isSuccess1, list);
        }
    }

    /// <summary>
    /// Reads a slot's raw bytes through the plugin rather than SaveDataFormat3000.Load; list[1]
    /// must hold a boxed int or the cast throws.
    /// </summary>
    public override void FirstGetSaveDataInfo(object[] list, SaveAndLoadManager.LoadDelegate _Callback)
    {
        Load_SecondCallback = _Callback;

        bool isSuccess = false;

        object[] labelList = new object[10];

        if (list != null && list.Length > 0)
        {
            int selectedIndex = (int)list[1];

            labelList[1] = list[1];
            if (list[2] != null)
            {
                labelList[2] = list[2]; // No use.
            }

            SaveAndLoadManager.LoadDelegate cb = new SaveAndLoadManager.LoadDelegate(FirstGetSaveDataInfoCallback);
            
            // The result comes back through OnGameLoaded, OnLoadNoData or OnLoadError, which call
            // FirstGetSaveDataInfoCallback.
            LoadGameData(selectedIndex, cb);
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
    /// Any non-empty list is reported as success, including the OnLoadNoData case where list[5] is
    /// null; OnLoadError passes null and lands in the else branch with false.
    /// </summary>
    void FirstGetSaveDataInfoCallback(bool isSuccess, params object[] list)
    {
        if (list != null && list.Length > 0)
        {
            byte[] data = (byte[])list[5];
            int slot = (int)list[1];
            string filename = GetFileName(slot);
            // list[0] gets a SaveSlotInfo only when there are more than one byte of data and the
            // slot is non-negative; otherwise it stays unset.
            if (data != null && data.Length > 1 && slot > -1) {
                SaveSlotInfo savedataInfo = SaveDataFormat3000.MakeSlotInfoData(filename, data);
                list[0] = savedataInfo;
                list[5] = data;
            }
            list[1] = slot;

            isSuccess = true;

            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(isSuccess, list);
            }
        }
        else
        {
            if (Load_SecondCallback != null)
            {
                Load_SecondCallback(isSuccess, list);
            }
        }
    }

    /// <summary>
    /// Checks the auto-save slot through SaveDataFormat3000.IsSaveDataContinuous; with no auto-save
    /// it reports false with list[0] null, list[1] int.MaxValue and list[2] false.
    /// </summary>
    public override void IsAutoSaveContinuous(SaveAndLoadManager.SaveDelegate _Callback)
    {
        bool isSuccess = false;

        Save_SecondCallback = _Callback;

        object[] list = new object[10];
        list[1] = int.MaxValue;

        SaveSlotInfo info = GetSaveDataInfo(int.MaxValue);
        if( info == null ){
            list[0] = info;
            list[2] = isSuccess;
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(isSuccess, list);
            }
            return;
        }

        int version = info.version;
        switch (version)
        {
        case SaveDataFormat3000.version:	// 3000
            {
                SaveAndLoadManager.SaveDelegate cb = new SaveAndLoadManager.SaveDelegate(IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback);
                SaveDataFormat3000.IsSaveDataContinuous(info.filename, cb);
            }
            break;
        default:
            {
                // An unknown version also reports false, with the flag repeated in list[2].
                list[2] = isSuccess;
                if (Save_SecondCallback != null)
                {
                    Save_SecondCallback(isSuccess, list);
                }
                break;
            }
        }
    }

    void IsAutoSaveContinuousGetSaveDataInfoCallback_IsSaveDataContinuousCallback(bool isSuccess, params object[] list)
    {
        if (Save_SecondCallback != null)
        {
            Save_SecondCallback(isSuccess, list);
        }
    }

    /// <summary>
    /// A null _Callback keeps the delegate an earlier call left in Save_SecondCallback instead of
    /// clearing it.
    /// </summary>
    public override void ContinuedAutoSave(SaveAndLoadManager.SaveDelegate _Callback)
    {
        if (_Callback != null)
        {
            Save_SecondCallback = _Callback;
        }

        object[] list = new object[10];
        list[1] = int.MaxValue;

        SaveSlotInfo info = GetSaveDataInfo(int.MaxValue);
        if( info == null ){
            // In this failure case list[5] carries a text message, not save bytes.
            list[5] =  "ContinueAutoSaveGetSaveDataInfoCallback SaveSlotInfo null";
            if (Save_SecondCallback != null)
                Save_SecondCallback(false, list);
            return;
        }

        int version = info.version;
        switch (version)
        {
        case SaveDataFormat3000.version:	// 3000
            {
                SaveAndLoadManager.SaveDelegate cb = new SaveAndLoadManager.SaveDelegate(ContinueAutoSaveGetSaveDataInfoCallback_ContinueAutoSaveCallback);
                SaveDataFormat3000.ContinuedAutoSave(info.filename, cb);
            }
            break;
        default:
            if (Save_SecondCallback != null)
            {
                Save_SecondCallback(false, list);
            }
            break;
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
    /// Copies a slot's cached bytes from WDSlotDataManager into the auto-save slot: it deletes any
    /// existing auto-save, writes the bytes, then stores them in the manager under int.MaxValue.
    /// Negative slots and int.MaxValue itself are rejected at once.
    /// </summary>
    public override void CopySaveDataToAutoSaveSlot(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback)
    {
        if (slotIndex < 0 )
        {
            _Callback(false, null);
            return;
        } else if ( slotIndex == int.MaxValue) {
            _Callback(false, null);
            return;
        }
        
        byte[] buff = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex);

        // Buffers of zero or one byte count as no data, the same more-than-one-byte threshold the
        // handlers use.
        if( buff != null && buff.Length > 1) {

            // Runs when the write completes, from OnGameSaved with true or from OnSaveError with
            // false.
            SaveAndLoadManager.SaveDelegate cback_1 = delegate (bool s, object[] sList) { 
                if( s ) {
                    WDSlotDataManager.Instance.SetSlotInfo(int.MaxValue, buff);

                    ClearAllTempFiles();
                    System.GC.Collect();
                    _Callback(true, null);
                } else {
                    _Callback(false, null);
                }
            };

            // Runs after the delete; issuing the write only from here keeps the two plugin calls
            // from overlapping, which matters because both set selectedIndex and the pending
            // delegates.
            SaveAndLoadManager.DeleteDelegate cback = delegate (bool s, object[] sList) { 
                if( s ) {
                    string sTitle = Global.stringManager.GetString("TITLE_NAME");
                    string subtitle = Global.stringManager.GetString("AUTO_SAVE_DATA");
                    SaveGameData(false, int.MaxValue, buff, sTitle, subtitle, cback_1);
                } else {
                    _Callback(false, null);
                }
            };

            // Broken counts as existing here, so a broken auto-save is deleted before the copy is
            // written.
            if (ExistAutoSaveFile() != SaveAndLoadManager.SaveFileStatus.NotExist)
            {
                SaveGameDelete(int.MaxValue, cback);
            }
            else
            {
                string sTitle = Global.stringManager.GetString("TITLE_NAME");
                string subtitle = Global.stringManager.GetString("AUTO_SAVE_DATA");
                SaveGameData(false, int.MaxValue, buff, sTitle, subtitle, cback_1);
            }
        } else {
            ClearAllTempFiles();
            System.GC.Collect();
            if (_Callback != null)
            {
                _Callback(false, null);
            }
        }
    }

    /// <summary>
    /// Does nothing on PS4; callers still call it so the shared save and load flow stays the same
    /// on every platform.
    /// </summary>
    public override void ClearAllTempFiles()
    {
        //nothing
    }

    public override void DeleteAutoSave(SaveAndLoadManager.DeleteDelegate _Callback)
    {
        int autoIndex = int.MaxValue;
        SaveGameDelete(autoIndex, _Callback);
    }

    /// <summary>
    /// Broken counts as not existing here, unlike ExistSaveFile, which passes Broken through.
    /// </summary>
    public override bool IsExistSave(int slotIndex)
    {
        bool isExist = false;
        SaveAndLoadManager.SaveFileStatus fileStatus = SaveGameExist(slotIndex);
        if (fileStatus == SaveAndLoadManager.SaveFileStatus.Exist) {
            isExist = true;
        }
        return isExist;
    }

    public override SaveAndLoadManager.SaveFileStatus ExistSaveFile(int slotIndex)
    {
        return SaveGameExist(slotIndex);
    }

    public override void DeleteSaveFile(int slotIndex, SaveAndLoadManager.DeleteDelegate _Callback)
    {
        SaveGameDelete(slotIndex, _Callback);
    }

    public override string GetFileName(int slotIndex)
    {
        // For example, slot 3 gives "slot3" and the auto-save slot gives "slot2147483647".
        string filename = string.Format("slot{0}", slotIndex);
        return filename;
    }

    /// <summary>
    /// Reverses GetFileName: "slot104" becomes "104" after Substring(4), then 104; a string shorter
    /// than four characters or a non-numeric remainder throws.
    /// </summary>
    public override int SlotStringToInt(string StringSlotIndex)
    {
        //slot104
        int intSlopNum = System.Convert.ToInt32(StringSlotIndex.Substring(4));
        
        return intSlopNum;
    }

    /// <summary>
    /// Writes bytes to a slot directory through the plugin; completion arrives in OnGameSaved or
    /// OnSaveError. Unlike the load and delete helpers it skips SetupGameParams, so userId, titleId
    /// and fileName stay as a new SavedGameSlotParams gives them.
    /// </summary>
    public void SaveGameData(bool useDialogs, System.Int32 saveSlot, byte[] bytes, System.String title, System.String subtitle, SaveAndLoadManager.SaveDelegate callback) 
    {
        ps4SaveDone = callback;
        // OnSaveError calls both the load and the save delegate, so clearing ps4LoadDone keeps it
        // from also firing a delegate left over from an earlier load.
        ps4LoadDone = null;

        selectedIndex = saveSlot;

        savebytes = bytes;

        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
        slotParams.dirName = GetSlot(saveSlot);
        slotParams.title = title;
        slotParams.newTitle = title;
        slotParams.subTitle = subtitle;
        slotParams.detail = string.Empty;
        slotParams.iconPath = GetIconPath();       
        // If there is no space, the system message offers OK and Cancel.
        slotParams.noSpaceSysMsg = SaveLoad.DialogSysmsgType.OK_CANCEL;

        SaveLoad.SaveGame(bytes, slotParams, useDialogs);
    }

    private void LoadGameData(System.Int32 loadSlot, SaveAndLoadManager.LoadDelegate callback) 
    {
        var useDialogs = false;

        ps4LoadDone = callback;
 
        selectedIndex = loadSlot;

        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
        // SetupGameParams resets dirName to empty, so it must run before dirName is set.
        SetupGameParams(ref slotParams);
        slotParams.dirName = GetSlot(loadSlot);

        SaveLoad.LoadGame(slotParams, useDialogs);
    }

    private void SaveGameDelete(int delSlot, SaveAndLoadManager.DeleteDelegate callback)
    {
        var useDialogs = false;
 
        ps4DeleteDone = callback;
        selectedIndex = delSlot;
        
        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
        SetupGameParams(ref slotParams);
        slotParams.dirName = GetSlot(delSlot);
        SaveLoad.Delete(slotParams, useDialogs);
    }

    /// <summary>
    /// Maps the synchronous SaveLoad.Exists code: 0 gives Exist, the single code 0x809F000F gives
    /// Broken, and any other value gives NotExist.
    /// </summary>
    private SaveAndLoadManager.SaveFileStatus SaveGameExist(int slotIndex)
    {
        // Names the directory through Plugins.SaveAndLoad.GetFileName rather than this instance's
        // method.
        var filename = Plugins.SaveAndLoad.GetFileName(slotIndex);

        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
        SetupGameParams(ref slotParams);
        slotParams.dirName = filename;

        SaveAndLoadManager.SaveFileStatus ret_status = SaveAndLoadManager.SaveFileStatus.Exist;

        uint code = SaveLoad.Exists(slotParams);
        if (code == 0u)
        {
            ret_status = SaveAndLoadManager.SaveFileStatus.Exist;
        }
        else if (code == 0x809F000Fu)
        {
            ret_status = SaveAndLoadManager.SaveFileStatus.Broken;
        }
        else
        {
            ret_status = SaveAndLoadManager.SaveFileStatus.NotExist;
        }
        return ret_status;
    }


    #region Ps4SaveUtility

    private string GetSlot(int slot)
    {
        var filename = Plugins.SaveAndLoad.GetFileName(slot);
        return filename;
    }

    private string GetIconPath() {
        return iconPathWithinUnity;
    }

    private void SetupGameParams(ref SaveLoad.SavedGameSlotParams saveParams)
    {
        // Every slot uses the same file name inside its own directory, so slots differ only by
        // dirName.
        saveParams.userId = 0;
        saveParams.titleId = null;
        saveParams.dirName = string.Empty;
        saveParams.fileName = "unitySaveData";
    }
    #endregion

    #region Main Loop
    /// <summary>
    /// Forwards Unity's per-frame Update to Main.Update.
    /// </summary>
    void Update()
    {
        Main.Update();
    }
    #endregion
    #region Message Handlers
    private void OnLog(PluginMessage msg)
    {

    }

    private void OnLogWarning(PluginMessage msg)
    {
        Utils.WDLogger.LogWarning("OnLogWarning: " + msg.Text);
    }

    private void OnLogError(PluginMessage msg)
    {
        Utils.WDLogger.LogError("OnLogError: " + msg.Text);
    }

    /// <summary>
    /// Stores savebytes in WDSlotDataManager under selectedIndex when there are more than one byte
    /// and the slot is non-negative. It then reports true with the slot in list[1] and the bytes in
    /// list[5], which is left null for shorter buffers.
    /// </summary>
    private void OnGameSaved(PluginMessage msg)
    {
        object[] list = new object[10];
        list[1] = selectedIndex;

        if (ps4SaveDone != null)
        {
            if (savebytes != null && savebytes.Length > 1) {
                list[5] = savebytes;
                int slot = (int)list[1];
                if (savebytes != null && savebytes.Length > 1 && slot > -1) {
                    WDSlotDataManager.Instance.SetSlotInfo(selectedIndex, savebytes);
                }    
            } else {
                
            }
            
            ps4SaveDone(true, list);
        }
        else
        {

        }
    }

    private void OnGameDeleted(PluginMessage msg)
    {
        if (ps4DeleteDone != null)
        {
            object[] list = new object[10];
            list[1] = selectedIndex;

            // Removes the manager's cached entry for the slot before reporting the delete.
            WDSlotDataManager.Instance.WDSlotDataIndexDel(selectedIndex);
            ps4DeleteDone(true, list);
        }
        else
        {

        }
    }

    /// <summary>
    /// Reports success whenever a load delegate is pending, even when the buffer is null; callers
    /// find the bytes, if any, in list[5].
    /// </summary>
    private void OnGameLoaded(PluginMessage msg)
    {
        if (ps4LoadDone != null)
        {
            byte[] buffer = SaveLoad.GetLoadedGame();
            
            object[] list = new object[10];
            list[1] = selectedIndex;
            if (buffer != null)
            {
                list[5] = buffer;

                if (buffer != null && buffer.Length > 1) {
                    // Slot index 5 is stored as the common save group instead of as per-slot info.
                    if (selectedIndex == 5) {
                        WDSlotDataManager.Instance.SetCommonSaveGroup(buffer);
                    } else {
                        SaveSlotInfo info = SaveDataFormat3000.MakeSlotInfoData(Plugins.SaveAndLoad.GetFileName(selectedIndex) , buffer);
                        if (info!=null) {
                            string fName = info.filename;
                            if (fName != null){
                                // The manager slot comes from the filename inside the parsed
                                // SaveSlotInfo, so "slot3" stores under 3.
                                int slot = Plugins.SaveAndLoad.SlotStringToInt(fName);
                                WDSlotDataManager.Instance.SetSlotInfo(slot, buffer);
                            }
                        }
                    }
                }
                else
                {

                }
            }
            else
            {

            }
            
            ps4LoadDone(true, list);
        }
        else
        {

        }
    }

    private void OnCanceled(PluginMessage msg)
    {

    }

    /// <summary>
    /// While a system dialog is open the error is ignored and the pending delegates stay set.
    /// Otherwise every pending load and save delegate gets false with a null list, so this handler
    /// ends either kind of operation.
    /// </summary>
    private void OnSaveError(PluginMessage msg)
    {
        if (Sony.PS4.SavedGame.SaveLoad.IsDialogOpen)
        {
            return;
        }
        
        if(msg.data != System.IntPtr.Zero) {
            int errorCode  = Marshal.ReadInt32(msg.data);
        }

        if (ps4LoadDone != null)
        {
            ps4LoadDone(false, null);
        }
        if (ps4SaveDone != null)
        {
            ps4SaveDone(false, null);
        }
    }

    private void OnLoadError(PluginMessage msg)
    {
        if (Sony.PS4.SavedGame.SaveLoad.IsDialogOpen)
        {
            return;
        }
        
        if (msg.data != System.IntPtr.Zero)
        {
            int errorCode = Marshal.ReadInt32(msg.data);
            // Logs the plugin's result code in hex, so 255 appears as "0xFF".
            Utils.WDLogger.LogError("load result code : 0x" + errorCode.ToString("X"));
        }

        Utils.WDLogger.LogError("PS4 OnLoadError");

        ps4LoadDone(false, null);
    }

    /// <summary>
    /// An empty slot is reported as success with only list[1] set; callers tell it apart from real
    /// data because list[5] is null.
    /// </summary>
    private void OnLoadNoData(PluginMessage msg)
    {
        if (Sony.PS4.SavedGame.SaveLoad.IsDialogOpen)
        {
            return;
        }

        if (ps4LoadDone != null)
        {
            object[] list = new object[10];
            list[1] = selectedIndex;

            ps4LoadDone(true, list);
        }
        else
        {

        }
    }

    #endregion Message Handlers

    /// <summary>
    /// Formats a slot's playTime as hh:mm:ss. It returns null when the data has fewer than two
    /// bytes or cannot be parsed into a SaveSlotInfo.
    /// </summary>
    private string CheckTime(int slotIndex, byte[] data)
    {
        var filename = Plugins.SaveAndLoad.GetFileName(slotIndex);

        string stringTime = null;

        if (data != null && data.Length > 1) {
            SaveSlotInfo info = SaveDataFormat3000.MakeSlotInfoData(filename, data);
            if (info == null) {
                return null;
            }

            // For a playTime of 3725.4 this gives 1 hour, 62 % 60 = 2 minutes and 3725 % 60 = 5
            // seconds, so "01:02:05". Hours are not wrapped, so 100 hours prints as "100:00:00".
            int hh = (int)(info.playTime / 3600.0f);
            int mm = (int)(info.playTime / 60.0f) % 60;
            int ss = ((int)info.playTime) % 60;
            
            stringTime = string.Format("{0:D02}:{1:D02}:{2:D02}", hh, mm, ss);
        }

        return stringTime;

    }

    public class SaveCallback
    {
        public SaveAndLoadManager.SaveDelegate callback;
        private int selectedIndex;
        private byte[] saveBytes;
    }
}
