/* Stand-in support for Unity's asset loading (no Unity counterpart): finds asset files under a root folder (the Resources
 * folder or an asset-bundle folder) by path without extension, case-insensitively, and makes the object a request asks
 * for from the file's form:
 *   .prefab (empty, or JSON)   -> an asset GameObject template named after the file (Instantiate gives an active clone);
 *                                 a Component type asks for that component on the template's root. Prefab JSON (all keys
 *                                 optional): {"name":..., "tag":..., "layer":n, "active":bool (children only),
 *                                 "components":[{"$type":"TypeName", <fields>}], "children":[<same form>]}
 *   .json                      -> the requested Object type (or the class named by "$type" when the request is for a base
 *                                 such as Object/ScriptableObject), fields filled by name (see Json.cs), then Awake/OnEnable;
 *                                 without "$type", a request for Object or TextAsset gets a TextAsset as Unity would;
 *                                 a request for AssetBundleManifest reads {"bundles":{"a.unity3d":["dep.unity3d"]}}
 *   .txt .bytes .csv .xml .html .yaml -> TextAsset (text + bytes)
 *   .png .jpg .jpeg .tga .bmp .tex -> Texture2D (blank; a PNG gives its real size), or a Sprite when a Sprite is asked for
 *   .clip .wav .ogg .mp3       -> AudioClip (a .clip file holds its length in seconds as text; default 1 s)
 *   .mat -> Material (the file may hold its shader name; default Standard), .mixer -> AudioMixer, .controller -> RuntimeAnimatorController (or the requested subclass),
 *   .anim -> AnimationClip, .shader -> Shader.
 * The World/UI types are made by name through reflection (public or non-public parameterless constructor). */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class AssetLoader
	{
		internal static string ResourcesRoot
		{
			get { return Application.Setting("STANDIN_RESOURCES_PATH") ?? Path.Combine(Application.BaseDirectory, "Resources"); }
		}

		static readonly Dictionary<string, string> s_Forms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ ".prefab", "UnityEngine.GameObject" }, { ".json", "json" },
			{ ".txt", "UnityEngine.TextAsset" }, { ".bytes", "UnityEngine.TextAsset" }, { ".csv", "UnityEngine.TextAsset" },
			{ ".xml", "UnityEngine.TextAsset" }, { ".html", "UnityEngine.TextAsset" }, { ".yaml", "UnityEngine.TextAsset" },
			{ ".png", "UnityEngine.Texture2D" }, { ".jpg", "UnityEngine.Texture2D" }, { ".jpeg", "UnityEngine.Texture2D" },
			{ ".tga", "UnityEngine.Texture2D" }, { ".bmp", "UnityEngine.Texture2D" }, { ".tex", "UnityEngine.Texture2D" },
			{ ".clip", "UnityEngine.AudioClip" }, { ".wav", "UnityEngine.AudioClip" }, { ".ogg", "UnityEngine.AudioClip" },
			{ ".mp3", "UnityEngine.AudioClip" }, { ".mat", "UnityEngine.Material" }, { ".mixer", "UnityEngine.Audio.AudioMixer" },
			{ ".controller", "UnityEngine.RuntimeAnimatorController" }, { ".anim", "UnityEngine.AnimationClip" },
			{ ".shader", "UnityEngine.Shader" },
		};

		internal static bool IsAssetFile(string file) { return s_Forms.ContainsKey(Path.GetExtension(file)); }

		// ---- finding files ----

		static IEnumerable<string> Matching(IEnumerable<string> entries, string name)
		{
			return entries.Where(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase));
		}

		// An existing directory for a path whose segments may differ in case from the disk; null when there is none.
		internal static string FindDirectory(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			if (Directory.Exists(path))
				return path;
			string parent = Path.GetDirectoryName(path.TrimEnd('/', '\\'));
			string dir = parent == null ? null : FindDirectory(parent);
			return dir == null ? null : Matching(Directory.GetDirectories(dir), Path.GetFileName(path.TrimEnd('/', '\\'))).FirstOrDefault();
		}

		// Asset files under root whose path relative to root, without extension, equals path (case-insensitive).
		internal static List<string> FindFiles(string root, string path)
		{
			var result = new List<string>();
			if (path == null || !Directory.Exists(root))
				return result;
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			var dirs = new List<string> { root };
			for (int i = 0; i < parts.Length - 1; i++)
				dirs = dirs.SelectMany(d => Matching(Directory.GetDirectories(d), parts[i])).ToList();
			string last = parts[parts.Length - 1];
			foreach (string d in dirs)
				result.AddRange(Directory.GetFiles(d).Where(f => IsAssetFile(f)
					&& string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)));
			result.Sort(StringComparer.Ordinal);
			return result;
		}

		// ---- types ----

		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Type found;
			lock (s_Types)
				if (s_Types.TryGetValue(name, out found))
					return found;
			found = typeof(AssetLoader).Assembly.GetType(name) ?? Type.GetType(name);
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in assemblies)
				if (found == null)
					found = a.GetType(name);
			foreach (Assembly a in assemblies)
			{
				if (found != null)
					break;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				found = types.FirstOrDefault(t => t.Name == name || t.FullName == name.Replace('+', '.'));
			}
			if (found != null)
				lock (s_Types)
					s_Types[name] = found;
			return found;
		}

		// The type to make for a file whose natural type is natural, when requested is asked for; null when it can't be.
		static Type Fit(Type natural, Type requested)
		{
			if (natural == null)
				return null;
			if (requested.IsAssignableFrom(natural))
				return natural;
			if (natural.IsAssignableFrom(requested) && !requested.IsAbstract)
				return requested;
			return null;
		}

		// ---- loading ----

		// Loads one file as the requested type, reusing cache entries (keyed by file and made type); null when it can't.
		internal static Object Load(string file, Type requested, Func<string, Type, Object> assets, Dictionary<string, Object> cache)
		{
			string ext = Path.GetExtension(file), form;
			if (!s_Forms.TryGetValue(ext, out form))
				return null;
			string name = Path.GetFileNameWithoutExtension(file);
			bool component = typeof(Component).IsAssignableFrom(requested);
			Object obj;
			if (!component && cache != null && cache.TryGetValue(file + "|" + requested.FullName, out obj) && obj != null)
				return obj;
			Type make;
			Dictionary<string, object> json = null;
			if (form == "json")
			{
				object parsed;
				try { parsed = MiniJson.Parse(File.ReadAllText(file)); }
				catch (FormatException e) { throw new FormatException("Asset " + file + ": " + e.Message, e); }
				json = parsed as Dictionary<string, object>;
				make = json == null ? null : JsonType(json, requested);
				if (make == null && requested.IsAssignableFrom(typeof(TextAsset)))
				{
					make = typeof(TextAsset);
					json = null;
				}
			}
			else
				make = component && form == "UnityEngine.GameObject" ? typeof(GameObject) : Fit(FindType(form), requested);
			if (make == null && requested.FullName == "UnityEngine.Sprite" && form == "UnityEngine.Texture2D")
				make = requested;
			if (make == null)
				return null;

			string key = file + "|" + make.FullName;
			if (cache == null || !cache.TryGetValue(key, out obj) || obj == null)
			{
				try
				{
					if (json != null)
						obj = CreateFromJson(json, make, assets);
					else if (make == typeof(GameObject))
						obj = MakePrefab(File.ReadAllText(file), name, null, assets);
					else if (make == typeof(TextAsset))
						obj = new TextAsset(File.ReadAllBytes(file));
					else if (make.FullName == "UnityEngine.Sprite")
						obj = MakeSprite(make, Load(file, FindType("UnityEngine.Texture2D"), assets, cache));
					else
						obj = MakePlain(make, file);
				}
				catch (Exception e)
				{
					throw new FormatException("Asset " + file + ": " + e.Message, e);
				}
				if (obj == null)
					return null;
				obj.name = name;
				if (cache != null)
					cache[key] = obj;
			}
			if (component)
				return ((GameObject)obj).GetComponent(requested);
			return obj;
		}

		static Type JsonType(Dictionary<string, object> json, Type requested)
		{
			object typeName;
			Type t = requested;
			if (json.TryGetValue("$type", out typeName) && typeName is string)
			{
				Type named = FindType((string)typeName);
				if (named != null && requested.IsAssignableFrom(named))
					t = named;
			}
			if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Object) || t == typeof(ScriptableObject)
				|| t == typeof(GameObject) || t == typeof(TextAsset) || typeof(Component).IsAssignableFrom(t))
				return null;
			return t;
		}

		// An Object of type (or of its "$type" subclass) from a JSON object: fields filled, then Awake and OnEnable.
		internal static Object CreateFromJson(Dictionary<string, object> json, Type type, Func<string, Type, Object> assets)
		{
			type = JsonType(json, type);
			if (type == null)
				return null;
			if (type == typeof(AssetBundleManifest))
				return new AssetBundleManifest(json);
			var obj = (Object)Activator.CreateInstance(type, true);
			object n;
			if (json.TryGetValue("m_Name", out n) || json.TryGetValue("name", out n))
				obj.name = n as string;
			JsonFiller.Fill(obj, json, assets);
			if (obj is ScriptableObject)
			{
				ScriptableObject.Send(obj, "Awake");
				ScriptableObject.Send(obj, "OnEnable");
			}
			return obj;
		}

		static GameObject MakePrefab(string text, string name, Transform parent, Func<string, Type, Object> assets)
		{
			var json = text.Trim().Length == 0 ? new Dictionary<string, object>() : MiniJson.Parse(text) as Dictionary<string, object>;
			return MakePrefab(json ?? new Dictionary<string, object>(), name, parent, assets);
		}

		static GameObject MakePrefab(Dictionary<string, object> json, string name, Transform parent, Func<string, Type, Object> assets)
		{
			object v;
			GameObject go = World.CreateAsset(json.TryGetValue("name", out v) && v is string ? (string)v : name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			if (json.TryGetValue("tag", out v) && v is string)
				go.tag = (string)v;
			if (json.TryGetValue("layer", out v) && v != null)
				go.layer = Convert.ToInt32(v, CultureInfo.InvariantCulture);
			if (json.TryGetValue("localPosition", out v))
				go.transform.localPosition = (Vector3)JsonFiller.Convert(v, typeof(Vector3), null);
			if (json.TryGetValue("localEulerAngles", out v))
				go.transform.localEulerAngles = (Vector3)JsonFiller.Convert(v, typeof(Vector3), null);
			if (json.TryGetValue("localScale", out v))
				go.transform.localScale = (Vector3)JsonFiller.Convert(v, typeof(Vector3), null);
			if (parent != null && json.TryGetValue("active", out v) && v is bool)
				go.SetActive((bool)v);
			if (json.TryGetValue("components", out v) && v is List<object>)
				foreach (var c in ((List<object>)v).OfType<Dictionary<string, object>>())
				{
					object typeName;
					Type t = c.TryGetValue("$type", out typeName) ? FindType(typeName as string) : null;
					if (t == null || !typeof(Component).IsAssignableFrom(t))
					{
						Debug.LogWarning("Prefab " + name + ": no component type " + typeName);
						continue;
					}
					Component comp = go.AddComponent(t);
					if (comp != null)
						JsonFiller.Fill(comp, c, assets);
				}
			if (json.TryGetValue("children", out v) && v is List<object>)
				foreach (var c in ((List<object>)v).OfType<Dictionary<string, object>>())
					MakePrefab(c, "GameObject", go.transform, assets);
			return go;
		}

		static Object MakePlain(Type type, string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (type.Name == "Texture2D")
			{
				int w = 64, h = 64;
				byte[] head = new byte[24];
				using (FileStream fs = File.OpenRead(file))
					if (fs.Read(head, 0, 24) == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
					{
						w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
						h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
					}
				if (type.GetConstructor(new[] { typeof(int), typeof(int) }) != null)
					return (Object)Activator.CreateInstance(type, w, h);
				var tex = (Object)Activator.CreateInstance(type, true);
				SetMember(tex, "width", w);
				SetMember(tex, "height", h);
				return tex;
			}
			Object obj;
			if (ext == ".mat")
			{
				string shader = File.ReadAllText(file).Trim();
				Shader s = Shader.Find(shader.Length > 0 ? shader : "Standard");
				obj = type.GetConstructor(new[] { typeof(Shader) }) != null ? (Object)Activator.CreateInstance(type, s) : (Object)Activator.CreateInstance(type, true);
				SetMember(obj, "shader", s);
			}
			else
				obj = (Object)Activator.CreateInstance(type, true);
			if (ext == ".clip" || ext == ".wav" || ext == ".ogg" || ext == ".mp3")
			{
				float seconds = 1f, parsed;
				if (ext == ".clip" && float.TryParse(File.ReadAllText(file).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
					seconds = parsed;
				SetMember(obj, "length", seconds);
			}
			return obj;
		}

		// A Sprite over the whole texture: Sprite.Create(texture, rect, pivot, ...) when it exists, else a blank Sprite.
		static Object MakeSprite(Type spriteType, Object texture)
		{
			if (texture == null)
				return null;
			MethodInfo create = spriteType.GetMethods(BindingFlags.Static | BindingFlags.Public)
				.Where(m => m.Name == "Create" && m.GetParameters().Length >= 3 && m.GetParameters()[0].ParameterType.IsInstanceOfType(texture))
				.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			if (create == null)
			{
				var blank = (Object)Activator.CreateInstance(spriteType, true);
				SetMember(blank, "texture", texture);
				return blank;
			}
			var size = new Vector2(Convert.ToSingle(texture.GetType().GetProperty("width").GetValue(texture, null)),
				Convert.ToSingle(texture.GetType().GetProperty("height").GetValue(texture, null)));
			object[] args = create.GetParameters().Select((p, i) =>
				i == 0 ? texture
				: p.ParameterType.Name == "Rect" ? Activator.CreateInstance(p.ParameterType, 0f, 0f, size.x, size.y)
				: p.ParameterType == typeof(Vector2) ? new Vector2(0.5f, 0.5f)
				: p.ParameterType == typeof(float) ? 100f
				: p.HasDefaultValue ? p.DefaultValue
				: p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			return (Object)create.Invoke(null, args);
		}

		static object To(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// Sets a property (any access level, with a setter) or a field of that name or its m_/_ or backing-field form.
		internal static bool SetMember(object target, string member, object value)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
				if (p != null && p.GetSetMethod(true) != null)
				{
					p.SetValue(target, To(value, p.PropertyType), null);
					return true;
				}
				string cap = char.ToUpperInvariant(member[0]) + member.Substring(1);
				foreach (string n in new[] { member, "m_" + cap, "m_" + member, "_" + member, "<" + member + ">k__BackingField" })
				{
					FieldInfo f = t.GetField(n, all | BindingFlags.DeclaredOnly);
					if (f != null && !f.IsInitOnly)
					{
						f.SetValue(target, To(value, f.FieldType));
						return true;
					}
				}
			}
			return false;
		}
	}
}
