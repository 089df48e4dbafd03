/* Stand-in for UnityEngine.UI graphics (engine): Graphic (colour, material, raycast target, cross-fades, mesh rebuild through IMeshModifier), MaskableGraphic, Text, Image, RawImage, Mask, RectMask2D, CanvasUpdate/ICanvasElement. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

	public interface ICanvasElement
	{
		void Rebuild(CanvasUpdate executing);
		Transform transform { get; }
		void LayoutComplete();
		void GraphicUpdateComplete();
		bool IsDestroyed();
	}

	public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour, ICanvasElement
	{
		// Enabled graphics, searched by GraphicRaycaster.
		internal static readonly List<Graphic> s_ActiveGraphics = new List<Graphic>();
		static Material s_DefaultUI;
		static protected Texture2D s_WhiteTexture;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		CanvasRenderer m_CanvasRenderer;
		Coroutine m_ColorTween;
		[NonSerialized] internal List<UIVertex> m_LastVertexStream = new List<UIVertex>();

		protected Graphic() { }

		public static Material defaultGraphicMaterial
		{
			get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; return s_DefaultUI; }
		}

		public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public int depth
		{
			get
			{
				// Drawing order inside the canvas: later in the hierarchy draws on top.
				var c = canvas;
				if (c == null) return -1;
				// Counts each transform met in a pre-order walk from the canvas, drawn or not, so
				// the canvas's first child gets 1; Unity reads the CanvasRenderer's absolute depth
				// instead.
				int index = 0;
				return Order(c.transform, transform, ref index) ? index : -1;
			}
		}
		static bool Order(Transform node, Transform target, ref int index)
		{
			if (node == target) return true;
			index++;
			for (int i = 0; i < node.childCount; i++) if (Order(node.GetChild(i), target, ref index)) return true;
			return false;
		}

		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();
		public CanvasRenderer canvasRenderer
		{
			get
			{
				if (m_CanvasRenderer == null || m_CanvasRenderer.gameObject != gameObject)
				{
					m_CanvasRenderer = GetComponent<CanvasRenderer>();
					if (m_CanvasRenderer == null) m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
				}
				return m_CanvasRenderer;
			}
		}

		public virtual Material defaultMaterial => defaultGraphicMaterial;
		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); }
		}
		public virtual Material materialForRendering
		{
			get
			{
				var mat = material;
				foreach (var m in GetComponents<IMaterialModifier>()) mat = m.GetModifiedMaterial(mat);
				return mat;
			}
		}
		public virtual Texture mainTexture { get { if (s_WhiteTexture == null) s_WhiteTexture = Texture2D.whiteTexture; return s_WhiteTexture; } }

		public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
		/// <summary>
		/// These three do nothing here, so setting colour, material, font size or text schedules no
		/// rebuild; Unity queues the graphic for the canvas's layout or graphic update, and here
		/// m_LastVertexStream changes only when Rebuild runs with PreRender.
		/// </summary>
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }

		protected override void OnEnable() { base.OnEnable(); if (!s_ActiveGraphics.Contains(this)) s_ActiveGraphics.Add(this); SetAllDirty(); }
		protected override void OnDisable() { s_ActiveGraphics.Remove(this); base.OnDisable(); }

		protected override void OnRectTransformDimensionsChange() { SetVerticesDirty(); }
		protected override void OnDidApplyAnimationProperties() { SetAllDirty(); }

		/// <summary>
		/// Rebuilds geometry and material on every PreRender call, since no dirty flags are kept;
		/// Unity rebuilds only the parts marked dirty.
		/// </summary>
		public virtual void Rebuild(CanvasUpdate update) { if (update == CanvasUpdate.PreRender) { UpdateGeometry(); UpdateMaterial(); } }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }
		protected virtual void UpdateMaterial() { canvasRenderer.SetMaterial(materialForRendering, mainTexture); }

		// Builds the mesh into a VertexHelper and runs every IMeshModifier on it, as the canvas does before drawing.
		protected virtual void UpdateGeometry()
		{
			var vh = new VertexHelper();
			if (rectTransform != null && rectTransform.rect.width >= 0 && rectTransform.rect.height >= 0) OnPopulateMesh(vh);
			else vh.Clear();
			foreach (var m in GetComponents<IMeshModifier>())
				if (!(m is Behaviour) || ((Behaviour)m).enabled) m.ModifyMesh(vh);
			// The vertices end up in m_LastVertexStream and are never passed to the
			// CanvasRenderer, which Unity fills through SetMesh.
			m_LastVertexStream.Clear();
			vh.GetUIVertexStream(m_LastVertexStream);
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			var r = GetPixelAdjustedRect();
			vh.Clear();
			AddQuad(vh, r.x, r.y, r.width, r.height, color);
		}

		internal static void AddQuad(VertexHelper vh, float x, float y, float w, float h, Color32 c)
		{
			int start = vh.currentVertCount;
			vh.AddVert(new Vector3(x, y), c, Vector2.zero);
			vh.AddVert(new Vector3(x, y + h), c, Vector2.up);
			vh.AddVert(new Vector3(x + w, y + h), c, Vector2.one);
			vh.AddVert(new Vector3(x + w, y), c, Vector2.right);
			vh.AddTriangle(start, start + 1, start + 2);
			vh.AddTriangle(start + 2, start + 3, start);
		}

		public virtual void SetNativeSize() { }

		// Asks every ICanvasRaycastFilter above (CanvasGroups up to one that ignores parent groups; stops at an override-sorting Canvas).
		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			if (!isActiveAndEnabled) return false;
			bool ignoreParentGroups = false, continueTraversal = true;
			for (var t = transform; t != null; t = continueTraversal ? t.parent : null)
			{
				foreach (var c in t.GetComponents<Component>())
				{
					if (c is Canvas && ((Canvas)c).overrideSorting) continueTraversal = false;
					var filter = c as ICanvasRaycastFilter;
					if (filter == null || (c is Behaviour && !((Behaviour)c).isActiveAndEnabled)) continue;
					var group = c as CanvasGroup;
					if (group != null) { if (ignoreParentGroups) continue; ignoreParentGroups = group.ignoreParentGroups; }
					if (!filter.IsRaycastLocationValid(sp, eventCamera)) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// No pixel snapping: the point and the rect come back unchanged, where Unity snaps them on
		/// a pixel-perfect screen-space canvas.
		/// </summary>
		public Vector2 PixelAdjustPoint(Vector2 point) { return point; }
		public Rect GetPixelAdjustedRect() { return rectTransform != null ? rectTransform.rect : new Rect(); }

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }

		// Tweens the CanvasRenderer colour (not Graphic.color), immediately for a zero duration or an inactive object.
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (!useRGB && !useAlpha) return;
			var cr = canvasRenderer;
			Color start = cr.GetColor();
			if (m_ColorTween != null) { StopCoroutine(m_ColorTween); m_ColorTween = null; }
			if (start.Equals(targetColor)) return;
			Func<float, Color> at = p =>
			{
				var c = Color.Lerp(start, targetColor, p);
				if (!useRGB) { c.r = start.r; c.g = start.g; c.b = start.b; }
				if (!useAlpha) c.a = start.a;
				return c;
			};
			if (duration <= 0f || !gameObject.activeInHierarchy || !enabled) { cr.SetColor(at(1f)); return; }
			m_ColorTween = StartCoroutine(ColorTween(at, duration, ignoreTimeScale));
		}

		IEnumerator ColorTween(Func<float, Color> at, float duration, bool ignoreTimeScale)
		{
			float elapsed = 0f;
			while (elapsed < duration)
			{
				elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				canvasRenderer.SetColor(at(Mathf.Clamp01(elapsed / duration)));
				yield return null;
			}
			canvasRenderer.SetColor(at(1f));
			m_ColorTween = null;
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);

	}

	public abstract class MaskableGraphic : Graphic, IMaterialModifier
	{
		[Serializable] public class CullStateChangedEvent : UnityEvent<bool> { }

		public CullStateChangedEvent onCullStateChanged { get; set; } = new CullStateChangedEvent();
		public bool maskable { get; set; } = true;
		/// <summary>
		/// Returns the material unchanged, so a Mask above adds no stencil material as it does in
		/// Unity; the two Recalculate methods do nothing and onCullStateChanged is never raised
		/// here.
		/// </summary>
		public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
		public virtual void RecalculateMasking() { }
		public virtual void RecalculateClipping() { }
	}

	public interface ILayoutElement
	{
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
	}

	public class Text : MaskableGraphic, ILayoutElement
	{
		static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[TextArea(3, 10)] [SerializeField] protected string m_Text = string.Empty;
		TextGenerator m_TextCache, m_TextCacheForLayout;

		protected Text() { }

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				if (string.IsNullOrEmpty(value)) { if (string.IsNullOrEmpty(m_Text)) return; m_Text = ""; SetVerticesDirty(); }
				else if (m_Text != value) { m_Text = value; SetVerticesDirty(); SetLayoutDirty(); }
			}
		}
		public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetVerticesDirty(); } }
		public FontStyle fontStyle { get; set; } = FontStyle.Normal;
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
		public bool alignByGeometry { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
		public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
		public float lineSpacing { get; set; } = 1f;
		public float pixelsPerUnit { get { var c = canvas; return c != null ? c.scaleFactor : 1f; } }
		public override Texture mainTexture => font != null && font.material != null ? font.material.mainTexture : base.mainTexture;

		/// <summary>
		/// Rich-text tags are stripped rather than applied, so tagged words take up cells but get
		/// no bold, size or colour; with supportRichText off the tags count as characters.
		/// </summary>
		string PlainText { get { var t = m_Text ?? ""; return supportRichText ? s_Tags.Replace(t, "") : t; } }
		float RectWidth => rectTransform != null ? rectTransform.rect.width : 0f;

		// Measured from the current text on each read (wrapped to the rect's width when horizontalOverflow is Wrap).
		public TextGenerator cachedTextGenerator => (m_TextCache = m_TextCache ?? new TextGenerator()).Populate(PlainText, fontSize, lineSpacing, RectWidth, horizontalOverflow == HorizontalWrapMode.Wrap);
		public TextGenerator cachedTextGeneratorForLayout => (m_TextCacheForLayout = m_TextCacheForLayout ?? new TextGenerator()).Populate(PlainText, fontSize, lineSpacing, 0f, false);

		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth => 0;
		public virtual float preferredWidth => cachedTextGeneratorForLayout.rectExtents.width;
		public virtual float flexibleWidth => -1;
		public virtual float minHeight => 0;
		public virtual float preferredHeight => cachedTextGenerator.rectExtents.height;
		public virtual float flexibleHeight => -1;
		public virtual int layoutPriority => 0;

		public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
		{
			int i = (int)anchor;
			return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
		}

		// One quad per visible character laid out on fixed-width cells from the rect's top-left.
		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			toFill.Clear();
			var r = GetPixelAdjustedRect();
			float cw = fontSize * 0.5f, lh = fontSize * lineSpacing;
			Color32 c = color;
			var lines = TextGenerator.Layout(PlainText, fontSize, r.width, horizontalOverflow == HorizontalWrapMode.Wrap);
			for (int li = 0; li < lines.Count; li++)
				for (int ci = 0; ci < lines[li].Length; ci++)
					AddQuad(toFill, r.x + ci * cw, r.y + r.height - (li + 1) * lh, cw, lh, c);
		}

		public override string ToString() { return text; }
	}

	public class Image : MaskableGraphic, ILayoutElement, ICanvasRaycastFilter
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
		public enum OriginHorizontal { Left = 0, Right = 1 }
		public enum OriginVertical { Bottom = 0, Top = 1 }
		public enum Origin90 { BottomLeft = 0, TopLeft = 1, TopRight = 2, BottomRight = 3 }
		public enum Origin180 { Bottom = 0, Left = 1, Top = 2, Right = 3 }
		public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		[Range(0, 1)] [SerializeField] float m_FillAmount = 1.0f;

		protected Image() { }

		public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
		public Sprite overrideSprite { get { return activeSprite; } set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); } }
		Sprite activeSprite => m_OverrideSprite != null ? m_OverrideSprite : sprite;
		/// <summary>
		/// Type, fill settings, preserveAspect and the sprite's UVs are stored only: the mesh stays
		/// the base Graphic's plain quad over the whole rect, where Unity builds simple, sliced,
		/// tiled or filled geometry from the sprite.
		/// </summary>
		public Type type { get { return m_Type; } set { m_Type = value; SetVerticesDirty(); } }
		public bool preserveAspect { get; set; }
		public bool fillCenter { get; set; } = true;
		public FillMethod fillMethod { get { return m_FillMethod; } set { if (m_FillMethod == value) return; m_FillMethod = value; fillOrigin = 0; } }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
		public float alphaHitTestMinimumThreshold { get; set; }
		[Obsolete] public float eventAlphaThreshold { get => 1 - alphaHitTestMinimumThreshold; set => alphaHitTestMinimumThreshold = 1 - value; }
		public bool useSpriteMesh { get; set; }
		public bool hasBorder { get { var s = activeSprite; return s != null && s.border.sqrMagnitude > 0f; } }
		public float pixelsPerUnit => (activeSprite != null ? activeSprite.pixelsPerUnit : 100f) / (canvas != null ? canvas.referencePixelsPerUnit : 100f);
		public override Texture mainTexture => activeSprite != null ? activeSprite.texture : material != null && material.mainTexture != null ? material.mainTexture : base.mainTexture;

		public override void SetNativeSize()
		{
			var s = activeSprite;
			if (s == null || rectTransform == null) return;
			float w = s.rect.width / pixelsPerUnit, h = s.rect.height / pixelsPerUnit;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(w, h);
			SetAllDirty();
		}

		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth => 0;
		public virtual float preferredWidth => activeSprite == null ? 0 : activeSprite.rect.size.x / pixelsPerUnit;
		public virtual float flexibleWidth => -1;
		public virtual float minHeight => 0;
		public virtual float preferredHeight => activeSprite == null ? 0 : activeSprite.rect.size.y / pixelsPerUnit;
		public virtual float flexibleHeight => -1;
		public virtual int layoutPriority => 0;

		// No alpha hit test: every point inside the rect counts.
		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		protected RawImage() { }

		public override Texture mainTexture
		{
			get
			{
				if (m_Texture == null) return material != null && material.mainTexture != null ? material.mainTexture : base.mainTexture;
				return m_Texture;
			}
		}
		public Texture texture { get { return m_Texture; } set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); } }
		/// <summary>
		/// The mesh ignores uvRect and keeps the base quad's 0 to 1 UVs, where Unity maps the quad
		/// onto this rect; here it only scales SetNativeSize.
		/// </summary>
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; SetVerticesDirty(); } }

		public override void SetNativeSize()
		{
			var tex = mainTexture;
			if (tex == null || rectTransform == null) return;
			int w = Mathf.RoundToInt(tex.width * uvRect.width), h = Mathf.RoundToInt(tex.height * uvRect.height);
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(w, h);
		}
	}

	// Masks clip nothing here; they only limit raycasts to their rect.
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
	{
		protected Mask() { }
		public RectTransform rectTransform => transform as RectTransform;
		public bool showMaskGraphic { get; set; } = true;
		public Graphic graphic => GetComponent<Graphic>();
		public virtual bool MaskEnabled() => IsActive() && graphic != null;
		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
		public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
	}

	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
	{
		protected RectMask2D() { }
		public RectTransform rectTransform => transform as RectTransform;
		public Rect canvasRect => rectTransform != null ? rectTransform.rect : new Rect();
		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
		/// <summary>
		/// Does nothing: children are not clipped to the rect as in Unity.
		/// </summary>
		public void PerformClipping() { }
	}
}
