/*
 * J7: the save panels, in the game (SavePanelBehaviour) and in the options (SavePanelInOptionBehaviour),
 * save to a slot through the confirm popup, using up a save marker (item 40040), with the play time
 * run on in play; after a scene load, Escape reaches the open confirm popup, not the panel beneath.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SavePanelTests
{
	static GameManager Game()
	{
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager gm = go.AddComponent<GameManager>();
		GameObject ui = new GameObject("UI");
		ui.AddComponent<Canvas>().enabled = false;
		gm.UI = ui.AddComponent<GameInterface>();
		GameObject bar = new GameObject("Monologue");
		bar.AddComponent<RectTransform>();
		gm.UI.monologueMessageBar = bar.AddComponent<MonologueMessageBarBehaviour>();
		gm.UI.monologueMessageBar.text = new GameObject("Text").AddComponent<Text>();
		gm.UI.monologueMessageBar.text.gameObject.AddComponent<RectTransform>();
		gm.mouse = new GameObject("Mouse").AddComponent<MouseIcon>();
		gm.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = gm.pointCamera.gameObject.AddComponent<Camera>();
		go.SetActive(true);
		return gm;
	}

	// A slot as the panels read it: a Text or Image child for each part.
	static T Slot<T>(string name, params string[] parts) where T : Component
	{
		GameObject slot = new GameObject(name);
		foreach (string part in parts)
		{
			GameObject child = new GameObject(part);
			child.transform.SetParent(slot.transform, false);
			if (part.StartsWith("Image")) child.AddComponent<Image>(); else child.AddComponent<Text>();
		}
		return slot.AddComponent<T>();
	}

	static int opened;
	static UIPopupAlert Confirm() { return Object.FindObjectOfType<UIPopupAlert>(); }

	[Fact]
	public void OptionPanelSavesThroughConfirmUsingUpAMarker()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Game();
		opened = 0;
		EventDispatcher.AddEventListener("POPUP_OPEN", e => opened++);
		Global.playerInfo.mapID = MapType.MainBuilding1;
		// Play time stands while the game loads and runs on with each frame once it has loaded.
		Global.playerInfo.playTime = 3715.5f;
		Host.Seconds(1f);
		Stage.Player(gm);
		Host.Seconds(10f);
		Global.playerInfo.AddItem(40040, 1);
		GameObject go = new GameObject("SavePanel");
		go.SetActive(false);
		go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>();
		SavePanelInOptionBehaviour panel = go.AddComponent<SavePanelInOptionBehaviour>();
		panel.saveSlotRectTransform = new GameObject("Slots").AddComponent<RectTransform>();
		panel.uiTextMarkerCnt = new GameObject("Count").AddComponent<Text>();
		Transform slot = Slot<RectTransform>("Slot0", "Desc", "Time", "Image_pic", "Text_level").transform;
		panel.saveSlots = new[] { slot.gameObject };
		go.SetActive(true);
		Assert.Equal("--:--:--", slot.Find("Time").GetComponent<Text>().text);

		panel.OnClickSaveSlot(0);
		Assert.Equal(1, opened);
		Confirm().OnClickPositive();
		Assert.NotNull(SaveAndLoadManager.GetSaveDataInfo(0));
		Assert.Equal("01:02:05", slot.Find("Time").GetComponent<Text>().text);
		Assert.Equal("ImgSaveSlotMap2", slot.Find("Image_pic").GetComponent<Image>().sprite.name);
		Assert.Equal("Markers: 0", panel.uiTextMarkerCnt.text);
		Assert.False(Global.playerInfo.HasItem(40040));

		// No marker left: no popup.
		panel.OnClickSaveSlot(0);
		Assert.Equal(1, opened);

		// Another marker: the saved slot asks to overwrite, naming its place and time.
		Global.playerInfo.AddItem(40040, 1);
		panel.OnClickSaveSlot(0);
		Assert.Equal("Overwrite this save?\nMain building 1F 1:02:05", Confirm().GetComponent<UIPopupAlertVariable>().V_Text_Text_Content.text);
	}

	[Fact]
	public void GamePanelSavesTheSelectedTabAndCancelKeepsTheMarker()
	{
		Stage.Fresh();
		Global.Create();
		// The scene before, with its own EventSystem, shows a popup that stays up while the game scene loads.
		new GameObject("EventSystem").AddComponent<StandaloneGameInputModule>();
		CommonUtil.ShowServerErrorPopup(-9999, "Retry?");
		Host.Frame();
		UnityEngine.SceneManagement.SceneManager.LoadScene("SceneGame");
		Host.Frame();
		Game();
		Global.playerInfo.AddItem(40040, 1);
		new GameObject("EventSystem").AddComponent<StandaloneGameInputModule>();
		GameObject go = new GameObject("SavePanel");
		go.SetActive(false);
		go.AddComponent<StandaloneGameInputCaster>();
		SavePanelBehaviour panel = go.AddComponent<SavePanelBehaviour>();
		panel.canvasGroup = go.AddComponent<CanvasGroup>();
		panel.blank = new GameObject("Blank").AddComponent<Image>();
		panel.markerCount = new GameObject("Count").AddComponent<Text>();
		GameObject tabs = new GameObject("Tabs");
		tabs.SetActive(false);
		panel.tabController = tabs.AddComponent<WTabController>();
		panel.tabController.tabs = new[] { Slot<WToggle>("Slot0", "Place", "Time", "Image", "Difficulty"), Slot<WToggle>("Slot1", "Place", "Time", "Image", "Difficulty") };
		tabs.SetActive(true);
		go.SetActive(true);
		Assert.Equal(0f, Time.timeScale);

		// Escape reaches the confirm popup, not the panel beneath: the popup cancels, the panel stays.
		panel.tabController.selected = 1;
		LobbyTests.Press(KeyCode.Escape);
		Assert.Null(Confirm());
		Assert.True(go.activeSelf);
		Assert.True(Global.playerInfo.HasItem(40040));
		Assert.Null(SaveAndLoadManager.GetSaveDataInfo(1));

		panel.tabController.selected = 1;
		Confirm().OnClickPositive();
		Assert.NotNull(SaveAndLoadManager.GetSaveDataInfo(1));
		Assert.False(Global.playerInfo.HasItem(40040));
		Assert.Equal(1f, Time.timeScale);
		Host.Seconds(1f);
		Assert.False(go.activeSelf, "fades out and closes");
	}
}
