/* Stand-in for UnityEngine.Camera and the scene's lighting and drawing helpers (engine): Camera (main = first enabled
 * camera tagged "MainCamera" on an active object, in creation order; point conversions computed from its transform, field of view or
 * orthographic size, and its pixel rect on Screen; Render draws nothing), Light, RenderSettings, Graphics, GL, Gizmos,
 * GUI (immediate-mode calls answer "not clicked"), Skybox, Projector, LODGroup/LOD, ReflectionProbe, OcclusionPortal,
 * OcclusionArea and their enums. Values are kept; nothing is drawn. */
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
	public enum OpaqueSortMode { Default = 0, FrontToBack = 1, NoDistanceSort = 2 }
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2, CustomAxis = 3 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
	public enum LightShadowResolution { FromQualitySettings = -1, Low = 0, Medium = 1, High = 2, VeryHigh = 3 }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum LODFadeMode { None = 0, CrossFade = 1, SpeedTree = 2 }
	public enum ReflectionProbeMode { Baked = 0, Realtime = 1, Custom = 2 }

	public class Camera : Behaviour
	{
		static List<Camera> Enabled()
		{
			var list = new List<Camera>();
			foreach (GameObject go in World.AllGameObjects)
				if (go.activeInHierarchy)
					foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) list.Add(c);
			return list;
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in Enabled()) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		/* Set only while a camera renders; scripts running in Update see null, as in Unity. */
		public static Camera current { get; internal set; }
		public static Camera[] allCameras => Enabled().ToArray();
		public static int allCamerasCount => Enabled().Count;
		public static int GetAllCameras(Camera[] cameras)
		{
			List<Camera> list = Enabled();
			int n = Mathf.Min(list.Count, cameras.Length);
			for (int i = 0; i < n; i++) cameras[i] = list[i];
			return n;
		}

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture { get; set; }
		public int targetDisplay { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public DepthTextureMode depthTextureMode { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool allowHDR { get; set; } = true;
		[Obsolete] public bool hdr { get { return allowHDR; } set { allowHDR = value; } }
		public bool allowMSAA { get; set; } = true;
		public bool allowDynamicResolution { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		/// <summary>
		/// UsePlayerSettings always resolves to Forward here, while Unity resolves it from the
		/// player's graphics settings.
		/// </summary>
		public RenderingPath actualRenderingPath => renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath;
		public float[] layerCullDistances { get; set; } = new float[32];
		public bool layerCullSpherical { get; set; }
		public OpaqueSortMode opaqueSortMode { get; set; }
		public TransparencySortMode transparencySortMode { get; set; }
		public bool clearStencilAfterLightingPass { get; set; }
		public bool forceIntoRenderTexture { get; set; }
		/// <summary>
		/// This is always zero here, whereas Unity gives the camera's velocity from its movement.
		/// </summary>
		public Vector3 velocity => Vector3.zero;

		float m_Aspect = -1f;
		public float aspect { get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { m_Aspect = value; } }
		public void ResetAspect() { m_Aspect = -1f; }
		int TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
		int TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * TargetWidth, r.y * TargetHeight, r.width * TargetWidth, r.height * TargetHeight); }
			set { rect = new Rect(value.x / Mathf.Max(1, TargetWidth), value.y / Mathf.Max(1, TargetHeight), value.width / Mathf.Max(1, TargetWidth), value.height / Mathf.Max(1, TargetHeight)); }
		}
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;

		Matrix4x4? m_Projection;
		public Matrix4x4 projectionMatrix
		{
			get { return m_Projection ?? Projection(); }
			set { m_Projection = value; }
		}
		Matrix4x4 Projection()
		{
			float n = nearClipPlane, f = farClipPlane, a = aspect;
			var m = new Matrix4x4();
			if (orthographic)
			{
				float h = orthographicSize, w = h * a;
				m.m00 = 1f / w; m.m11 = 1f / h; m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1f;
			}
			else
			{
				float c = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				m.m00 = c / a; m.m11 = c; m.m22 = -(f + n) / (f - n); m.m23 = -2f * f * n / (f - n); m.m32 = -1f;
			}
			return m;
		}
		public void ResetProjectionMatrix() { m_Projection = null; }
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix;
		public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;
		/// <summary>
		/// This is a no-op, because worldToCameraMatrix has no setter in this stub and always
		/// derives from the transform. Unity's worldToCameraMatrix can be overridden and reset.
		/// </summary>
		public void ResetWorldToCameraMatrix() { }

		// ---- point conversions (viewport: 0..1 over the camera rect, z = distance along the camera's forward) ----

		float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>
		/// The point conversions here use the transform, the field of view or orthographic size,
		/// and the aspect. They never read a projectionMatrix set through the setter, whereas
		/// Unity's conversions go through the camera's projection matrix.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeightAt(local.z);
			if (Mathf.Abs(hh) < 1e-8f) hh = 1e-8f;
			return new Vector3(0.5f + local.x / (hh * aspect) * 0.5f, 0.5f + local.y / hh * 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeightAt(position.z);
			var local = new Vector3((position.x - 0.5f) * 2f * hh * aspect, (position.y - 0.5f) * 2f * hh, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ViewportToScreenPoint(Vector3 position) { Rect r = pixelRect; return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z); }
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, (origin - transform.position).normalized);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		public void Render() { }
		public void RenderWithShader(Shader shader, string replacementTag) { }
		/// <summary>
		/// Both overloads return true without writing to the cubemap, while Unity renders the six
		/// faces into it.
		/// </summary>
		public bool RenderToCubemap(Cubemap cubemap) { return true; }
		public bool RenderToCubemap(RenderTexture cubemap) { return true; }
		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void ResetReplacementShader() { }
		public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
		public void CopyFrom(Camera other)
		{
			if (other == null) return;
			fieldOfView = other.fieldOfView; orthographic = other.orthographic; orthographicSize = other.orthographicSize;
			nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; depth = other.depth; cullingMask = other.cullingMask;
			clearFlags = other.clearFlags; backgroundColor = other.backgroundColor; targetTexture = other.targetTexture; rect = other.rect;
			depthTextureMode = other.depthTextureMode; useOcclusionCulling = other.useOcclusionCulling; allowHDR = other.allowHDR;
			// Only the fields above, plus position and rotation, are copied. The layer, aspect,
			// eventMask, targetDisplay, any projection override and the other settings stay as
			// they were. Unity's CopyFrom copies all camera settings and also the transform and
			// layer.
			renderingPath = other.renderingPath; transform.position = other.transform.position; transform.rotation = other.transform.rotation;
		}
	}

	public struct RenderBuffer { }

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float bounceIntensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public float colorTemperature { get; set; } = 6570f;
		public bool useColorTemperature { get; set; }
		public LightShadows shadows { get; set; }
		public float shadowStrength { get; set; } = 1f;
		public float shadowBias { get; set; } = 0.05f;
		public float shadowNormalBias { get; set; } = 0.4f;
		public float shadowNearPlane { get; set; } = 0.2f;
		public LightShadowResolution shadowResolution { get; set; } = LightShadowResolution.FromQualitySettings;
		public Texture cookie { get; set; }
		public float cookieSize { get; set; } = 10f;
		public Flare flare { get; set; }
		public LightRenderMode renderMode { get; set; }
		public int cullingMask { get; set; } = -1;
		public Vector2 areaSize { get; set; } = Vector2.one;
		public bool alreadyLightmapped { get; set; }
		public static Light[] GetLights(LightType type, int layer)
		{
			var list = new List<Light>();
			foreach (Light l in Object.FindObjectsOfType<Light>()) if (l.type == type && (l.cullingMask & (1 << layer)) != 0) list.Add(l);
			return list.ToArray();
		}
	}

	public sealed class Flare : Object { }

	public sealed class RenderSettings : Object
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f, fogStartDistance = 0f, fogEndDistance = 300f;
		public static AmbientMode ambientMode = AmbientMode.Skybox;
		public static Color ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
		public static float ambientIntensity = 1f;
		public static Color subtractiveShadowColor = new Color(0.42f, 0.478f, 0.627f, 1f);
		public static Material skybox;
		public static Light sun;
		public static float reflectionIntensity = 1f;
		public static int reflectionBounces = 1;
		public static DefaultReflectionMode defaultReflectionMode;
		public static int defaultReflectionResolution = 128;
		public static Cubemap customReflection;
		public static float haloStrength = 0.5f, flareStrength = 1f, flareFadeSpeed = 3f;
		public static Color ambientLight { get { return ambientSkyColor; } set { ambientSkyColor = value; } }

		internal static void Reset()
		{
			fog = false; fogMode = FogMode.ExponentialSquared; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f; ambientMode = AmbientMode.Skybox;
			ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f); ambientIntensity = 1f; skybox = null; sun = null;
			reflectionIntensity = 1f; reflectionBounces = 1;
		}
	}

	public class Skybox : Behaviour { public Material material { get; set; } }

	public sealed class Projector : Behaviour
	{
		public float nearClipPlane { get; set; } = 0.1f;
		public float farClipPlane { get; set; } = 100f;
		public float fieldOfView { get; set; } = 60f;
		public float aspectRatio { get; set; } = 1f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 10f;
		public int ignoreLayers { get; set; }
		public Material material { get; set; }
	}

	public struct LOD
	{
		public LOD(float screenRelativeTransitionHeight, Renderer[] renderers) { this.screenRelativeTransitionHeight = screenRelativeTransitionHeight; this.renderers = renderers; fadeTransitionWidth = 0f; }
		public float screenRelativeTransitionHeight;
		public float fadeTransitionWidth;
		public Renderer[] renderers;
	}

	public class LODGroup : Component
	{
		LOD[] m_Lods = new LOD[0];
		public bool enabled { get; set; } = true;
		public Vector3 localReferencePoint { get; set; }
		public float size { get; set; } = 1f;
		public int lodCount => m_Lods.Length;
		public LODFadeMode fadeMode { get; set; }
		public bool animateCrossFading { get; set; }
		public int forcedLOD { get; private set; } = -1;
		public LOD[] GetLODs() { return (LOD[])m_Lods.Clone(); }
		public void SetLODs(LOD[] lods) { m_Lods = lods != null ? (LOD[])lods.Clone() : new LOD[0]; }
		public void ForceLOD(int index) { forcedLOD = index; }
		/// <summary>
		/// This does nothing here, whereas Unity recomputes localReferencePoint and size from the
		/// bounds of the LODs' renderers.
		/// </summary>
		public void RecalculateBounds() { }
		public static float crossFadeAnimationDuration { get; set; } = 0.5f;
	}

	public sealed class ReflectionProbe : Behaviour
	{
		public ReflectionProbeMode mode { get; set; }
		public Vector3 size { get; set; } = new Vector3(10f, 10f, 10f);
		public Vector3 center { get; set; }
		public float intensity { get; set; } = 1f;
		public int importance { get; set; } = 1;
		public bool boxProjection { get; set; }
		public int resolution { get; set; } = 128;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public Texture bakedTexture { get; set; }
		public Texture customBakedTexture { get; set; }
		public Bounds bounds => new Bounds(transform.position + center, size);
		/// <summary>
		/// RenderProbe always returns 1 and renders nothing, and every render id counts as
		/// finished. Unity returns a new id per render and reports completion only once the probe
		/// is done.
		/// </summary>
		public int RenderProbe(RenderTexture targetTexture = null) { return 1; }
		public bool IsFinishedRendering(int renderId) { return true; }
	}

	public sealed class OcclusionPortal : Component
	{
		public bool open { get; set; } = true;
	}

	public sealed class OcclusionArea : Component
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Graphics
	{
		public static RenderBuffer activeColorBuffer => default(RenderBuffer);
		public static RenderBuffer activeDepthBuffer => default(RenderBuffer);
		/// <summary>
		/// Like the other Graphics draw and copy calls, the Blit overloads leave the destination
		/// unchanged here, while Unity draws or copies into it.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
		public static void Blit(Texture source, Material mat, int pass = -1) { }
		public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { }
		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
		public static void CopyTexture(Texture src, Texture dst) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat = null, int pass = -1) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
		public static void ClearRandomWriteTargets() { }
		public static void ExecuteCommandBuffer(object buffer) { }
	}

	public sealed class GL
	{
		public const int TRIANGLES = 4, TRIANGLE_STRIP = 5, QUADS = 7, LINES = 1, LINE_STRIP = 2;
		public static bool wireframe, sRGBWrite, invertCulling;
		public static Matrix4x4 modelview = Matrix4x4.identity;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadIdentity() { }
		public static void LoadPixelMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void LoadProjectionMatrix(Matrix4x4 mat) { }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
		public static void TexCoord(Vector3 v) { }
		public static void TexCoord2(float x, float y) { }
		public static void TexCoord3(float x, float y, float z) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void Viewport(Rect pixelRect) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) { }
		public static void ClearWithSkybox(bool clearDepth, Camera camera) { }
		public static void Flush() { }
		/// <summary>
		/// The matrix comes back unchanged here. Unity adapts it to the platform's graphics API,
		/// for example its depth range and the vertical flip when rendering into a texture.
		/// </summary>
		public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
	}

	public sealed class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawMesh(Mesh mesh, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Vector3 scale = default(Vector3)) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Vector3 scale = default(Vector3)) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture) { }
	}

	/* Immediate-mode GUI: OnGUI is never called by the stand-in; the calls exist so such code compiles. */
	public class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
