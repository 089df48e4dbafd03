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
using static InterfaceTests;

public class InterfaceMoreTests
{

	/// <summary>
	/// Builds the object inactive, so components added to it wait for activation before their Awake
	/// and OnEnable run, and the test can wire every field first.
	/// </summary>
	static GameObject Panel(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void QteLoopGoesFromDragToTouchToShakeAndBack()
	{
		// Every test here starts by resetting the stage and recreating the global data, so state
		// from an earlier test does not carry over.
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
		// Activating the root only after all four panels and the drop target's widgets are
		// assigned lets the manager start with a complete setup.
		root.SetActive(true);

		// The drag phase is still hidden at 4.5 s and shown by 5.2 s, which brackets the 5 s
		// delay.
		Host.Seconds(4.5f);
		Assert.False(manager._drag_panel.activeSelf);
		Host.Seconds(0.7f);
		Assert.True(manager._drag_panel.activeSelf && manager._drop_panel.activeSelf, "drag shown after 5 s");

		// A dropped object without a sprite is not taken; one with a sprite ends the drag.
		Image dragged = Widget<Image>("Dragged");
		// The event has no event system; OnDrop reads only pointerDrag, the dragged Image's
		// object.
		PointerEventData data = new PointerEventData(null) { pointerDrag = dragged.gameObject };
		drop.OnDrop(data);
		Assert.True(manager._drop_panel.activeSelf);
		dragged.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		drop.OnDrop(data);
		Assert.False(manager._drag_panel.activeSelf || manager._drop_panel.activeSelf);
		Assert.True(manager._touch_panel.activeSelf);

		// Nine clicks leave the touch panel up. The tenth ends the touch phase and moves the loop
		// to the shake panel.
		for (int i = 0; i < 9; i++) touch.on_click();
		Assert.True(manager._touch_panel.activeSelf);
		touch.on_click();
		Assert.False(manager._touch_panel.activeSelf);
		Assert.True(manager._shake_panel.activeSelf);

		// Eleven strong shakes complete it (the counter starts at 0); weak ones do not count.
		Host.SetAcceleration(new Vector3(2f, 0f, 0f));
		Host.Frames(20);
		Assert.True(manager._shake_panel.activeSelf);
		// At 4 each frame counts as a strong shake; ten of them are one short of the needed count.
		Host.SetAcceleration(new Vector3(4f, 0f, 0f));
		Host.Frames(10);
		Assert.True(manager._shake_panel.activeSelf, "ten shakes are not enough");
		// The two extra strong frames pass the count, so the shake panel closes and the loop
		// restarts at drag.
		Host.Frames(2);
		// Acceleration is reset before asserting, so no further frames see a shake.
		Host.SetAcceleration(Vector3.zero);
		Assert.False(manager._shake_panel.activeSelf);
		Assert.True(manager._drag_panel.activeSelf && manager._drop_panel.activeSelf, "back to drag");
	}

	// What an event-graph object does with the Trigger message: counts it.
	class Triggered : MonoBehaviour
	{
		public int count;
		/// <summary>
		/// Private and called by nothing in the class, so it is reached only by name through
		/// Unity's message dispatch.
		/// </summary>
		void Trigger() { count++; }
	}

	/// <summary>
	/// Makes an IconBehaviour at a world position under a parent and gives it a 4×4 sprite, which
	/// the interaction icon later copies.
	/// </summary>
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
		// The icon list is static and shared, so it is cleared to keep icons from earlier tests
		// out of the choice.
		IconBehaviour.icons.Clear();
		GameManager gm = Stage.Game();
		gm.mouse = Widget<MouseIcon>("Mouse");
		gm.mouse.image = Widget<Image>("Pointer", gm.mouse.transform);
		// Two cursor sprites are supplied; the one at index 1 is what the pointer must show while
		// a dial is gripped.
		gm.mouse.icons = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) };
		PlayerBehaviour player = Stage.Player(gm);
		// The point camera is built inactive, given its camera and observe view, then activated
		// with those fields set.
		GameObject point = Panel("PointCamera");
		gm.pointCamera = point.AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = point.AddComponent<Camera>();
		point.AddComponent<PointCameraObserveViewBehaviour>();
		point.SetActive(true);
		// The tutorial panel starts hidden; its active state is what later blocks taps.
		gm.UI.tutorial = Panel("Tutorial").AddComponent<UITutorial>();
		gm.UI.tutorial.panel = Panel("TutorialPanel");
		Transform eye = gm.mainCamera.camera.transform;

		GameObject box = new GameObject("Box");
		box.tag = "EventTrigger";
		box.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
		// The box sits 1.2 m straight ahead of the main camera, so a tap at its screen point hits
		// it.
		box.transform.position = eye.position + eye.forward * 1.2f;
		Triggered triggered = box.AddComponent<Triggered>();
		GameObject dial = new GameObject("Dial");
		dial.tag = "DragObject";
		dial.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
		// The dial is 0.5 m to the right of the box, far enough that a tap on it misses the 0.2 m
		// box.
		dial.transform.position = eye.position + eye.forward * 1.2f + eye.right * 0.5f;
		dial.AddComponent<DragObjectBehaviour>().bIsDial = true;

		TouchPanelBehaviour panel = Widget<TouchPanelBehaviour>("TouchPanel");
		panel.enableDragObject = true;
		// Lets the new components run one frame before the first tap.
		Host.Frame();
		PointerEventData tap = new PointerEventData(null) { button = PointerEventData.InputButton.Left, pointerId = 1,
			position = gm.mainCamera.camera.WorldToScreenPoint(box.transform.position) };
		// The count is already 1 before pointer-up, so the trigger fires on pointer-down, and the
		// touched type is recorded then.
		panel.OnPointerDown(tap);
		Assert.Equal(1, triggered.count);
		Assert.Equal(TouchPanelBehaviour.TouchObjectType.EventTrigger, panel.touchedObjectType);
		panel.OnPointerUp(tap);
		// With the tutorial open a tap triggers nothing.
		gm.UI.tutorial.panel.SetActive(true);
		// With the tutorial panel active, the same tap leaves the count at 1.
		panel.OnPointerDown(tap);
		Assert.Equal(1, triggered.count);
		panel.OnPointerUp(tap);
		gm.UI.tutorial.panel.SetActive(false);

		// Grabbing a dial shows the grip on the pointer and the cursor (loaded once: one warning, no image).
		tap.position = gm.mainCamera.camera.WorldToScreenPoint(dial.transform.position);
		panel.OnPointerDown(tap);
		Assert.Equal(TouchPanelBehaviour.TouchObjectType.DragObject, panel.touchedObjectType);
		// Calling BeginDrag twice checks that the cursor lookup happens once: the log holds a
		// single not-found warning.
		panel.OnBeginDrag(tap);
		panel.OnBeginDrag(tap);
		Assert.Same(gm.mouse.icons[1], gm.mouse.image.sprite);
		Assert.Equal(1, Host.Log.FindAll(l => l.Contains("Cursor image not found : DialGrip")).Count);
		panel.OnPointerUp(tap);

		// The interaction icon picks the icon nearest the view's centre, the item's icon once it is held.
		player.enabled = false;
		Host.Frame();
		// Puts the box straight ahead of the current view again after the frame that ran with the
		// player disabled.
		box.transform.position = eye.position + eye.forward * 1.2f;
		GameObject ui = Panel("InteractiveIcon");
		InteractiveIconBehaviour shown = gm.UI.interactiveIcon = ui.AddComponent<InteractiveIconBehaviour>();
		shown.dummy = new GameObject("Dummy");
		shown.image = Widget<Image>("Image", shown.dummy.transform);
		shown.line = Widget<RectTransform>("Line", shown.dummy.transform);
		shown.text = Widget<Text>("Text", shown.line);
		// The centre icon hangs on the box, at its position, so it is nearest the view's centre.
		// Its text key is shown as "Skip". Holding item 30020 switches its sprite to enabledIcon.
		IconBehaviour centre = Icon("CentreIcon", box.transform, box.transform.position);
		centre.text = "UI_CINEMA_BUTTON_SKIP";
		centre.requiredItemID = 30020;
		centre.enabledIcon = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		// The side icon is 0.3 m to the left under its own parent, so hiding the box leaves it as
		// the only candidate.
		IconBehaviour side = Icon("SideIcon", new GameObject("Side").transform, eye.position + eye.forward * 1.2f - eye.right * 0.3f);
		ui.SetActive(true);
		Host.Frames(10);
		Assert.Same(centre, shown.currIcon);
		Assert.Same(centre.icon, shown.image.sprite);
		Assert.Equal("Skip", shown.text.text);
		// Once the required item is added, two frames are enough for the shown sprite to switch to
		// the enabled one.
		Global.playerInfo.AddItem(30020, 1);
		Host.Frames(2);
		Assert.Same(centre.enabledIcon, shown.image.sprite);
		// Deactivating the box also hides its child centre icon, so the choice falls to the side
		// icon.
		box.SetActive(false);
		Host.Frames(10);
		Assert.Same(side, shown.currIcon);
		Assert.Same(side.icon, shown.image.sprite);
	}

	[Fact]
	public void PadDragsAnObjectOnlyWhileSelectIsHeld()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		gm.mouse = Widget<MouseIcon>("Mouse");
		Stage.Player(gm);
		GameObject point = Panel("PointCamera");
		gm.pointCamera = point.AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = point.AddComponent<Camera>();
		point.SetActive(true);
		GameObject piece = new GameObject("Piece");
		piece.tag = "DragObject";
		piece.transform.position = new Vector3(5f, 1f, 5f);
		piece.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
		DragObjectBehaviour drag = piece.AddComponent<DragObjectBehaviour>();
		drag.minPosition = piece.transform.position - Vector3.one;
		drag.maxPosition = piece.transform.position + Vector3.one;
		TouchPanelBehaviour panel = Widget<TouchPanelBehaviour>("TouchPanel");
		// The point camera observes the piece, so a pointer at the screen centre is on it.
		gm.pointCamera.StartPointCameraToObserver(piece.transform, true, 1f, Vector2.zero, Vector2.zero, Vector2.zero, 1f, false);
		Host.SetMouse(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		// The stick is held fully right for the whole test; only the select key decides whether it
		// moves the piece.
		Host.SetAxis(Global.config.joypadHorizontal, 1f);
		// The pointer on the piece grabs nothing until select is held; then the stick moves it every frame.
		Host.Frames(3);
		// Three frames without select leave the piece exactly where it was placed.
		Assert.Equal(new Vector3(5f, 1f, 5f), piece.transform.position);
		Host.SetKey((KeyCode)Global.config.joypadSelect, true);
		// With select held, each of the four frames reports a dragged object and moves the piece
		// to a larger x.
		for (int i = 0; i < 4; i++)
		{
			float x = piece.transform.position.x;
			Host.Frame();
			Assert.Equal(TouchPanelBehaviour.TouchObjectType.DragObject, panel.JoyStickObjectType);
			Assert.True(piece.transform.position.x > x);
		}
		// Releasing select clears the joystick's object type after one frame.
		Host.SetKey((KeyCode)Global.config.joypadSelect, false);
		Host.Frame();
		Assert.Equal(TouchPanelBehaviour.TouchObjectType.None, panel.JoyStickObjectType);
	}

	[Fact]
	public void LetterboxSkipsOnlyOnceItsButtonShowsAndHudOverlaysFollowHpAndTime()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		Stage.Player(gm);
		GameObject box = Panel("LetterBox");
		LetterBoxBehaviour letterbox = gm.UI.letterbox = box.AddComponent<LetterBoxBehaviour>();
		letterbox._top_image = Widget<Image>("Top", box.transform);
		letterbox._bottom_image = Widget<Image>("Bottom", box.transform);
		letterbox._skip_button = Widget<Button>("Skip", box.transform);
		// The skip button starts hidden; it must appear only once the bars have faded in.
		letterbox._skip_button.gameObject.SetActive(false);
		letterbox._skip_text = Widget<Text>("SkipText", box.transform);
		letterbox._ending_info = new GameObject("EndingInfo");
		box.SetActive(true);
		Host.Frame();
		Assert.Equal("Skip", letterbox._skip_text.text);
		// The proceed flag on the message reports whether the letterbox took the cancel as a skip.
		InputEventMessage cancel = new InputEventMessage { type = InputEventType.Cancel };
		letterbox.SendMessage("OnInputEvent", cancel);
		Assert.False(cancel.proceed, "no skip while the bars fade in");
		// By 1.1 s the top bar is fully black and the skip button is up, so the same cancel is now
		// accepted.
		Host.Seconds(1.1f);
		Assert.Equal(Color.black, letterbox._top_image.color);
		Assert.True(letterbox._skip_button.gameObject.activeSelf);
		letterbox.SendMessage("OnInputEvent", cancel);
		Assert.True(cancel.proceed);
		// Deactivating the letterbox also hides the ending info.
		box.SetActive(false);
		Assert.False(letterbox._ending_info.activeSelf);

		// Three blood images split 100 HP in quarters: at 60 HP the first shows.
		GameObject rect = Panel("BloodyRect");
		BloodyRectBehaviour bloody = rect.AddComponent<BloodyRectBehaviour>();
		bloody.images = new[] { Widget<Image>("B1", rect.transform), Widget<Image>("B2", rect.transform), Widget<Image>("B3", rect.transform) };
		rect.SetActive(true);
		Global.playerInfo.curHP = 60f;
		Host.Frame();
		Assert.True(bloody.images[0].gameObject.activeSelf);
		Assert.False(bloody.images[1].gameObject.activeSelf || bloody.images[2].gameObject.activeSelf);
		// 20 HP lies under the lowest quarter mark, so the third image shows.
		Global.playerInfo.curHP = 20f;
		Host.Frame();
		Assert.True(bloody.images[2].gameObject.activeSelf);
		// With the main camera and a newly made point camera both disabled, the first image's
		// component is disabled after one frame.
		gm.mainCamera.camera.enabled = false;
		gm.pointCamera = Panel("PointCamera").AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = gm.pointCamera.gameObject.AddComponent<Camera>();
		gm.pointCamera.camera.enabled = false;
		Host.Frame();
		Assert.False(bloody.images[0].enabled, "hidden with both cameras off");

		// The clock starts at 10:00 in the main building; past 12:00 it reads the new building and the hours since.
		Text clock = Panel("Clock").AddComponent<Text>();
		TimeCalculationBehaviour time = clock.gameObject.AddComponent<TimeCalculationBehaviour>();
		time.uiText = clock;
		clock.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal("Main building 10:00", clock.text);
		// Three hours of play time: 10:00 plus 3 h is 13:00, past 12:00, so the clock reads the
		// new building and 1:00.
		Global.playerInfo.playTime = 3 * 3600f;
		// A fresh TimeCalculationBehaviour is added while the clock is inactive; activating it
		// again makes the new instance read the updated play time.
		clock.gameObject.SetActive(false);
		time = clock.gameObject.AddComponent<TimeCalculationBehaviour>();
		time.uiText = clock;
		clock.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal("New building 1:00", clock.text);
	}

	[Fact]
	public void LoadingScreenShowsTheMapsPictureAndFadesInANewTipEveryTenSeconds()
	{
		Stage.Fresh();
		Global.Create();
		GameObject go = Panel("Loading");
		RandomLoadingImage loading = go.AddComponent<RandomLoadingImage>();
		// Both map textures are set so the assertion shows the Ceramic map picks its own picture.
		loading.Ceramic = new Texture2D(2, 2);
		loading.Ending = new Texture2D(2, 2);
		loading._loading_image = Widget<RawImage>("Picture", go.transform);
		loading._texts = new[] { Widget<Text>("Title", go.transform), Widget<Text>("Tip", go.transform) };
		Global.playerInfo.mapID = MapType.Ceramic;
		go.SetActive(true);
		Host.Frame();
		Assert.Same(loading.Ceramic, loading._loading_image.texture);
		Assert.StartsWith("Tip", loading._texts[1].text);
		// Just past 10 s a new tip is in, still under half alpha. By 10.7 s it is opaque, and it
		// stays opaque half a second later.
		Host.Seconds(10.1f);
		Assert.True(loading._texts[1].color.a < 0.5f, "the new tip fades in from clear");
		Host.Seconds(0.6f);
		Assert.True(loading._texts[1].color.a >= 1f);
		Host.Seconds(0.5f);
		Assert.True(loading._texts[1].color.a >= 1f, "no fade-out left running");

		// The second case rebuilds everything and leaves the Ceramic texture unset. On the Ending
		// map the picture is the Ending texture and the tip object is hidden.
		Stage.Fresh();
		Global.Create();
		go = Panel("Loading");
		loading = go.AddComponent<RandomLoadingImage>();
		loading.Ending = new Texture2D(2, 2);
		loading._loading_image = Widget<RawImage>("Picture", go.transform);
		loading._texts = new[] { Widget<Text>("Title", go.transform), Widget<Text>("Tip", go.transform) };
		Global.playerInfo.mapID = MapType.Ending;
		go.SetActive(true);
		Host.Frame();
		Assert.Same(loading.Ending, loading._loading_image.texture);
		Assert.False(loading._texts[1].gameObject.activeSelf);
	}
}
