/*
 * Stand-in for JsonFx.Json.JsonReader (JsonFx 1.x): static Deserialize with JsonFx's typing.
 * Objects become Dictionary<string, object>, arrays object[], integers int when they fit, else long,
 * decimals double, true/false bool, null null. Deserialize<T>/Deserialize(json, type) coerce that
 * into T, filling public fields and properties by name. Parsing is done by Newtonsoft.Json.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		readonly string input;

		public JsonReader(string input) { this.input = input; }

		public object Deserialize() { return Deserialize(input); }
		public T Deserialize<T>() { return Deserialize<T>(input); }

		public static object Deserialize(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return null;
			using (var reader = new JsonTextReader(new StringReader(value)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
			{
				JToken token;
				try { token = JToken.ReadFrom(reader); }
				catch (JsonException e) { throw new JsonDeserializationException(e.Message, e); }
				return FromToken(token);
			}
		}

		public static T Deserialize<T>(string value) { return (T)Deserialize(value, typeof(T)); }

		public static object Deserialize(string value, Type type)
		{
			object raw = Deserialize(value);
			return type == null ? raw : Coerce(raw, type);
		}

		internal static object FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dict = new Dictionary<string, object>();
					foreach (JProperty p in ((JObject)token).Properties())
						dict[p.Name] = FromToken(p.Value);
					return dict;
				case JTokenType.Array:
					var arr = (JArray)token;
					var items = new object[arr.Count];
					for (int i = 0; i < items.Length; i++)
						items[i] = FromToken(arr[i]);
					return items;
				case JTokenType.Integer:
					object v = ((JValue)token).Value;
					if (v is BigInteger big)
						return (double)big;
					long l = Convert.ToInt64(v);
					return (l >= int.MinValue && l <= int.MaxValue) ? (object)(int)l : l;
				case JTokenType.Float: return Convert.ToDouble(((JValue)token).Value);
				case JTokenType.Boolean: return (bool)((JValue)token).Value;
				case JTokenType.Null:
				case JTokenType.Undefined: return null;
				default: return Convert.ToString(((JValue)token).Value, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		// Turns a JsonFx-typed value into the requested type.
		internal static object Coerce(object value, Type type)
		{
			if (value == null)
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			Type under = Nullable.GetUnderlyingType(type);
			if (under != null)
				return Coerce(value, under);
			if (type.IsEnum)
				return value is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, Convert.ToInt64(value));
			if (type == typeof(Guid))
				return new Guid(value.ToString());
			if (type == typeof(DateTime))
				return DateTime.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			if (value is object[] items)
			{
				if (type.IsArray)
				{
					Type et = type.GetElementType();
					Array a = Array.CreateInstance(et, items.Length);
					for (int i = 0; i < items.Length; i++)
						a.SetValue(Coerce(items[i], et), i);
					return a;
				}
				Type elem = ElementType(type);
				if (elem != null && !type.IsInterface && !type.IsAbstract)
				{
					var list = (IList)Activator.CreateInstance(type);
					foreach (object item in items)
						list.Add(Coerce(item, elem));
					return list;
				}
				if (elem != null && type.IsAssignableFrom(typeof(List<>).MakeGenericType(elem)))
					return Coerce(value, typeof(List<>).MakeGenericType(elem));
			}
			if (value is Dictionary<string, object> dict)
			{
				Type valueType = DictionaryValueType(type);
				if (valueType != null)
				{
					Type concrete = type.IsInterface || type.IsAbstract ? typeof(Dictionary<,>).MakeGenericType(typeof(string), valueType) : type;
					var target = (IDictionary)Activator.CreateInstance(concrete);
					foreach (var kv in dict)
						target[kv.Key] = Coerce(kv.Value, valueType);
					return target;
				}
				object obj = Activator.CreateInstance(type, true);
				foreach (var kv in dict)
				{
					MemberInfo m = FindMember(type, kv.Key);
					if (m is FieldInfo f)
						f.SetValue(obj, Coerce(kv.Value, f.FieldType));
					else if (m is PropertyInfo p)
						p.SetValue(obj, Coerce(kv.Value, p.PropertyType), null);
				}
				return obj;
			}
			throw new JsonDeserializationException("Cannot convert " + value.GetType().Name + " to " + type.FullName, null);
		}

		static MemberInfo FindMember(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			foreach (BindingFlags extra in new[] { BindingFlags.Default, BindingFlags.IgnoreCase })
			{
				FieldInfo f = type.GetField(name, flags | extra);
				if (f != null && !f.IsInitOnly)
					return f;
				PropertyInfo p = type.GetProperty(name, flags | extra);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
					return p;
			}
			return null;
		}

		static Type ElementType(Type type)
		{
			foreach (Type i in type.IsInterface ? new[] { type } : type.GetInterfaces())
				if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>) || i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>) && type.IsInterface)
					return i.GetGenericArguments()[0];
			return typeof(IList).IsAssignableFrom(type) ? typeof(object) : null;
		}

		static Type DictionaryValueType(Type type)
		{
			foreach (Type i in type.IsInterface ? new[] { type } : type.GetInterfaces())
				if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>) && i.GetGenericArguments()[0] == typeof(string))
					return i.GetGenericArguments()[1];
			return typeof(IDictionary).IsAssignableFrom(type) ? typeof(object) : null;
		}
	}

	public class JsonDeserializationException : ArgumentException
	{
		public JsonDeserializationException(string message, Exception inner) : base(message, inner) { }
	}
}
