/* Stand-in for UnityEngine.CrashReport (the reports the host records with Host.CrashReport; none otherwise), UnityEngine.Profiling.Profiler (memory
 * figures from the GC, samples ignored) and UnityEngine.Assertions.Assert (a failed assertion logs an error, or throws
 * AssertionException when raiseExceptions is set). */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class CrashReport
	{
		public readonly DateTime time;
		public readonly string text;

		CrashReport(DateTime time, string text) { this.time = time; this.text = text; }

		static readonly List<CrashReport> s_Reports = new List<CrashReport>();

		public static CrashReport[] reports { get { return s_Reports.ToArray(); } }
		public static CrashReport lastReport { get { return s_Reports.Count > 0 ? s_Reports[s_Reports.Count - 1] : null; } }
		public static void RemoveAll() { s_Reports.Clear(); }
		public void Remove() { s_Reports.Remove(this); }

		internal static void Record(string text) { s_Reports.Add(new CrashReport(DateTime.Now, text)); }
	}
}

namespace UnityEngine.Profiling
{
	public sealed class Profiler
	{
		public static bool enabled;

		public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); }
		/// <summary>
		/// Reports the managed heap size from GC.GetTotalMemory, whereas Unity reports memory
		/// allocated by the engine's own native allocators.
		/// </summary>
		public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalMemory(false); }
		/// <summary>
		/// Samples are ignored in this stub, unlike Unity, which records them for the profiler.
		/// </summary>
		public static void BeginSample(string name) { }
		public static void BeginSample(string name, Object targetObject) { }
		public static void EndSample() { }
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
	}

	public static class Assert
	{
		public static bool raiseExceptions;

		static void Fail(string message, string userMessage)
		{
			var e = new AssertionException(message, userMessage);
			if (raiseExceptions)
				throw e;
			// A failed assertion is logged with Debug.LogError here, where Unity logs it through
			// Debug.LogAssertion.
			Debug.LogError("Assertion failed: " + e.Message);
		}

		public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("Value was False", message); }
		public static void IsFalse(bool condition, string message = null) { if (condition) Fail("Value was True", message); }

		public static void IsNull<T>(T value, string message = null) where T : class
		{
			if (value is Object ? (Object)(object)value != null : value != null)
				Fail("Value was not Null", message);
		}

		public static void IsNotNull<T>(T value, string message = null) where T : class
		{
			if (value is Object ? (Object)(object)value == null : value == null)
				Fail("Value was Null", message);
		}

		public static void AreEqual<T>(T expected, T actual, string message = null)
		{
			if (!EqualityComparer<T>.Default.Equals(expected, actual))
				Fail(string.Format("Values are not equal.\nExpected: {0} == {1}", expected, actual), message);
		}

		public static void AreNotEqual<T>(T expected, T actual, string message = null)
		{
			if (EqualityComparer<T>.Default.Equals(expected, actual))
				Fail(string.Format("Values are equal.\nExpected: {0} != {1}", expected, actual), message);
		}
	}
}
