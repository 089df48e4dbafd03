using System;
using System.Collections.Generic;

/// <summary>
/// セーブ・ロード機能のインターフェースを集約したクラス
/// </summary>
public static class SaveAndLoadManager
{
    /// <summary>
    /// 自動セーブスロット
    /// </summary>
    public const int AutoSaveSlotIndex = Int32.MaxValue;
    
    /// <summary>
    /// バージョン
    /// </summary>
    /// <description>
    /// バージョンを上げるときは実装部分のサブクラスも作る
    /// </description>
    public const int version = 3000;

    /// <summary>
    /// リスト上限
    /// </summary>
    /// <description>
    /// 旧フォーマットと合わせる
    /// <seealso cref="WdPs4SaveGameData.listSize" />
    /// </description>
    public const int listMax = 10;

    /// <summary>
    /// 共通情報
    /// </summary>
    public const string COMMONINFO = "SYSTEM SAVE DATA";

    /// <summary>
    /// セーブタイトル
    /// </summary>
    public const string TITLE = "SYSTEM";

    #region Delegates

    /// <summary>
    /// セーブデリゲート。
    /// [0]成否
    /// [1]エラーコードorスロット番号
    /// [2]メッセージオブジェクト(失敗時)、エラーメッセージ(失敗時)
    /// [3]空き容量
    /// </summary>
    public delegate void SaveDelegate( bool isSuccess, params object[] list );

    /// <summary>
    /// ロードデリゲート
    /// [0]成否
    /// [1]開始したスロット番号
    /// [2]メッセージオブジェクト(失敗時)
    /// [3]データ破損(成功失敗にかかわらず)
    /// [4]空き容量
    /// [5]ファイルの実データバイト配列
    /// [6]ファイルパス
    /// [7]レベル情報 Dictionary<byte[],byte[]>
    /// [8]ロード(true:セーブデータ適応・false:タイトル情報を返す)
    /// [9]フラグをみつけられなかった数
    /// </summary>
    public delegate void LoadDelegate( bool isSuccess, params object[] list );

    //////////////////////////////////////////////////
    /// <summary>
    /// 削除デリゲート
    /// [0]成否
    /// [1]エラーコードorスロット番号
    /// [2]メッセージオブジェクト(失敗時)、エラーメッセージオブジェクト(失敗時)
    /// </summary>
    public delegate void DeleteDelegate( bool isSuccess, params object[] list );
    //////////////////////////////////////////////////
    /// <summary>
    /// セーブファイルステータス
    /// </summary>
    public enum SaveFileStatus
    {
        Exist,          // セーブファイルあり
        NotExist,       // ファイルなし
        Broken,         // ファイルあり/データ壊れてる
    }
    //////////////////////////////////////////////////

    #endregion


    /// <summary>
    /// セーブメイン処理
    /// </summary>
    /// <param name="slotIndex">スロット番号(0～日本語6/英語7)、自動セーブスロットにするときは ３ を指定</param>
    public static void Save( int slotIndex, SaveDelegate _Callback )
    {
        Plugins.SaveAndLoad.Save( slotIndex, _Callback );
    }

    /// <summary>
    /// ロードメイン処理
    /// </summary>
    /// <param name="slotIndex">スロット番号(0～日本語6/英語7)</param>
    public static void Load( int slotIndex, LoadDelegate _Callback )
    {
        Plugins.SaveAndLoad.Load( slotIndex, _Callback );
    }

    /// <summary>
    /// セーブデータの共通情報を返す。
    /// 調子が悪かったら、WDSlotDataManager.Instance.GetSlotInfo(int)を使ってください
    /// </summary>
    /// <returns>The save data info.</returns>
    public static SaveSlotInfo GetSaveDataInfo(int slotIndex)
    {
        return Plugins.SaveAndLoad.GetSaveDataInfo(slotIndex);
    }

