/*
 * J19 popups and J20 widgets: settings rows step and wrap only while selected, a submitted row locks
 * its group, tabs and select buttons fire on a change only, tweens run to their end, the alert popup
 * lays out one or two buttons and closes once, and the server notice ignores Cancel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uTools;
using StandIn;
using Xunit;

public class WidgetTests
{
	/// <summary>
	/// Creates a GameObject with a RectTransform so UI components can be added, parents it without
	/// keeping its world position, and returns the added component.
	/// </summary>
	internal static T UI<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary> An inactive group of rows, so the caller can fill it before it wakes. </summary>
	internal static MenuListGroup Rows(int count, params string[] choices)
	{
		GameObject go = new GameObject("Group", typeof(RectTransform));
		go.SetActive(false);
		MenuListGroup group = go.AddComponent<MenuListGroup>();
		group.selectAbles = new List<SelectableEx>();
		for (int i = 0; i < count; i++)
		{
			LeftRightSelectable row = UI<LeftRightSelectable>("Row" + i, go.transform);
			row.label = UI<Text>("Label", row.transform);
			foreach (string choice in choices)
				row.datas.Add(new LeftRightSelectable.SelectData(row.datas.Count, null, choice));
			group.selectAbles.Add(row);
		}
		return group;
	}

	static void Send(Component c, InputEventType type)
	{
		// Input reaches widgets by message name, as the game's input events do, so every component
		// on the object with OnInputEvent receives it.
		c.SendMessage("OnInputEvent", new InputEventMessage { type = type });
	}

	[Fact]
	public void SelectedRowStepsAndWrapsAndSubmitLocksTheOthers()
	{
		Stage.Fresh();
		UI<EventSystem>("EventSystem");
		MenuListGroup group = Rows(3, "Off", "On");
		// Waking the group only after its rows are filled lets it select the first row; one frame
		// later the EventSystem reports row 0 as selected.
		group.gameObject.SetActive(true);
		Host.Frame();
		var row0 = (LeftRightSelectable)group.selectAbles[0];
		var row1 = (LeftRightSelectable)group.selectAbles[1];
		int changes = 0;
		row0.onValueChanged.AddListener(() => changes++);
		Assert.Same(row0.gameObject, EventSystem.current.currentSelectedGameObject);

		// With two choices, Right steps 0 to 1, CrossRight wraps 1 back to 0, and AxisLeft wraps 0
		// to 1; each step fires onValueChanged, so three changes are counted.
		Send(row0, InputEventType.Right);
		Assert.Equal(1, row0.SelectIndex);
		Assert.Equal("On", row0.label.text);
		Send(row0, InputEventType.CrossRight);
		Assert.Equal(0, row0.SelectIndex);
		Send(row0, InputEventType.AxisLeft);
		Assert.Equal(1, row0.SelectIndex);
		Assert.Equal(3, changes);
		// Row 1 is not the selected row, so Right leaves its index at 0.
		Send(row1, InputEventType.Right);
		Assert.Equal(0, row1.SelectIndex);

		group.selectAbles[2].Select();
		Assert.Equal(2, group.currentSelectIndex);
		// Submitting row 2 records it as the group's submit index, and every other row stops being
		// interactable while row 2 stays interactable.
		group.selectAbles[2].OnSubmit(new BaseEventData(EventSystem.current));
		Assert.True(group.IsSubmit);
		Assert.Equal(2, group.SubmitIndex);
		Assert.False(row0.IsInteractable());
		Assert.True(group.selectAbles[2].IsInteractable());
	}

	[Fact]
	public void TabsAndSelectButtonsFireOnlyOnAChange()
	{
		Stage.Fresh();
		GameObject go = new GameObject("Tabs");
		go.SetActive(false);
		WTabController tabs = go.AddComponent<WTabController>();
		tabs.tabs = new[] { UI<WToggle>("T0", go.transform), UI<WToggle>("T1", go.transform) };
		// All tabs start off, so the controller wakes with selected at -1.
		foreach (WToggle t in tabs.tabs) t.isOn = false;
		go.SetActive(true);
		var fired = new List<int>();
		tabs.onValueChanged.AddListener(fired.Add);

		Assert.Equal(-1, tabs.selected);
		tabs.selected = 1;
		// Setting the index that is already selected fires nothing, so index 1 is heard once.
		tabs.selected = 1;
		Assert.True(tabs.tabs[1].isOn);
		// Turning a toggle on directly also moves selected to it, turns the other tab off and
		// fires with its index.
		tabs.tabs[0].isOn = true;
		Assert.Equal(0, tabs.selected);
		Assert.False(tabs.tabs[1].isOn);
		tabs.selected = -1;
		Assert.False(tabs.tabs[0].isOn);
		// Heard in order: 1 from the setter, 0 from the toggle, -1 from clearing the selection.
		Assert.Equal(new[] { 1, 0, -1 }, fired);

		WSelectButton button = UI<WSelectButton>("Select");
		button.valueText = UI<Text>("Value", button.transform);
		button.values = new[] {
			new WSelectButton.Value { textLanguageID = "STR_NO", userData = 0 },
			new WSelectButton.Value { textLanguageID = "STR_YES", userData = 7 } };
		fired.Clear();
		button.onValueChanged.AddListener(fired.Add);
		// User data 7 picks index 1 and fires; 99 matches no value, and setting the
		// already-selected index 1 fires nothing, so exactly one event is heard.
		button.SelectByUserData(7);
		button.SelectByUserData(99);
		button.selected = 1;
		Assert.Equal(new[] { 1 }, fired);
	}

	[Fact]
	public void TweenRunsToItsEndAndRestarts()
	{
		Stage.Fresh();
		RectTransform rt = UI<RectTransform>("Menu");
		// Begin moves the anchored position from x 0 to x 100 over 0.5 s: a quarter second in it
		// lies strictly between the two, and after another half second it sits at 100 with the
		// tween disabled.
		uTweenPosition tween = uTweenPosition.Begin(rt.gameObject, Vector3.zero, new Vector3(100f, 0f, 0f), 0.5f);
		Host.Seconds(0.25f);
		Assert.InRange(rt.anchoredPosition.x, 1f, 99f);
		Host.Seconds(0.5f);
		Assert.Equal(100f, rt.anchoredPosition.x, 3);
		Assert.False(tween.enabled);

		// ReStart puts the position back at the start at once and enables the tween again.
		tween.ReStart();
		Assert.Equal(0f, rt.anchoredPosition.x, 3);
		Assert.True(tween.enabled);
	}

	[Fact]
	public void TwoFingersSpreadingZoomIn()
	{
		Stage.Fresh();
		GameObject go = new GameObject("Map", typeof(RectTransform));
		go.SetActive(false);
		PinchZoom zoom = go.AddComponent<PinchZoom>();
		zoom.scrollRect = go.AddComponent<ScrollRect>();
		zoom.rectTransform = UI<RectTransform>("Content", go.transform);
		zoom.rectTransform.sizeDelta = new Vector2(1280f, 720f);
		zoom.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
		go.SetActive(true);
		// Two fingers begin 200 px apart and move to 240 px apart in one frame; that takes the
		// content's scale from 0.5 to 0.57 and turns horizontal scrolling off while both are down.
		Host.SetTouches(new Touch { position = new Vector2(500f, 300f), phase = TouchPhase.Began }, new Touch { fingerId = 1, position = new Vector2(700f, 300f), phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches(new Touch { position = new Vector2(480f, 300f), deltaPosition = new Vector2(-20f, 0f), phase = TouchPhase.Moved }, new Touch { fingerId = 1, position = new Vector2(720f, 300f), deltaPosition = new Vector2(20f, 0f), phase = TouchPhase.Moved });
		Host.Frame();
		Assert.Equal(0.57f, zoom.rectTransform.localScale.x, 3);
		Assert.False(zoom.scrollRect.horizontal);
		// Lifting all fingers hands horizontal scrolling back to the scroll rect after one frame.
		Host.SetTouches();
		Host.Frame();
		Assert.True(zoom.scrollRect.horizontal);
	}

	[Fact]
	public void AlphaTweenFadesOutAndHides()
	{
		Stage.Fresh();
		TweenAlphaBehaviour tween = UI<Image>("Dim").gameObject.AddComponent<TweenAlphaBehaviour>();
		tween._image = tween.GetComponent<Image>();
		tween._curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		// TweenPlay(true) fades the image out: after 0.1 s alpha is between 0.6 and 0.95, and
		// after a further 0.5 s it is 0 and the object is hidden.
		tween.TweenPlay(true);
		Host.Seconds(0.1f);
		Assert.InRange(tween._image.color.a, 0.6f, 0.95f);
		Host.Seconds(0.5f);
		Assert.False(tween.gameObject.activeSelf);
		Assert.Equal(0f, tween._image.color.a, 3);
	}

	[Fact]
	public void SliderWithoutHandleTintsItsFill()
	{
		Stage.Fresh();
		UI<EventSystem>("EventSystem");
		GameObject go = new GameObject("Bar", typeof(RectTransform));
		go.SetActive(false);
		WSlider slider = UI<WSlider>("Slider", go.transform);
		// The slider has a fill but no handle; once it is selected and half a second has passed,
		// the fill's canvas colour equals the highlighted colour.
		Image fill = UI<Image>("Fill", slider.transform);
		slider.fillRect = fill.rectTransform;
		go.SetActive(true);
		slider.Select();
		Host.Seconds(0.5f);
		Assert.Equal(slider.colors.highlightedColor, fill.canvasRenderer.GetColor());
	}

	[Fact]
	public void AlertShowsOneOrTwoButtonsAndClosesOnce()
	{
		Stage.Fresh();
		Global.Create();
		int closes = 0, positive = 0, negative = 0;
		// Each close is counted through the POPUP_CLOSE event, so a second close of the same popup
		// would show up as an extra count.
		EventDispatcher.AddEventListener("POPUP_CLOSE", e => closes++);

		UIPopupAlert alert = PopupManager.Instance.Generate<UIPopupAlert>();
		// Only a positive listener is set, so the negative button stays inactive and the positive
		// click closes the popup once.
		alert.SetTitle("Title").SetMessage("One button").SetPositiveListener("OK", () => positive++).Show();
		Host.Frame();
		Assert.True(alert.gameObject.activeSelf);
		Assert.True(alert.Variable.V_Button_Button_Positive.gameObject.activeSelf);
		Assert.False(alert.Variable.V_Button_Button_Negative.gameObject.activeSelf);
		alert.OnClickPositive();
		Assert.Equal(1, positive);
		Assert.Equal(1, closes);
		Assert.False(alert.gameObject.activeSelf);

		alert = PopupManager.Instance.Generate<UIPopupAlert>();
		alert.SetMessage("Two").SetPositiveListener("Yes", () => positive++).SetNegativeListener("No", () => negative++).Show();
		Host.Frame();
		Assert.True(alert.Variable.V_Button_Button_Negative.gameObject.activeSelf);
		// Cancel on a two-button alert runs the negative listener and closes the popup, raising
		// the close count to 2.
		Send(alert, InputEventType.Cancel);
		Assert.Equal(1, negative);
		Assert.Equal(2, closes);
		Assert.False(alert.gameObject.activeSelf);

		UIPopupServerConnectNotice notice = PopupManager.Instance.Generate<UIPopupServerConnectNotice>();
		notice.SetMessage("Connecting").Show();
		// The server notice ignores Cancel: it stays active and raises no close event, so the
		// count stays at 2.
		Send(notice, InputEventType.Cancel);
		Assert.True(notice.gameObject.activeSelf);
		Assert.Equal(2, closes);
	}
}
