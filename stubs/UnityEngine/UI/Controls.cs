/* Stand-in for UnityEngine.UI controls (engine): Button (onClick), Toggle/ToggleGroup (isOn, groups), Slider (clamped value, steps, drag), Scrollbar. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		protected Button() { }

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

		void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }

		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }

		// Invokes onClick and shows Pressed for the colour fade duration.
		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
			if (!IsActive() || !IsInteractable()) return;
			DoStateTransition(SelectionState.Pressed, false);
			StartCoroutine(OnFinishSubmit());
		}

		IEnumerator OnFinishSubmit()
		{
			for (float elapsed = 0f; elapsed < colors.fadeDuration; elapsed += Time.unscaledDeltaTime) yield return null;
			DoStateTransition(currentSelectionState, false);
		}
	}

	/// <summary>
	/// Unlike Unity's ToggleGroup, this stub has no enable-time check that switches one toggle on,
	/// so a group with allowSwitchOff false can start with every toggle off.
	/// </summary>
	[DisallowMultipleComponent]
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		readonly List<Toggle> m_Toggles = new List<Toggle>();

		protected ToggleGroup() { }

		public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

		/// <summary>
		/// Unity's NotifyToggleOn also takes a sendCallback flag and, when it is false, turns the
		/// other toggles off without notifying; here every other toggle always goes through isOn
		/// and fires its onValueChanged.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle)
		{
			if (toggle == null || !m_Toggles.Contains(toggle)) throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
			foreach (var t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
		}

		public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);
		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		public bool AnyTogglesOn() => m_Toggles.Find(x => x.isOn) != null;
		public IEnumerable<Toggle> ActiveToggles() => m_Toggles.Where(x => x.isOn);

		/// <summary>
		/// Unity's SetAllTogglesOff also takes a sendCallback flag; this one always notifies each
		/// toggle.
		/// </summary>
		public void SetAllTogglesOff()
		{
			bool oldAllowSwitchOff = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (var t in m_Toggles.ToArray()) t.isOn = false;
			m_AllowSwitchOff = oldAllowSwitchOff;
		}
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement
	{
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		protected Toggle() { }

		public ToggleGroup group { get => m_Group; set { SetToggleGroup(value, true); PlayEffect(true); } }
		/// <summary>
		/// This stub has no SetIsOnWithoutNotify, which Unity's Toggle provides; the only way to
		/// change the state here is isOn, which always invokes onValueChanged when the value
		/// changes.
		/// </summary>
		public bool isOn { get => m_IsOn; set => Set(value, true); }

		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); PlayEffect(true); }
		protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
		protected override void Start() => PlayEffect(true);

		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			ToggleGroup oldGroup = m_Group;
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && newGroup != oldGroup && isOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		// In a group, switching on turns the others off; the last one stays on unless allowSwitchOff.
		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
			{
				m_IsOn = true;
				m_Group.NotifyToggleOn(this);
			}
			PlayEffect(toggleTransition == ToggleTransition.None);
			if (sendCallback) onValueChanged.Invoke(m_IsOn);
		}

		void PlayEffect(bool instant) { if (graphic != null) graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true); }
		void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
		public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
	}

	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] RectTransform m_FillRect;
		[SerializeField] RectTransform m_HandleRect;
		[SerializeField] Direction m_Direction = Direction.LeftToRight;
		[SerializeField] float m_MinValue = 0;
		[SerializeField] float m_MaxValue = 1;
		[SerializeField] bool m_WholeNumbers = false;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
		Vector2 m_Offset = Vector2.zero;

		protected Slider() { }

		public RectTransform fillRect { get => m_FillRect; set { m_FillRect = value; UpdateVisuals(); } }
		public RectTransform handleRect { get => m_HandleRect; set { m_HandleRect = value; UpdateVisuals(); } }
		public Direction direction { get => m_Direction; set { m_Direction = value; UpdateVisuals(); } }
		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); UpdateVisuals(); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); UpdateVisuals(); } }
		public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); UpdateVisuals(); } }
		public virtual float value { get => wholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
		public float normalizedValue
		{
			get => Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value);
			set => this.value = Mathf.Lerp(minValue, maxValue, value);
		}
		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

		float stepSize => wholeNumbers ? 1 : (maxValue - minValue) * 0.1f;
		int axis => (m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft) ? 0 : 1;
		bool reverseValue => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
		RectTransform fillContainer => m_FillRect != null ? m_FillRect.parent as RectTransform : null;
		RectTransform handleContainer => m_HandleRect != null ? m_HandleRect.parent as RectTransform : null;

		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); UpdateVisuals(); }
		protected override void OnRectTransformDimensionsChange() { base.OnRectTransformDimensionsChange(); UpdateVisuals(); }

		// Clamps to [minValue, maxValue], rounds for wholeNumbers, and notifies only on a change.
		protected virtual void Set(float input, bool sendCallback)
		{
			float newValue = Mathf.Clamp(input, minValue, maxValue);
			if (wholeNumbers) newValue = Mathf.Round(newValue);
			if (m_Value == newValue) return;
			m_Value = newValue;
			UpdateVisuals();
			if (sendCallback) m_OnValueChanged.Invoke(newValue);
		}

		// Moves the fill's and handle's anchors (or the filled image's fillAmount) to the normalized value.
		void UpdateVisuals()
		{
			if (m_FillRect != null)
			{
				Vector2 anchorMin = Vector2.zero, anchorMax = Vector2.one;
				var fillImage = m_FillRect.GetComponent<Image>();
				if (fillImage != null && fillImage.type == Image.Type.Filled) fillImage.fillAmount = normalizedValue;
				else if (reverseValue) anchorMin[axis] = 1 - normalizedValue;
				else anchorMax[axis] = normalizedValue;
				m_FillRect.anchorMin = anchorMin;
				m_FillRect.anchorMax = anchorMax;
			}
			if (m_HandleRect != null)
			{
				Vector2 anchorMin = Vector2.zero, anchorMax = Vector2.one;
				anchorMin[axis] = anchorMax[axis] = reverseValue ? (1 - normalizedValue) : normalizedValue;
				m_HandleRect.anchorMin = anchorMin;
				m_HandleRect.anchorMax = anchorMax;
			}
		}

		void UpdateDrag(PointerEventData eventData, Camera cam)
		{
			RectTransform clickRect = handleContainer ?? fillContainer;
			Vector2 localCursor;
			if (clickRect == null || clickRect.rect.size[axis] <= 0 || !RectTransformUtility.ScreenPointToLocalPointInRectangle(clickRect, eventData.position, cam, out localCursor)) return;
			localCursor -= clickRect.rect.position;
			float val = Mathf.Clamp01((localCursor - m_Offset)[axis] / clickRect.rect.size[axis]);
			normalizedValue = reverseValue ? 1f - val : val;
		}

		bool MayDrag(PointerEventData eventData) => IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!MayDrag(eventData)) return;
			base.OnPointerDown(eventData);
			m_Offset = Vector2.zero;
			Vector2 localMousePos;
			if (handleContainer != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, eventData.position, eventData.enterEventCamera))
			{
				if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, eventData.position, eventData.pressEventCamera, out localMousePos)) m_Offset = localMousePos;
			}
			else UpdateDrag(eventData, eventData.pressEventCamera);
		}

		public virtual void OnDrag(PointerEventData eventData) { if (MayDrag(eventData)) UpdateDrag(eventData, eventData.pressEventCamera); }

		// Left/right (or up/down for a vertical slider) step the value by a tenth of the range, or 1 for whole numbers.
		public override void OnMove(AxisEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
			var d = eventData.moveDir;
			bool horizontal = d == MoveDirection.Left || d == MoveDirection.Right;
			var next = d == MoveDirection.Left ? FindSelectableOnLeft() : d == MoveDirection.Right ? FindSelectableOnRight() : d == MoveDirection.Up ? FindSelectableOnUp() : FindSelectableOnDown();
			if (d == MoveDirection.None || (horizontal ? axis != 0 : axis != 1) || next != null) { base.OnMove(eventData); return; }
			bool increase = d == MoveDirection.Right || d == MoveDirection.Up;
			Set(increase != reverseValue ? value + stepSize : value - stepSize, true);
		}

		bool OwnsAxis(int a) => navigation.mode == Navigation.Mode.Automatic && axis == a;
		public override Selectable FindSelectableOnLeft() => OwnsAxis(0) ? null : base.FindSelectableOnLeft();
		public override Selectable FindSelectableOnRight() => OwnsAxis(0) ? null : base.FindSelectableOnRight();
		public override Selectable FindSelectableOnUp() => OwnsAxis(1) ? null : base.FindSelectableOnUp();
		public override Selectable FindSelectableOnDown() => OwnsAxis(1) ? null : base.FindSelectableOnDown();

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
		/// <summary>
		/// includeRectLayouts is ignored, unlike Unity, which flips the child RectTransform layouts
		/// when the axis or reverse direction changes.
		/// </summary>
		public void SetDirection(Direction direction, bool includeRectLayouts) => this.direction = direction;
	}

	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		[SerializeField] float m_Size = 0.2f;
		[SerializeField] int m_NumberOfSteps = 0;

		protected Scrollbar() { }

		/// <summary>
		/// handleRect and direction are plain properties that never move the handle; this stub
		/// never positions the handle at all, while Unity's Scrollbar refreshes the handle's
		/// anchors whenever value, size, direction or handleRect changes.
		/// </summary>
		public RectTransform handleRect { get; set; }
		public Direction direction { get; set; }
		public float value
		{
			get => m_NumberOfSteps > 1 ? Mathf.Round(m_Value * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1) : m_Value;
			// The setter clamps to 0..1, unlike Unity, whose setter stores the raw input so that
			// content dragged past its ends is not clamped.
			set { float old = this.value; m_Value = Mathf.Clamp01(value); if (old != this.value) onValueChanged.Invoke(this.value); }
		}
		public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
		public int numberOfSteps { get => m_NumberOfSteps; set { m_NumberOfSteps = value; this.value = m_Value; } }
		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

		internal void SetWithoutCallback(float input) => m_Value = Mathf.Clamp01(input);
		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }
		/// <summary>
		/// Both drag callbacks are empty, so dragging never changes value; Unity's Scrollbar moves
		/// the value with the pointer. This stub also has no OnPointerDown or OnMove overrides, so
		/// clicking the track or using navigation does not step the value the way it does in Unity.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
		public void SetDirection(Direction direction, bool includeRectLayouts) => this.direction = direction;
	}
}
