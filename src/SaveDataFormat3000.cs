/*
 * Serialises the global player state plus a set of per-level byte blobs into one length-prefixed
 * binary record, and reads such records back either into the game or only far enough to list slot
 * details. Save builds the record with MakeSaveData, writes it encrypted through a temporary file,
 * then pushes the plain bytes to the slot cache. Load and the two auto-save checks take the plain
 * bytes from that cache by slot index instead of reading the file. Every reader walks the fields
 * in the order MakeSaveData writes them, so a layout change must be made in MakeSaveData,
 * LoadCallback, MakeSlotInfoData and both auto-save parsers together. Results go back through the
 * static Save_SecondCallback or Load_SecondCallback, which each entry point sets before it
 * reports.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using Utils;

/// <summary>
/// フォーマット3000用セーブ・ロード処理を行うクラス
/// </summary>
public static class SaveDataFormat3000
{
    /// <summary>
    /// フォーマットバージョン
    /// </summary>
    public const int version = 3000;

    // ==================================================
    // セーブ
    // ==================================================
    /// <summary>
    /// セーブを行う
    /// </summary>
    /// <param name="fname">セーブするファイル名</param>
    /// <param name="levelInfos">保存するレベルデータ</param>
    /// <param name="_Callback">コールバックデリゲート</param>
    public static void Save(string fname, ref Dictionary<byte[],byte[]> levelInfos, SaveAndLoadManager.SaveDelegate _Callback)
    {
        // isSuccess stays false on every early exit and becomes true only after the renamed file
        // is confirmed on disk.
        bool isSuccess = false;
        // Stored so SaveSaveGameDataCallback can report to this caller; any later save-side call
        // replaces it.
        Save_SecondCallback = _Callback;
        int slotIndex;
        // MakeSaveData returns null when its size formula and its writes disagree, and
        // MakeSlotInfoData returns null for a null array, so such a record ends here with a failed
        // callback and a null list.
        byte[] byteArray = MakeSaveData(fname, ref levelInfos);
        SaveSlotInfo info = MakeSlotInfoData(fname, byteArray);
        if( info == null )
        {
            _Callback(false, null);
            return;
        }
        // Ten positional entries to match the delegate layout: [1] holds the slot index and [5]
        // the plain record.
        object[] list = new object[10];
        // Slot index derived from the file name; only values above -1 are written to the slot
        // cache below.
        slotIndex = Plugins.SaveAndLoad.SlotStringToInt(fname);
        list[1] = slotIndex;

        if( byteArray != null )
        {
            string directory = Path.GetDirectoryName( fname );
            Directory.CreateDirectory( directory );

            // The temporary name is the hex MD5 of the current tick count (32 characters plus
            // .tmp), placed in the target's own directory so the later File.Move stays within one
            // folder.
            byte[] tempfname = WDZip.GetMD5HashByte(DateTime.Now.Ticks.ToString());
            string filename = BitConverter.ToString(tempfname).Replace("-", string.Empty);
            string tempSaveFileName = directory+"/"+filename+".tmp";

            // Only the file contents are encrypted; the slot cache and the callback receive the
            // plain byteArray.
            byte[] saveByteArray = WDSlotDataManager.Instance.mCrypto.Encrypt(byteArray);
            // 一時ファイルを保存し
            File.WriteAllBytes( tempSaveFileName, saveByteArray);
            // Writing to a temporary first means the existing save is removed only after the new
            // bytes are on disk; each existence check turns a failed step into a failed callback.
            if( !File.Exists( tempSaveFileName ) )
            {
                _Callback(isSuccess, null);
                return;
            }

            // すでにあるファイルを削除
            File.Delete( fname );
            // File.Delete does not throw when the file is absent, so a first save passes; a file
            // that still exists means the delete did not take effect.
            if( File.Exists( fname ) )
            {
                _Callback(isSuccess, null);
                return;
            }

            // tempファイル名を普通の名前へ変換
            File.Move( tempSaveFileName, fname );
            if( !File.Exists( fname ) )
            {
                _Callback(isSuccess, null);
                return;
            }
            // Plain bytes go to the in-memory slot cache, which Load and the auto-save checks read
            // instead of the file.
            if( byteArray != null && byteArray.Length > 1 && slotIndex > -1 )
            {
                WDSlotDataManager.Instance.SetSlotInfo( slotIndex, byteArray );
            }
            isSuccess = true;
            // The completion step reads [5] and [1] back out of this list.
            list[5] = byteArray;
            SaveSaveGameDataCallback( isSuccess, list );
        }
        else
        {
            Utils.WDLogger.LogError("ERROR : SaveDataFormat3000 save buff is null ");
            _Callback(isSuccess, null);
        }
    }

    /// <summary>
    /// セーブ完了時
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="list"></param>
    private static void SaveSaveGameDataCallback(bool isSuccess, params object[] list)
    {
        // Only a successful save with a list updates the cache; the stored caller delegate is
        // called either way with the same list.
        if( isSuccess && list != null )
        {
            byte[] byteArray = (byte[])list[5];
            int slotIndex = (int)list[1];
            if( byteArray != null && byteArray.Length > 0 && slotIndex > -1 )
            {
                WDSlotDataManager.Instance.SetSlotInfo( slotIndex, byteArray );
            }
        }
        if( Save_SecondCallback != null )
        {
            Save_SecondCallback( isSuccess, list );
        }
    }

    /// <summary>
    /// セーブデータのバイト配列を作る
    /// </summary>
    /// <param name="fname">セーブするファイル名</param>
    /// <param name="levelInfos">保存するレベルデータ</param>
    /// <returns>セーブデータ。不正なときはnull</returns>
    public static byte[] MakeSaveData(string fname, ref Dictionary<byte[],byte[]> levelInfos)
    {
        var player = Global.playerInfo;

        // ヘッダ(サイズ・バージョン・保存時刻)＋基本情報＋各リスト
        int byteLen = (4 + 4 + 8)
            + (4 + 1 + 4 + 4)
            + (4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4)
            + 4 + 8 * player.items.Count
            + 4 + 5 * player.mails.Count
            + 4 + 5 * player.documents.Count
            + 4 + 5 * player.visitZones.Count
            + 4 + 5 * player.magicPens.Count
            + 4;
        // Sizes follow BinaryWriter encodings: int and float 4 bytes, long 8, bool 1. The header
        // is 16 bytes, the basic block 13, the ten stat fields 40 and the six count fields 24, so
        // with every list empty and no level infos byteLen is 93; one level entry with a 17-byte
        // key and a 10-byte value adds 17 + 4 + 10 = 31, giving 124.
        foreach( KeyValuePair<byte[],byte[]> pair in levelInfos )
        {
            byteLen += pair.Key.Length + 4 + pair.Value.Length;
        }

        // The stream wraps this fixed array and cannot grow, so writing more than byteLen bytes
        // throws; writing fewer is caught by the length check after the block.
        byte[] byteArray = new byte[byteLen];
        int writtenLen;
        using( MemoryStream stream = new MemoryStream( byteArray ) )
        using( BinaryWriter writer = new BinaryWriter( stream ) )
        {
            // First int is the total record length; LoadCallback compares the position where its
            // parse ends against it.
            writer.Write( byteLen );
            writer.Write( version );
            // Save time as DateTime ticks; MakeSlotInfoData exposes it as savedTime and
            // LoadCallback skips over it.
            writer.Write( DateTime.Now.Ticks );

            writer.Write( player.playTime );
            writer.Write( player.isSubScenario );
            writer.Write( (int)player.mapID );
            writer.Write( (int)player.difficulty );
            writer.Write( player.curHP );
            writer.Write( player.breath );
            writer.Write( player.aggroSpawnPoint );
            writer.Write( player.womanHeadCooltime );
            writer.Write( player.damagedCount );
            writer.Write( player.encounterGhost );
            // Exactly four friendlyPoint entries are written, matching the four reads on load.
            for( int i = 0; i < 4; ++i )
            {
                writer.Write( player.friendlyPoint[i] );
            }

            writer.Write( player.items.Count );
            foreach( var item in player.items )
            {
                // Each item takes 8 bytes in the size formula, matching the two Int32 reads on
                // load.
                writer.Write( item.First );
                writer.Write( item.Second );
            }

            writer.Write( player.mails.Count );
            foreach( var mail in player.mails )
            {
                writer.Write( mail.First );
                writer.Write( mail.Second );
            }

            writer.Write( player.documents.Count );
            foreach( var document in player.documents )
            {
                writer.Write( document.First );
                writer.Write( document.Second );
            }

            writer.Write( player.visitZones.Count );
            foreach( KeyValuePair<ZoneType, bool> zone in player.visitZones )
            {
                // Zone keys are stored as their int value and cast back to ZoneType on load.
                writer.Write( (int)zone.Key );
                writer.Write( zone.Value );
            }

            writer.Write( player.magicPens.Count );
            foreach( KeyValuePair<int, bool> pen in player.magicPens )
            {
                writer.Write( pen.Key );
                writer.Write( pen.Value );
            }

            writer.Write( levelInfos.Count );
            // Keys are written as raw bytes with no length, while the reader takes fixed 17-byte
            // keys, so every key must be exactly 17 bytes; only the value is length-prefixed.
            foreach( KeyValuePair<byte[],byte[]> pair in levelInfos )
            {
                writer.Write( pair.Key );
                writer.Write( pair.Value.Length );
                writer.Write( pair.Value );
            }

            writer.Flush();
            // Position after Flush is the number of bytes actually written into the array.
            writtenLen = (int)stream.Position;
        }

        // A mismatch means the size formula and the writes disagree, for example after a field is
        // added to one but not the other; returning null makes Save report failure.
        if( writtenLen != byteLen )
        {
            Utils.WDLogger.LogError("Invalid save data");
            return null;
        }
        return byteArray;
    }

    // ==================================================
    // ロード変数
    // ==================================================
    /// <summary>
    /// ロードを行う
    /// </summary>
    /// <param name="fname">ロードするファイル名</param>
    /// <param name="levelInfos">レベルデータについて返すデータ</param>
    /// <param name="applyToGame">ゲーム内に値を反映するかどうか</param>
    /// <param name="data">ロードしたデータ</param>
    public static void Load(string fname, ref Dictionary<byte[],byte[]> levelInfos, bool applyToGame, byte[] data,SaveAndLoadManager.LoadDelegate _Callback)
    {
        // Positional results for the callback: [1] slot, [5] plain record, [6] file name, [7]
        // level infos, [8] whether to apply to the game; LoadCallback later fills [0] and, on a
        // length mismatch, [3].
        object[] list = new object[10];
        int slotIndex = Plugins.SaveAndLoad.SlotStringToInt(fname);
        list[1] = slotIndex;
        list[8] = applyToGame;
        list[7] = levelInfos;
        list[6] = fname;
        Load_SecondCallback = _Callback;

        bool isSuccess = false;
        byte[] byteArray = null;
        // データ収集(nip)
        if( ( byteArray = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex)) == null )
        {
            // No cached record for this slot: the caller gets false with the list as filled so
            // far, without going through LoadCallback.
            _Callback(isSuccess,list);
        }
        else
        {
            isSuccess = true;
            list[5] = byteArray;
            LoadCallback( isSuccess, list );
        }
    }

    /// <summary>
    /// Shared completion targets. Load sets Load_SecondCallback; Save, IsSaveDataContinuous and
    /// ContinuedAutoSave each overwrite Save_SecondCallback, so only the most recent save-side
    /// caller is reported to.
    /// </summary>
    private static SaveAndLoadManager.LoadDelegate Load_SecondCallback;
    private static SaveAndLoadManager.SaveDelegate Save_SecondCallback;
    // ==================================================
    // 処理
    // ==================================================
    /// <summary>
    /// ロード完了時
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="list"></param>
    private static void LoadCallback(bool isSuccess,params object[] list)
    {
        // ptr walks the record in the same order MakeSaveData wrote it.
        int ptr = 0;
        int loopNum = 0;
        string fileName = null;
        byte[] byteArray = null;

        // A null or empty list returns without calling any delegate.
        if( list == null || list.Length < 1 )
        {
            return;
        }
        fileName = (string)list[6];

        // [7]自動セーブでセーブデータを壊さないように変数に受け取っておく
        Dictionary<byte[],byte[]> NewtempLevelInfos = new Dictionary<byte[], byte[]>(new ByteArrayComparer());

        byteArray = (byte[]) list[5];
        // An empty record is reported with isSuccess still false.
        if( byteArray == null || byteArray.Length < 1 )
        {
            Load_SecondCallback(isSuccess, list);
            return;
        }
        // ゲームに反映するかどうか
        bool iscas = (bool)list[8];

        // データ部分を編集
        list[0] = MakeSlotInfoData( fileName, byteArray );

        // SaveAndLoadで引っかかるかもしれないので再読込
        int byteLen = BitConverter.ToInt32(byteArray ,ptr);
        ptr += 4;
        // Only format 3000 is accepted; any other version reports failure before player state is
        // touched.
        int ver = BitConverter.ToInt32(byteArray ,ptr);
        ptr += 4;
        if( ver != version )
        {
            Load_SecondCallback(isSuccess, list);
            return;
        }
        // fileCreatedTime
        ptr += 8;

        // When applying, each list in Global.playerInfo is cleared and refilled, so the loaded
        // save replaces the current contents rather than merging with them.
        if( iscas )
        {
            Global.playerInfo.playTime = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.isSubScenario = BitConverter.ToBoolean(byteArray, ptr);
            ptr ++;
            Global.playerInfo.mapID = (MapType)BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.difficulty = (LevelofDifficulty)BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.curHP = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.breath = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.aggroSpawnPoint = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.womanHeadCooltime = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            // damagedCount and encounterGhost are read as Int32; the other fields of this block as
            // Single.
            Global.playerInfo.damagedCount = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.encounterGhost = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.friendlyPoint[0] = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.friendlyPoint[1] = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.friendlyPoint[2] = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            Global.playerInfo.friendlyPoint[3] = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;

            Global.playerInfo.items.Clear();
            loopNum = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            for (int i = 0; i < loopNum; ++i)
            {
                int first = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                int second = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                Global.playerInfo.items.Add(new Pair<int, int>(first, second));
            }

            Global.playerInfo.mails.Clear();
            loopNum = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            for (int i = 0; i < loopNum; ++i)
            {
                int first = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                bool second = BitConverter.ToBoolean(byteArray, ptr);
                ptr ++;
                Global.playerInfo.mails.Add(new Pair<int,bool>(first, second));
            }

            Global.playerInfo.documents.Clear();
            loopNum = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            for (int i = 0; i < loopNum; ++i)
            {
                int first = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                bool second = BitConverter.ToBoolean(byteArray, ptr);
                ptr ++;
                Global.playerInfo.documents.Add(new Pair<int,bool>(first, second));
            }

            Global.playerInfo.visitZones.Clear();
            loopNum = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            for (int i = 0; i < loopNum; ++i)
            {
                ZoneType first = (ZoneType)BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                bool second = BitConverter.ToBoolean(byteArray, ptr);
                ptr ++;
                // visitZones and magicPens are dictionaries, so Add throws if a record repeats a
                // key.
                Global.playerInfo.visitZones.Add(first, second);
            }

            Global.playerInfo.magicPens.Clear();
            loopNum = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            for (int i = 0; i < loopNum; ++i)
            {
                int first = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                bool second = BitConverter.ToBoolean(byteArray, ptr);
                ptr ++;
                Global.playerInfo.magicPens.Add(first, second);
            }
        }
        else
        {
            // Without applying, the player block is skipped by size: 13 basic bytes, 40 stat
            // bytes, then each list as a 4-byte count plus 8 bytes per item or 5 per mail,
            // document, zone and pen. For example, 3 items and 2 mails advance ptr by 4 + 24 and
            // then 4 + 10.
            ptr += (4 + 1 + 4 + 4);
            ptr += (4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4);
            loopNum = BitConverter.ToInt32(byteArray ,ptr);
            ptr += (4 + 8 * loopNum);
            loopNum = BitConverter.ToInt32(byteArray ,ptr);
            ptr += (4 + 5 * loopNum);
            loopNum = BitConverter.ToInt32(byteArray ,ptr);
            ptr += (4 + 5 * loopNum);
            loopNum = BitConverter.ToInt32(byteArray ,ptr);
            ptr += (4 + 5 * loopNum);
            loopNum = BitConverter.ToInt32(byteArray ,ptr);
            ptr += (4 + 5 * loopNum);
        }

        // Level infos are parsed on both paths, whether or not the player block was applied.
        loopNum = BitConverter.ToInt32(byteArray ,ptr);
        ptr += 4;
        for( int i = 0; i < loopNum; ++i )
        {
            // Keys are fixed 17-byte blocks; the value length comes from the Int32 that follows
            // each key.
            byte[] key = new byte[17];
            Buffer.BlockCopy( byteArray, ptr, key, 0, 17);
            ptr += 17;
            int infoLen = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            byte[] value = new byte[infoLen];
            Buffer.BlockCopy( byteArray, ptr, value, 0, infoLen );
            ptr += infoLen;
            // Add throws on a key the dictionary already holds.
            NewtempLevelInfos.Add(key, value);
        }
        // The parse must end exactly at the stored length; otherwise the record is flagged broken
        // in [3] and reported as a failure.
        if( byteLen != ptr )
        {
            Utils.WDLogger.LogError("ERROR : SaveDataFormat3000 Load Invalid save data");
            list[3] = true;
            Load_SecondCallback(false,list);
            return;
        }
        // The caller receives the freshly parsed dictionary in [7]; the dictionary passed into
        // Load is not filled here.
        list[7] = NewtempLevelInfos;

        isSuccess = true;
        if (Load_SecondCallback!=null)
        {
            Load_SecondCallback(isSuccess,list);
        }
    }

    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// バグじゃないか調べるようにします
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="_Callback"></param>
    public static void IsSaveDataContinuous( string fileName, SaveAndLoadManager.SaveDelegate _Callback )
    {
        Save_SecondCallback = _Callback;
        int slotIndex = Plugins.SaveAndLoad.SlotStringToInt(fileName);
        // Reads the plain record from the slot cache rather than from the file.
        byte[] byteArray = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex);

        object[] list = new object[10];
        bool isSuccess = false;
        if(byteArray != null)
        {
            list[5] = byteArray;
            list[6] = fileName;
            isSuccess = true;
        }
        // Called even when nothing is cached; the parser then reports false.
        IsSaveDataContinuous_LoadDataCallback(isSuccess, list);
    }
    /// <summary>
    /// 自動セーブ継続可能かどうか
    /// </summary>
    /// <returns>true:継続可能 / false: 途中壊れている</returns>
    private static void IsSaveDataContinuous_LoadDataCallback( bool isSuccess, params object[] list )
    {
        int flagNum = 0;
        object[] saveinfo = new object[10];
        byte[] byteArray = null;
        bool isNoBroken = false;
        int loopNum = 0;
        int lptr = 0;
        // Without a record, isNoBroken stays false, [0] stays empty and [9] is 0.
        if( list != null && list.Length > 0 && list[5] != null )
        {
            byteArray = (byte[])list[5];
            string fileName = (string)list[6];
            SaveSlotInfo info = new SaveSlotInfo();
            info.filename = fileName;
            // Skips the 4-byte total length; the next fields mirror MakeSlotInfoData.
            lptr += 4;
            info.version = BitConverter.ToInt32(byteArray, lptr);
            lptr += 4;
            info.savedTime = BitConverter.ToInt64(byteArray, lptr);
            lptr += 8;
            info.playTime = BitConverter.ToSingle(byteArray, lptr);
            lptr += 4;
            info.isSubScenario = BitConverter.ToBoolean(byteArray, lptr);
            lptr ++;
            info.mapID = (MapType)BitConverter.ToInt32(byteArray, lptr);
            lptr += 4;
            info.levelDifficulty = (LevelofDifficulty)BitConverter.ToInt32(byteArray, lptr);
            lptr += 4;
            // Only VeryHard saves are checked further; every other difficulty counts as
            // continuable.
            if(info.levelDifficulty == LevelofDifficulty.VeryHard)
            {
                // 40 bytes skip the ten stat fields; then items (8 bytes each) and mails,
                // documents and zones (5 each) are skipped by their counts.
                lptr += 40;
                loopNum = BitConverter.ToInt32(byteArray, lptr);
                lptr += (4 + 8 * loopNum);
                loopNum = BitConverter.ToInt32(byteArray, lptr);
                lptr += (4 + 5 * loopNum);
                loopNum = BitConverter.ToInt32(byteArray, lptr);
                lptr += (4 + 5 * loopNum);
                loopNum = BitConverter.ToInt32(byteArray, lptr);
                lptr += (4 + 5 * loopNum);
                loopNum = BitConverter.ToInt32(byteArray, lptr);
                lptr += 4;
                int flagNock = 0;
                // Counts magicPens entries whose bool is false. Example: pens {1:true, 2:false,
                // 3:false} give flagNum 2 and a true result; all true give 0 and false.
                for( int i = 0; i < loopNum; ++i )
                {
                    int magicType = BitConverter.ToInt32(byteArray, lptr);
                    lptr += 4;
                    bool magicUsed = BitConverter.ToBoolean(byteArray, lptr);
                    if(!magicUsed)
                    {
                        flagNock++;
                    }
                    lptr ++;
                }
                flagNum = flagNock;
                isNoBroken = flagNock>0?true:false;
            }
            else
            {
                isNoBroken = true;
            }
            saveinfo[0] = info;
        }

        // list[5] and list[6] pass through even when null; [9] carries the count of pens still
        // false.
        saveinfo[5] = list[5];
        saveinfo[6] = list[6];
        saveinfo[9] = flagNum;
        if( Save_SecondCallback != null )
        {
            Save_SecondCallback( isNoBroken, saveinfo );
        }
    }

    /// <summary>
    /// 自動セーブをそのまま保存
    /// </summary>
    /// <param name="_Callback">コールバックデリゲード</param>
    public static void ContinuedAutoSave(string fileName, SaveAndLoadManager.SaveDelegate _Callback)
    {
        Save_SecondCallback = _Callback;
        int slotIndex = Plugins.SaveAndLoad.SlotStringToInt( fileName );

        // The record comes from the slot cache, and the same array is what gets edited and written
        // below.
        byte[] byteArray = WDSlotDataManager.Instance.GetSlotInfolByteArray(slotIndex);
        
        object[] list = new object[10];
        bool isSuccess = false;
        if( byteArray != null )
        {
            list[5] = byteArray;
            list[6] = fileName;
            isSuccess = true;
        }
        // Called even with no cached record; the callback step then reports false.
        ContinuedAutoSave_LoadGameDataCallback(isSuccess, list);
    }
    /// <summary>
    /// 自動セーブ| データロード完了
    /// </summary>
    private static void ContinuedAutoSave_LoadGameDataCallback(bool isSuccess, params object[] list)
    {
        object[] saveinfo = new object[10];
        byte[] byteArray = null;
        bool isBuckupSuccess = false;
        int ptr = 0;
        int loopNum = 0;

        // Without a record, nothing is written and the caller gets false with an empty result
        // array.
        if( list != null && list.Length > 0 && list[5] != null )
        {
            byteArray = (byte[])list[5];
            string fileName = (string)list[6];
            SaveSlotInfo info = new SaveSlotInfo();
            info.filename = fileName;
            ptr += 4;
            info.version = BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            info.savedTime = BitConverter.ToInt64(byteArray, ptr);
            ptr += 8;
            info.playTime = BitConverter.ToSingle(byteArray, ptr);
            ptr += 4;
            info.isSubScenario = BitConverter.ToBoolean(byteArray, ptr);
            ptr ++;
            info.mapID = (MapType)BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;
            info.levelDifficulty = (LevelofDifficulty)BitConverter.ToInt32(byteArray, ptr);
            ptr += 4;

            // For VeryHard saves, the first magicPens entry still false is flipped to true inside
            // byteArray before it is written; other difficulties are written back unchanged.
            if(info.levelDifficulty == LevelofDifficulty.VeryHard)
            {
                // Skips the ten stat fields and then the four earlier lists entry by entry, using
                // the same per-entry sizes as MakeSaveData.
                ptr += (4+4+4+4+4+4+4+4+4+4);

                loopNum = BitConverter.ToInt32(byteArray ,ptr);
                ptr += 4;
                for( int i = 0; i < loopNum; ++i )
                {
                    ptr += 4;
                    ptr += 4;
                }
                loopNum = BitConverter.ToInt32(byteArray ,ptr);
                ptr += 4;
                for( int i = 0; i < loopNum; ++i )
                {
                    ptr += 4;
                    ptr ++;
                }
                loopNum = BitConverter.ToInt32(byteArray ,ptr);
                ptr += 4;
                for( int i = 0; i < loopNum; ++i )
                {
                    ptr += 4;
                    ptr ++;
                }
                loopNum = BitConverter.ToInt32(byteArray ,ptr);
                ptr += 4;
                for( int i = 0; i < loopNum; ++i )
                {
                    ptr += 4;
                    ptr ++;
                }
                loopNum = BitConverter.ToInt32(byteArray, ptr);
                ptr += 4;
                // Example: entries (5,true),(7,false),(9,false) become
                // (5,true),(7,true),(9,false); the loop stops at the first change.
                for (int i = 0; i < loopNum; ++i)
                {
                    int magicType = BitConverter.ToInt32(byteArray, ptr);
                    ptr += 4;
                    bool magicUsed = BitConverter.ToBoolean(byteArray, ptr);
                    if (!magicUsed)
                    {
                        magicUsed = true;
                        // データに書き戻す
                        Buffer.BlockCopy( BitConverter.GetBytes(magicUsed), 0, byteArray, ptr, 1 );
                        // ループ抜け
                        break;
                    }
                    ptr ++;
                }
            }
            // saveinfo[0] holds header fields, which the pen change does not touch.
            saveinfo[0] = info;
            saveinfo[5] = byteArray;
            saveinfo[6] = list[6];

            // コピー処理
            string directory = Path.GetDirectoryName( fileName );
            Directory.CreateDirectory( directory );

            // Same temp-file replacement as Save: encrypt, write the temporary, delete the old
            // file, rename.
            byte[] tempfname = WDZip.GetMD5HashByte(DateTime.Now.Ticks.ToString());
            string filename = BitConverter.ToString(tempfname).Replace("-", string.Empty);
            string tempSaveFileName = directory+"/"+filename+".tmp";

            byte[] saveByteArray = WDSlotDataManager.Instance.mCrypto.Encrypt(byteArray);
            if( saveByteArray == null )
            {
                Save_SecondCallback(isBuckupSuccess,saveinfo);
                return;
            }
            // 一時ファイルを保存し
            File.WriteAllBytes( tempSaveFileName, saveByteArray);
            if( !File.Exists( tempSaveFileName ) )
            {
                Save_SecondCallback(isBuckupSuccess,saveinfo);
                return;
            }

            // すでにあるファイルを削除
            File.Delete( fileName );
            if( File.Exists( fileName ) )
            {
                Save_SecondCallback(isBuckupSuccess,saveinfo);
                return;
            }

            // tempファイル名を普通の名前へ変換
            File.Move( tempSaveFileName, fileName );
            if( !File.Exists(fileName) )
            {
                Save_SecondCallback(isBuckupSuccess,saveinfo);
                return;
            }
            // Int32.MaxValue equals SaveAndLoadManager.AutoSaveSlotIndex, so the cache entry
            // updated is the auto-save slot whatever slot fileName maps to.
            WDSlotDataManager.Instance.SetSlotInfo( Int32.MaxValue, byteArray );
            isBuckupSuccess = true;
            if( Save_SecondCallback != null )
            {
                Save_SecondCallback( isBuckupSuccess, saveinfo );
            }
        }
        else if( Save_SecondCallback != null )
        {
            Save_SecondCallback( isBuckupSuccess, saveinfo );
        }
    }

    /// <summary>
    /// セーブデータ情報だけ返す
    /// </summary>
    /// <returns>The save data info.</returns>
    /// <param name="fileName">File name.</param>
    /// <param name="buffdata">Save data.</param>
    public static SaveSlotInfo MakeSlotInfoData(string fileName, byte[] buffdata)
    {
        // Decodes only the prefix: it skips the 4-byte length and reads version, save ticks, play
        // time, sub-scenario flag, map and difficulty, 29 bytes in all, with no version check; a
        // shorter array makes BitConverter throw.
        SaveSlotInfo info = new SaveSlotInfo();
        byte[] byteArray = buffdata;
        int ptr = 0;
        // Null or empty input gives null, which Save treats as a failed save.
        if( byteArray == null || byteArray.Length < 1 )
        {
            return null;
        }

        info.filename = fileName;
        ptr += 4;
        info.version = BitConverter.ToInt32(byteArray, ptr);
        ptr += 4;
        info.savedTime = BitConverter.ToInt64(byteArray, ptr);
        ptr += 8;
        info.playTime = BitConverter.ToSingle(byteArray, ptr);
        ptr += 4;
        info.isSubScenario = BitConverter.ToBoolean(byteArray, ptr);
        ptr ++;
        info.mapID = (MapType)BitConverter.ToInt32(byteArray, ptr);
        ptr += 4;
        info.levelDifficulty = (LevelofDifficulty)BitConverter.ToInt32(byteArray, ptr);
        ptr += 4;

        return info;
    }
}
