/*
 * J21's remaining inventory pages: the mail list (rows timed by the shipped mail times, focus marks
 * mail read), the tutorial pages (paging clamps at both ends), the quit popup (Cancel stays, OK goes
 * to the lobby) and the bottom menu hints (icons, then the row laid out and centred).
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;
using static InterfaceTests;

public class InventoryPageTests
{

	static InventoryList List(Transform parent)
	{
		InventoryList list = Widget<InventoryList>("List", parent);
		list.scrollRect = Widget<ScrollRect>("Scroll", list.transform);
		list.listContent = list.scrollRect.content = Widget<RectTransform>("Content", list.scrollRect.transform);
		list.verticalLayoutGroup = list.listContent.gameObject.AddComponent<VerticalLayoutGroup>();
		GameObject row = new GameObject("Row");
		row.SetActive(false);
		InventoryMailListItem item = row.AddComponent<InventoryMailListItem>();
		item.timeText = row.AddComponent<Text>();
		item.icon = Widget<Image>("Icon", row.transform);
		list.listItemPrefab = row;
		return list;
	}

	[Fact]
	public void MailTutorialQuitPopupAndBottomMenusWork()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		GameObject ui = new GameObject("Inventory");
		ui.SetActive(false);
		InventoryBehaviour inventory = ui.AddComponent<InventoryBehaviour>();
		inventory.pages = new MonoBehaviour[0];
		inventory.quitPopup = Widget<InventoryQuitPopup>("Quit", ui.transform);
		inventory.quitPopup.settingCallback = new SettingEvent();
		inventory.quitPopup.buttonGroup = inventory.quitPopup.gameObject.AddComponent<SelectableGroup>();
		inventory.quitPopup.buttonGroup.selectAbles = new List<SelectableEx>();
		inventory.quitPopup.gameObject.SetActive(false);

		// Mail: one row per mail, timed by its position in MailTimes; the last is forced, read and shown on the mail model.
		gm.itemRenderer = Widget<ItemRendererBehaviour>("ItemRenderer");
		Global.playerInfo.mails.Clear();
		Global.playerInfo.AddMail(1);
		Global.playerInfo.AddMail(2);
		Global.playerInfo.AddMail(3);
		GameObject mailRoot = new GameObject("MailPage");
		mailRoot.SetActive(false);
		InventoryMailBehaviour mail = mailRoot.AddComponent<InventoryMailBehaviour>();
		mail.inventory = inventory;
		mail.tabMenu = Widget<InventoryTabMenu>("Tabs", mailRoot.transform);
		mail.tabMenu.tabs = new GraphicStateTransition[0];
		mail.tabMenu.selectCallback = new TabEvent();
		mail.mailList = List(mailRoot.transform);
		mail.iconRead = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		mail.ShowLastItem();
		mailRoot.SetActive(true);
		Assert.Equal(3, mail.mailList.GetItemCount());
		Assert.Equal("22:00", ((MailListItemData)mail.mailList.GetListItem(2).GetData()).timeText);
		Assert.Equal(2, InventoryCache.mailCurrentIndices[0]);
		Assert.Equal(Global.mailManager.GetMailInfo(3).desc, gm.itemRenderer.item.GetComponentInChildren<Text>().text);
		Assert.True(Global.playerInfo.mails[2].Second, "last mail read");
		Assert.False(Global.playerInfo.mails[1].Second);
		Assert.False(mail.IsShowLastItem, "forcing is one-shot");
		mail.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Up });
		Assert.True(Global.playerInfo.mails[1].Second, "focus moved up reads it");
		mail.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Down });
		mail.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Down });
		Assert.Equal(2, InventoryCache.mailCurrentIndices[0]);

		// Tutorial: page 1 of 17, Left does nothing on the first page, Right clamps at the last.
		GameObject tutRoot = new GameObject("TutorialPage");
		tutRoot.SetActive(false);
		InventoryTutorialBehaviour tutorial = tutRoot.AddComponent<InventoryTutorialBehaviour>();
		tutorial.title = Widget<Text>("Title", tutRoot.transform);
		tutorial.description = Widget<Text>("Desc", tutRoot.transform);
		tutorial.image = Widget<Image>("Image", tutRoot.transform);
		tutorial.leftButton = Widget<Button>("Left", tutRoot.transform);
		tutorial.rightButton = Widget<Button>("Right", tutRoot.transform);
		tutRoot.SetActive(true);
		Assert.Equal(Global.tutorialManager.GetTutorialInfo(1).title, tutorial.title.text);
		Assert.False(tutorial.leftButton.interactable);
		tutorial.OnClickLeftButton();
		Assert.Equal(Global.tutorialManager.GetTutorialInfo(1).title, tutorial.title.text);
		for (int i = 0; i < 20; i++)
			tutorial.OnClickRightButton();
		Assert.Equal(Global.tutorialManager.GetTutorialInfo(17).title, tutorial.title.text);
		Assert.False(tutorial.rightButton.interactable);
		Assert.True(tutorial.leftButton.interactable);

		// Bottom menus: the hint icons come from the standard set in order; a frame later the row is
		// laid out left to right and centred on its parent.
		GameObject menus = new GameObject("BottomMenus");
		menus.SetActive(false);
		menus.transform.position = new Vector3(100f, 0f, 0f);
		InventoryBottomMenusBehaviour bottom = menus.AddComponent<InventoryBottomMenusBehaviour>();
		bottom.IsShowCameraIcon = true;
		bottom.Textcamera = Widget<Text>("CamText", menus.transform);
		bottom.textmoveTap = Widget<Text>("TabText", menus.transform);
		bottom.textsubmit = Widget<Text>("SubmitText", menus.transform);
		bottom.textcancle = Widget<Text>("CancelText", menus.transform);
		bottom.spritecamera = Widget<Image>("Cam", menus.transform);
		bottom.spritemoveTap = Widget<Image>("Tab", menus.transform);
		bottom.spritesubim = Widget<Image>("Submit", menus.transform);
		bottom.spritecancle = Widget<Image>("Cancel", menus.transform);
		bottom.StentadImage = new Sprite[4];
		for (int i = 0; i < 4; i++)
			bottom.StentadImage[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		menus.SetActive(true);
		Assert.Same(bottom.StentadImage[2], bottom.spritesubim.sprite);
		Assert.Same(bottom.StentadImage[3], bottom.spritecancle.sprite);
		Host.Frames(2);
		float cam = bottom.Textcamera.transform.localPosition.x, tab = bottom.textmoveTap.transform.localPosition.x;
		float submit = bottom.textsubmit.transform.localPosition.x, cancel = bottom.textcancle.transform.localPosition.x;
		Assert.True(cam < tab && tab < submit && submit < cancel, "laid out left to right");
		Assert.Equal(-(cam + cancel) / 2f, menus.transform.localPosition.x, 3);
		// Right-down: equal labels with equal icons chain leftward from cancel at equal steps.
		menus.SetActive(false);
		bottom.direction = ARRAY_DIRECTION.DIRECTION_RIGHTDOWN;
		foreach (Text label in new[] { bottom.Textcamera, bottom.textmoveTap, bottom.textsubmit, bottom.textcancle })
			label.text = "Hint";
		menus.SetActive(true);
		Host.Frames(2);
		float step = bottom.textcancle.transform.localPosition.x - bottom.textsubmit.transform.localPosition.x;
		Assert.Equal(step, bottom.textsubmit.transform.localPosition.x - bottom.textmoveTap.transform.localPosition.x, 3);
		Assert.Equal(step, bottom.textmoveTap.transform.localPosition.x - bottom.Textcamera.transform.localPosition.x, 3);

		// Quit popup: Cancel closes it and the game stays; OK leaves for the lobby.
		ui.SetActive(true);
		inventory.OpenQuitPopup();
		Assert.True(inventory.quitPopup.gameObject.activeSelf);
		inventory.quitPopup.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.False(inventory.quitPopup.gameObject.activeSelf);
		Assert.True(ui.activeSelf);
		inventory.OpenQuitPopup();
		inventory.quitPopup.OnOk();
		inventory.quitPopup.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Submit });
		Assert.False(ui.activeSelf, "inventory closed");
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneLobbyLoader").isLoaded, 600), "lobby");
	}
}
