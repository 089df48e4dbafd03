/* Stand-in for UnityEngine.Resources and UnityEngine.ResourceRequest (engine): assets come from the Resources folder beside
 * the game assembly (STANDIN_RESOURCES_PATH overrides), by path without extension, case-insensitive, in the file forms
 * AssetLoader describes. A loaded asset is kept, so loading it again gives the same object until UnloadAsset.
 * Async requests load at once and complete on the next frame. Also the frame queue that completes the stand-in's
 * AsyncOperations, and the reset of every Services static for the host. */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static Object LoadReference(string path, Type type) { return Load(path, type); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == null)
				throw new ArgumentNullException("systemTypeInstance");
			foreach (string file in AssetLoader.FindFiles(AssetLoader.ResourcesRoot, path))
			{
				Object obj = AssetLoader.Load(file, systemTypeInstance, LoadReference, s_Cache);
				if (obj != null)
					return obj;
			}
			return null;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest { m_Asset = Load(path, type) };
			LoadQueue.CompleteNextFrame(request);
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			LoadQueue.CompleteNextFrame(op);
			return op;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			if (assetToUnload is GameObject || assetToUnload is Component || assetToUnload is AssetBundle)
			{
				Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
				return;
			}
			foreach (string key in s_Cache.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).Select(kv => kv.Key).ToList())
				s_Cache.Remove(key);
		}

		internal static void Reset() { s_Cache.Clear(); }
	}

	// Completes the stand-in's AsyncOperations at the end of a later frame (after the frame they were started in).
	internal static class LoadQueue
	{
		static readonly List<KeyValuePair<int, Action>> s_Pending = new List<KeyValuePair<int, Action>>();
		static bool s_Hooked;

		// Runs action at the end of frame Time.frameCount + framesAhead (0: the frame now running).
		internal static void Run(Action action, int framesAhead)
		{
			if (!s_Hooked)
			{
				World.RunEachFrame(Tick);
				s_Hooked = true;
			}
			s_Pending.Add(new KeyValuePair<int, Action>(Time.frameCount + framesAhead, action));
		}

		internal static void CompleteNextFrame(AsyncOperation op) { Run(op.Complete, 1); }

		static void Tick()
		{
			int frame = Time.frameCount;
			List<Action> due = s_Pending.Where(p => p.Key <= frame).Select(p => p.Value).ToList();
			s_Pending.RemoveAll(p => p.Key <= frame);
			foreach (Action a in due)
				a();
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			s_Hooked = false;
		}
	}

	// The host's reset of every Services static (Host.Reset calls this).
	internal static class ServicesState
	{
		internal static void Reset()
		{
			LoadQueue.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			AssetBundle.Reset();
			SceneManagement.SceneManager.Reset();
			Application.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			Shader.Reset();
			CrashReport.RemoveAll();
		}
	}
}
