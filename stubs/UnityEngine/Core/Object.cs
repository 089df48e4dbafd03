/* Stand-in for UnityEngine.Object (engine): name, instance id, fake null, Destroy/DestroyImmediate, DontDestroyOnLoad, Instantiate, FindObjectOfType(s). */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyPending;

		public Object() { }
		internal void NewInstanceId() => m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);

		public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => m_InstanceID;
		public override int GetHashCode() => m_InstanceID;
		public override bool Equals(object other) => other is Object o ? this == o : (other == null && m_Destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = !IsAlive(a), bn = !IsAlive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => IsAlive(o);

		// ---- destruction ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			if (t <= 0f) { if (obj.m_DestroyPending) return; obj.m_DestroyPending = true; }
			World.ScheduleDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		/// <summary>
		/// allowDestroyingAssets is ignored here, so an asset is destroyed like any object, unlike
		/// Unity, which refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!IsAlive(obj)) return;
			obj.DestroyNow();
		}
		// Runs the destruction (messages, unlinking) and marks the object destroyed.
		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) World.Keep(go.transform.root.gameObject);
		}

		// ---- instantiation ----
		public static Object Instantiate(Object original) => Clone(original, null, false, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, (position, rotation));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, (position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, (position, rotation));

		static Object Clone(Object original, Transform parent, bool worldStays, (Vector3, Quaternion)? pose)
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = CloneCopier.CloneAsset(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneCopier.CloneHierarchy(srcGo, map);
			clone.name = srcGo.name + "(Clone)";
			Transform t = clone.transform;
			if (pose.HasValue)
			{
				if (parent != null) t.SetParent(parent, false);
				t.position = pose.Value.Item1; t.rotation = pose.Value.Item2;
			}
			else if (parent != null)
			{
				// as Unity: worldPositionStays=false keeps the original's local values under the new parent
				if (worldStays) { t.SetParent(parent, false); t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
				else t.SetParent(parent, false);
			}
			else if (srcGo.transform.parent != null) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; t.localScale = srcGo.transform.lossyScale; }
			bool active = srcGo.m_IsAsset ? true : srcGo.activeSelf;
			CloneCopier.Activate(clone, active);
			return original is GameObject ? clone : (Object)map[original];
		}

		// ---- finding ----
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in World.AllGameObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && IsAlive(c)) list.Add(c);
			}
			// As in Unity, the array's element type is the requested type, so `as T[]` works.
			Array typed = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) typed.SetValue(list[i], i);
			return (Object[])typed;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		/// <summary>
		/// Returns only what FindObjectsOfType finds: components and GameObjects that are active in
		/// the hierarchy. Unity's FindObjectsOfTypeAll also returns inactive objects and loaded
		/// assets.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type) => FindObjectsOfType(type);
	}

	sealed class ReferenceEqualityComparer : IEqualityComparer<object>
	{
		public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
		public new bool Equals(object a, object b) => ReferenceEquals(a, b);
		public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
	}
}
