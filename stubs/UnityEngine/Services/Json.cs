/* Stand-in support (no Unity counterpart): a small JSON parser and the field filler that gives .json assets and prefab
 * component entries Unity's serialization rules: public fields and [SerializeField] non-public fields (also of base
 * classes, stopping at the engine's own Object types), not static/const/readonly/[NonSerialized]; filled by field name
 * (or a [FormerlySerializedAs] name), recursing into classes and structs, arrays, List<T>, Dictionary<string,T>,
 * enums (number or name), strings, bools, numbers, Vector/Quaternion/Color (objects with x,y,z,w / r,g,b,a, or arrays),
 * and asset references given as a path string (resolved through the caller's loader) or as an inline object. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace UnityEngine
{
	internal static class MiniJson
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double.
		public static object Parse(string text)
		{
			int i = 0;
			object v = Value(text, ref i);
			Space(text, ref i);
			if (i < text.Length)
				throw Error(text, i, "trailing characters");
			return v;
		}

		static FormatException Error(string s, int i, string what)
		{
			return new FormatException(string.Format("JSON: {0} at offset {1}", what, i));
		}

		static void Space(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		static object Value(string s, ref int i)
		{
			Space(s, ref i);
			if (i >= s.Length)
				throw Error(s, i, "unexpected end");
			char c = s[i];
			if (c == '{')
			{
				var obj = new Dictionary<string, object>();
				i++;
				Space(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return obj; }
				while (true)
				{
					Space(s, ref i);
					if (i >= s.Length || s[i] != '"')
						throw Error(s, i, "expected a key");
					string key = Str(s, ref i);
					Space(s, ref i);
					if (i >= s.Length || s[i] != ':')
						throw Error(s, i, "expected ':'");
					i++;
					obj[key] = Value(s, ref i);
					Space(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == '}') { i++; return obj; }
					throw Error(s, i, "expected ',' or '}'");
				}
			}
			if (c == '[')
			{
				var list = new List<object>();
				i++;
				Space(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return list; }
				while (true)
				{
					list.Add(Value(s, ref i));
					Space(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == ']') { i++; return list; }
					throw Error(s, i, "expected ',' or ']'");
				}
			}
			if (c == '"')
				return Str(s, ref i);
			if (Word(s, ref i, "true")) return true;
			if (Word(s, ref i, "false")) return false;
			if (Word(s, ref i, "null")) return null;
			int start = i;
			while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0)
				i++;
			string num = s.Substring(start, i - start);
			long l;
			double d;
			if (num.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
				return l;
			if (num.Length > 0 && double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return d;
			throw Error(s, start, "unexpected character");
		}

		static bool Word(string s, ref int i, string word)
		{
			if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0)
				return false;
			i += word.Length;
			return true;
		}

		static string Str(string s, ref int i)
		{
			var sb = new StringBuilder();
			i++;
			while (i < s.Length && s[i] != '"')
			{
				char c = s[i++];
				if (c != '\\') { sb.Append(c); continue; }
				if (i >= s.Length) break;
				c = s[i++];
				switch (c)
				{
					case 'n': sb.Append('\n'); break;
					case 't': sb.Append('\t'); break;
					case 'r': sb.Append('\r'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						i += 4;
						break;
					default: sb.Append(c); break;
				}
			}
			if (i >= s.Length)
				throw Error(s, i, "unterminated string");
			i++;
			return sb.ToString();
		}
	}

	internal static class JsonFiller
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		static bool HasAttribute(MemberInfo m, string name)
		{
			foreach (object a in m.GetCustomAttributes(false))
				if (a.GetType().Name == name || a.GetType().Name == name + "Attribute")
					return true;
			return false;
		}

		// The fields Unity would serialize, base classes first.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			lock (s_Fields)
				if (s_Fields.TryGetValue(type, out list))
					return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(JsonFiller).Assembly)
					break;
				var level = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || HasAttribute(f, "SerializeField")))
						level.Add(f);
				list.InsertRange(0, level);
			}
			lock (s_Fields)
				s_Fields[type] = list;
			return list;
		}

		static string FormerName(FieldInfo f)
		{
			foreach (object a in f.GetCustomAttributes(false))
				if (a.GetType().Name == "FormerlySerializedAsAttribute")
				{
					PropertyInfo p = a.GetType().GetProperty("oldName");
					return p != null ? p.GetValue(a, null) as string : null;
				}
			return null;
		}

		// Fills target's serialized fields from a JSON object; unknown keys (and "$type") are ignored.
		public static void Fill(object target, Dictionary<string, object> json, Func<string, Type, Object> assets)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				object v;
				if (json.TryGetValue(f.Name, out v) || (FormerName(f) != null && json.TryGetValue(FormerName(f), out v)))
					f.SetValue(target, Convert(v, f.FieldType, assets));
			}
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		public static object Convert(object json, Type t, Func<string, Type, Object> assets)
		{
			// A JSON null leaves a string or class field null in this stub, whereas Unity's
			// serializer gives an empty string and creates a new instance for a serializable
			// class.
			if (json == null)
				return t == typeof(string) ? null : Default(t);
			if (t == typeof(object))
				return json;
			if (t == typeof(string))
				return json is string ? json : System.Convert.ToString(json, CultureInfo.InvariantCulture);
			if (t.IsEnum)
			{
				if (json is string)
				{
					string s = (string)json;
					long n;
					return long.TryParse(s, out n) ? Enum.ToObject(t, n) : Enum.Parse(t, s, true);
				}
				return Enum.ToObject(t, System.Convert.ToInt64(json, CultureInfo.InvariantCulture));
			}
			if (t == typeof(bool))
				return json is string ? bool.Parse((string)json) : System.Convert.ToBoolean(json, CultureInfo.InvariantCulture);
			if (t == typeof(char))
				return json is string ? ((string)json).Length > 0 ? ((string)json)[0] : '\0' : System.Convert.ToChar(json);
			if (t.IsPrimitive || t == typeof(decimal))
				return System.Convert.ChangeType(json, t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (json is string)
					return string.IsNullOrEmpty((string)json) || assets == null ? null : assets((string)json, t);
				var dict = json as Dictionary<string, object>;
				return dict != null ? AssetLoader.CreateFromJson(dict, t, assets) : null;
			}
			var list = json as List<object>;
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array arr = Array.CreateInstance(e, list != null ? list.Count : 0);
				for (int i = 0; i < arr.Length; i++)
					arr.SetValue(Convert(list[i], e, assets), i);
				return arr;
			}
			// Dictionary fields are filled here, though Unity's serializer does not serialize
			// dictionaries at all.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Type[] args = t.GetGenericArguments();
				var d = (IDictionary)Activator.CreateInstance(t);
				var obj = json as Dictionary<string, object>;
				if (obj != null)
					foreach (KeyValuePair<string, object> kv in obj)
						d[Convert(kv.Key, args[0], assets)] = Convert(kv.Value, args[1], assets);
				return d;
			}
			if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
			{
				Type e = t.GetGenericArguments()[0];
				var l = (IList)Activator.CreateInstance(t);
				if (list != null)
					foreach (object item in list)
						l.Add(Convert(item, e, assets));
				return l;
			}
			if (t.IsAbstract || t.IsInterface)
				return null;
			// Any concrete class or struct is filled here without checking for [Serializable],
			// which Unity requires before it serializes the fields of a custom type.
			object instance;
			if (t.IsValueType)
				instance = Activator.CreateInstance(t);
			else if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				instance = Activator.CreateInstance(t, true);
			else
				instance = FormatterServices.GetUninitializedObject(t);
			if (json is Dictionary<string, object>)
				Fill(instance, (Dictionary<string, object>)json, assets);
			else if (list != null)
			{
				// [x, y, z] style: the serialized fields in declaration order.
				List<FieldInfo> fields = SerializedFields(t);
				for (int i = 0; i < list.Count && i < fields.Count; i++)
					fields[i].SetValue(instance, Convert(list[i], fields[i].FieldType, assets));
			}
			return instance;
		}
	}
}
