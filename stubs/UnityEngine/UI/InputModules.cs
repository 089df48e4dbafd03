/* Stand-in for UnityEngine.EventSystems input modules (engine): BaseInput, BaseInputModule, PointerInputModule, StandaloneInputModule (navigation, submit/cancel, mouse pointer events). */
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class BaseInput : UIBehaviour
	{
		/// <summary>
		/// Always true in this stub, while Unity's BaseInput returns Input.mousePresent.
		/// </summary>
		public virtual bool mousePresent => true;
		public virtual bool GetMouseButtonDown(int button) => Input.GetMouseButtonDown(button);
		public virtual bool GetMouseButtonUp(int button) => Input.GetMouseButtonUp(button);
		public virtual bool GetMouseButton(int button) => Input.GetMouseButton(button);
		public virtual Vector2 mousePosition => Input.mousePosition;
		public virtual Vector2 mouseScrollDelta => Input.mouseScrollDelta;
		/// <summary>
		/// Always false in this stub, while Unity returns Input.touchSupported. With the default
		/// BaseInput, IsModuleSupported here always yields true, because mousePresent is true.
		/// </summary>
		public virtual bool touchSupported => false;
		public virtual int touchCount => Input.touchCount;
		public virtual Touch GetTouch(int index) => Input.GetTouch(index);
		public virtual float GetAxisRaw(string axisName) => Input.GetAxisRaw(axisName);
		public virtual bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
	}

	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		[NonSerialized] protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();
		AxisEventData m_AxisEventData;
		EventSystem m_EventSystem;
		BaseEventData m_BaseEventData;
		protected BaseInput m_InputOverride;
		BaseInput m_DefaultInput;

		public BaseInput input
		{
			get
			{
				if (m_InputOverride != null) return m_InputOverride;
				if (m_DefaultInput == null) m_DefaultInput = Array.Find(GetComponents<BaseInput>(), b => b.GetType() == typeof(BaseInput)) ?? gameObject.AddComponent<BaseInput>();
				return m_DefaultInput;
			}
		}
		public BaseInput inputOverride { get => m_InputOverride; set => m_InputOverride = value; }
		protected EventSystem eventSystem => m_EventSystem != null ? m_EventSystem : (m_EventSystem = GetComponent<EventSystem>());

		protected override void OnEnable() { base.OnEnable(); eventSystem?.UpdateModules(); }
		protected override void OnDisable() { eventSystem?.UpdateModules(); base.OnDisable(); }

		public abstract void Process();

		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			foreach (var r in candidates) if (r.gameObject != null) return r;
			return new RaycastResult();
		}

		protected static MoveDirection DetermineMoveDirection(float x, float y) => DetermineMoveDirection(x, y, 0.6f);
		protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
		{
			if (new Vector2(x, y).sqrMagnitude < deadZone * deadZone) return MoveDirection.None;
			if (Mathf.Abs(x) > Mathf.Abs(y)) return x > 0 ? MoveDirection.Right : MoveDirection.Left;
			return y > 0 ? MoveDirection.Up : MoveDirection.Down;
		}

		protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
		{
			if (g1 == null || g2 == null) return null;
			for (var t1 = g1.transform; t1 != null; t1 = t1.parent)
				for (var t2 = g2.transform; t2 != null; t2 = t2.parent)
					if (t1 == t2) return t1.gameObject;
			return null;
		}

		// Sends exit to the objects left and enter to the objects entered, up to their common parent.
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			if (newEnterTarget == null || currentPointerData.pointerEnter == null)
			{
				foreach (var h in currentPointerData.hovered.ToArray()) ExecuteEvents.Execute(h, currentPointerData, ExecuteEvents.pointerExitHandler);
				currentPointerData.hovered.Clear();
				if (newEnterTarget == null) { currentPointerData.pointerEnter = null; return; }
			}
			if (currentPointerData.pointerEnter == newEnterTarget && newEnterTarget) return;
			GameObject commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
			if (currentPointerData.pointerEnter != null)
			{
				for (var t = currentPointerData.pointerEnter.transform; t != null && !(commonRoot != null && commonRoot.transform == t); t = t.parent)
				{
					ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
					currentPointerData.hovered.Remove(t.gameObject);
				}
			}
			currentPointerData.pointerEnter = newEnterTarget;
			for (var t = newEnterTarget != null ? newEnterTarget.transform : null; t != null && t.gameObject != commonRoot; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
				currentPointerData.hovered.Add(t.gameObject);
			}
		}

		protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
		{
			if (m_AxisEventData == null) m_AxisEventData = new AxisEventData(eventSystem);
			m_AxisEventData.Reset();
			m_AxisEventData.moveVector = new Vector2(x, y);
			m_AxisEventData.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
			return m_AxisEventData;
		}

		protected virtual BaseEventData GetBaseEventData()
		{
			if (m_BaseEventData == null) m_BaseEventData = new BaseEventData(eventSystem);
			m_BaseEventData.Reset();
			return m_BaseEventData;
		}

		public virtual bool IsPointerOverGameObject(int pointerId) => false;
		public virtual bool ShouldActivateModule() => enabled && gameObject.activeInHierarchy;
		public virtual void DeactivateModule() { }
		public virtual void ActivateModule() { }
		public virtual void UpdateModule() { }
		public virtual bool IsModuleSupported() => true;
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
		public const int kMouseRightId = -2;
		public const int kMouseMiddleId = -3;
		public const int kFakeTouchesId = -4;

		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
		readonly MouseState m_MouseState = new MouseState();

		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (m_PointerData.TryGetValue(id, out data) || !create) return false;
			m_PointerData.Add(id, data = new PointerEventData(eventSystem) { pointerId = id });
			return true;
		}

		protected void RemovePointerData(PointerEventData data) => m_PointerData.Remove(data.pointerId);

		protected void CopyFromTo(PointerEventData from, PointerEventData to)
		{
			to.position = from.position;
			to.delta = from.delta;
			to.scrollDelta = from.scrollDelta;
			to.pointerCurrentRaycast = from.pointerCurrentRaycast;
			to.pointerEnter = from.pointerEnter;
		}

		protected PointerEventData.FramePressState StateForMouseButton(int buttonId)
		{
			bool pressed = input.GetMouseButtonDown(buttonId), released = input.GetMouseButtonUp(buttonId);
			if (pressed && released) return PointerEventData.FramePressState.PressedAndReleased;
			if (pressed) return PointerEventData.FramePressState.Pressed;
			return released ? PointerEventData.FramePressState.Released : PointerEventData.FramePressState.NotChanged;
		}

		public class MouseButtonEventData
		{
			public PointerEventData.FramePressState buttonState;
			public PointerEventData buttonData;
			public bool PressedThisFrame() => buttonState == PointerEventData.FramePressState.Pressed || buttonState == PointerEventData.FramePressState.PressedAndReleased;
			public bool ReleasedThisFrame() => buttonState == PointerEventData.FramePressState.Released || buttonState == PointerEventData.FramePressState.PressedAndReleased;
		}

		protected class ButtonState
		{
			public PointerEventData.InputButton button = PointerEventData.InputButton.Left;
			public MouseButtonEventData eventData = new MouseButtonEventData();
		}

		protected class MouseState
		{
			readonly List<ButtonState> m_TrackedButtons = new List<ButtonState>();
			public bool AnyPressesThisFrame() => m_TrackedButtons.Exists(b => b.eventData.PressedThisFrame());
			public bool AnyReleasesThisFrame() => m_TrackedButtons.Exists(b => b.eventData.ReleasedThisFrame());
			public ButtonState GetButtonState(PointerEventData.InputButton button)
			{
				var state = m_TrackedButtons.Find(b => b.button == button);
				if (state == null) m_TrackedButtons.Add(state = new ButtonState { button = button });
				return state;
			}
			public void SetButtonState(PointerEventData.InputButton button, PointerEventData.FramePressState stateForMouseButton, PointerEventData data)
			{
				var toModify = GetButtonState(button);
				toModify.eventData.buttonState = stateForMouseButton;
				toModify.eventData.buttonData = data;
			}
		}

		protected virtual MouseState GetMousePointerEventData() => GetMousePointerEventData(0);

		// The left pointer follows Input.mousePosition and raycasts; right and middle copy it.
		protected virtual MouseState GetMousePointerEventData(int id)
		{
			PointerEventData leftData, rightData, middleData;
			var created = GetPointerData(kMouseLeftId, out leftData, true);
			leftData.Reset();
			Vector2 pos = input.mousePosition;
			if (created) leftData.position = pos;
			if (Cursor.lockState == CursorLockMode.Locked) { leftData.position = new Vector2(-1.0f, -1.0f); leftData.delta = Vector2.zero; }
			else { leftData.delta = pos - leftData.position; leftData.position = pos; }
			leftData.scrollDelta = input.mouseScrollDelta;
			leftData.button = PointerEventData.InputButton.Left;
			eventSystem.RaycastAll(leftData, m_RaycastResultCache);
			leftData.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
			m_RaycastResultCache.Clear();

			GetPointerData(kMouseRightId, out rightData, true);
			CopyFromTo(leftData, rightData);
			rightData.button = PointerEventData.InputButton.Right;
			GetPointerData(kMouseMiddleId, out middleData, true);
			CopyFromTo(leftData, middleData);
			middleData.button = PointerEventData.InputButton.Middle;

			m_MouseState.SetButtonState(PointerEventData.InputButton.Left, StateForMouseButton(0), leftData);
			m_MouseState.SetButtonState(PointerEventData.InputButton.Right, StateForMouseButton(1), rightData);
			m_MouseState.SetButtonState(PointerEventData.InputButton.Middle, StateForMouseButton(2), middleData);
			return m_MouseState;
		}

		protected PointerEventData GetLastPointerEventData(int id)
		{
			PointerEventData data;
			GetPointerData(id, out data, false);
			return data;
		}

		static bool ShouldStartDrag(Vector2 pressPos, Vector2 currentPos, float threshold, bool useDragThreshold) =>
			!useDragThreshold || (pressPos - currentPos).sqrMagnitude >= threshold * threshold;

		protected virtual void ProcessMove(PointerEventData pointerEvent) =>
			HandlePointerExitAndEnter(pointerEvent, Cursor.lockState == CursorLockMode.Locked ? null : pointerEvent.pointerCurrentRaycast.gameObject);

		protected virtual void ProcessDrag(PointerEventData pointerEvent)
		{
			if (!pointerEvent.IsPointerMoving() || Cursor.lockState == CursorLockMode.Locked || pointerEvent.pointerDrag == null) return;
			if (!pointerEvent.dragging && ShouldStartDrag(pointerEvent.pressPosition, pointerEvent.position, eventSystem.pixelDragThreshold, pointerEvent.useDragThreshold))
			{
				ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
				pointerEvent.dragging = true;
			}
			if (!pointerEvent.dragging) return;
			if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
			{
				ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
				pointerEvent.eligibleForClick = false;
				pointerEvent.pointerPress = null;
				pointerEvent.rawPointerPress = null;
			}
			ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
		}

		public override bool IsPointerOverGameObject(int pointerId) => GetLastPointerEventData(pointerId)?.pointerEnter != null;

		protected void ClearSelection()
		{
			var baseEventData = GetBaseEventData();
			foreach (var pointer in m_PointerData.Values) HandlePointerExitAndEnter(pointer, null);
			m_PointerData.Clear();
			eventSystem.SetSelectedGameObject(null, baseEventData);
		}

		protected void DeselectIfSelectionChanged(GameObject currentOverGo, BaseEventData pointerEvent)
		{
			if (ExecuteEvents.GetEventHandler<ISelectHandler>(currentOverGo) != eventSystem.currentSelectedGameObject) eventSystem.SetSelectedGameObject(null, pointerEvent);
		}

		/// <summary>
		/// Unity's PointerInputModule.ToString also lists the event data of each tracked pointer
		/// after this heading. This stub gives only the heading and the type.
		/// </summary>
		public override string ToString() => "<b>Pointer Input Module of type: </b>" + GetType();
	}

	[AddComponentMenu("Event/Standalone Input Module")]
	public class StandaloneInputModule : PointerInputModule
	{
		float m_PrevActionTime;
		Vector2 m_LastMoveVector;
		int m_ConsecutiveMoveCount;
		Vector2 m_LastMousePosition;
		Vector2 m_MousePosition;
		GameObject m_CurrentFocusedGameObject;

		[SerializeField] string m_HorizontalAxis = "Horizontal";
		[SerializeField] string m_VerticalAxis = "Vertical";
		[SerializeField] string m_SubmitButton = "Submit";
		[SerializeField] string m_CancelButton = "Cancel";
		[SerializeField] float m_InputActionsPerSecond = 10;
		[SerializeField] float m_RepeatDelay = 0.5f;
		[SerializeField] bool m_ForceModuleActive;

		protected StandaloneInputModule() { }

		public bool forceModuleActive { get => m_ForceModuleActive; set => m_ForceModuleActive = value; }
		public float inputActionsPerSecond { get => m_InputActionsPerSecond; set => m_InputActionsPerSecond = value; }
		public float repeatDelay { get => m_RepeatDelay; set => m_RepeatDelay = value; }
		public string horizontalAxis { get => m_HorizontalAxis; set => m_HorizontalAxis = value; }
		public string verticalAxis { get => m_VerticalAxis; set => m_VerticalAxis = value; }
		public string submitButton { get => m_SubmitButton; set => m_SubmitButton = value; }
		public string cancelButton { get => m_CancelButton; set => m_CancelButton = value; }

		public override void UpdateModule() { m_LastMousePosition = m_MousePosition; m_MousePosition = input.mousePosition; }
		public override bool IsModuleSupported() => m_ForceModuleActive || input.mousePresent || input.touchSupported;

		public override bool ShouldActivateModule()
		{
			if (!base.ShouldActivateModule()) return false;
			// Unity also activates the module when input.touchCount is above zero. This stub has
			// no touch check, so touches alone never activate it.
			return m_ForceModuleActive || input.GetButtonDown(m_SubmitButton) || input.GetButtonDown(m_CancelButton)
				|| !Mathf.Approximately(input.GetAxisRaw(m_HorizontalAxis), 0.0f) || !Mathf.Approximately(input.GetAxisRaw(m_VerticalAxis), 0.0f)
				|| (m_MousePosition - m_LastMousePosition).sqrMagnitude > 0.0f || input.GetMouseButtonDown(0);
		}

		public override void ActivateModule()
		{
			base.ActivateModule();
			m_MousePosition = m_LastMousePosition = input.mousePosition;
			var toSelect = eventSystem.currentSelectedGameObject;
			if (toSelect == null) toSelect = eventSystem.firstSelectedGameObject;
			eventSystem.SetSelectedGameObject(toSelect, GetBaseEventData());
		}

		public override void DeactivateModule() { base.DeactivateModule(); ClearSelection(); }

		/// <summary>
		/// Unity's StandaloneInputModule also processes touch events in Process. This stub handles
		/// only the mouse, so touch input never reaches press, move or drag handling.
		/// </summary>
		public override void Process()
		{
			bool usedEvent = SendUpdateEventToSelectedObject();
			if (eventSystem.sendNavigationEvents)
			{
				if (!usedEvent) usedEvent |= SendMoveEventToSelectedObject();
				if (!usedEvent) SendSubmitEventToSelectedObject();
			}
			ProcessMouseEvent();
		}

		protected bool SendSubmitEventToSelectedObject()
		{
			if (eventSystem.currentSelectedGameObject == null) return false;
			var data = GetBaseEventData();
			if (input.GetButtonDown(m_SubmitButton)) ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);
			if (input.GetButtonDown(m_CancelButton)) ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
			return data.used;
		}

		Vector2 GetRawMoveVector()
		{
			var move = new Vector2(input.GetAxisRaw(m_HorizontalAxis), input.GetAxisRaw(m_VerticalAxis));
			if (input.GetButtonDown(m_HorizontalAxis) && move.x != 0) move.x = Mathf.Sign(move.x);
			if (input.GetButtonDown(m_VerticalAxis) && move.y != 0) move.y = Mathf.Sign(move.y);
			return move;
		}

		// A move past the 0.6 dead zone goes to the selected object, then repeats after repeatDelay and at inputActionsPerSecond.
		protected bool SendMoveEventToSelectedObject()
		{
			float time = Time.unscaledTime;
			Vector2 movement = GetRawMoveVector();
			if (Mathf.Approximately(movement.x, 0f) && Mathf.Approximately(movement.y, 0f)) { m_ConsecutiveMoveCount = 0; return false; }
			bool allow = input.GetButtonDown(m_HorizontalAxis) || input.GetButtonDown(m_VerticalAxis);
			bool similarDir = Vector2.Dot(movement, m_LastMoveVector) > 0;
			if (!allow) allow = similarDir && m_ConsecutiveMoveCount == 1 ? time > m_PrevActionTime + m_RepeatDelay : time > m_PrevActionTime + 1f / m_InputActionsPerSecond;
			if (!allow) return false;

			var axisEventData = GetAxisEventData(movement.x, movement.y, 0.6f);
			if (axisEventData.moveDir != MoveDirection.None)
			{
				ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, axisEventData, ExecuteEvents.moveHandler);
				if (!similarDir) m_ConsecutiveMoveCount = 0;
				m_ConsecutiveMoveCount++;
				m_PrevActionTime = time;
				m_LastMoveVector = movement;
			}
			else m_ConsecutiveMoveCount = 0;
			return axisEventData.used;
		}

		protected void ProcessMouseEvent() => ProcessMouseEvent(0);

		protected void ProcessMouseEvent(int id)
		{
			var mouseData = GetMousePointerEventData(id);
			var leftButtonData = mouseData.GetButtonState(PointerEventData.InputButton.Left).eventData;
			m_CurrentFocusedGameObject = leftButtonData.buttonData.pointerCurrentRaycast.gameObject;
			ProcessMousePress(leftButtonData);
			ProcessMove(leftButtonData.buttonData);
			ProcessDrag(leftButtonData.buttonData);
			foreach (var b in new[] { PointerEventData.InputButton.Right, PointerEventData.InputButton.Middle })
			{
				ProcessMousePress(mouseData.GetButtonState(b).eventData);
				ProcessDrag(mouseData.GetButtonState(b).eventData.buttonData);
			}
			if (!Mathf.Approximately(leftButtonData.buttonData.scrollDelta.sqrMagnitude, 0.0f))
			{
				var scrollHandler = ExecuteEvents.GetEventHandler<IScrollHandler>(leftButtonData.buttonData.pointerCurrentRaycast.gameObject);
				ExecuteEvents.ExecuteHierarchy(scrollHandler, leftButtonData.buttonData, ExecuteEvents.scrollHandler);
			}
		}

		protected bool SendUpdateEventToSelectedObject()
		{
			if (eventSystem.currentSelectedGameObject == null) return false;
			var data = GetBaseEventData();
			ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
			return data.used;
		}

		// Press: pointer down (or the click handler) becomes pointerPress; release: pointer up, then click on the same object or drop.
		protected void ProcessMousePress(MouseButtonEventData data)
		{
			var pointerEvent = data.buttonData;
			var currentOverGo = pointerEvent.pointerCurrentRaycast.gameObject;
			if (data.PressedThisFrame())
			{
				pointerEvent.eligibleForClick = true;
				pointerEvent.delta = Vector2.zero;
				pointerEvent.dragging = false;
				pointerEvent.useDragThreshold = true;
				pointerEvent.pressPosition = pointerEvent.position;
				pointerEvent.pointerPressRaycast = pointerEvent.pointerCurrentRaycast;
				DeselectIfSelectionChanged(currentOverGo, pointerEvent);

				var newPressed = ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
				float time = Time.unscaledTime;
				pointerEvent.clickCount = newPressed == pointerEvent.lastPress && time - pointerEvent.clickTime < 0.3f ? pointerEvent.clickCount + 1 : 1;
				pointerEvent.pointerPress = newPressed;
				pointerEvent.rawPointerPress = currentOverGo;
				pointerEvent.clickTime = time;
				pointerEvent.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(currentOverGo);
				if (pointerEvent.pointerDrag != null) ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.initializePotentialDrag);
			}
			if (!data.ReleasedThisFrame()) return;

			ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
			var pointerUpHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
			if (pointerEvent.pointerPress == pointerUpHandler && pointerEvent.eligibleForClick) ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerClickHandler);
			else if (pointerEvent.pointerDrag != null && pointerEvent.dragging) ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.dropHandler);
			pointerEvent.eligibleForClick = false;
			pointerEvent.pointerPress = null;
			pointerEvent.rawPointerPress = null;
			if (pointerEvent.pointerDrag != null && pointerEvent.dragging) ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.endDragHandler);
			pointerEvent.dragging = false;
			pointerEvent.pointerDrag = null;
			if (currentOverGo != pointerEvent.pointerEnter)
			{
				HandlePointerExitAndEnter(pointerEvent, null);
				HandlePointerExitAndEnter(pointerEvent, currentOverGo);
			}
		}

		protected GameObject GetCurrentFocusedGameObject() => m_CurrentFocusedGameObject;
	}
}
