/* Stand-in for UnityEngine.UI layout (engine): LayoutGroup (horizontal/vertical stacking), GridLayoutGroup settings, ContentSizeFitter, LayoutElement, LayoutRebuilder, LayoutUtility. */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
	public interface ILayoutGroup : ILayoutController { }
	public interface ILayoutSelfController : ILayoutController { }
	public interface ILayoutIgnorer { bool ignoreLayout { get; } }

	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
		readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
		Vector2 m_TotalPreferredSize;

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
		protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

		public virtual void CalculateLayoutInputHorizontal()
		{
			m_RectChildren.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				var rect = transform.GetChild(i) as RectTransform;
				if (rect == null || !rect.gameObject.activeInHierarchy) continue;
				var ignorer = rect.GetComponent<ILayoutIgnorer>();
				// This stub reads only the first ILayoutIgnorer on the child. Unity keeps the
				// child if any of its ILayoutIgnorer components does not ignore layout.
				if (ignorer == null || !ignorer.ignoreLayout) m_RectChildren.Add(rect);
			}
		}
		public abstract void CalculateLayoutInputVertical();
		/// <summary>
		/// In this stub, min size reports the preferred total and flexible size is fixed at -1.
		/// Unity's LayoutGroup returns min and flexible totals that it stores separately.
		/// </summary>
		public virtual float minWidth { get { return m_TotalPreferredSize.x; } }
		public virtual float preferredWidth { get { return m_TotalPreferredSize.x; } }
		public virtual float flexibleWidth { get { return -1; } }
		public virtual float minHeight { get { return m_TotalPreferredSize.y; } }
		public virtual float preferredHeight { get { return m_TotalPreferredSize.y; } }
		public virtual float flexibleHeight { get { return -1; } }
		public virtual int layoutPriority { get { return 0; } }
		public abstract void SetLayoutHorizontal();
		public abstract void SetLayoutVertical();

		protected float GetTotalPreferredSize(int axis) { return m_TotalPreferredSize[axis]; }
		/// <summary>
		/// totalMin and totalFlexible are ignored in this stub. Unity stores all three totals.
		/// </summary>
		protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis) { m_TotalPreferredSize[axis] = totalPreferred; }

		// Places the child at pos from the parent's left (axis 0) or top (axis 1).
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (rect != null) rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing = 0;
		[SerializeField] protected bool m_ChildForceExpandWidth = true;
		[SerializeField] protected bool m_ChildForceExpandHeight = true;
		[SerializeField] protected bool m_ChildControlWidth = true;
		[SerializeField] protected bool m_ChildControlHeight = true;

		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
		public bool childControlWidth { get { return m_ChildControlWidth; } set { m_ChildControlWidth = value; } }
		public bool childControlHeight { get { return m_ChildControlHeight; } set { m_ChildControlHeight = value; } }

		float ChildSize(RectTransform child, int axis)
		{
			bool control = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			return control ? LayoutUtility.GetPreferredSize(child, axis) : child.sizeDelta[axis];
		}

		float Padding(int axis) { return axis == 0 ? padding.horizontal : padding.vertical; }

		protected void CalcAlongAxis(int axis, bool isVertical)
		{
			bool across = isVertical ^ (axis == 1);
			float total = 0;
			foreach (var child in rectChildren)
				total = across ? Mathf.Max(total, ChildSize(child, axis)) : total + ChildSize(child, axis) + spacing;
			if (!across && rectChildren.Count > 0) total -= spacing;
			SetLayoutInputForAxis(total + Padding(axis), total + Padding(axis), 0, axis);
		}

		// Stacks the children one after another along the group's axis, with spacing, from the padding edge.
		protected void SetChildrenAlongAxis(int axis, bool isVertical)
		{
			bool across = isVertical ^ (axis == 1);
			float start = axis == 0 ? padding.left : padding.top;
			// This stub never applies childAlignment and never shares out flexible size, so
			// children always start at the padding edge. Unity offsets children by alignment and
			// spreads spare space by flexible size.
			float inner = rectTransform.rect.size[axis] - Padding(axis);
			float pos = start;
			foreach (var child in rectChildren)
			{
				float size = ChildSize(child, axis);
				bool expand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
				if (across && expand) size = Mathf.Max(size, inner);
				SetChildAlongAxis(child, axis, across ? start : pos, size);
				pos += size + spacing;
			}
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected HorizontalLayoutGroup() { }
		public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, false); }
		public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, false); }
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected VerticalLayoutGroup() { }
		public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, true); }
		public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, true); }
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, true); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, true); }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		protected GridLayoutGroup() { }
		public Corner startCorner { get; set; }
		public Axis startAxis { get; set; }
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get; set; } = 2;

		/// <summary>
		/// This stub ignores startCorner, startAxis and FixedRowCount. Unity honours them when it
		/// places cells.
		/// </summary>
		int Columns { get { return constraint == Constraint.FixedColumnCount ? Mathf.Max(1, constraintCount) : Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x))); } }
		/// <summary>
		/// This body is empty and no horizontal input is computed, so this stub's grid reports 0 as
		/// its min and preferred size. Unity derives them from cell count, cell size, spacing and
		/// padding.
		/// </summary>
		public override void CalculateLayoutInputVertical() { }
		public override void SetLayoutHorizontal() { for (int i = 0; i < rectChildren.Count; i++) SetChildAlongAxis(rectChildren[i], 0, padding.left + (cellSize.x + spacing.x) * (i % Columns), cellSize.x); }
		public override void SetLayoutVertical() { for (int i = 0; i < rectChildren.Count; i++) SetChildAlongAxis(rectChildren[i], 1, padding.top + (cellSize.y + spacing.y) * (i / Columns), cellSize.y); }
	}

	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		protected ContentSizeFitter() { }
		public FitMode horizontalFit { get; set; }
		public FitMode verticalFit { get; set; }
		public virtual void SetLayoutHorizontal() { Fit(0, horizontalFit); }
		public virtual void SetLayoutVertical() { Fit(1, verticalFit); }
		void Fit(int axis, FitMode mode)
		{
			var rt = transform as RectTransform;
			if (rt == null || mode == FitMode.Unconstrained) return;
			rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis));
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
	{
		protected LayoutElement() { }
		public virtual bool ignoreLayout { get; set; }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth { get; set; } = -1;
		public virtual float minHeight { get; set; } = -1;
		public virtual float preferredWidth { get; set; } = -1;
		public virtual float preferredHeight { get; set; } = -1;
		public virtual float flexibleWidth { get; set; } = -1;
		public virtual float flexibleHeight { get; set; } = -1;
		public virtual int layoutPriority { get; set; } = 1;
	}

	public class LayoutRebuilder
	{
		// Runs the layout pass on the subtree: inputs bottom-up, then controllers top-down, horizontal before vertical.
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			if (layoutRoot == null) return;
			foreach (bool horizontal in new[] { true, false })
			{
				CalcInputs(layoutRoot, horizontal);
				SetLayouts(layoutRoot, horizontal);
			}
		}

		static bool Live(object c) { var b = c as Behaviour; return b == null || b.isActiveAndEnabled; }

		static void CalcInputs(Transform t, bool horizontal)
		{
			for (int i = 0; i < t.childCount; i++) CalcInputs(t.GetChild(i), horizontal);
			foreach (var e in t.GetComponents<ILayoutElement>())
				if (Live(e)) { if (horizontal) e.CalculateLayoutInputHorizontal(); else e.CalculateLayoutInputVertical(); }
		}

		static void SetLayouts(Transform t, bool horizontal)
		{
			foreach (var c in t.GetComponents<ILayoutController>())
				if (Live(c)) { if (horizontal) c.SetLayoutHorizontal(); else c.SetLayoutVertical(); }
			for (int i = 0; i < t.childCount; i++) SetLayouts(t.GetChild(i), horizontal);
		}

		/// <summary>
		/// Does nothing in this stub. Unity queues the nearest layout root for a rebuild at the
		/// next canvas update.
		/// </summary>
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis) { return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect); }
		public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
		public static float GetFlexibleSize(RectTransform rect, int axis) { return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect); }
		public static float GetMinWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.minWidth, 0); }
		public static float GetPreferredWidth(RectTransform rect) { return Mathf.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0)); }
		public static float GetFlexibleWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleWidth, 0); }
		public static float GetMinHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.minHeight, 0); }
		public static float GetPreferredHeight(RectTransform rect) { return Mathf.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0)); }
		public static float GetFlexibleHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleHeight, 0); }

		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
		{
			ILayoutElement dummy;
			return GetLayoutProperty(rect, property, defaultValue, out dummy);
		}

		// The highest-priority enabled ILayoutElement with a value >= 0 wins; equal priorities take the largest value.
		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
		{
			source = null;
			if (rect == null) return 0;
			float min = defaultValue;
			int maxPriority = int.MinValue;
			foreach (var layoutComp in rect.GetComponents<ILayoutElement>())
			{
				var b = layoutComp as Behaviour;
				if (b != null && !b.isActiveAndEnabled) continue;
				int priority = layoutComp.layoutPriority;
				if (priority < maxPriority) continue;
				float prop = property(layoutComp);
				if (prop < 0) continue;
				if (priority > maxPriority) { min = prop; maxPriority = priority; source = layoutComp; }
				else if (prop > min) { min = prop; source = layoutComp; }
			}
			return min;
		}
	}
}
