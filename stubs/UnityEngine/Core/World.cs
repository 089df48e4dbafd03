/* Stand-in engine internals: the world registry (every GameObject, kept roots, pending destroys, per-frame hooks, the active scene name). */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class World
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly HashSet<GameObject> s_Kept = new HashSet<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Func<bool>> s_EachFrame = new List<Func<bool>>();
		// One-shot actions run at the end of the next frame, then cleared.
		public static readonly List<Action> EndOfFrameActions = new List<Action>();
		public static string ActiveSceneName { get; set; } = "";

		// Scene objects (assets such as prefab templates are not listed).
		public static IEnumerable<GameObject> AllGameObjects => s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToArray();
		public static IEnumerable<GameObject> RootGameObjects => AllGameObjects.Where(g => g.m_Transform.m_Parent == null).ToArray();
		public static bool IsKept(GameObject go) => go != null && s_Kept.Contains(go.transform.root.gameObject);

		internal static void Register(GameObject go) => s_Objects.Add(go);
		internal static void Unregister(GameObject go) { s_Objects.Remove(go); s_Kept.Remove(go); }
		internal static void Keep(GameObject root) { if (!root.m_IsAsset) s_Kept.Add(root); }
		internal static void ParentChanged(GameObject go) { if (go.m_Transform.m_Parent != null) s_Kept.Remove(go); }
		internal static int RootIndex(GameObject go) => RootGameObjects.ToList().IndexOf(go);

		// Makes a GameObject an asset (a prefab template): not in the scene, no lifecycle; Instantiate gives an active clone.
		internal static GameObject CreateAsset(string name) => new GameObject(name, true);
		internal static void MarkAsset(GameObject go)
		{
			if (go.activeInHierarchy) Lifecycle.HierarchyActiveChanged(go, false);
			foreach (Transform t in Lifecycle.Subtree(go.transform)) t.m_GameObject.m_IsAsset = true;
		}

		public static void DestroyForSceneChange()
		{
			foreach (GameObject root in RootGameObjects) if (!IsKept(root)) Object.DestroyImmediate(root);
		}

		// Registers a hook run at the end of every frame until Reset (the Func form until it returns false).
		public static void RunEachFrame(Action action) => s_EachFrame.Add(() => { action(); return true; });
		public static void RunEachFrame(Func<bool> action) => s_EachFrame.Add(action);

		internal static void ScheduleDestroy(Object obj, float delay) => s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));

		internal static void RunPendingDestroys()
		{
			var due = s_PendingDestroy.Where(p => p.Value <= Time.time + Time.Epsilon).Select(p => p.Key).ToList();
			s_PendingDestroy.RemoveAll(p => p.Value <= Time.time + Time.Epsilon);
			foreach (Object o in due) if (Object.IsAlive(o)) o.DestroyNow();
		}

		internal static void RunFrameHooks()
		{
			var once = EndOfFrameActions.ToArray();
			EndOfFrameActions.Clear();
			foreach (Action a in once) Lifecycle.Guard(a);
			foreach (var h in s_EachFrame.ToArray())
			{
				bool keep = true;
				Lifecycle.Guard(() => keep = h());
				if (!keep) s_EachFrame.Remove(h);
			}
		}

		public static void Reset()
		{
			// Objects made while others are destroyed (a singleton found again in OnDisable) are destroyed too.
			GameObject[] roots;
			for (int pass = 0; pass < 8 && (roots = s_Objects.Where(g => g.m_Transform.m_Parent == null && !g.m_Destroyed).ToArray()).Length > 0; pass++)
				foreach (GameObject go in roots) if (!go.m_Destroyed) Object.DestroyImmediate(go);
			s_Objects.Clear();
			s_Kept.Clear();
			s_PendingDestroy.Clear();
			s_EachFrame.Clear();
			EndOfFrameActions.Clear();
			ActiveSceneName = "";
			Lifecycle.Reset();
			Coroutines.Reset();
			Invokes.Reset();
		}
	}
}
