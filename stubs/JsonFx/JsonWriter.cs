/*
 * Stand-in for JsonFx.Json.JsonWriter (JsonFx 1.x): static Serialize writing compact JSON.
 * Dictionaries become objects (keys as strings), other enumerables arrays, enums their names,
 * DateTime ISO-8601, other objects their public fields and readable properties.
 * The text is written by Newtonsoft.Json's JsonTextWriter.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			var sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
			using (var writer = new JsonTextWriter(sw) { Formatting = Formatting.None })
				Write(writer, value, 0);
			return sw.ToString();
		}

		static void Write(JsonTextWriter w, object value, int depth)
		{
			if (depth > 64)
				throw new InvalidOperationException("JsonWriter: object graph too deep (cycle?)");
			switch (value)
			{
				case null: w.WriteNull(); return;
				case string s: w.WriteValue(s); return;
				case bool b: w.WriteValue(b); return;
				case char c: w.WriteValue(c.ToString()); return;
				case Enum e: w.WriteValue(e.ToString()); return;
				case DateTime d: w.WriteValue(d.ToString("o", System.Globalization.CultureInfo.InvariantCulture)); return;
				case Guid g: w.WriteValue(g.ToString()); return;
				case float f: w.WriteValue(f); return;
				case double db: w.WriteValue(db); return;
				case decimal m: w.WriteValue(m); return;
				case ulong ul: w.WriteValue(ul); return;
				case IConvertible n when value.GetType().IsPrimitive: w.WriteValue(n.ToInt64(null)); return;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry kv in dict)
					{
						w.WritePropertyName(Convert.ToString(kv.Key, System.Globalization.CultureInfo.InvariantCulture));
						Write(w, kv.Value, depth + 1);
					}
					w.WriteEndObject();
					return;
				case IEnumerable list:
					w.WriteStartArray();
					foreach (object item in list)
						Write(w, item, depth + 1);
					w.WriteEndArray();
					return;
			}
			Type type = value.GetType();
			w.WriteStartObject();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				w.WritePropertyName(f.Name);
				Write(w, f.GetValue(value), depth + 1);
			}
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.CanRead || p.GetIndexParameters().Length > 0)
					continue;
				w.WritePropertyName(p.Name);
				Write(w, p.GetValue(value, null), depth + 1);
			}
			w.WriteEndObject();
		}
	}
}
