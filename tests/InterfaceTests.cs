/*
 * The in-game interface: J26 the keyboard QTE started by GameManager, J22 the tutorial popup (not while loading or in a cut scene),
 * J25 HUD text (dialog captions from the Dialog_* tables, the monologue bar, the time-attack alarm),
 * J23 a click through the virtual pad, J26 the touch QTE's drop target ending it through QteManager,
 * J21 the backpack listing a tab's items and using a consumable.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests
{
	/// <summary>
	/// Creates a named object with one component. A parent is attached with worldPositionStays
	/// false, so the child keeps an identity local transform. Being active, its Awake runs at once.
	/// InterfaceMoreTests reaches it through a static using.
	/// </summary>
	internal static T Widget<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Creates the object inactive, so the component does nothing until something activates it.
	/// </summary>
	static T Waiting<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void KeyboardQtePassesOnTheRightKeyAndFailsOnAWrongOne()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		// The QTE panel is built active, given an empty gauge array and two unset Pounding slots,
		// then deactivated before GameManager is given it.
		QteEventBehaviour qte = Widget<QteEventBehaviour>("QtePanel");
		qte.leftButton = Widget<Animator>("Left", qte.transform);
		qte.Poundings = new Animator[2];
		qte.gauges = new Image[0];
		qte.gameObject.SetActive(false);
		gm.UI.qtePanel = qte;

		// Three frames after StartQTE the panel runs and shows its left button.
		gm.StartQTE(GameManager.QTE.PressLeft);
		Host.Frames(3);
		Assert.True(qte.isRun);
		Assert.True(qte.leftButton.gameObject.activeSelf);
		// Holding the configured left key for two frames ends the run with a pass.
		Host.SetKey((KeyCode)Global.config.keyLeft, true);
		Host.Frames(2);
		Host.SetKey((KeyCode)Global.config.keyLeft, false);
		Assert.False(qte.isRun);
		Assert.True(qte.result);
		// After 3.2 s the end fade has finished and the panel object is hidden.
		Host.Seconds(3.2f);
		Assert.False(qte.gameObject.activeSelf, "hidden after the end fade");

		gm.StartQTE(GameManager.QTE.PressLeft);
		Host.Frames(3);
		// The right key during a PressLeft QTE ends the run with a failed result.
		Host.SetKey((KeyCode)Global.config.keyRight, true);
		Host.Frames(2);
		Assert.False(qte.isRun);
		Assert.False(qte.result);
	}

	[Fact]
	public void TutorialShowsKeyboardTextPausesAndResumesOnEscape()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		gm.mouse = Widget<MouseIcon>("Mouse");
		PlayerBehaviour player = Stage.Player(gm, null, false);
		// The cast a cut scene's end brings back, waiting inactive.
		gm.dalSu = Waiting<SecurityGuardBehaviour>("DalSu");
		gm.bonGu = Waiting<SecurityGuardBehaviour>("BonGu");
		gm.sungA = Waiting<SungABehaviour>("SungA");
		gm.soYoung = Waiting<CharacterBehaviour>("SoYoung");
		gm.jiHyeon = Waiting<CharacterBehaviour>("JiHyeon");
		gm.minJi = Waiting<CharacterBehaviour>("MinJi");
		SceneFlowTests.Fader();
		// The tutorial root stays inactive until its panel, texts, image, close button and back
		// panel are all assigned.
		GameObject root = new GameObject("Tutorial");
		root.SetActive(false);
		UITutorial tutorial = root.AddComponent<UITutorial>();
		tutorial.panel = new GameObject("Panel");
		tutorial.panel.transform.SetParent(root.transform, false);
		tutorial.title = Widget<Text>("Title", tutorial.panel.transform);
		tutorial.description = Widget<Text>("Desc", tutorial.panel.transform);
		tutorial.image = Widget<Image>("Image", tutorial.panel.transform);
		tutorial.uiButtonClose = Widget<Button>("Close", tutorial.panel.transform);
		tutorial.BackPanel = new GameObject("Back");
		root.SetActive(true);

		// Sent while the level loads, then during a cut scene: neither shows, nor keeps the cursor or the input lock.
		tutorial.TRG_ShowTutorial(new EventTriggerMessage { intParam = 1 });
		Assert.False(tutorial.IsShowTutorial());
		Assert.False(Cursor.visible || player.ignoreInput);
		// Loading ends here; the next attempt is sent from inside a cut scene.
		gm.OnLoadingCompleted();
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		// A SendMessage node that calls TRG_ShowTutorial on the tutorial root with parameter 1,
		// then goes to "end".
		EventNode tell = new EventNode { id = "tell", nodeType = EventNodeType.SendMessage, targetObjectType = EventTargetObjectType.GameObject, objectParam = root,
			stringParam1 = "TRG_ShowTutorial", intParam1 = 1, nextNode = new[] { "end", null, null } };
		// The graph runs entry (on trigger) → start cut scene → tell → end cut scene. Each node's
		// nextNode has three slots and the chain uses the first.
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new[] { "start", null, null } },
			new EventNode { id = "start", nodeType = EventNodeType.CutScene, intParam1 = (int)EventCutSceneType.Start, boolParam = true, nextNode = new[] { "tell", null, null } }, tell,
			new EventNode { id = "end", nodeType = EventNodeType.CutScene, intParam1 = (int)EventCutSceneType.End, nextNode = new string[3] } };
		trigger.Trigger();
		// Waits up to 300 frames for the graph to finish.
		Assert.True(Host.Until(() => !trigger.isBusy, 300), "cut scene ends");
		Assert.False(tutorial.IsShowTutorial());
		Assert.False(Cursor.visible || player.ignoreInput);
		// The player walks and turns again.
		Vector3 at = player.transform.position;
		float yaw = player.transform.eulerAngles.y;
		Host.SetKey((KeyCode)Global.config.keyForward, true);
		Host.SetAxis("Mouse X", 1f);
		Host.Frames(30);
		Host.SetKey((KeyCode)Global.config.keyForward, false);
		Host.SetAxis("Mouse X", 0f);
		Assert.True((player.transform.position - at).magnitude > 0.5f, "walks");
		Assert.NotEqual(yaw, player.transform.eulerAngles.y);

		// Outside loading and cut scenes, the same message shows tutorial 1, sets time scale to 0
		// and locks player input.
		tutorial.TRG_ShowTutorial(new EventTriggerMessage { intParam = 1 });
		Assert.True(tutorial.IsShowTutorial());
		Assert.Equal("tutorial_01", tutorial.image.sprite.texture.name);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.ignoreInput);
		// The keyboard description is filled in only after a frame.
		Host.Frame();
		Assert.Equal("Keyboard: how to play, part 1.", tutorial.description.text);

		// One frame of Escape closes the tutorial and restores time scale 1 and player input.
		Host.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Host.SetKey(KeyCode.Escape, false);
		Assert.False(tutorial.IsShowTutorial());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.ignoreInput);
	}

	[Fact]
	public void HudShowsCaptionsMonologueHidesAndAlarmCallsBackAtZero()
	{
		Stage.Fresh();
		Global.Create();
		DialogCaptionManager captions = Widget<DialogCaptionManager>("DialogCaption");
		captions._caption_text = Widget<Text>("Caption", captions.transform);
		captions._selection = new GameObject("Selection");
		captions._selection_text_1 = Widget<Text>("Choice1", captions._selection.transform);
		captions._selection_text_2 = Widget<Text>("Choice2", captions._selection.transform);
		// Caption 1 fills the text; -1 hides the caption object.
		captions.update_caption_info(1);
		Assert.Equal("Is anyone there?", captions._caption_text.text);
		captions.update_caption_info(-1);
		Assert.False(captions._caption_text.gameObject.activeSelf);
		// Selection 1 fills both choice texts.
		captions.update_dialog_selection(1);
		Assert.Equal("Run!", captions._selection_text_1.text);
		Assert.Equal("Hide!", captions._selection_text_2.text);

		GameObject bar = new GameObject("Monologue");
		bar.AddComponent<RectTransform>();
		Animator animator = bar.AddComponent<Animator>();
		MonologueMessageBarBehaviour monologue = bar.AddComponent<MonologueMessageBarBehaviour>();
		monologue.text = Widget<Text>("Text", bar.transform);
		monologue.showStateName = "Show";
		monologue.hideStateName = "Hide";
		// SetText starts the Show state; at 4.5 s the bar has not switched to Hide, and by 5.2 s
		// it has.
		monologue.SetText("Where am I?");
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Show"));
		Host.Seconds(4.5f);
		Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"));
		Host.Seconds(0.7f);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"), "hidden after 5 s");

		TimeAttackAlarmBehaviour alarm = Widget<TimeAttackAlarmBehaviour>("TimeAttack");
		alarm.text = Widget<Text>("Clock", alarm.transform);
		int called = 0;
		// A 2 s alarm reads "0:01" after 1 s, with the callback not yet run.
		alarm.Show(2f, () => called++);
		Host.Seconds(1f);
		Assert.Equal("0:01", alarm.text.text);
		Assert.Equal(0, called);
		// Past zero the callback runs exactly once and the alarm turns off.
		Host.Seconds(1.2f);
		Assert.Equal(1, called);
		Assert.False(alarm.isOn);
	}

	// What an event-graph object does with the Trigger message: counts it.
	class Triggered : MonoBehaviour
	{
		public int count;
		void Trigger() { count++; }
	}

	[Fact]
	public void ClickTriggersTheObjectInFrontWithinTouchDistance()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		PlayerBehaviour player = Stage.Player(gm);
		GameObject box = new GameObject("Box");
		box.tag = "EventTrigger";
		box.AddComponent<BoxCollider>();
		Triggered triggered = box.AddComponent<Triggered>();
		Vector3 eye = gm.mainCamera.camera.transform.position;
		box.transform.position = eye + gm.mainCamera.camera.transform.forward * 1.2f;

		// Press and release fall on separate frames; the box at 1.2 m counts one trigger.
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal(1, triggered.count);

		// Beyond touch distance (1.5 m) the ray hits but the click is ignored.
		box.transform.position = eye + gm.mainCamera.camera.transform.forward * 3f;
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal(1, triggered.count);
	}

	[Fact]
	public void TouchQteEndsOnDropWithTheDraggedItemsVerdict()
	{
		Stage.Fresh();
		QteManager manager = Widget<QteManager>("QteManager");
		QteDropBehaviour drop = Widget<QteDropBehaviour>("DropPanel", manager.transform);
		// The drop panel accepts item 30020, so a drag carrying that ID passes, and the manager
		// closes the panel.
		drop.set_correct_id(30020);
		QteDragBehaviour drag = Widget<QteDragBehaviour>("Icon");
		drag.itemID = 30020;
		PointerEventData data = new PointerEventData(null) { pointerDrag = drag.gameObject };

		drop.OnDrop(data);
		Assert.True(manager.result);
		Assert.False(drop.gameObject.activeSelf, "panel closed");

		// The panel is reopened and given a different item ID, so the verdict becomes a fail.
		drop.gameObject.SetActive(true);
		drag.itemID = 30000;
		drop.OnDrop(data);
		Assert.False(manager.result);
		// A late report with no panel open leaves the verdict as it was.
		manager.complete_qte(true, QteManager.qte_swipe.swipe_none);
		Assert.False(manager.result);
	}

	[Fact]
	public void ButtonMashQteWaitsWhileTheGameIsPaused()
	{
		Stage.Fresh();
		QteManager manager = Widget<QteManager>("QteManager");
		QteButtonClickBehaviour mash = Widget<QteButtonClickBehaviour>("ClickPanel", manager.transform);
		mash._left_button = Widget<Image>("Left", mash.transform);
		mash._right_button = Widget<Image>("Right", mash.transform);
		mash._left_bg = Widget<Image>("LeftBg", mash.transform);
		mash._right_bg = Widget<Image>("RightBg", mash.transform);
		// Half a second of normal time lets the mash panel start before the pause.
		Host.Seconds(0.5f);
		// A popup pauses the game (time scale 0): the points neither drain nor time out meanwhile.
		Time.timeScale = 0f;
		// Sixty paused frames leave the panel open and the points at 50.
		Host.Frames(60);
		Assert.True(mash.gameObject.activeSelf);
		Assert.Equal(50, mash._current_point);
		Time.timeScale = 1f;
		// From 50 points, four left presses and a frame win the QTE and close the panel.
		for (int i = 0; i < 4; i++) mash.Left_add_point();
		Host.Frame();
		Assert.True(manager.result && !mash.gameObject.activeSelf);
	}

	[Fact]
	public void BackpackListsTheTabsItemsAndUsingAFirstAidKitHealsAndRemovesIt()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		gm.UI.itemIcons = new Sprite[0];
		gm.itemRenderer = Widget<ItemRendererBehaviour>("ItemRenderer");
		gm.itemRenderer.camera = Widget<Camera>("ItemCamera", gm.itemRenderer.transform);
		// The item list is rebuilt from scratch. Tab 2 is selected with list index -1; its list
		// then holds two of the three items and selects 30020, as the assertions show.
		Global.playerInfo.items.Clear();
		Global.playerInfo.AddItem(30000, 2);
		Global.playerInfo.AddItem(10230, 1);
		Global.playerInfo.AddItem(30020, 1);
		Global.playerInfo.curHP = 10f;
		InventoryCache.backPackTabMenuCurrentIndex = 2;
		InventoryCache.backPackListCurrentIndices[2] = -1;

		GameObject root = new GameObject("Backpack");
		root.SetActive(false);
		InventoryBackpackBehaviour backpack = root.AddComponent<InventoryBackpackBehaviour>();
		backpack.tabMenu = Widget<InventoryTabMenu>("Tabs", root.transform);
		// No tab graphics and a fresh callback, so the tab menu has nothing to draw.
		backpack.tabMenu.tabs = new GraphicStateTransition[0];
		backpack.tabMenu.selectCallback = new TabEvent();
		InventoryList list = backpack.inventoryList = Widget<InventoryList>("List", root.transform);
		list.scrollRect = Widget<ScrollRect>("Scroll", list.transform);
		list.listContent = list.scrollRect.content = Widget<RectTransform>("Content", list.scrollRect.transform);
		list.verticalLayoutGroup = list.listContent.gameObject.AddComponent<VerticalLayoutGroup>();
		// The row prefab is inactive and carries the list item and its Image.
		GameObject row = new GameObject("Row");
		row.SetActive(false);
		row.AddComponent<InventoryBackpackListItem>().dataImage = row.AddComponent<Image>();
		list.listItemPrefab = row;
		backpack.itemName = Widget<Text>("Name", root.transform);
		backpack.itemQuantity = Widget<Text>("Quantity", root.transform);
		backpack.itemUse = new GameObject("Use");
		root.SetActive(true);

		Assert.Equal(2, list.GetItemCount());
		Assert.Equal("First aid kit", backpack.itemName.text);
		Assert.Equal(30020, gm.itemRenderer.curID);
		// Submit uses the selected first aid kit. It plays its sound, raises HP from 10 to 100,
		// removes the item, and moves the selection to the bandages, held ×2.
		backpack.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Submit });
		Assert.Single(SoundTests.Playing("SFX_Item_FirstAidKit_Use"));
		Assert.Equal(100f, Global.playerInfo.curHP);
		Assert.Equal(1, list.GetItemCount());
		Assert.DoesNotContain(Global.playerInfo.items, p => p.First == 30020);
		Assert.Equal("Bandage", backpack.itemName.text);
		Assert.Equal("Quantity : 2", backpack.itemQuantity.text);
		// Closing the backpack keeps tab 2 in the inventory cache.
		root.SetActive(false);
		Assert.Equal(2, InventoryCache.backPackTabMenuCurrentIndex);
		// Reopening with no item renderer must get through a frame without throwing.
		gm.itemRenderer = null; // a scene without the item view
		root.SetActive(true);
		Host.Frame();
		root.SetActive(false);
	}
}
