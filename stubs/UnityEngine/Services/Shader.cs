/* Stand-in for UnityEngine.Shader (engine): Find returns one Shader object per name, PropertyToID hands out stable ids,
 * global properties and keywords are kept in dictionaries; nothing compiles or renders. */
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();
		static readonly HashSet<string> s_Keywords = new HashSet<string>();

		public static int globalMaximumLOD = int.MaxValue;
		public int maximumLOD = int.MaxValue;

		public Shader() { }

		public bool isSupported { get { return true; } }
		public int renderQueue { get { return 2000; } }

		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s == null)
				s_Shaders[name] = s = new Shader { name = name };
			return s;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_Ids.TryGetValue(name, out id))
				s_Ids[name] = id = s_Ids.Count + 1;
			return id;
		}

		public static void WarmupAllShaders() { }

		static T GetGlobal<T>(int id)
		{
			object v;
			return s_Globals.TryGetValue(id, out v) && v is T ? (T)v : default(T);
		}

		public static void SetGlobalFloat(string name, float value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalFloat(int nameID, float value) { s_Globals[nameID] = value; }
		public static float GetGlobalFloat(string name) { return GetGlobal<float>(PropertyToID(name)); }
		public static float GetGlobalFloat(int nameID) { return GetGlobal<float>(nameID); }
		public static void SetGlobalColor(string name, Color value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalColor(int nameID, Color value) { s_Globals[nameID] = value; }
		public static Color GetGlobalColor(string name) { return GetGlobal<Color>(PropertyToID(name)); }
		public static Color GetGlobalColor(int nameID) { return GetGlobal<Color>(nameID); }
		public static void SetGlobalVector(string name, Vector4 value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(int nameID, Vector4 value) { s_Globals[nameID] = value; }
		public static Vector4 GetGlobalVector(string name) { return GetGlobal<Vector4>(PropertyToID(name)); }
		public static Vector4 GetGlobalVector(int nameID) { return GetGlobal<Vector4>(nameID); }

		public static void EnableKeyword(string keyword) { s_Keywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { s_Keywords.Remove(keyword); }
		public static bool IsKeywordEnabled(string keyword) { return s_Keywords.Contains(keyword); }

		// Ids stay stable across resets (code may cache them in statics); shaders, globals and keywords are dropped.
		internal static void Reset()
		{
			s_Shaders.Clear();
			s_Globals.Clear();
			s_Keywords.Clear();
			globalMaximumLOD = int.MaxValue;
		}
	}
}
