/* Stand-in engine internals: SendMessage/SendMessageUpwards/BroadcastMessage delivery by method name (any access level), and method lookup shared by the lifecycle, Invoke and StartCoroutine(string). */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Candidates = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type t, string name)
		{
			if (s_Candidates.TryGetValue((t, name), out MethodInfo[] r)) return r;
			var list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				list.AddRange(b.GetMethods(Flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
			return s_Candidates[(t, name)] = list.ToArray();
		}

		static bool Accepts(Type p, object value) => value == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(value) || (value is IConvertible && p.IsPrimitive);

		// The method a message reaches: with a value, a one-parameter method that takes it, else a zero-parameter one;
		// without a value, a zero-parameter method, else a one-parameter one (called with its default).
		internal static MethodInfo FindMethod(Type t, string name, object value, bool hasValue, bool zeroOnly = false)
		{
			if (string.IsNullOrEmpty(name)) return null;
			MethodInfo[] c = Candidates(t, name);
			MethodInfo zero = c.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (zeroOnly) return zero;
			if (hasValue) return c.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value)) ?? zero;
			return zero ?? c.FirstOrDefault(m => m.GetParameters().Length == 1);
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return m.Invoke(target, null);
			Type p = ps[0].ParameterType;
			if (value == null) value = p.IsValueType ? Activator.CreateInstance(p) : null;
			else if (!p.IsInstanceOfType(value) && p.IsPrimitive) value = Convert.ChangeType(value, p);
			return m.Invoke(target, new[] { value });
		}

		static bool Deliver(GameObject go, string name, object value, bool hasValue)
		{
			if (!Object.IsAlive(go) || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || !Object.IsAlive(c)) continue;
				MethodInfo m = FindMethod(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				any = true;
				Lifecycle.Guard(() => Call(c, m, value));
			}
			return any;
		}

		static void Require(GameObject go, string name, bool any, SendMessageOptions options)
		{
			if (!any && options == SendMessageOptions.RequireReceiver && Object.IsAlive(go) && go.activeInHierarchy)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
			=> Require(go, name, Deliver(go, name, value, hasValue), options);

		internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.m_Parent) any |= Deliver(t.m_GameObject, name, value, hasValue);
			Require(go, name, any, options);
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in Lifecycle.Subtree(go.transform).ToList()) any |= Deliver(t.m_GameObject, name, value, hasValue);
			Require(go, name, any, options);
		}
	}
}
