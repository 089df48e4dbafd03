/* Stand-in for UnityEngine.EventSystems.BaseRaycaster and UnityEngine.UI.GraphicRaycaster / CanvasScaler (engine): rect-based hit tests of the canvas's graphics. */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		public abstract Camera eventCamera { get; }
		[Obsolete("Please use sortOrderPriority and renderOrderPriority", false)]
		public virtual int priority { get { return 0; } }
		public virtual int sortOrderPriority { get { return int.MinValue; } }
		public virtual int renderOrderPriority { get { return int.MinValue; } }

		protected override void OnEnable() { base.OnEnable(); if (!s_Raycasters.Contains(this)) s_Raycasters.Add(this); }
		protected override void OnDisable() { s_Raycasters.Remove(this); base.OnDisable(); }
		public override string ToString() { return "Name: " + gameObject + "\neventCamera: " + eventCamera + "\nsortOrderPriority: " + sortOrderPriority + "\nrenderOrderPriority: " + renderOrderPriority; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }

		[SerializeField] bool m_IgnoreReversedGraphics = true;
		[SerializeField] BlockingObjects m_BlockingObjects = BlockingObjects.None;
		[SerializeField] protected LayerMask m_BlockingMask = -1;

		protected GraphicRaycaster() { }

		public bool ignoreReversedGraphics { get { return m_IgnoreReversedGraphics; } set { m_IgnoreReversedGraphics = value; } }
		public BlockingObjects blockingObjects { get { return m_BlockingObjects; } set { m_BlockingObjects = value; } }
		Canvas canvas { get { return GetComponent<Canvas>(); } }

		public override int sortOrderPriority { get { var c = canvas; return c != null && c.renderMode == RenderMode.ScreenSpaceOverlay ? c.sortingOrder : base.sortOrderPriority; } }
		public override int renderOrderPriority { get { var c = canvas; return c != null && c.renderMode == RenderMode.ScreenSpaceOverlay ? c.rootCanvas.renderOrder : base.renderOrderPriority; } }

		public override Camera eventCamera
		{
			get
			{
				var c = canvas;
				if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null)) return null;
				return c.worldCamera != null ? c.worldCamera : Camera.main;
			}
		}

		/// <summary>
		/// This hit test ignores ignoreReversedGraphics, blockingObjects and m_BlockingMask. The
		/// engine's GraphicRaycaster skips back-facing graphics when the first is set, and uses
		/// physics raycasts driven by the other two to drop graphics hidden behind blocking
		/// objects.
		/// </summary>
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			var c = canvas;
			if (c == null) return;
			var cam = eventCamera;
			var hits = new List<Graphic>();
			foreach (var g in Graphic.s_ActiveGraphics.ToArray())
			{
				if (g == null || !g.raycastTarget || !g.isActiveAndEnabled || g.canvas != c) continue;
				if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam)) continue;
				if (!g.Raycast(eventData.position, cam)) continue;
				hits.Add(g);
			}
			hits.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach (var g in hits)
			{
				float distance = 0f;
				if (cam != null) distance = Vector3.Dot(cam.transform.forward, g.transform.position - cam.transform.position);
				resultAppendList.Add(new RaycastResult
				{
					gameObject = g.gameObject,
					module = this,
					distance = distance,
					screenPosition = eventData.position,
					index = resultAppendList.Count,
					depth = g.depth,
					sortingLayer = c.sortingLayerID,
					sortingOrder = c.sortingOrder
				});
			}
		}
	}

	/// <summary>
	/// Only stores its settings and never changes the canvas scale. The engine's CanvasScaler
	/// updates the canvas scale factor each frame from uiScaleMode and these values.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	[DisallowMultipleComponent]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
		public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }

		protected CanvasScaler() { }
		public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode { get; set; } = ScreenMatchMode.MatchWidthOrHeight;
		public float matchWidthOrHeight { get; set; }
		public Unit physicalUnit { get; set; } = Unit.Points;
		public float fallbackScreenDPI { get; set; } = 96;
		public float defaultSpriteDPI { get; set; } = 96;
		public float dynamicPixelsPerUnit { get; set; } = 1;
	}
}
