/* Stand-in for UnityEngine.UI.ScrollRect (engine): content moved by drag, wheel and velocity with inertia, elastic/clamped bounds, normalized positions, onValueChanged. */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement, ILayoutGroup
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] Scrollbar m_HorizontalScrollbar;
		[SerializeField] Scrollbar m_VerticalScrollbar;

		Vector2 m_PointerStartLocalCursor = Vector2.zero;
		protected Vector2 m_ContentStartPosition = Vector2.zero;
		protected Bounds m_ContentBounds;
		Bounds m_ViewBounds;
		Vector2 m_Velocity;
		bool m_Dragging;
		Vector2 m_PrevPosition = Vector2.zero;
		Bounds m_PrevContentBounds;
		Bounds m_PrevViewBounds;
		readonly Vector3[] m_Corners = new Vector3[4];

		protected ScrollRect() { }

		public RectTransform content { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public float elasticity { get; set; } = 0.1f;
		public bool inertia { get; set; } = true;
		public float decelerationRate { get; set; } = 0.135f;
		public float scrollSensitivity { get; set; } = 1.0f;
		public RectTransform viewport { get; set; }
		public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { SwapListener(m_HorizontalScrollbar, value, SetHorizontalNormalizedPosition); m_HorizontalScrollbar = value; } }
		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { SwapListener(m_VerticalScrollbar, value, SetVerticalNormalizedPosition); m_VerticalScrollbar = value; } }
		/// <summary>
		/// Stored only: nothing in this stub hides scrollbars or resizes the viewport. The engine's
		/// ScrollRect does both from these visibility and spacing settings during layout and
		/// LateUpdate.
		/// </summary>
		public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
		public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
		public float horizontalScrollbarSpacing { get; set; }
		public float verticalScrollbarSpacing { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		protected RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

		void SwapListener(Scrollbar old, Scrollbar now, UnityAction<float> call)
		{
			if (IsActive()) { old?.onValueChanged.RemoveListener(call); now?.onValueChanged.AddListener(call); }
		}

		/// <summary>
		/// Empty here. On the post-layout pass the engine's ScrollRect refreshes bounds and
		/// scrollbars and records the previous-frame data.
		/// </summary>
		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth => -1;
		public virtual float preferredWidth => -1;
		public virtual float flexibleWidth => -1;
		public virtual float minHeight => -1;
		public virtual float preferredHeight => -1;
		public virtual float flexibleHeight => -1;
		public virtual int layoutPriority => -1;
		/// <summary>
		/// Empty here. The engine's ScrollRect uses these layout calls to size the viewport and
		/// place the scrollbars when visibility is AutoHideAndExpandViewport.
		/// </summary>
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }

		/// <summary>
		/// Only hooks up the scrollbars. The engine's ScrollRect also registers itself for a canvas
		/// layout rebuild and marks its layout dirty.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			m_HorizontalScrollbar?.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
			m_VerticalScrollbar?.onValueChanged.AddListener(SetVerticalNormalizedPosition);
		}

		protected override void OnDisable()
		{
			m_HorizontalScrollbar?.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
			m_VerticalScrollbar?.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
			m_Dragging = false;
			m_Velocity = Vector2.zero;
			base.OnDisable();
		}

		public override bool IsActive() { return base.IsActive() && content != null; }

		public virtual void StopMovement() { m_Velocity = Vector2.zero; }

		public virtual void OnScroll(PointerEventData data)
		{
			if (!IsActive()) return;
			UpdateBounds();
			Vector2 delta = data.scrollDelta;
			delta.y *= -1;
			if (vertical && !horizontal)
			{
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x;
				delta.x = 0;
			}
			if (horizontal && !vertical)
			{
				if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y;
				delta.y = 0;
			}
			Vector2 position = content.anchoredPosition;
			position += delta * scrollSensitivity;
			if (movementType == MovementType.Clamped) position += CalculateOffset(position - content.anchoredPosition);
			SetContentAnchoredPosition(position);
			UpdateBounds();
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) m_Velocity = Vector2.zero; }

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			UpdateBounds();
			m_PointerStartLocalCursor = Vector2.zero;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
			m_ContentStartPosition = content.anchoredPosition;
			m_Dragging = true;
		}

		public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false; }

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			Vector2 localCursor;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out localCursor)) return;
			UpdateBounds();
			var pointerDelta = localCursor - m_PointerStartLocalCursor;
			Vector2 position = m_ContentStartPosition + pointerDelta;
			Vector2 offset = CalculateOffset(position - content.anchoredPosition);
			position += offset;
			if (movementType == MovementType.Elastic)
			{
				if (offset.x != 0) position.x = position.x - RubberDelta(offset.x, m_ViewBounds.size.x);
				if (offset.y != 0) position.y = position.y - RubberDelta(offset.y, m_ViewBounds.size.y);
			}
			SetContentAnchoredPosition(position);
		}

		protected virtual void SetContentAnchoredPosition(Vector2 position)
		{
			if (!horizontal) position.x = content.anchoredPosition.x;
			if (!vertical) position.y = content.anchoredPosition.y;
			if (position != content.anchoredPosition)
			{
				content.anchoredPosition = position;
				UpdateBounds();
			}
		}

		protected virtual void LateUpdate()
		{
			if (!content) return;
			UpdateBounds();
			float deltaTime = Time.unscaledDeltaTime;
			Vector2 offset = CalculateOffset(Vector2.zero);
			if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
			{
				Vector2 position = content.anchoredPosition;
				for (int axis = 0; axis < 2; axis++)
				{
					if (movementType == MovementType.Elastic && offset[axis] != 0)
					{
						float speed = m_Velocity[axis];
						position[axis] = Mathf.SmoothDamp(content.anchoredPosition[axis], content.anchoredPosition[axis] + offset[axis], ref speed, elasticity, Mathf.Infinity, deltaTime);
						if (Mathf.Abs(speed) < 1) speed = 0;
						m_Velocity[axis] = speed;
					}
					else if (inertia)
					{
						m_Velocity[axis] *= Mathf.Pow(decelerationRate, deltaTime);
						if (Mathf.Abs(m_Velocity[axis]) < 1) m_Velocity[axis] = 0;
						position[axis] += m_Velocity[axis] * deltaTime;
					}
					else m_Velocity[axis] = 0;
				}
				if (movementType == MovementType.Clamped)
				{
					offset = CalculateOffset(position - content.anchoredPosition);
					position += offset;
				}
				SetContentAnchoredPosition(position);
			}
			if (m_Dragging && inertia && deltaTime > 0f)
			{
				Vector3 newVelocity = (content.anchoredPosition - m_PrevPosition) / deltaTime;
				m_Velocity = Vector3.Lerp(m_Velocity, newVelocity, deltaTime * 10);
			}
			if (m_ViewBounds != m_PrevViewBounds || m_ContentBounds != m_PrevContentBounds || content.anchoredPosition != m_PrevPosition)
			{
				UpdateScrollbars(offset);
				onValueChanged.Invoke(normalizedPosition);
				UpdatePrevData();
			}
		}

		protected void UpdatePrevData()
		{
			m_PrevPosition = content == null ? Vector2.zero : content.anchoredPosition;
			m_PrevViewBounds = m_ViewBounds;
			m_PrevContentBounds = m_ContentBounds;
		}

		void UpdateScrollbars(Vector2 offset)
		{
			for (int a = 0; a < 2; a++)
			{
				var bar = a == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
				if (!bar) continue;
				bar.size = m_ContentBounds.size[a] > 0 ? Mathf.Clamp01((m_ViewBounds.size[a] - Mathf.Abs(offset[a])) / m_ContentBounds.size[a]) : 1;
				bar.SetWithoutCallback(a == 0 ? horizontalNormalizedPosition : verticalNormalizedPosition);
			}
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}

		public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
		public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

		// 0 = content at its left/bottom edge in view, 1 = right/top edge.
		float GetNormalizedPosition(int axis)
		{
			UpdateBounds();
			if (m_ContentBounds.size[axis] <= m_ViewBounds.size[axis]) return (m_ViewBounds.min[axis] > m_ContentBounds.min[axis]) ? 1 : 0;
			return (m_ViewBounds.min[axis] - m_ContentBounds.min[axis]) / (m_ContentBounds.size[axis] - m_ViewBounds.size[axis]);
		}

		void SetHorizontalNormalizedPosition(float value) { SetNormalizedPosition(value, 0); }
		void SetVerticalNormalizedPosition(float value) { SetNormalizedPosition(value, 1); }

		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (content == null) return;
			UpdateBounds();
			float hiddenLength = m_ContentBounds.size[axis] - m_ViewBounds.size[axis];
			float contentBoundsMinPosition = m_ViewBounds.min[axis] - value * hiddenLength;
			float newLocalPosition = content.localPosition[axis] + contentBoundsMinPosition - m_ContentBounds.min[axis];
			Vector3 localPosition = content.localPosition;
			if (Mathf.Abs(localPosition[axis] - newLocalPosition) > 0.01f)
			{
				localPosition[axis] = newLocalPosition;
				content.localPosition = localPosition;
				m_Velocity[axis] = 0;
				UpdateBounds();
			}
		}

		static float RubberDelta(float overStretching, float viewSize)
		{
			return (1 - (1 / ((Mathf.Abs(overStretching) * 0.55f / viewSize) + 1))) * viewSize * Mathf.Sign(overStretching);
		}

		protected void UpdateBounds()
		{
			m_ViewBounds = new Bounds(viewRect.rect.center, viewRect.rect.size);
			m_ContentBounds = GetBounds();
			if (content == null) return;
			Vector3 contentSize = m_ContentBounds.size;
			Vector3 contentPos = m_ContentBounds.center;
			var contentPivot = content.pivot;
			Vector3 excess = m_ViewBounds.size - contentSize;
			for (int a = 0; a < 2; a++)
				if (excess[a] > 0) { contentPos[a] -= excess[a] * (contentPivot[a] - 0.5f); contentSize[a] = m_ViewBounds.size[a]; }
			m_ContentBounds.size = contentSize;
			m_ContentBounds.center = contentPos;
		}

		Bounds GetBounds()
		{
			if (content == null) return new Bounds();
			content.GetWorldCorners(m_Corners);
			var toLocal = viewRect.worldToLocalMatrix;
			var vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			var vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int j = 0; j < 4; j++)
			{
				Vector3 v = toLocal.MultiplyPoint3x4(m_Corners[j]);
				vMin = Vector3.Min(v, vMin);
				vMax = Vector3.Max(v, vMax);
			}
			var bounds = new Bounds(vMin, Vector3.zero);
			bounds.Encapsulate(vMax);
			return bounds;
		}

		Vector2 CalculateOffset(Vector2 delta)
		{
			Vector2 offset = Vector2.zero;
			if (movementType == MovementType.Unrestricted) return offset;
			Vector2 min = m_ContentBounds.min;
			Vector2 max = m_ContentBounds.max;
			if (horizontal)
			{
				min.x += delta.x; max.x += delta.x;
				if (min.x > m_ViewBounds.min.x) offset.x = m_ViewBounds.min.x - min.x;
				else if (max.x < m_ViewBounds.max.x) offset.x = m_ViewBounds.max.x - max.x;
			}
			if (vertical)
			{
				min.y += delta.y; max.y += delta.y;
				if (max.y < m_ViewBounds.max.y) offset.y = m_ViewBounds.max.y - max.y;
				else if (min.y > m_ViewBounds.min.y) offset.y = m_ViewBounds.min.y - min.y;
			}
			return offset;
		}
	}
}
