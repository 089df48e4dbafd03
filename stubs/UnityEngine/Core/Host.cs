/* The stand-in's host API (not Unity's): the example, tests and tries drive the engine through it - run frames, set input, read the log, reset the world. */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		// Every Debug.Log* line ("Warning: …", "Error: …", "Exception: …" for the non-plain ones).
		public static readonly List<string> Log = new List<string>();
		// Also write log lines to the console.
		public static bool Echo { get; set; }
		// Rethrow an exception thrown by game code in a message (Awake, Update, coroutine …) instead of logging it as Unity does.
		public static bool RethrowExceptions { get; set; }
		// Game time a frame takes (before Time.timeScale).
		public static float FrameTime { get; set; } = 1f / 60f;
		static bool s_InFrame;

		// One frame, in Unity's order.
		public static void Frame()
		{
			if (s_InFrame) throw new InvalidOperationException("Host.Frame called from inside a frame.");
			s_InFrame = true;
			try
			{
				Time.Advance(FrameTime);
				Input.BeginFrame();
				Phase(Coroutines.PhaseStart); Lifecycle.RunStarts();
				Phase(Coroutines.PhaseFixed); Lifecycle.RunPhase(i => i.FixedUpdate);
				Phase(Coroutines.PhaseFixedWait); Coroutines.Run(Coroutines.PhaseFixedWait);
				Phase(Coroutines.PhaseUpdate); Lifecycle.RunPhase(i => i.Update);
				Phase(Coroutines.PhaseResume); Coroutines.Run(Coroutines.PhaseResume);
				Phase(Coroutines.PhaseInvoke); Invokes.Run();
				Phase(Coroutines.PhaseLate); Lifecycle.RunPhase(i => i.LateUpdate);
				Phase(Coroutines.PhaseEndOfFrame); Coroutines.Run(Coroutines.PhaseEndOfFrame);
				Phase(Coroutines.PhaseDestroy); World.RunPendingDestroys();
				World.RunFrameHooks();
			}
			finally
			{
				Coroutines.Phase = Coroutines.Outside;
				s_InFrame = false;
			}
		}
		static void Phase(int p) => Coroutines.Phase = p;

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		// Frames until at least s seconds of game time have passed (at least one frame).
		public static void Seconds(float s)
		{
			float end = Time.time + s;
			int guard = 0;
			do Frame(); while (Time.time < end - Time.Epsilon && ++guard < 10000000 && (Time.timeScale > 0f || guard < 100000));
		}
		// Frames until the condition holds or maxFrames ran; true when it holds.
		public static bool Until(Func<bool> condition, int maxFrames = 100000)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
			return condition();
		}

		// Destroys every object and clears time, input, the log, the active scene and the other folders' statics.
		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			UnityEngine.Random.Reset();
			Cursor.Reset();
			Log.Clear();
			FrameTime = 1f / 60f;
			// Each folder of the stand-in may provide `internal static class <Folder>State { internal static void Reset(); }`.
			foreach (string n in new[] { "UnityEngine.ServicesState", "UnityEngine.WorldState", "UnityEngine.UIState", "UnityEngine.MathState" })
				typeof(Host).Assembly.GetType(n)?.GetMethod("Reset", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(null, null);
		}
		// Sends OnApplicationQuit to every active object's components.
		public static void Quit() => Lifecycle.Quit();

		public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
		public static void SetButton(string name, bool down) => Input.SetButton(name, down);
		public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
		public static void SetMouse(Vector3 position) => Input.SetMouse(position);
		public static void SetMouseButton(int button, bool down) => Input.SetMouseButton(button, down);
		public static void SetTouches(params Touch[] touches) => Input.SetTouches(touches);
		public static void SetAcceleration(Vector3 value) => Input.acceleration = value;
		// Attaches a state script to the named base-layer state of the animator, as its controller asset holds it; given a
		// parameter, the state is also entered from any other when the parameter holds value (a trigger: is set, and is used up).
		public static void AddStateScript(Animator animator, string state, StateMachineBehaviour script, string parameter = null, float value = 1f) => animator.AddStateScript(state, script, parameter, value);
		// Records a crash report, as Unity finds one left by an earlier crash (CrashReport.reports).
		public static void CrashReport(string text) => UnityEngine.CrashReport.Record(text);
	}
}
