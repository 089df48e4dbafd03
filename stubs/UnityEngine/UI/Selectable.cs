/* Stand-in for UnityEngine.UI.Selectable and its structs (engine): states and transitions, explicit/automatic navigation, selection through EventSystem.current. */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct Navigation : IEquatable<Navigation>
	{
		[Flags]
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }
		public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
		public bool Equals(Navigation other) => mode == other.mode && selectOnUp == other.selectOnUp && selectOnDown == other.selectOnDown && selectOnLeft == other.selectOnLeft && selectOnRight == other.selectOnRight;
	}

	[Serializable]
	public struct ColorBlock : IEquatable<ColorBlock>
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock => new ColorBlock
		{
			normalColor = new Color32(255, 255, 255, 255),
			highlightedColor = new Color32(245, 245, 245, 255),
			pressedColor = new Color32(200, 200, 200, 255),
			disabledColor = new Color32(200, 200, 200, 128),
			colorMultiplier = 1f,
			fadeDuration = 0.1f
		};

		public override bool Equals(object obj) => obj is ColorBlock && Equals((ColorBlock)obj);
		public bool Equals(ColorBlock other) => normalColor == other.normalColor && highlightedColor == other.highlightedColor && pressedColor == other.pressedColor &&
			disabledColor == other.disabledColor && colorMultiplier == other.colorMultiplier && fadeDuration == other.fadeDuration;
		public static bool operator ==(ColorBlock point1, ColorBlock point2) => point1.Equals(point2);
		public static bool operator !=(ColorBlock point1, ColorBlock point2) => !point1.Equals(point2);
		public override int GetHashCode() => base.GetHashCode();
	}

	[Serializable]
	public struct SpriteState : IEquatable<SpriteState>
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
		public bool Equals(SpriteState other) => highlightedSprite == other.highlightedSprite && pressedSprite == other.pressedSprite && disabledSprite == other.disabledSprite;
	}

	[Serializable]
	public class AnimationTriggers
	{
		public string normalTrigger { get; set; } = "Normal";
		public string highlightedTrigger { get; set; } = "Highlighted";
		public string pressedTrigger { get; set; } = "Pressed";
		public string disabledTrigger { get; set; } = "Disabled";
	}

	[DisallowMultipleComponent]
	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		static readonly List<Selectable> s_List = new List<Selectable>();
		public static List<Selectable> allSelectables => s_List;

		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

		[SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		SelectionState m_CurrentSelectionState;
		bool isPointerInside, isPointerDown, hasSelection;

		protected Selectable() { }

		/// <summary>
		/// Each of these setters calls OnSetProperty even when the value is unchanged. The engine's
		/// Selectable re-evaluates only when the new value differs; here only interactable keeps
		/// that check.
		/// </summary>
		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; OnSetProperty(); } }
		public Transition transition { get { return m_Transition; } set { m_Transition = value; OnSetProperty(); } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; OnSetProperty(); } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; OnSetProperty(); } }
		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; OnSetProperty(); } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; OnSetProperty(); } }
		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
				if (m_Interactable) UpdateSelectionState(null);
				OnSetProperty();
			}
		}
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public Animator animator => GetComponent<Animator>();
		protected SelectionState currentSelectionState => m_CurrentSelectionState;

		protected override void Awake()
		{
			if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
		}

		// Walks the CanvasGroups above, as the engine does on OnCanvasGroupChanged.
		bool GroupsAllowInteraction()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (g.enabled && !g.interactable) return false;
					if (g.ignoreParentGroups) stop = true;
				}
				if (stop) break;
			}
			return true;
		}

		internal void GroupChanged() { OnCanvasGroupChanged(); }
		protected override void OnCanvasGroupChanged() { OnSetProperty(); }

		/// <summary>
		/// Walks the CanvasGroups on every call. The engine's Selectable caches that answer and
		/// refreshes it only in OnCanvasGroupChanged, so here a group change shows in
		/// IsInteractable before any notification arrives.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable && GroupsAllowInteraction(); }

		protected override void OnDidApplyAnimationProperties() { OnSetProperty(); }

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_List.Contains(this)) s_List.Add(this);
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) hasSelection = true;
			m_CurrentSelectionState = hasSelection ? SelectionState.Highlighted : SelectionState.Normal;
			InternalEvaluateAndTransitionToSelectionState(true);
		}

		void OnSetProperty() { InternalEvaluateAndTransitionToSelectionState(false); }

		protected override void OnDisable()
		{
			s_List.Remove(this);
			InstantClearState();
			base.OnDisable();
		}

		protected virtual void InstantClearState()
		{
			string triggerName = m_AnimationTriggers.normalTrigger;
			isPointerInside = false;
			isPointerDown = false;
			hasSelection = false;
			switch (m_Transition)
			{
				case Transition.ColorTint: StartColorTween(Color.white, true); break;
				case Transition.SpriteSwap: DoSpriteSwap(null); break;
				case Transition.Animation: TriggerAnimation(triggerName); break;
			}
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (!gameObject.activeInHierarchy) return;
			var c = m_Colors;
			var tintColor = state == SelectionState.Normal ? c.normalColor : state == SelectionState.Highlighted ? c.highlightedColor : state == SelectionState.Pressed ? c.pressedColor : c.disabledColor;
			var sprite = state == SelectionState.Normal ? null : state == SelectionState.Highlighted ? m_SpriteState.highlightedSprite : state == SelectionState.Pressed ? m_SpriteState.pressedSprite : m_SpriteState.disabledSprite;
			var t = m_AnimationTriggers;
			var triggerName = state == SelectionState.Normal ? t.normalTrigger : state == SelectionState.Highlighted ? t.highlightedTrigger : state == SelectionState.Pressed ? t.pressedTrigger : t.disabledTrigger;
			switch (m_Transition)
			{
				case Transition.ColorTint: StartColorTween(tintColor * c.colorMultiplier, instant); break;
				case Transition.SpriteSwap: DoSpriteSwap(sprite); break;
				case Transition.Animation: TriggerAnimation(triggerName); break;
			}
		}

		// Nearest active interactable Selectable whose centre lies in the direction, scored as the engine does (dot / sqrDistance).
		public Selectable FindSelectable(Vector3 dir)
		{
			dir = dir.normalized;
			Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
			Vector3 pos = transform.TransformPoint(GetPointOnRectEdge(transform as RectTransform, localDir));
			float maxScore = float.NegativeInfinity;
			Selectable bestPick = null;
			foreach (var sel in s_List)
			{
				if (sel == this || sel == null) continue;
				if (!sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None) continue;
				var selRect = sel.transform as RectTransform;
				Vector3 selCenter = selRect != null ? (Vector3)selRect.rect.center : Vector3.zero;
				Vector3 myVector = sel.transform.TransformPoint(selCenter) - pos;
				float dot = Vector3.Dot(dir, myVector);
				if (dot <= 0) continue;
				float score = dot / myVector.sqrMagnitude;
				if (score > maxScore) { maxScore = score; bestPick = sel; }
			}
			return bestPick;
		}

		static Vector3 GetPointOnRectEdge(RectTransform rect, Vector2 dir)
		{
			if (rect == null) return Vector3.zero;
			if (dir != Vector2.zero) dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
			var r = rect.rect;
			dir = r.center + Vector2.Scale(r.size, dir * 0.5f);
			return dir;
		}

		void Navigate(AxisEventData eventData, Selectable sel)
		{
			if (sel != null && sel.IsActive()) eventData.selectedObject = sel.gameObject;
		}

		public virtual Selectable FindSelectableOnLeft() =>
			m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnLeft : (m_Navigation.mode & Navigation.Mode.Horizontal) != 0 ? FindSelectable(transform.rotation * Vector3.left) : null;

		public virtual Selectable FindSelectableOnRight() =>
			m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnRight : (m_Navigation.mode & Navigation.Mode.Horizontal) != 0 ? FindSelectable(transform.rotation * Vector3.right) : null;

		public virtual Selectable FindSelectableOnUp() =>
			m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnUp : (m_Navigation.mode & Navigation.Mode.Vertical) != 0 ? FindSelectable(transform.rotation * Vector3.up) : null;

		public virtual Selectable FindSelectableOnDown() =>
			m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnDown : (m_Navigation.mode & Navigation.Mode.Vertical) != 0 ? FindSelectable(transform.rotation * Vector3.down) : null;

		public virtual void OnMove(AxisEventData eventData)
		{
			switch (eventData.moveDir)
			{
				case MoveDirection.Right: Navigate(eventData, FindSelectableOnRight()); break;
				case MoveDirection.Up: Navigate(eventData, FindSelectableOnUp()); break;
				case MoveDirection.Left: Navigate(eventData, FindSelectableOnLeft()); break;
				case MoveDirection.Down: Navigate(eventData, FindSelectableOnDown()); break;
			}
		}

		void StartColorTween(Color targetColor, bool instant) { if (m_TargetGraphic != null) m_TargetGraphic.CrossFadeColor(targetColor, instant ? 0f : m_Colors.fadeDuration, true, true); }
		void DoSpriteSwap(Sprite newSprite) { if (image != null) image.overrideSprite = newSprite; }

		void TriggerAnimation(string triggername)
		{
			var anim = animator;
			if (transition != Transition.Animation || anim == null || !anim.isActiveAndEnabled || anim.runtimeAnimatorController == null || string.IsNullOrEmpty(triggername)) return;
			anim.ResetTrigger(m_AnimationTriggers.normalTrigger);
			anim.ResetTrigger(m_AnimationTriggers.pressedTrigger);
			anim.ResetTrigger(m_AnimationTriggers.highlightedTrigger);
			anim.ResetTrigger(m_AnimationTriggers.disabledTrigger);
			anim.SetTrigger(triggername);
		}

		protected bool IsHighlighted(BaseEventData eventData)
		{
			if (!IsActive()) return false;
			if (IsPressed()) return false;
			bool selected = hasSelection;
			var ped = eventData as PointerEventData;
			if (ped != null)
			{
				selected |= (isPointerDown && !isPointerInside && ped.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && ped.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && ped.pointerPress == null);
			}
			else selected |= isPointerInside;
			return selected;
		}

		[Obsolete("Is Pressed no longer requires eventData", false)]
		protected bool IsPressed(BaseEventData eventData) { return IsPressed(); }
		protected bool IsPressed() { return IsActive() && isPointerInside && isPointerDown; }

		protected void UpdateSelectionState(BaseEventData eventData)
		{
			if (IsPressed()) { m_CurrentSelectionState = SelectionState.Pressed; return; }
			if (IsHighlighted(eventData)) { m_CurrentSelectionState = SelectionState.Highlighted; return; }
			m_CurrentSelectionState = SelectionState.Normal;
		}

		void EvaluateAndTransitionToSelectionState(BaseEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			UpdateSelectionState(eventData);
			InternalEvaluateAndTransitionToSelectionState(false);
		}

		void InternalEvaluateAndTransitionToSelectionState(bool instant)
		{
			var transitionState = m_CurrentSelectionState;
			if (IsActive() && !IsInteractable()) transitionState = SelectionState.Disabled;
			DoStateTransition(transitionState, instant);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			isPointerDown = false;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; EvaluateAndTransitionToSelectionState(eventData); }

		public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; EvaluateAndTransitionToSelectionState(eventData); }

		public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; EvaluateAndTransitionToSelectionState(eventData); }

		public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; EvaluateAndTransitionToSelectionState(eventData); }

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}
}
