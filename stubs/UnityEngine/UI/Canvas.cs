/* Stand-in for the engine's UI native types in namespace UnityEngine: Canvas, CanvasGroup, CanvasRenderer, Sprite, Font, ICanvasRaycastFilter, text enums, RectTransformUtility. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
	public enum SpriteMeshType { FullRect = 0, Tight = 1 }
	[Flags] public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

	public sealed class Canvas : Behaviour
	{
		public delegate void WillRenderCanvases();
		public static event WillRenderCanvases willRenderCanvases;

		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public bool overridePixelPerfect { get; set; }
		public bool pixelPerfect { get; set; }
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int targetDisplay { get; set; }
		public float normalizedSortingGridSize { get; set; } = 0.1f;
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
		public int renderOrder => sortingOrder;
		public int cachedSortingLayerValue => 0;

		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
		public Canvas rootCanvas { get { var all = GetComponentsInParent<Canvas>(true); return all.Length > 0 ? all[all.Length - 1] : this; } }

		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);

		public static void ForceUpdateCanvases() { if (willRenderCanvases != null) willRenderCanvases(); }
		public static Material GetDefaultCanvasMaterial() => UI.Graphic.defaultGraphicMaterial;
		public static Material GetETC1SupportedCanvasMaterial() => null;
	}

	public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;
		bool m_IgnoreParentGroups;

		public float alpha { get => m_Alpha; set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get => m_Interactable; set { if (m_Interactable == value) return; m_Interactable = value; NotifyChanged(); } }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set { m_BlocksRaycasts = value; } }
		public bool ignoreParentGroups { get => m_IgnoreParentGroups; set { if (m_IgnoreParentGroups == value) return; m_IgnoreParentGroups = value; NotifyChanged(); } }

		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;

		void NotifyChanged() { if (gameObject != null) foreach (var s in gameObject.GetComponentsInChildren<UI.Selectable>(true)) s.GroupChanged(); }
	}

	public sealed class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public bool cull { get; set; }
		public bool hasMoved => false;
		public int absoluteDepth => -1;
		public int materialCount { get; set; }
		public Material material { get; private set; }
		public Texture texture { get; private set; }
		public Color GetColor() => m_Color;
		public void SetColor(Color color) { m_Color = color; }
		public float GetAlpha() => m_Color.a;
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		public void SetMaterial(Material material, int index) { this.material = material; }
		public void SetMaterial(Material material, Texture texture) { this.material = material; this.texture = texture; }
		public void SetTexture(Texture texture) { this.texture = texture; }
		public void Clear() { }
		public void SetMesh(Mesh mesh) { }
	}

	public sealed class Sprite : Object
	{
		public Sprite() { }

		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }
		public Rect textureRect => rect;
		public Vector2 textureRectOffset => Vector2.zero;
		public Vector4 border { get; internal set; }
		public Vector2 pivot { get; internal set; }
		public float pixelsPerUnit { get; internal set; } = 100f;
		public bool packed => false;
		public Texture2D associatedAlphaSplitTexture => null;
		public Bounds bounds
		{
			get
			{
				var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				var center = new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f);
				return new Bounds(center, size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			// pivot is given normalized and kept in pixels, as the engine does.
			return new Sprite
			{
				name = texture != null ? texture.name : "",
				texture = texture,
				rect = rect,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				pixelsPerUnit = pixelsPerUnit,
				border = border
			};
		}
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public string[] fontNames { get; set; } = new string[0];
		public bool dynamic => true;
		public int fontSize { get; internal set; } = 16;
		public int lineHeight => Mathf.RoundToInt(fontSize * 1.15f);
		public bool HasCharacter(char c) => true;
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size };
		public static string[] GetOSInstalledFontNames() => new[] { "Arial" };
	}

	// Layout-free text measuring the UI's Text uses: each character is fontSize * 0.5 wide, each line fontSize * lineSpacing high.
	public sealed class TextGenerator
	{
		public int characterCount { get; private set; }
		public int characterCountVisible { get; private set; }
		public int lineCount { get; private set; }
		public int vertexCount => characterCountVisible * 4;
		public int fontSizeUsedForBestFit { get; private set; }
		public Rect rectExtents { get; private set; }

		internal TextGenerator Populate(string plainText, int fontSize, float lineSpacing, float width, bool wrap)
		{
			var lines = Layout(plainText, fontSize, width, wrap);
			characterCount = plainText.Length + 1;
			int visible = 0;
			foreach (var ch in plainText) if (ch != '\n' && ch != '\r') visible++;
			characterCountVisible = visible;
			lineCount = lines.Count;
			fontSizeUsedForBestFit = fontSize;
			float w = 0f;
			foreach (var l in lines) w = Mathf.Max(w, l.Length * fontSize * 0.5f);
			rectExtents = new Rect(0, 0, w, lines.Count * fontSize * lineSpacing);
			return this;
		}

		internal static List<string> Layout(string text, int fontSize, float width, bool wrap)
		{
			var result = new List<string>();
			float charWidth = Mathf.Max(1f, fontSize * 0.5f);
			foreach (var raw in (text ?? "").Replace("\r", "").Split('\n'))
			{
				if (!wrap || width <= 0f) { result.Add(raw); continue; }
				int perLine = Mathf.Max(1, (int)(width / charWidth));
				string rest = raw;
				while (rest.Length > perLine)
				{
					int cut = rest.LastIndexOf(' ', perLine);
					if (cut <= 0) cut = perLine;
					result.Add(rest.Substring(0, cut));
					rest = rest.Substring(cut).TrimStart(' ');
				}
				result.Add(rest);
			}
			return result;
		}
	}

	public sealed class RectTransformUtility
	{
		RectTransformUtility() { }

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			return cam.WorldToScreenPoint(worldPoint);
		}

		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if (cam != null) return cam.ScreenPointToRay(screenPos);
			Vector3 pos = screenPos;
			pos.z -= 100f;
			return new Ray(pos, Vector3.forward);
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			if (rect == null) return false;
			Ray ray = ScreenPointToRay(cam, screenPoint);
			var plane = new Plane(rect.rotation * Vector3.back, rect.position);
			float dist;
			if (!plane.Raycast(ray, out dist)) return false;
			worldPoint = ray.GetPoint(dist);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 worldPoint;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint)) return false;
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			if (rect == null || !ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local)) return false;
			return rect.rect.Contains(local);
		}

		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
		{
			if (rectTransform == null) return new Rect();
			Rect r = rectTransform.rect;
			if (canvas == null || !canvas.pixelPerfect) return r;
			return new Rect(Mathf.Round(r.x), Mathf.Round(r.y), Mathf.Round(r.width), Mathf.Round(r.height));
		}

		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;

		public static Bounds CalculateRelativeRectTransformBounds(Transform trans) => CalculateRelativeRectTransformBounds(trans, trans);

		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			var rects = child != null ? child.GetComponentsInChildren<RectTransform>(false) : new RectTransform[0];
			if (rects.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
			var vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			var vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			var toLocal = root.worldToLocalMatrix;
			var corners = new Vector3[4];
			foreach (var rt in rects)
			{
				rt.GetWorldCorners(corners);
				foreach (var c in corners)
				{
					var v = toLocal.MultiplyPoint3x4(c);
					vMin = Vector3.Min(v, vMin);
					vMax = Vector3.Max(v, vMax);
				}
			}
			var b = new Bounds(vMin, Vector3.zero);
			b.Encapsulate(vMax);
			return b;
		}

	}
}
