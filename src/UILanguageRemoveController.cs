using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// 언어리무브 버튼 관련 컨트롤.
/// </summary>
public class UILanguageRemoveController : MonoBehaviour
{
	/// <summary> 리소스 삭제 이벤트 </summary>
	public const string EVENT_REMOVE_SOUND_RESOURCES = "event_remove_sound_resources";

	//=========================================================================
	// 인스펙터 노출 및 내부 필드
	//=========================================================================

	/// <summary> 리무브 버튼 </summary>
	public Button uiButtonRemove;

	/// <summary> 표시중인 언어 </summary>
	public Voice language;

	#region UIMonoBehaviour Functions

	private void OnEnable()
	{
		UpdateUI();
	}

	#endregion

	/// <summary> 리무브 버튼 - 클릭 이벤트 </summary>
	public void OnClickRemoveSound()
	{
		ShowSoundResourceRemovePopup();
	}

	/// <summary> UI갱신 </summary>
	private void UpdateUI()
	{
		uiButtonRemove.gameObject.SetActive(GetVisibleRemoveButton());
	}

	/// <summary> 리무브 버튼이 보여야 하는 상황 검사 </summary>
	bool GetVisibleRemoveButton()
	{
		// 현재 표시된 언어와 게임 내 설정 언어가 동일하면 false
		if (language == (Voice)Global.config.voice)
			return false;

		// 언어에 해당하는 리소스 파일이 있으면 true
		string soundLanPath = AssetBundleConstants.SOUND_LAN_PATH[(int)language];
		for (int i = 0; i < AssetBundleConstants.SOUND_BUNDLE_NAMES.Length; i++) 
		{
			string bundleName = string.Format (AssetBundleConstants.SOUND_BUNDLE_NAMES [i], soundLanPath);
			string localFilePath1 = Path.Combine (CommonUtil.BundleDataPath (), bundleName);
			if (File.Exists (localFilePath1))
				return true;
		}

		return false;
	}

	/// <summary> 팝업 </summary>
	private void ShowSoundResourceRemovePopup()
	{
		Singleton<PopupManager>
			.Instance.Generate<UIPopupAlert>()
				.SetTitle(null)
				.SetMessage(Global.stringManager.GetString("UI_SYSTEM_LANGUAGE_DELETE_POPUP"))
				.SetPositiveListener(Global.stringManager.GetString("UI_SYSTEM_LANGUAGE_DELETE_CONFIRM"),()=>
				{
					RemoveSoundResources();
					UpdateUI();
					EventDispatcher.Dispatch(new EventObject(EVENT_REMOVE_SOUND_RESOURCES));
				})
				.SetNegativeListener(Global.stringManager.GetString("UI_SYSTEM_LANGUAGE_DELETE_CANCLE"))
				.Show();
	}

	/// <summary> 내부 저장소에 받아 놨던 현 language에 해당하는 리소소를 제거 </summary>
	void RemoveSoundResources()
	{
		// 언어 path
		string soundLanPath = AssetBundleConstants.SOUND_LAN_PATH[(int)language];

		// 지운다 - 파일들
		for (int i = 0; i < AssetBundleConstants.SOUND_BUNDLE_NAMES.Length; i++) 
		{
			string bundleName = string.Format (AssetBundleConstants.SOUND_BUNDLE_NAMES [i], soundLanPath);
			string localFilePath1 = Path.Combine (CommonUtil.BundleDataPath (), bundleName);
			if (File.Exists (localFilePath1)) 
			{
				File.Delete (localFilePath1);
			}
		}

	}
}
