/* Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest, AssetBundleRequest and AssetBundleManifest (engine).
 * An asset bundle is a folder "<name>.unity3d/" holding assets in the file forms AssetLoader describes (normally under
 * StreamingAssets/Windows/). LoadFromFile(path) opens the folder at path (case-insensitive); a missing one loads as null
 * with Unity's error. Stand-in rule: no real bundle bytes exist, so LoadFromMemory(bytes) reads the bytes as the UTF-8
 * text of the bundle folder's path and opens that folder. As in Unity, a bundle already loaded and not unloaded can't
 * be loaded again (null and an error). LoadAsset(name) matches a file by name without extension, or by path ending
 * ("assets/x/y/name.prefab" matches "name.prefab" or "y/name.prefab" in the folder), case-insensitive; the same asset
 * is returned on each load until Unload(true) destroys the loaded objects. Async requests are done at once (a bundle is a
 * local folder), so a coroutine that waits on one goes on without a frame and a synchronous caller sees it loaded.
 * The manifest bundle ("Windows.unity3d/") holds AssetBundleManifest.json = {"bundles":{"a.unity3d":["dep.unity3d"]}}. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object[] m_Assets = new Object[0];
		public Object asset { get { return m_Assets.Length > 0 ? m_Assets[0] : null; } }
		public Object[] allAssets { get { return m_Assets; } }
	}

	public class AssetBundle : Object
	{
		static readonly Dictionary<string, AssetBundle> s_Open = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);

		string m_Folder;
		string[] m_Files;
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

		AssetBundle() { }

		static AssetBundle Open(string path)
		{
			string folder = AssetLoader.FindDirectory(path);
			if (folder == null)
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			folder = Path.GetFullPath(folder);
			AssetBundle open;
			if (s_Open.TryGetValue(folder, out open) && open != null)
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			var bundle = new AssetBundle { m_Folder = folder, name = Path.GetFileName(folder) };
			bundle.m_Files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => AssetLoader.IsAssetFile(f) || IsScene(f))
				.Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
			s_Open[folder] = bundle;
			return bundle;
		}

		static string PathOf(byte[] binary)
		{
			return binary == null ? null : Encoding.UTF8.GetString(binary).Trim();
		}

		static AssetBundleCreateRequest Request(AssetBundle bundle)
		{
			var request = new AssetBundleCreateRequest { m_Bundle = bundle };
			request.Complete();
			return request;
		}

		public static AssetBundle LoadFromFile(string path) { return Open(path); }
		public static AssetBundle LoadFromFile(string path, uint crc) { return Open(path); }
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) { return Open(path); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(Open(path)); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return Request(Open(path)); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset) { return Request(Open(path)); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return Open(PathOf(binary)); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return Open(PathOf(binary)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Request(Open(PathOf(binary))); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Request(Open(PathOf(binary))); }

		public static AssetBundle[] GetAllLoadedAssetBundles() { return s_Open.Values.Where(b => b != null).ToArray(); }

		public static void UnloadAllAssetBundles(bool unloadAllObjects)
		{
			foreach (AssetBundle b in GetAllLoadedAssetBundles())
				b.Unload(unloadAllObjects);
		}

		internal static void Reset() { s_Open.Clear(); }

		public bool isStreamedSceneAssetBundle
		{
			get { return m_Files.Any(IsScene) || m_Files.Length == 0 && name.StartsWith("scene_", StringComparison.OrdinalIgnoreCase); }
		}

		static bool IsScene(string file) { return file.EndsWith(".unity", StringComparison.OrdinalIgnoreCase); }

		static string StripExtension(string name)
		{
			return AssetLoader.IsAssetFile(name) ? name.Substring(0, name.Length - Path.GetExtension(name).Length) : name;
		}

		// The bundle's files that answer to name, best (whole-name) matches first.
		IEnumerable<string> Matches(string name)
		{
			string want = StripExtension(name.Replace('\\', '/').Trim('/')).ToLowerInvariant();
			foreach (string f in m_Files)
			{
				string have = StripExtension(f).ToLowerInvariant();
				if (have == want || want.EndsWith("/" + have) || have.EndsWith("/" + want))
					yield return Path.Combine(m_Folder, f);
			}
		}

		Object Reference(string path, Type type) { return LoadAsset(path, type) ?? Resources.LoadReference(path, type); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		public Object LoadAsset(string name, Type type)
		{
			if (this == null)
				throw new NullReferenceException("The AssetBundle has been unloaded.");
			if (name == null)
				throw new ArgumentNullException("name");
			foreach (string file in Matches(name))
			{
				Object obj = AssetLoader.Load(file, type, Reference, m_Loaded);
				if (obj != null)
					return obj;
			}
			return null;
		}

		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }

		public Object[] LoadAllAssets(Type type)
		{
			return m_Files.Select(f => AssetLoader.Load(Path.Combine(m_Folder, f), type, Reference, m_Loaded)).Where(o => o != null).ToArray();
		}

		static AssetBundleRequest Request(params Object[] assets)
		{
			var request = new AssetBundleRequest { m_Assets = assets.Where(a => a != null).ToArray() };
			request.Complete();
			return request;
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return Request(LoadAsset(name)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return Request(LoadAsset(name, typeof(T))); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return Request(LoadAsset(name, type)); }

		public bool Contains(string name) { return Matches(name).Any(); }
		public string[] GetAllAssetNames() { return m_Files.Where(f => !IsScene(f)).Select(f => "assets/" + f.ToLowerInvariant()).ToArray(); }
		public string[] GetAllScenePaths() { return m_Files.Where(IsScene).Select(f => "Assets/" + f).ToArray(); }

		// Unload(false) keeps the loaded objects alive; Unload(true) destroys them too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (this == null)
				return;
			if (unloadAllLoadedObjects)
				foreach (Object o in m_Loaded.Values.ToList())
					DestroyImmediate(o, true);
			m_Loaded.Clear();
			AssetBundle open;
			if (s_Open.TryGetValue(m_Folder, out open) && ReferenceEquals(open, this))
				s_Open.Remove(m_Folder);
			DestroyImmediate(this, true);
		}
	}

	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> m_Bundles = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

		internal AssetBundleManifest(Dictionary<string, object> json)
		{
			object bundles;
			if (json.TryGetValue("bundles", out bundles) && bundles is Dictionary<string, object>)
				foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)bundles)
					m_Bundles[kv.Key] = kv.Value is List<object> ? ((List<object>)kv.Value).Select(d => d as string).Where(d => d != null).ToArray() : new string[0];
		}

		public string[] GetAllAssetBundles() { return m_Bundles.Keys.OrderBy(k => k, StringComparer.Ordinal).ToArray(); }
		public string[] GetAllAssetBundlesWithVariant() { return new string[0]; }

		public string[] GetDirectDependencies(string assetBundleName)
		{
			string[] deps;
			return assetBundleName != null && m_Bundles.TryGetValue(assetBundleName, out deps) ? (string[])deps.Clone() : new string[0];
		}

		// Every bundle reachable through dependencies, each once, nearest first.
		public string[] GetAllDependencies(string assetBundleName)
		{
			var result = new List<string>();
			var queue = new Queue<string>(GetDirectDependencies(assetBundleName));
			while (queue.Count > 0)
			{
				string d = queue.Dequeue();
				if (string.Equals(d, assetBundleName, StringComparison.OrdinalIgnoreCase) || result.Contains(d, StringComparer.OrdinalIgnoreCase))
					continue;
				result.Add(d);
				foreach (string next in GetDirectDependencies(d))
					queue.Enqueue(next);
			}
			return result.ToArray();
		}
	}
}