    /// <summary>
    /// ゲームが起動したときに、すべてのセーブスロットを確認したいときに使用する
    /// </summary>
    /// <param name="list">白いブロックが入っているリスト</param>
    /// <param name="_Callback">コールバックデリゲード</param>
    public static void FirstGetSaveDataInfo(object[] list, LoadDelegate _Callback)
    {
        Plugins.SaveAndLoad.FirstGetSaveDataInfo(list,_Callback);
    }

    //////////////////////////////////////////////////
    // 自動セーブ
    //////////////////////////////////////////////////
    /// <summary>
    /// 続きから再開できる自動セーブがあるか調べる
    /// </summary>
    public static void IsAutoSaveContinuous( SaveDelegate _Callback )
    {
        Plugins.SaveAndLoad.IsAutoSaveContinuous(_Callback);
    }

    /// <summary>
    /// 自動セーブをそのまま保存
    /// </summary>
    /// <param name="_Callback">コールバックデリゲード</param>
    public static void ContinuedAutoSave(SaveDelegate _Callback)
    {
        Plugins.SaveAndLoad.ContinuedAutoSave(_Callback);
    }

    /// <summary>
    /// セーブデータをロードして自動セーブスロットに同じファイルサイズで上書きする。タイトルを返る時や途中でゲームデータを保存しない用（生命・繋がり石・メール等
    /// </summary>
    /// <param name="slotIndex">指定したスロット番号</param>
    /// <param name="_Callback">コールバックデリゲート[0]成功失敗</param>
    public static void CopySaveDataToAutoSaveSlot( int slotIndex, SaveDelegate _Callback )
    {
        Plugins.SaveAndLoad.CopySaveDataToAutoSaveSlot( slotIndex , _Callback );
    }

    /// <summary>
    /// セーブ系の作った一時ファイルを削除
    /// </summary>
    public static void ClearAllTempFiles()
    {
        Plugins.SaveAndLoad.ClearAllTempFiles();
    }
    //////////////////////////////////////////////////

    /// <summary>
    /// 自動セーブデータを削除し、自動セーブスロットを空き状態にする
    /// </summary>
    public static void DeleteAutoSave(DeleteDelegate _Callback)
    {
        Plugins.SaveAndLoad.DeleteAutoSave(_Callback);
    }

    /// <summary>
    /// 自動セーブデータが存在するか問い合わせる
    /// </summary>
    /// <returns>true:存在する / false:存在しない</returns>
    public static bool IsExistAutoSave()
    {
        return Plugins.SaveAndLoad.IsExistAutoSave();
    }

    /// <summary>
    /// 自動セーブファイルのステータスを取得する
    /// </summary>
    /// <returns>
    /// SaveFileStatus.Exist, 存在
    /// SaveFileStatus.NotExist, なし
    /// SaveFileStatus.Broken, バグ
    /// </returns>
    public static SaveFileStatus ExistAutoSaveFile()
    {
        return Plugins.SaveAndLoad.ExistAutoSaveFile();
    }


    /// <summary>
    /// セーブデータが存在するか問い合わせる
    /// </summary>
    /// <param name="slotIndex">調べるスロット番号</param>
    /// <returns>true:存在する / false:存在しない</returns>
    public static bool IsExistSave(int slotIndex)
    {
        return Plugins.SaveAndLoad.IsExistSave( slotIndex );
    }
    /// <summary>
    /// セーブファイルのステータスを取得する
    /// </summary>
    /// <param name="slotIndex"></param>
    /// <returns>
    /// SaveFileStatus.Exist, 存在
    /// SaveFileStatus.NotExist, なし
    /// SaveFileStatus.Broken, バグ
    /// </returns>
    public static SaveFileStatus ExistSaveFile(int slotIndex)
    {
        return Plugins.SaveAndLoad.ExistSaveFile(slotIndex);
    }

    /// <summary>
    /// セーブデータを削除する
    /// </summary>
    /// <param name="slotIndex">削除するスロット番号(0～日本語6/英語7)</param>
    /// <param name="_Callback">コールバックデリゲート</param>
    public static void DeleteSaveFile(int slotIndex, DeleteDelegate _Callback)
    {
        Plugins.SaveAndLoad.DeleteSaveFile(slotIndex, _Callback);
    }

}
