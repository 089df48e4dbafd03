/* Stand-in for UnityEngine.Input (engine) with KeyCode, Touch, TouchPhase, TouchType: key, button, axis, mouse and touch state set by the host (StandIn.Host), with down/up edges per frame. */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public TouchType type { get; set; }
		public float pressure { get; set; }
		public float maximumPossiblePressure { get; set; }
		public float radius { get; set; }
		public float radiusVariance { get; set; }
		public float altitudeAngle { get; set; }
		public float azimuthAngle { get; set; }
	}

	public static class Input
	{
		// Held state as the host set it, the state at the last frame start, and presses/releases since then.
		static readonly HashSet<string> s_Held = new HashSet<string>(), s_Pressed = new HashSet<string>(), s_Released = new HashSet<string>();
		static HashSet<string> s_FrameHeld = new HashSet<string>(), s_Down = new HashSet<string>(), s_Up = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_Mouse;

		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Fixed at true in this stub; Unity reports whether the device has a mouse.
		/// </summary>
		public static bool mousePresent => true;
		/// <summary>
		/// Fixed at false in this stub; Unity reports the device's touch support.
		/// </summary>
		public static bool touchSupported => false;
		public static bool compensateSensors { get; set; } = true;
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static string compositionString => "";
		/// <summary>
		/// Always empty here; in Unity it holds the characters typed this frame.
		/// </summary>
		public static string inputString => "";
		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition => s_Mouse;
		public static Vector2 mouseScrollDelta => new Vector2(0f, GetAxis("Mouse ScrollWheel"));
		public static int touchCount => s_Touches.Length;
		public static Touch[] touches => (Touch[])s_Touches.Clone();
		public static Touch GetTouch(int index) => s_Touches[index];
		public static bool anyKey => s_FrameHeld.Count > 0;
		public static bool anyKeyDown => s_Down.Count > 0;

		static string Key(KeyCode k) => "key " + (int)k;
		static string Button(string name) => "button " + name;
		static string Mouse(int b) => "key " + ((int)KeyCode.Mouse0 + b);

		public static bool GetKey(KeyCode key) => s_FrameHeld.Contains(Key(key));
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(Key(key));
		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(Key(key));
		public static bool GetKey(string name) => GetKey(KeyFromName(name));
		public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
		public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));
		/// <summary>
		/// A button the host never set just reads as not held; Unity throws ArgumentException for a
		/// button that is not set up in its Input Manager.
		/// </summary>
		public static bool GetButton(string name) => s_FrameHeld.Contains(Button(name));
		public static bool GetButtonDown(string name) => s_Down.Contains(Button(name));
		public static bool GetButtonUp(string name) => s_Up.Contains(Button(name));
		public static bool GetMouseButton(int button) => s_FrameHeld.Contains(Mouse(button));
		public static bool GetMouseButtonDown(int button) => s_Down.Contains(Mouse(button));
		public static bool GetMouseButtonUp(int button) => s_Up.Contains(Mouse(button));
		/// <summary>
		/// Returns exactly the value the host set, with no smoothing. An unknown axis gives 0 here;
		/// Unity throws ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName ?? "", out float v) ? v : 0f;
		/// <summary>
		/// Only the sign is kept here, so 0.3 gives 1. In Unity, mouse and analog axes keep their
		/// raw magnitude.
		/// </summary>
		public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
		public static void ResetInputAxes() { s_Axes.Clear(); s_FrameHeld.Clear(); s_Down.Clear(); s_Up.Clear(); s_Held.Clear(); s_Pressed.Clear(); s_Released.Clear(); }
		public static string[] GetJoystickNames() => new string[0];

		static KeyCode KeyFromName(string name)
		{
			if (string.IsNullOrEmpty(name)) return KeyCode.None;
			string n = name.Trim().ToLowerInvariant();
			if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int jb)) return KeyCode.JoystickButton0 + jb;
			if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int mb)) return KeyCode.Mouse0 + mb;
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			// Only these names and the patterns above are known here; Unity also accepts names
			// such as keypad and function keys.
			var map = new Dictionary<string, KeyCode> { { "space", KeyCode.Space }, { "return", KeyCode.Return }, { "enter", KeyCode.KeypadEnter }, { "escape", KeyCode.Escape }, { "tab", KeyCode.Tab },
				{ "backspace", KeyCode.Backspace }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
				{ "left shift", KeyCode.LeftShift }, { "right shift", KeyCode.RightShift }, { "left ctrl", KeyCode.LeftControl }, { "right ctrl", KeyCode.RightControl },
				{ "left alt", KeyCode.LeftAlt }, { "right alt", KeyCode.RightAlt }, { "delete", KeyCode.Delete } };
			if (map.TryGetValue(n, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// ---- host side ----
		static void Set(string id, bool down)
		{
			if (down) { if (s_Held.Add(id)) s_Pressed.Add(id); }
			else if (s_Held.Remove(id)) s_Released.Add(id);
		}
		internal static void SetKey(KeyCode key, bool down)
		{
			int n = (int)key;
			Set(Key(key), down);
			// A joystick button is held on joystick 1 and on "any joystick" together, and is also the button "joystick button M".
			int m = n >= (int)KeyCode.JoystickButton0 && n <= (int)KeyCode.Joystick8Button19 ? (n - (int)KeyCode.JoystickButton0) % 20 : -1;
			if (m < 0) return;
			Set(Key(KeyCode.JoystickButton0 + m), down);
			if (n < (int)KeyCode.Joystick1Button0) Set(Key(KeyCode.Joystick1Button0 + m), down);
			Set(Button("joystick button " + m), down);
		}
		internal static void SetButton(string name, bool down)
		{
			string n = name.ToLowerInvariant();
			if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int jb) && jb >= 0 && jb < 20) SetKey(KeyCode.JoystickButton0 + jb, down);
			else Set(Button(name), down);
		}
		internal static void SetMouseButton(int button, bool down) => Set(Mouse(button), down);
		internal static void SetAxis(string name, float value) => s_Axes[name] = value;
		internal static void SetMouse(Vector3 position) => s_Mouse = position;
		internal static void SetTouches(Touch[] touches) => s_Touches = touches ?? new Touch[0];

		// At each frame start: what is held now, what went down or up since the last frame start (a tap between frames counts).
		internal static void BeginFrame()
		{
			s_Down = new HashSet<string>(s_Pressed);
			s_Up = new HashSet<string>(s_Released);
			s_Down.UnionWith(s_Held.Where(k => !s_FrameHeld.Contains(k)));
			s_Up.UnionWith(s_FrameHeld.Where(k => !s_Held.Contains(k)));
			s_FrameHeld = new HashSet<string>(s_Held);
			s_Pressed.Clear(); s_Released.Clear();
		}
		internal static void Reset()
		{
			ResetInputAxes();
			s_Touches = new Touch[0];
			s_Mouse = Vector3.zero;
			acceleration = Vector3.zero;
			simulateMouseWithTouches = true;
		}
	}

	public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }
}
