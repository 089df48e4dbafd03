/*
 * More of the in-game interface: J26 the drag → touch → shake QTE loop, J23 a tap on the touch panel, the
 * interaction icon's choice and the cursors, J25 the letterbox's skip button, the bloody rect and the
 * time/location text.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InterfaceMoreTests
{
	static T Widget<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	static GameObject Panel(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void QteLoopGoesFromDragToTouchToShakeAndBack()
	{
		Stage.Fresh();
		Global.Create();
		GameObject root = Panel("QuickTimeEvent");
		QuickTimeEventManager manager = root.AddComponent<QuickTimeEventManager>();
		manager._drag_panel = Panel("Drag");
		manager._drop_panel = Panel("Drop");
		manager._touch_panel = Panel("Touch");
		manager._shake_panel = Panel("Shake");
		DropUIBehaviour drop = manager._drop_panel.AddComponent<DropUIBehaviour>();
		drop._container_image = Widget<Image>("Container", drop.transform);
		drop._receiving_image = Widget<Image>("Receiving", drop.transform);
		drop._info_text = Widget<Text>("Info", drop.transform);
		TouchQTEBehaviour touch = Widget<TouchQTEBehaviour>("Button", manager._touch_panel.transform);
		ShakeQTEBehaviour shake = Widget<ShakeQTEBehaviour>("Phone", manager._shake_panel.transform);
		root.SetActive(true);

		Host.Seconds(4.5f);
		Assert.False(manager._drag_panel.activeSelf);
		Host.Seconds(0.7f);
		Assert.True(manager._drag_panel.activeSelf && manager._drop_panel.activeSelf, "drag shown after 5 s");

		// A dropped object without a sprite is not taken; one with a sprite ends the drag.
		Image dragged = Widget<Image>("Dragged");
		PointerEventData data = new PointerEventData(null) { pointerDrag = dragged.gameObject };
		drop.OnDrop(data);
		Assert.True(manager._drop_panel.activeSelf);
		dragged.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		drop.OnDrop(data);
		Assert.False(manager._drag_panel.activeSelf || manager._drop_panel.activeSelf);
		Assert.True(manager._touch_panel.activeSelf);

		for (int i = 0; i < 9; i++) touch.on_click();
		Assert.True(manager._touch_panel.activeSelf);
		touch.on_click();
		Assert.False(manager._touch_panel.activeSelf);
		Assert.True(manager._shake_panel.activeSelf);

		// Eleven strong shakes complete it (the counter starts at 0); weak ones do not count.
		Host.SetAcceleration(new Vector3(2f, 0f, 0f));
		Host.Frames(20);
		Assert.True(manager._shake_panel.activeSelf);
		Host.SetAcceleration(new Vector3(4f, 0f, 0f));
		Host.Frames(10);
		Assert.True(manager._shake_panel.activeSelf, "ten shakes are not enough");
		Host.Frames(2);
		Host.SetAcceleration(Vector3.zero);
		Assert.False(manager._shake_panel.activeSelf);
		Assert.True(manager._drag_panel.activeSelf && manager._drop_panel.activeSelf, "back to drag");
	}

	// What an event-graph object does with the Trigger message: counts it.
	class Triggered : MonoBehaviour
	{
		public int count;
		void Trigger() { count++; }
	}

	static IconBehaviour Icon(string name, Transform parent, Vector3 position)
	{
		IconBehaviour icon = Widget<IconBehaviour>(name, parent);
		icon.transform.position = position;
		icon.icon = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		return icon;
	}

	[Fact]
	public void TapTriggersTheObjectInFrontAndTheIconShowsTheBestOne()
	{
		Stage.Fresh();
		Global.Create();
		IconBehaviour.icons.Clear();
		GameManager gm = Stage.Game();
		gm.mouse = Widget<MouseIcon>("Mouse");
		gm.mouse.image = Widget<Image>("Pointer", gm.mouse.transform);
		gm.mouse.icons = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) };
		PlayerBehaviour player = Stage.Player(gm);
		GameObject point = Panel("PointCamera");
		gm.pointCamera = point.AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = point.AddComponent<Camera>();
		point.AddComponent<PointCameraObserveViewBehaviour>();
		point.SetActive(true);
		gm.UI.tutorial = Panel("Tutorial").AddComponent<UITutorial>();
		gm.UI.tutorial.panel = Panel("TutorialPanel");
		Transform eye = gm.mainCamera.camera.transform;

		GameObject box = new GameObject("Box");
		box.tag = "EventTrigger";
		box.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
		box.transform.position = eye.position + eye.forward * 1.2f;
		Triggered triggered = box.AddComponent<Triggered>();
		GameObject dial = new GameObject("Dial");
		dial.tag = "DragObject";
		dial.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
		dial.transform.position = eye.position + eye.forward * 1.2f + eye.right * 0.5f;
		dial.AddComponent<DragObjectBehaviour>().bIsDial = true;

		TouchPanelBehaviour panel = Widget<TouchPanelBehaviour>("TouchPanel");
		panel.enableDragObject = true;
		Host.Frame();
		PointerEventData tap = new PointerEventData(null) { button = PointerEventData.InputButton.Left, pointerId = 1,
			position = gm.mainCamera.camera.WorldToScreenPoint(box.transform.position) };
		panel.OnPointerDown(tap);
		Assert.Equal(1, triggered.count);
		Assert.Equal(TouchPanelBehaviour.TouchObjectType.EventTrigger, panel.touchedObjectType);
		panel.OnPointerUp(tap);
		// With the tutorial open a tap triggers nothing.
		gm.UI.tutorial.panel.SetActive(true);
		panel.OnPointerDown(tap);
		Assert.Equal(1, triggered.count);
		panel.OnPointerUp(tap);
		gm.UI.tutorial.panel.SetActive(false);

		// Grabbing a dial shows the grip on the pointer and the cursor (loaded once: one warning, no image).
		tap.position = gm.mainCamera.camera.WorldToScreenPoint(dial.transform.position);
		panel.OnPointerDown(tap);
		Assert.Equal(TouchPanelBehaviour.TouchObjectType.DragObject, panel.touchedObjectType);
		panel.OnBeginDrag(tap);
		panel.OnBeginDrag(tap);
		Assert.Same(gm.mouse.icons[1], gm.mouse.image.sprite);
		Assert.Equal(1, Host.Log.FindAll(l => l.Contains("Cursor image not found : DialGrip")).Count);
		panel.OnPointerUp(tap);

		// The interaction icon picks the icon nearest the view's centre, the item's icon once it is held.
		player.enabled = false;
		Host.Frame();
		box.transform.position = eye.position + eye.forward * 1.2f;
		GameObject ui = Panel("InteractiveIcon");
		InteractiveIconBehaviour shown = gm.UI.interactiveIcon = ui.AddComponent<InteractiveIconBehaviour>();
		shown.dummy = new GameObject("Dummy");
		shown.image = Widget<Image>("Image", shown.dummy.transform);
		shown.line = Widget<RectTransform>("Line", shown.dummy.transform);
		shown.text = Widget<Text>("Text", shown.line);
		IconBehaviour centre = Icon("CentreIcon", box.transform, box.transform.position);
		centre.text = "UI_CINEMA_BUTTON_SKIP";
		centre.requiredItemID = 30020;
		centre.enabledIcon = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		IconBehaviour side = Icon("SideIcon", new GameObject("Side").transform, eye.position + eye.forward * 1.2f - eye.right * 0.3f);
		ui.SetActive(true);
		Host.Frames(10);
		Assert.Same(centre, shown.currIcon);
		Assert.Same(centre.icon, shown.image.sprite);
		Assert.Equal("Skip", shown.text.text);
		Global.playerInfo.AddItem(30020, 1);
		Host.Frames(2);
		Assert.Same(centre.enabledIcon, shown.image.sprite);
		box.SetActive(false);
		Host.Frames(10);
		Assert.Same(side, shown.currIcon);
		Assert.Same(side.icon, shown.image.sprite);
	}
}
