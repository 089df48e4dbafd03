/* Stand-in engine internals: Instantiate's copy of a GameObject hierarchy and its component fields (references inside the copy remapped to the clones, serialized lists and arrays copied). */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class CloneCopier
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Instance fields of t and its bases, down to (not including) the stand-in's own Object/Component/Behaviour/MonoBehaviour/Transform.
		static FieldInfo[] Fields(Type t)
		{
			if (s_Fields.TryGetValue(t, out FieldInfo[] r)) return r;
			var list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(Component) && b != typeof(Behaviour) && b != typeof(MonoBehaviour) && b != typeof(Transform) && b != typeof(RectTransform); b = b.BaseType)
				list.AddRange(b.GetFields(Flags).Where(f => !f.IsLiteral));
			return s_Fields[t] = list.Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)).ToArray();
		}

		internal static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
		{
			GameObject root = CreateShells(src, null, map);
			root.m_ActiveSelf = false;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
			foreach (var pair in map.ToArray())
				if (pair.Value is Component c && !(c is Transform)) Lifecycle.Added(c);
			return root;
		}

		static GameObject CreateShells(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false, src.m_Transform is RectTransform);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_Transform.CopyLocalFrom(src.m_Transform);
			if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || !Object.IsAlive(c)) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform ch in src.m_Transform.m_Children) CreateShells(ch.m_GameObject, go.m_Transform, map);
			return go;
		}

		internal static void Activate(GameObject clone, bool active)
		{
			if (!active) return;
			clone.m_ActiveSelf = true;
			if (clone.activeInHierarchy) Lifecycle.HierarchyActiveChanged(clone, true);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = f.GetValue(src);
				bool serialized = Serialized(f);
				// A private helper object (list, dictionary …) the clone's constructor already made stays the clone's own.
				if (!serialized && v != null && !(v is Object) && !(v is string) && !v.GetType().IsValueType && f.GetValue(dst) != null && !ReferenceEquals(f.GetValue(dst), v)) continue;
				// Unity's Instantiate copies only serialized data into a clone. Here a private or
				// non-serialized field also takes the original's value, shared by reference. The
				// exception is a helper object the clone's constructor already made, which is
				// skipped above.
				f.SetValue(dst, Convert(v, serialized, map));
			}
		}

		static bool Serialized(FieldInfo f) => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

		// Engine objects inside the copy are remapped; serialized arrays, lists and [Serializable] classes are copied; the rest is shared.
		static object Convert(object v, bool serialized, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (!serialized) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Convert(a.GetValue(i), true, map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object e in (IList)v) copy.Add(Convert(e, true, map));
				return copy;
			}
			if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(v is IDictionary) && t.Assembly != typeof(object).Assembly)
			{
				object copy = s_MemberwiseClone.Invoke(v, null);
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}

		// Instantiate of an asset (ScriptableObject, Material …): a field copy with serialized lists and arrays duplicated.
		internal static Object CloneAsset(Object original)
		{
			var copy = (Object)s_MemberwiseClone.Invoke(original, null);
			copy.NewInstanceId();
			copy.m_DestroyPending = false;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
			CopyFields(original, copy, map);
			for (Type b = copy.GetType(); b != null; b = b.BaseType)
				if (b.Name == "ScriptableObject" && b.Namespace == "UnityEngine")
				{
					foreach (string n in new[] { "Awake", "OnEnable" })
					{
						MethodInfo m = Messages.FindMethod(copy.GetType(), n, null, false, true);
						if (m != null) Lifecycle.Guard(() => m.Invoke(copy, null));
					}
					break;
				}
			return copy;
		}
	}
}
