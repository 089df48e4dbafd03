/* Stand-in for UnityEngine.SceneManagement (engine): SceneManager, Scene, LoadSceneMode. No scene content exists
 * ("engine scenes are not written"): a load creates nothing. A Single load destroys the root objects not kept by
 * DontDestroyOnLoad, unloads the other scenes and makes the named scene active; an Additive load records the scene as
 * loaded. LoadScene happens at the end of the current frame (Unity loads it "in the next frame"); LoadSceneAsync and
 * UnloadSceneAsync complete at the end of the next frame (later while allowSceneActivation is false). Build indices are
 * given to scene names in the order they are first seen (the first active scene is 0). */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

	public struct Scene : IEquatable<Scene>
	{
		internal int m_Handle;

		internal Scene(int handle) { m_Handle = handle; }

		SceneManager.Entry Entry { get { return SceneManager.ByHandle(m_Handle); } }

		public int handle { get { return m_Handle; } }
		public bool IsValid() { return Entry != null; }
		public string name { get { return Entry != null ? Entry.Name : null; } }
		public string path { get { return Entry != null ? "Assets/Scenes/" + Entry.Name + ".unity" : null; } }
		public int buildIndex { get { return Entry != null ? Entry.BuildIndex : -1; } }
		public bool isLoaded { get { return Entry != null && Entry.Loaded; } }
		public bool isDirty { get { return false; } }
		public int rootCount { get { return isLoaded ? GetRootGameObjects().Length : 0; } }

		// The active scene holds every root object not kept by DontDestroyOnLoad; other scenes hold none.
		public GameObject[] GetRootGameObjects()
		{
			if (!IsValid())
				throw new ArgumentException("The scene is invalid.");
			if (!isLoaded)
				throw new ArgumentException("The scene is not loaded.");
			if (this != SceneManager.GetActiveScene())
				return new GameObject[0];
			return World.RootGameObjects.Where(go => !World.IsKept(go)).ToArray();
		}

		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			rootGameObjects.Clear();
			rootGameObjects.AddRange(GetRootGameObjects());
		}

		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
		public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
		public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
		public override int GetHashCode() { return m_Handle; }
	}

	public class SceneManager
	{
		internal sealed class Entry
		{
			public string Name;
			public int BuildIndex;
			public bool Loaded;
		}

		static readonly List<Entry> s_Scenes = new List<Entry>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Reset()
		{
			s_Scenes.Clear();
			sceneLoaded = null;
			sceneUnloaded = null;
			activeSceneChanged = null;
		}

		internal static Entry ByHandle(int handle) { return handle > 0 && handle <= s_Scenes.Count ? s_Scenes[handle - 1] : null; }

		static Scene Of(Entry e) { return new Scene(e == null ? 0 : s_Scenes.IndexOf(e) + 1); }

		static Entry Named(string name, bool create)
		{
			Entry e = s_Scenes.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
			if (e == null && create)
				s_Scenes.Add(e = new Entry { Name = name, BuildIndex = s_Scenes.Count });
			return e;
		}

		// The active scene (World.ActiveSceneName) is always registered and loaded.
		static Entry ActiveEntry()
		{
			Entry e = Named(World.ActiveSceneName ?? string.Empty, true);
			e.Loaded = true;
			return e;
		}

		static IEnumerable<Entry> Loaded
		{
			get
			{
				ActiveEntry();
				return s_Scenes.Where(s => s.Loaded).ToList();
			}
		}

		public static int sceneCount { get { return Loaded.Count(); } }
		public static int sceneCountInBuildSettings { get { return Math.Max(s_Scenes.Count, 1); } }

		public static Scene GetActiveScene() { return Of(ActiveEntry()); }
		public static Scene GetSceneAt(int index) { return Of(Loaded.ElementAtOrDefault(index)); }
		public static Scene GetSceneByName(string name) { return Of(Loaded.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))); }
		public static Scene GetSceneByBuildIndex(int buildIndex) { return Of(Loaded.FirstOrDefault(s => s.BuildIndex == buildIndex)); }

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.IsValid() || !scene.isLoaded)
			{
				Debug.LogError("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded and therefore cannot be set active");
				return false;
			}
			Scene previous = GetActiveScene();
			World.ActiveSceneName = scene.name;
			if (previous != scene && activeSceneChanged != null)
				activeSceneChanged(previous, scene);
			return true;
		}

		static string NameOf(int sceneBuildIndex)
		{
			ActiveEntry();
			Entry e = s_Scenes.FirstOrDefault(s => s.BuildIndex == sceneBuildIndex);
			if (e == null)
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
			return e != null ? e.Name : null;
		}

		// The load itself: nothing is created; Single destroys the unkept roots and leaves only the new scene loaded.
		static void Load(string sceneName, LoadSceneMode mode)
		{
			Scene previous = GetActiveScene();
			Entry e = Named(sceneName, true);
			if (mode == LoadSceneMode.Single)
			{
				World.DestroyForSceneChange();
				foreach (Entry s in s_Scenes)
					if (s != e && s.Loaded)
					{
						s.Loaded = false;
						if (sceneUnloaded != null)
							sceneUnloaded(Of(s));
					}
				e.Loaded = true;
				World.ActiveSceneName = e.Name;
			}
			else
				e.Loaded = true;
			if (sceneLoaded != null)
				sceneLoaded(Of(e), mode);
			if (mode == LoadSceneMode.Single && activeSceneChanged != null)
				activeSceneChanged(previous, Of(e));
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (sceneName != null)
				LoadQueue.Run(() => Load(sceneName, mode), 0);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null)
				return null;
			var op = new AsyncOperation();
			Action finish = null;
			finish = () =>
			{
				if (!op.allowSceneActivation)
				{
					op.progress = 0.9f;
					LoadQueue.Run(finish, 1);
					return;
				}
				Load(sceneName, mode);
				op.Complete();
			};
			LoadQueue.Run(finish, 1);
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex)); }
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options) { return UnloadSceneAsync(scene); }

		// Unloading destroys nothing (objects don't record their scene); the active scene passes to another loaded one.
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			if (!scene.isLoaded)
			{
				Debug.LogError("Scene to unload is invalid");
				return null;
			}
			if (sceneCount <= 1)
			{
				Debug.LogError("Unloading the last loaded scene " + scene.path + "(" + scene.name + "), is not supported.");
				return null;
			}
			var op = new AsyncOperation();
			LoadQueue.Run(() =>
			{
				Entry e = ByHandle(scene.handle);
				if (e.Loaded)
				{
					bool wasActive = GetActiveScene() == scene;
					e.Loaded = false;
					if (wasActive)
						World.ActiveSceneName = (s_Scenes.FirstOrDefault(s => s.Loaded) ?? e).Name;
					if (sceneUnloaded != null)
						sceneUnloaded(scene);
					if (wasActive && activeSceneChanged != null)
						activeSceneChanged(scene, GetActiveScene());
				}
				op.Complete();
			}, 1);
			return op;
		}
	}
}
