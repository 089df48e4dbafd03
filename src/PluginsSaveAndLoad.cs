/*
 * Abstract base for platform save back ends, which report results through SaveAndLoadManager
 * callbacks rather than return values. Slot int.MaxValue is the autosave slot, so the autosave
 * helpers just forward to the per-slot checks with that index, and slot metadata is read from
 * WDSlotDataManager rather than from the back end.
 */
using UnityEngine;
using System.Xml.Serialization;

public abstract class PluginsSaveAndLoad : MonoBehaviour
{	
	public abstract void Init();
	public abstract void Save(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback);
	public abstract void Load(int slotIndex, SaveAndLoadManager.LoadDelegate _Callback);

	public abstract void FirstGetSaveDataInfo(object[] list, SaveAndLoadManager.LoadDelegate _Callback);

	public abstract void IsAutoSaveContinuous(SaveAndLoadManager.SaveDelegate _Callback);
	public abstract void ContinuedAutoSave(SaveAndLoadManager.SaveDelegate _Callback);
	public abstract void CopySaveDataToAutoSaveSlot(int slotIndex, SaveAndLoadManager.SaveDelegate _Callback);
	public abstract void ClearAllTempFiles();

	public abstract void DeleteAutoSave(SaveAndLoadManager.DeleteDelegate _Callback);
	public bool IsExistAutoSave()
	{
		// autosave의 배열 인에 맥스벨류를 가지고 있음.
		return IsExistSave(int.MaxValue);
	}
	// bool형식의 리턴이 사용에 불편함이 있으니... SaveAndLoadManager.SaveFileStatus형식으로 반환하게 합니다.
	public SaveAndLoadManager.SaveFileStatus ExistAutoSaveFile()
	{
		return ExistSaveFile(int.MaxValue);
	}

	public abstract bool IsExistSave(int slotIndex);
	// bool형식의 리턴이 사용에 불편함이 있으니... SaveAndLoadManager.SaveFileStatus형식으로 반환하게 합니다.
	public abstract SaveAndLoadManager.SaveFileStatus ExistSaveFile(int slotIndex);

	/// <summary>
	/// Returns the metadata cached in WDSlotDataManager for the slot; no file access happens here.
	/// </summary>
	public SaveSlotInfo GetSaveDataInfo(int slotIndex)
	{
		return WDSlotDataManager.Instance.GetSlotSaveSlotInfo(slotIndex);
	}

	public abstract void DeleteSaveFile(int slotIndex, SaveAndLoadManager.DeleteDelegate _Callback);


	public abstract string GetFileName(int slotIndex);



	public abstract int SlotStringToInt(string StringSlotIndex);
}
