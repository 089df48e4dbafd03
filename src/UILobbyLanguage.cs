/*
 * Connects the lobby's text and voice language selectors to Global.config. OnEnable selects the
 * entries matching the saved language and voice. Update compares the selected entries with the
 * config every frame; on any difference it stores both, saves, reloads the data files and tells
 * the lobby, or the in-game inventory, to refresh its language. ShowpRestartPopup applies the same
 * change only after the user confirms in a popup.
 */
using UnityEngine;

public class UILobbyLanguage : MonoBehaviour
{
	private UILobbyLanguageVariable variable;
	public LobbySettingsBehaviour Setting;

	public UILobbyLanguageVariable Variable
	{
		get { return variable; }
		set { variable = value; }
	}

	private void Awake()
	{
		variable = GetComponent<UILobbyLanguageVariable>();
	}


	private void OnEnable()
	{
		// Entries are chosen by their userData, so the config stores language and voice values,
		// not selector indices.
		variable.V_Language.SelectByUserData(Global.config.language);
		variable.V_VoiceLanguage.SelectByUserData(Global.config.voice);
	}

	private void OnDisable()
	{
	}

	private void Update()
	{
		// Either selector changing triggers one save and one data reload for both values.
		if (Global.config.language != variable.V_Language.values[variable.V_Language.selected].userData || Global.config.voice != variable.V_VoiceLanguage.values[variable.V_VoiceLanguage.selected].userData)
		{
			Global.config.language = variable.V_Language.values[variable.V_Language.selected].userData;
			Global.config.voice = variable.V_VoiceLanguage.values[variable.V_VoiceLanguage.selected].userData;
			Global.config.Save();
			Global.LoadDataFiles();

			// The scene name decides which UI is refreshed; only the lobby path also dispatches
			// the language_change event.
			if (Application.loadedLevelName == "SceneMainLobby")
			{
				EventDispatcher.Dispatch(new EventObject("language_change"));
				LobbyBehaviour.instance.LanguageChange(null);
			}
			else
			{
				GameManager.instance.UI.inventory.LanguageChange(null);
			}
		}
	}

	private void ShowpRestartPopup()
	{
		Singleton<PopupManager>
			.Instance
			.Generate<UIPopupAlert>()
			.SetTitle(null)
			.SetMessage(Global.stringManager.GetString("UI_SYSTEM_LANGUAGE_RESET_POPUP"))
			.SetPositiveListener(Global.stringManager.GetString("COMFIRM"),()=>
			{
				// The values are read when the button is confirmed, not when the popup opens.
				Global.config.language 	= variable.V_Language.values[variable.V_Language.selected].userData;
				Global.config.voice 	= variable.V_VoiceLanguage.values[variable.V_VoiceLanguage.selected].userData;

				Global.config.Save();

				Global.LoadDataFiles();

				if (Application.loadedLevelName == "SceneMainLobby")
				{
					LobbyBehaviour.instance.LanguageChange(null);
				}
				else
				{
					GameManager.instance.UI.inventory.LanguageChange(null);
				}				
			})
			.SetNegativeListener(Global.stringManager.GetString("CANCEL"),()=>
			{})
			.Show();

		// 팝업창이 2개가 있다 - 기본팝업캔버스
		Singleton<PopupManager>.Instance.Generate<UIPopupAlert>().Variable.V_Button_Button_Positive.Select();
	}

	public void LanguageTranslation()
	{
		variable.V_Language.WSelectButtonTranslation();
		variable.V_VoiceLanguage.WSelectButtonTranslation();
	}

}
