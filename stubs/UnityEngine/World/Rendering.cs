/* Stand-in for UnityEngine renderers and their resources (engine): Renderer, MeshRenderer, SkinnedMeshRenderer,
 * LineRenderer, TrailRenderer, Material (property values kept by name/id, keywords, render queue), MaterialPropertyBlock,
 * Mesh, MeshFilter, Texture, Texture2D (a readable pixel store, white when blank), RenderTexture, Cubemap, their enums,
 * and UnityEngine.Rendering's ShadowCastingMode/ReflectionProbeUsage/LightProbeUsage/AmbientMode. Nothing is drawn:
 * values are kept, bounds come from the transform, and Renderer.material hands out an instance copy on first use. */
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
	public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
	public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
	public enum DefaultReflectionMode { Skybox = 0, Custom = 1 }
	public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }
	public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
	public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
}

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13,
		BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, YUY2 = 21,
		BC4 = 26, BC5 = 27, BC6H = 24, BC7 = 25, DXT1Crunched = 28, DXT5Crunched = 29, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31,
		PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA8 = 47, ASTC_RGB_4x4 = 48, ASTC_RGBA_4x4 = 54
	}
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20 }
	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
	public enum MotionVectorGenerationMode { Camera = 0, Object = 1, ForceNoMotion = 2 }
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
	public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }
	public enum LineAlignment { View = 0, Local = 1 }
	[Flags] public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, AnyEmissive = 3, EmissiveIsBlack = 4 }

	static class RenderUtil
	{
		/* The world AABB of a local box put through the transform. */
		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 c = local.center, e = local.extents;
			var world = new Bounds(t.TransformPoint(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
				world.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return world;
		}
	}

	/* Property values by shader property id (Shader.PropertyToID), shared by Material and MaterialPropertyBlock. */
	internal sealed class PropertyStore
	{
		internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
		internal readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal int Id(string name) { int id = Shader.PropertyToID(name); names[id] = name; return id; }
		internal T Get<T>(int id, T fallback) { object v; return values.TryGetValue(id, out v) && v is T ? (T)v : fallback; }
		internal PropertyStore Copy()
		{
			var p = new PropertyStore();
			foreach (var kv in values) p.values[kv.Key] = kv.Value;
			foreach (var kv in names) p.names[kv.Key] = kv.Value;
			return p;
		}
	}

	public class Material : Object
	{
		PropertyStore f_Props = new PropertyStore();
		HashSet<string> f_Keywords = new HashSet<string>();
		Dictionary<string, string> f_Tags = new Dictionary<string, string>();
		int m_RenderQueue = -1, m_Owner;
		// Instantiate copies fields by reference: a clone takes its own property values on first use.
		void Own()
		{
			if (m_Owner == GetInstanceID()) return;
			f_Props = f_Props.Copy(); f_Keywords = new HashSet<string>(f_Keywords); f_Tags = new Dictionary<string, string>(f_Tags);
			m_Owner = GetInstanceID();
		}
		PropertyStore m_Props { get { Own(); return f_Props; } set { Own(); f_Props = value; } }
		HashSet<string> m_Keywords { get { Own(); return f_Keywords; } set { Own(); f_Keywords = value; } }
		Dictionary<string, string> m_Tags { get { Own(); return f_Tags; } set { Own(); f_Tags = value; } }

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) { CopyFrom(source); name = source != null ? source.name : ""; }
		[Obsolete] public Material(string contents) { shader = Shader.Find("Standard"); }
		internal Material() { shader = Shader.Find("Standard"); }

		internal void CopyFrom(Material source)
		{
			if (source == null) { shader = Shader.Find("Standard"); return; }
			shader = source.shader;
			m_Props = source.m_Props.Copy();
			m_Keywords = new HashSet<string>(source.m_Keywords);
			m_Tags = new Dictionary<string, string>(source.m_Tags);
			m_RenderQueue = source.m_RenderQueue;
			enableInstancing = source.enableInstancing;
			globalIlluminationFlags = source.globalIlluminationFlags;
		}

		public Shader shader { get; set; }
		public int renderQueue { get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); } set { m_RenderQueue = value; } }
		public bool enableInstancing { get; set; }
		public bool doubleSidedGI { get; set; }
		public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; } = MaterialGlobalIlluminationFlags.EmissiveIsBlack;
		public int passCount => 1;
		public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } set { m_Keywords = new HashSet<string>(value ?? new string[0]); } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
		public bool HasProperty(int nameID)
		{
			if (m_Props.values.ContainsKey(nameID)) return true;
			// Beyond stored values, _Color and _MainTex always count as present in this stub
			// whatever the shader, unlike Unity, which answers from the properties the material's
			// shader declares.
			foreach (string n in new[] { "_Color", "_MainTex" }) if (Shader.PropertyToID(n) == nameID) return true;
			return false;
		}

		public void SetFloat(string name, float value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetFloat(int nameID, float value) { m_Props.values[nameID] = value; }
		public float GetFloat(string name) { return GetFloat(m_Props.Id(name)); }
		public float GetFloat(int nameID) { object v; return m_Props.values.TryGetValue(nameID, out v) ? (v is float f ? f : v is int i ? i : 0f) : 0f; }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public int GetInt(int nameID) { return (int)GetFloat(nameID); }
		public void SetColor(string name, Color value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetColor(int nameID, Color value) { m_Props.values[nameID] = value; }
		public Color GetColor(string name) { return GetColor(m_Props.Id(name)); }
		public Color GetColor(int nameID) { object v; return m_Props.values.TryGetValue(nameID, out v) ? (v is Color c ? c : v is Vector4 w ? (Color)w : Color.white) : Color.white; }
		public void SetVector(string name, Vector4 value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetVector(int nameID, Vector4 value) { m_Props.values[nameID] = value; }
		public Vector4 GetVector(string name) { return GetVector(m_Props.Id(name)); }
		public Vector4 GetVector(int nameID) { object v; return m_Props.values.TryGetValue(nameID, out v) ? (v is Vector4 w ? w : v is Color c ? (Vector4)c : Vector4.zero) : Vector4.zero; }
		public void SetMatrix(string name, Matrix4x4 value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetMatrix(int nameID, Matrix4x4 value) { m_Props.values[nameID] = value; }
		public Matrix4x4 GetMatrix(string name) { return m_Props.Get(m_Props.Id(name), Matrix4x4.identity); }
		public Matrix4x4 GetMatrix(int nameID) { return m_Props.Get(nameID, Matrix4x4.identity); }
		public void SetTexture(string name, Texture value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetTexture(int nameID, Texture value) { m_Props.values[nameID] = value; }
		public Texture GetTexture(string name) { return m_Props.Get<Texture>(m_Props.Id(name), null); }
		public Texture GetTexture(int nameID) { return m_Props.Get<Texture>(nameID, null); }
		public void SetTextureOffset(string name, Vector2 value) { m_Props.values[m_Props.Id(name + "_ST.offset")] = value; }
		public Vector2 GetTextureOffset(string name) { return m_Props.Get(m_Props.Id(name + "_ST.offset"), Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { m_Props.values[m_Props.Id(name + "_ST.scale")] = value; }
		public Vector2 GetTextureScale(string name) { return m_Props.Get(m_Props.Id(name + "_ST.scale"), Vector2.one); }
		public void SetFloatArray(string name, float[] values) { m_Props.values[m_Props.Id(name)] = values; }
		public void SetColorArray(string name, Color[] values) { m_Props.values[m_Props.Id(name)] = values; }
		public void SetVectorArray(string name, Vector4[] values) { m_Props.values[m_Props.Id(name)] = values; }
		public string[] GetTexturePropertyNames()
		{
			var list = new List<string>();
			foreach (var kv in m_Props.values) if (kv.Value is Texture && m_Props.names.ContainsKey(kv.Key)) list.Add(m_Props.names[kv.Key]);
			return list.ToArray();
		}

		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
		public void SetOverrideTag(string tag, string val) { m_Tags[tag] = val; }
		/// <summary>
		/// searchFallbacks is ignored and only tags set through SetOverrideTag are read in this
		/// stub, unlike Unity, which also returns tags declared by the shader.
		/// </summary>
		public string GetTag(string tag, bool searchFallbacks, string defaultValue = "") { string v; return m_Tags.TryGetValue(tag, out v) ? v : defaultValue; }
		/// <summary>
		/// Pass handling is fixed in this stub: enabling a pass does nothing, every pass reads as
		/// enabled, FindPass gives -1, GetPassName gives an empty string and SetPass gives true.
		/// Unity answers all of these from the passes of the material's shader.
		/// </summary>
		public void SetShaderPassEnabled(string passName, bool enabled) { }
		public bool GetShaderPassEnabled(string passName) { return true; }
		public int FindPass(string passName) { return -1; }
		public string GetPassName(int pass) { return ""; }
		public bool SetPass(int pass) { return true; }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null) return;
			foreach (var kv in mat.m_Props.values) m_Props.values[kv.Key] = kv.Value;
			foreach (var kv in mat.m_Props.names) m_Props.names[kv.Key] = kv.Value;
			m_Keywords = new HashSet<string>(mat.m_Keywords);
		}

		public void Lerp(Material start, Material end, float t)
		{
			if (start == null || end == null) return;
			foreach (var kv in end.m_Props.values)
			{
				object a; start.m_Props.values.TryGetValue(kv.Key, out a);
				if (kv.Value is float fb) m_Props.values[kv.Key] = Mathf.Lerp(a is float fa ? fa : fb, fb, t);
				else if (kv.Value is Color cb) m_Props.values[kv.Key] = Color.Lerp(a is Color ca ? ca : cb, cb, t);
				else if (kv.Value is Vector4 vb) m_Props.values[kv.Key] = Vector4.Lerp(a is Vector4 va ? va : vb, vb, t);
				else m_Props.values[kv.Key] = kv.Value;
				if (end.m_Props.names.ContainsKey(kv.Key)) m_Props.names[kv.Key] = end.m_Props.names[kv.Key];
			}
		}
	}

	public sealed class MaterialPropertyBlock
	{
		PropertyStore m_Props = new PropertyStore();
		public bool isEmpty => m_Props.values.Count == 0;
		public void Clear() { m_Props = new PropertyStore(); }
		internal MaterialPropertyBlock Copy() { return new MaterialPropertyBlock { m_Props = m_Props.Copy() }; }
		internal void CopyInto(MaterialPropertyBlock other) { other.m_Props = m_Props.Copy(); }

		public void SetFloat(string name, float value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetFloat(int nameID, float value) { m_Props.values[nameID] = value; }
		public float GetFloat(string name) { return m_Props.Get(m_Props.Id(name), 0f); }
		public float GetFloat(int nameID) { return m_Props.Get(nameID, 0f); }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public void SetColor(string name, Color value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetColor(int nameID, Color value) { m_Props.values[nameID] = value; }
		public Color GetColor(string name) { return m_Props.Get(m_Props.Id(name), Color.clear); }
		public Color GetColor(int nameID) { return m_Props.Get(nameID, Color.clear); }
		public void SetVector(string name, Vector4 value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetVector(int nameID, Vector4 value) { m_Props.values[nameID] = value; }
		public Vector4 GetVector(string name) { return m_Props.Get(m_Props.Id(name), Vector4.zero); }
		public Vector4 GetVector(int nameID) { return m_Props.Get(nameID, Vector4.zero); }
		public void SetMatrix(string name, Matrix4x4 value) { m_Props.values[m_Props.Id(name)] = value; }
		public Matrix4x4 GetMatrix(string name) { return m_Props.Get(m_Props.Id(name), Matrix4x4.identity); }
		public void SetTexture(string name, Texture value) { m_Props.values[m_Props.Id(name)] = value; }
		public void SetTexture(int nameID, Texture value) { m_Props.values[nameID] = value; }
		public Texture GetTexture(string name) { return m_Props.Get<Texture>(m_Props.Id(name), null); }
		public Texture GetTexture(int nameID) { return m_Props.Get<Texture>(nameID, null); }
		public void SetFloatArray(string name, float[] values) { m_Props.values[m_Props.Id(name)] = values; }
		public void SetVectorArray(string name, Vector4[] values) { m_Props.values[m_Props.Id(name)] = values; }
	}

	public class Renderer : Component
	{
		Material[] f_Shared = new Material[0];
		bool[] f_IsInstance = new bool[0];
		MaterialPropertyBlock m_Block;
		bool m_Enabled = true;
		int m_Owner;
		// Instantiate copies fields by reference: a clone takes its own material slots on first use.
		void Own()
		{
			if (m_Owner == GetInstanceID()) return;
			// a clone shares the original's (possibly instanced) materials and makes its own instance on first use
			f_Shared = (Material[])f_Shared.Clone(); f_IsInstance = new bool[f_Shared.Length];
			m_Owner = GetInstanceID();
		}
		Material[] m_Shared { get { Own(); return f_Shared; } set { Own(); f_Shared = value; } }
		bool[] m_IsInstance { get { Own(); return f_IsInstance; } set { Own(); f_IsInstance = value; } }

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// Visibility here only means enabled on an active object, unlike Unity, where isVisible is
		/// true only while some camera actually renders the renderer.
		/// </summary>
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		[Obsolete] public bool castShadows { get { return shadowCastingMode != ShadowCastingMode.Off; } set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; } }
		public bool receiveShadows { get; set; } = true;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int lightmapIndex { get; set; } = -1;
		public int realtimeLightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
		public Vector4 realtimeLightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
		[Obsolete] public bool useLightProbes { get { return lightProbeUsage != LightProbeUsage.Off; } set { lightProbeUsage = value ? LightProbeUsage.BlendProbes : LightProbeUsage.Off; } }
		public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
		public Transform probeAnchor { get; set; }
		public GameObject lightProbeProxyVolumeOverride { get; set; }
		public MotionVectorGenerationMode motionVectorGenerationMode { get; set; } = MotionVectorGenerationMode.Object;
		public bool motionVectors { get; set; } = true;
		public bool allowOcclusionWhenDynamic { get; set; } = true;
		public bool isPartOfStaticBatch => false;
		public Matrix4x4 localToWorldMatrix => transform.localToWorldMatrix;
		public Matrix4x4 worldToLocalMatrix => transform.worldToLocalMatrix;

		internal virtual Bounds LocalBounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Mesh m = mf != null ? mf.sharedMesh : null;
				return m != null && m.bounds.size != Vector3.zero ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
			}
		}
		public Bounds bounds => RenderUtil.WorldBox(transform, LocalBounds);

		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set
			{
				if (m_Shared.Length == 0) { m_Shared = new Material[1]; m_IsInstance = new bool[1]; }
				m_Shared[0] = value; m_IsInstance[0] = false;
			}
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Shared.Clone(); }
			set { m_Shared = value != null ? (Material[])value.Clone() : new Material[0]; m_IsInstance = new bool[m_Shared.Length]; }
		}

		Material Instance(int i)
		{
			if (!m_IsInstance[i] || m_Shared[i] == null)
			{
				Material src = m_Shared[i];
				var inst = src != null ? new Material(src) : new Material(Shader.Find("Standard"));
				inst.name = (src != null ? src.name : "Default-Material") + " (Instance)";
				m_Shared[i] = inst; m_IsInstance[i] = true;
			}
			return m_Shared[i];
		}

		/* An instance copy of the shared material, made on first use (as Unity does); it then becomes the shared one. */
		public Material material
		{
			get { if (m_Shared.Length == 0) { m_Shared = new Material[1]; m_IsInstance = new bool[1]; } return Instance(0); }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get
			{
				var arr = new Material[m_Shared.Length];
				for (int i = 0; i < arr.Length; i++) arr[i] = Instance(i);
				return arr;
			}
			set { sharedMaterials = value; }
		}

		public void GetPropertyBlock(MaterialPropertyBlock properties) { if (properties == null) return; if (m_Block != null) m_Block.CopyInto(properties); else properties.Clear(); }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { m_Block = properties != null ? properties.Copy() : null; }
		public bool HasPropertyBlock() { return m_Block != null && !m_Block.isEmpty; }
		public void GetSharedMaterials(List<Material> m) { m.Clear(); m.AddRange(m_Shared); }
		public void GetMaterials(List<Material> m) { m.Clear(); m.AddRange(materials); }
	}

	public class MeshRenderer : Renderer
	{
		public Mesh additionalVertexStreams { get; set; }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		Dictionary<int, float> f_BlendShapes = new Dictionary<int, float>();
		int m_ShapesOwner;
		Dictionary<int, float> m_BlendShapes
		{
			get
			{
				if (m_ShapesOwner != GetInstanceID()) { f_BlendShapes = new Dictionary<int, float>(f_BlendShapes); m_ShapesOwner = GetInstanceID(); }
				return f_BlendShapes;
			}
		}
		Bounds m_LocalBounds = new Bounds(Vector3.zero, Vector3.one);
		bool m_HasLocalBounds;

		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public SkinQuality quality { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public bool skinnedMotionVectors { get; set; } = true;
		public bool forceMatrixRecalculationPerRender { get; set; }
		public Bounds localBounds
		{
			get { return m_HasLocalBounds ? m_LocalBounds : (sharedMesh != null && sharedMesh.bounds.size != Vector3.zero ? sharedMesh.bounds : m_LocalBounds); }
			set { m_LocalBounds = value; m_HasLocalBounds = true; }
		}
		internal override Bounds LocalBounds => localBounds;
		public float GetBlendShapeWeight(int index) { float w; return m_BlendShapes.TryGetValue(index, out w) ? w : 0f; }
		public void SetBlendShapeWeight(int index, float value) { m_BlendShapes[index] = value; }
		public void BakeMesh(Mesh mesh)
		{
			if (mesh == null) return;
			// The baked mesh is a plain copy of sharedMesh in this stub, with no bone skinning or
			// blend-shape weights applied, unlike Unity, which bakes the current deformed pose.
			mesh.Clear();
			if (sharedMesh != null) mesh.CopyFrom(sharedMesh);
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] f_Positions = new Vector3[0];
		int m_Owner;
		Vector3[] m_Positions
		{
			get { if (m_Owner != GetInstanceID()) { f_Positions = (Vector3[])f_Positions.Clone(); m_Owner = GetInstanceID(); } return f_Positions; }
			set { m_Owner = GetInstanceID(); f_Positions = value; }
		}
		public int positionCount { get { return m_Positions.Length; } set { Vector3[] p = m_Positions; Array.Resize(ref p, Mathf.Max(0, value)); m_Positions = p; } }
		[Obsolete] public int numPositions { get { return positionCount; } set { positionCount = value; } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetPositions(Vector3[] positions) { m_Positions = positions != null ? (Vector3[])positions.Clone() : new Vector3[0]; }
		public int GetPositions(Vector3[] positions) { int n = Mathf.Min(positions.Length, m_Positions.Length); Array.Copy(m_Positions, positions, n); return n; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public AnimationCurve widthCurve { get; set; }
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public int numCornerVertices { get; set; }
		public int numCapVertices { get; set; }
		public LineTextureMode textureMode { get; set; }
		public LineAlignment alignment { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float minVertexDistance { get; set; } = 0.1f;
		public bool autodestruct { get; set; }
		public bool emitting { get; set; } = true;
		/// <summary>
		/// The trail records no points in this stub, so positionCount stays 0 and Clear has nothing
		/// to drop, unlike Unity, which keeps the positions the moving trail leaves behind.
		/// </summary>
		public int positionCount => 0;
		public void Clear() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_Instanced;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; } }
		/* An instance copy of the shared mesh, made on first use. */
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced || m_Mesh == null)
				{
					var inst = new Mesh();
					if (m_Mesh != null) { inst.CopyFrom(m_Mesh); inst.name = m_Mesh.name + " Instance"; }
					m_Mesh = inst; m_Instanced = true;
				}
				return m_Mesh;
			}
			set { sharedMesh = value; }
		}
	}

	public struct BoneWeight
	{
		public float weight0, weight1, weight2, weight3;
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_Uv = new Vector2[0], m_Uv2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		List<int[]> f_SubMeshes = new List<int[]> { new int[0] };
		int m_Owner;
		List<int[]> m_SubMeshes
		{
			get { if (m_Owner != GetInstanceID()) { f_SubMeshes = f_SubMeshes.ConvertAll(s => (int[])s.Clone()); m_Owner = GetInstanceID(); } return f_SubMeshes; }
			set { m_Owner = GetInstanceID(); f_SubMeshes = value; }
		}

		public Mesh() { name = ""; }
		internal void CopyFrom(Mesh m)
		{
			m_Vertices = (Vector3[])m.m_Vertices.Clone(); m_Normals = (Vector3[])m.m_Normals.Clone();
			m_Tangents = (Vector4[])m.m_Tangents.Clone(); m_Uv = (Vector2[])m.m_Uv.Clone(); m_Uv2 = (Vector2[])m.m_Uv2.Clone();
			m_Colors = (Color[])m.m_Colors.Clone();
			m_SubMeshes = m.m_SubMeshes.ConvertAll(s => (int[])s.Clone());
			bounds = m.bounds; boneWeights = m.boneWeights; bindposes = m.bindposes;
		}

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = value != null ? (Vector4[])value.Clone() : new Vector4[0]; } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
		public Vector2[] uv2 { get { return (Vector2[])m_Uv2.Clone(); } set { m_Uv2 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; } }
		public Color32[] colors32
		{
			get { return Array.ConvertAll(m_Colors, c => (Color32)c); }
			set { m_Colors = value != null ? Array.ConvertAll(value, c => (Color)c) : new Color[0]; }
		}
		public int[] triangles
		{
			get { var all = new List<int>(); foreach (int[] s in m_SubMeshes) all.AddRange(s); return all.ToArray(); }
			set { m_SubMeshes = new List<int[]> { value != null ? (int[])value.Clone() : new int[0] }; }
		}
		public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
		public Bounds bounds { get; set; }
		public int vertexCount => m_Vertices.Length;
		public int blendShapeCount => 0;
		public bool isReadable => true;
		public int subMeshCount
		{
			get { return m_SubMeshes.Count; }
			set { while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]); if (value >= 1 && m_SubMeshes.Count > value) m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value); }
		}

		public int[] GetTriangles(int submesh) { return (int[])m_SubMeshes[submesh].Clone(); }
		public int[] GetIndices(int submesh) { return GetTriangles(submesh); }
		/// <summary>
		/// calculateBounds is ignored here, so bounds keep their old value after new triangles,
		/// unlike Unity, which recalculates them when it is true; SetIndices below also ignores its
		/// topology and stores the indices as triangles.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh, bool calculateBounds = true) { subMeshCount = Mathf.Max(subMeshCount, submesh + 1); m_SubMeshes[submesh] = (int[])triangles.Clone(); }
		public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds = true) { SetTriangles(triangles.ToArray(), submesh, calculateBounds); }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true) { SetTriangles(indices, submesh, calculateBounds); }
		public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
		public void GetVertices(List<Vector3> v) { v.Clear(); v.AddRange(m_Vertices); }
		public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
		public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else if (channel == 1) uv2 = uvs.ToArray(); }
		public void SetTangents(List<Vector4> inTangents) { tangents = inTangents.ToArray(); }
		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0]; m_Uv = new Vector2[0]; m_Uv2 = new Vector2[0];
			m_Colors = new Color[0]; m_SubMeshes = new List<int[]> { new int[0] }; bounds = default(Bounds);
		}
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = default(Bounds); return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Every normal is set to Vector3.up in this stub, and RecalculateTangents below leaves all
		/// tangents zero, unlike Unity, which derives both from the triangles.
		/// </summary>
		public void RecalculateNormals() { m_Normals = new Vector3[m_Vertices.Length]; for (int i = 0; i < m_Normals.Length; i++) m_Normals[i] = Vector3.up; }
		public void RecalculateTangents() { m_Tangents = new Vector4[m_Vertices.Length]; }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
		public void Optimize() { }
		/// <summary>
		/// Only positions and triangle indices are merged in this stub: normals, UVs, colors and
		/// bone data are dropped, subMeshIndex and mergeSubMeshes are ignored, and the result
		/// always has one submesh, unlike Unity's CombineMeshes.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			var verts = new List<Vector3>(); var tris = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null) continue;
				int offset = verts.Count;
				foreach (Vector3 v in ci.mesh.m_Vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
				foreach (int t in ci.mesh.triangles) tris.Add(t + offset);
			}
			vertices = verts.ToArray(); triangles = tris.ToArray();
		}
	}

	public class Texture : Object
	{
		protected int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		/// <summary>
		/// U and V share one wrap mode in this stub, so setting wrapModeV also changes wrapModeU,
		/// unlike Unity, which keeps the two axes separate.
		/// </summary>
		public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
		public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
		public virtual int mipmapCount => 1;
		public virtual bool isReadable => true;
		public TextureDimension dimension { get; protected set; } = TextureDimension.Tex2D;
		public Vector2 texelSize => new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f);
		public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static void SetGlobalAnisotropicFilteringLimits(int forcedMin, int globalMax) { }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;
		int m_Owner;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { m_Width = width; m_Height = height; format = textureFormat; m_Mip = mipChain; name = ""; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
		internal Texture2D() : this(2, 2) { }
		readonly bool m_Mip;

		public TextureFormat format { get; private set; }
		public override int mipmapCount => m_Mip ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_Width, m_Height)), 2)) : 1;
		public bool alphaIsTransparency { get; set; }
		static Texture2D s_White, s_Black;
		public static Texture2D whiteTexture => s_White ?? (s_White = new Texture2D(4, 4) { name = "white" });
		public static Texture2D blackTexture { get { if (s_Black == null) { s_Black = new Texture2D(4, 4) { name = "black" }; s_Black.SetPixels(new Color[16]); } return s_Black; } }

		Color[] Pixels
		{
			get
			{
				int n = Math.Max(0, m_Width) * Math.Max(0, m_Height);
				if (m_Owner != GetInstanceID()) { if (m_Pixels != null) m_Pixels = (Color[])m_Pixels.Clone(); m_Owner = GetInstanceID(); }
				if (m_Pixels == null || m_Pixels.Length != n) { m_Pixels = new Color[n]; for (int i = 0; i < n; i++) m_Pixels[i] = Color.white; }
				return m_Pixels;
			}
		}
		int Index(int x, int y)
		{
			x = wrapMode == TextureWrapMode.Repeat ? ((x % m_Width) + m_Width) % m_Width : Mathf.Clamp(x, 0, m_Width - 1);
			y = wrapMode == TextureWrapMode.Repeat ? ((y % m_Height) + m_Height) % m_Height : Mathf.Clamp(y, 0, m_Height - 1);
			return y * m_Width + x;
		}
		public Color GetPixel(int x, int y) { return m_Width > 0 && m_Height > 0 ? Pixels[Index(x, y)] : Color.clear; }
		/// <summary>
		/// No filtering is done here. The pixel containing (u, v) is returned, so u = 0.6 on a
		/// 4-wide texture gives column 2. Unity instead blends the four nearest pixels.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel(Mathf.FloorToInt(u * m_Width), Mathf.FloorToInt(v * m_Height)); }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) Pixels[y * m_Width + x] = color; }
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { SetPixels(colors, 0); }
		/// <summary>
		/// The mip level is ignored and every call writes the full-size pixels, unlike Unity, which
		/// writes into the given mip level.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel) { Color[] p = Pixels; Array.Copy(colors, p, Math.Min(colors.Length, p.Length)); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public Color32[] GetPixels32() { return Array.ConvertAll(Pixels, c => (Color32)c); }
		public void SetPixels32(Color32[] colors) { SetPixels(Array.ConvertAll(colors, c => (Color)c)); }
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
		public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = null; return true; }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }
		/// <summary>
		/// ReadPixels does nothing in this stub and Apply uploads nothing, unlike Unity, where
		/// ReadPixels copies from the active render target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public void Compress(bool highQuality) { }
		/// <summary>
		/// Raw data here is all zero bytes, four per pixel whatever the format, and
		/// LoadRawTextureData ignores its input, unlike Unity, which returns and loads the
		/// texture's actual bytes.
		/// </summary>
		public byte[] GetRawTextureData() { return new byte[Pixels.Length * 4]; }
		public void LoadRawTextureData(byte[] data) { }
		/* Takes the size from a PNG header; the pixels stay blank. */
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			// Only a PNG signature is accepted here, so JPG data gives false, unlike Unity, which
			// decodes both PNG and JPG; markNonReadable is ignored.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
			return true;
		}
	}

	public sealed class Cubemap : Texture
	{
		public Cubemap(int width, TextureFormat format, bool mipmap) { m_Width = m_Height = width; dimension = TextureDimension.Cube; }
	}

	public sealed class RenderTexture : Texture
	{
		static readonly List<RenderTexture> s_Pool = new List<RenderTexture>();
		bool m_Created;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; this.depth = depth; this.format = format; name = ""; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format) { }

		public static RenderTexture active { get; set; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; } = true;
		public bool enableRandomWrite { get; set; }
		public bool isPowerOfTwo { get; set; }
		/// <summary>
		/// sRGB is fixed at false here and the readWrite constructor argument is ignored, unlike
		/// Unity, where the read/write mode decides it.
		/// </summary>
		public bool sRGB => false;
		public bool IsCreated() { return m_Created; }
		public bool Create() { m_Created = true; return true; }
		public void Release() { m_Created = false; }
		public void DiscardContents() { }
		public void DiscardContents(bool discardColor, bool discardDepth) { }
		public void MarkRestoreExpected() { }
		public static bool SupportsStencil(RenderTexture rt) { return true; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
		{
			RenderTexture rt = s_Pool.Find(r => r != null && r.m_Width == width && r.m_Height == height && r.depth == depthBuffer && r.format == format);
			if (rt != null) { s_Pool.Remove(rt); return rt; }
			return new RenderTexture(width, height, depthBuffer, format) { antiAliasing = antiAliasing, name = "TempBuffer" };
		}
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !s_Pool.Contains(temp)) s_Pool.Add(temp); }
		internal static void Reset() { s_Pool.Clear(); active = null; }
	}
}
