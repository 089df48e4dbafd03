/* Stand-in engine internals: the script lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) found by reflection and run in Unity's order. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		internal sealed class TypeInfo
		{
			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
			public bool InLoop => Start != null || FixedUpdate != null || Update != null || LateUpdate != null;
		}
		static readonly Dictionary<Type, TypeInfo> s_Types = new Dictionary<Type, TypeInfo>();
		static readonly List<Component> s_Loop = new List<Component>();

		internal static TypeInfo Info(Type t)
		{
			if (s_Types.TryGetValue(t, out TypeInfo i)) return i;
			i = new TypeInfo();
			foreach (FieldInfo f in typeof(TypeInfo).GetFields()) f.SetValue(i, Messages.FindMethod(t, f.Name, null, false, true));
			return s_Types[t] = i;
		}

		static bool Call(Component c, MethodInfo m)
		{
			if (m == null) return false;
			object r = null;
			if (!Guard(() => r = m.Invoke(c, null))) return true;
			// Any lifecycle method that returns IEnumerator is started as a coroutine here. Unity
			// accepts this for Start, but not for Awake, Update, FixedUpdate or LateUpdate.
			if (r is IEnumerator e && c is MonoBehaviour mb && Object.IsAlive(mb)) Coroutines.Start(mb, e, null);
			return true;
		}

		// Runs an action; an exception is logged (as Unity does) or rethrown when Host.RethrowExceptions is set.
		internal static bool Guard(Action a)
		{
			try { a(); return true; }
			catch (Exception ex)
			{
				if (ex is TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
				if (StandIn.Host.RethrowExceptions) throw new Exception("Exception in game code: " + ex.Message, ex);
				Debug.LogException(ex);
				return false;
			}
		}

		internal static IEnumerable<Transform> Subtree(Transform root)
		{
			yield return root;
			foreach (Transform c in root.m_Children.ToArray()) foreach (Transform d in Subtree(c)) yield return d;
		}

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				Type t = types.FirstOrDefault(x => x.Name == name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- state changes ----
		internal static void Added(Component c)
		{
			if (Info(c.GetType()).InLoop) s_Loop.Add(c);
			if (c.m_GameObject.activeInHierarchy) Wake(c);
		}

		// Awake (once) then OnEnable when the component is enabled, for an object now active in the hierarchy.
		static void Wake(Component c)
		{
			if (!Object.IsAlive(c) || !c.m_GameObject.activeInHierarchy) return;
			TypeInfo i = Info(c.GetType());
			if (!c.m_Awoken) { c.m_Awoken = true; Call(c, i.Awake); }
			if (!c.m_Live && c.IsEnabledFlag && Object.IsAlive(c) && c.m_GameObject.activeInHierarchy) { c.m_Live = true; Call(c, i.OnEnable); }
		}
		static void Sleep(Component c)
		{
			if (c.m_Live) { c.m_Live = false; Call(c, Info(c.GetType()).OnDisable); }
		}

		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (active) Wake(c);
				else { Sleep(c); if (c is MonoBehaviour mb) Coroutines.StopAll(mb); }
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && t.m_Parent == go.m_Transform && go.activeInHierarchy == active) HierarchyActiveChanged(t.m_GameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy || !Object.IsAlive(b)) return;
			if (b.m_Enabled) Wake(b); else Sleep(b);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			Sleep(c);
			if (c.m_Awoken) Call(c, Info(c.GetType()).OnDestroy);
			if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb, null); }
			c.m_GameObject?.m_Components.Remove(c);
			s_Loop.Remove(c);
			c.m_Destroyed = true;
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed) return;
			var all = Subtree(go.m_Transform).Select(t => t.m_GameObject).ToList();
			if (go.activeInHierarchy)
				foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) if (!(c is Transform)) Sleep(c);
			// As in Unity, every OnDestroy runs while the object's components still live; they die after.
			var dying = all.SelectMany(g => g.m_Components.ToArray()).Where(c => !(c is Transform) && !c.m_Destroyed).ToList();
			foreach (Component c in dying)
			{
				if (c.m_Awoken) Call(c, Info(c.GetType()).OnDestroy);
				if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb, null); }
				s_Loop.Remove(c);
			}
			foreach (Component c in dying) c.m_Destroyed = true;
			Transform tr = go.m_Transform;
			tr.m_Parent?.m_Children.Remove(tr);
			tr.m_Parent = null;
			foreach (GameObject g in all) { g.m_Destroyed = true; g.m_Transform.m_Destroyed = true; World.Unregister(g); }
		}

		// ---- frame phases ----
		static bool Running(Component c) => c.m_Live && !c.m_Destroyed && c.m_GameObject.activeInHierarchy;

		internal static void RunStarts()
		{
			foreach (Component c in s_Loop.ToArray())
				if (!c.m_Started && Running(c)) { c.m_Started = true; Call(c, Info(c.GetType()).Start); }
		}
		/// <summary>
		/// Host.Frame calls this once for each phase, so FixedUpdate runs exactly once per frame
		/// here. Unity runs it zero or more times per frame, depending on its fixed timestep.
		/// </summary>
		internal static void RunPhase(Func<TypeInfo, MethodInfo> pick)
		{
			foreach (Component c in s_Loop.ToArray())
			{
				if (!c.m_Started || !Running(c)) continue;
				MethodInfo m = pick(Info(c.GetType()));
				if (m != null) Call(c, m);
			}
		}
		internal static void Quit()
		{
			foreach (GameObject go in World.AllGameObjects)
				foreach (Component c in go.m_Components.ToArray()) Call(c, Info(c.GetType()).OnApplicationQuit);
		}
		internal static void Reset() => s_Loop.Clear();
	}
}
