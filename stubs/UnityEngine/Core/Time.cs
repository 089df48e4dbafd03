/* Stand-in for UnityEngine.Time (engine): frame and game time advanced by the host (StandIn.Host.Frame). */
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_Unscaled, s_Delta, s_UnscaledDelta, s_Realtime, s_LevelLoad;
		internal static int s_Frame;
		static double s_TimeD, s_UnscaledD;
		// Waits compare game time with this tolerance, so that N frames of 1/N s make one second despite float rounding.
		internal const float Epsilon = 1e-5f;
		static float s_TimeScale = 1f;

		public static float time => s_Time;
		public static float deltaTime => s_Delta;
		public static float unscaledTime => s_Unscaled;
		public static float unscaledDeltaTime => s_UnscaledDelta;
		/// <summary>
		/// Returns the raw deltaTime, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => s_Delta;
		/// <summary>
		/// Equals time here, unlike Unity, where fixedTime advances in steps of fixedDeltaTime.
		/// </summary>
		public static float fixedTime => s_Time;
		public static float fixedUnscaledTime => s_Unscaled;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0f ? 0f : value; }
		public static float realtimeSinceStartup => s_Realtime;
		public static float timeSinceLevelLoad => s_Time - s_LevelLoad;
		public static int frameCount => s_Frame;
		public static int renderedFrameCount => s_Frame;
		public static int captureFramerate { get; set; }
		public static bool inFixedTimeStep => Coroutines.Phase == Coroutines.PhaseFixed;

		internal static void Advance(float frameTime)
		{
			s_Frame++;
			s_UnscaledDelta = frameTime;
			s_Delta = frameTime * s_TimeScale;
			s_UnscaledD += frameTime;
			s_TimeD += (double)frameTime * s_TimeScale;
			s_Unscaled = s_Realtime = (float)s_UnscaledD;
			s_Time = (float)s_TimeD;
		}
		internal static void LevelLoaded() => s_LevelLoad = s_Time;
		internal static void Reset()
		{
			s_Time = s_Unscaled = s_Delta = s_UnscaledDelta = s_Realtime = s_LevelLoad = 0f;
			s_Frame = 0;
			s_TimeD = s_UnscaledD = 0;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
			captureFramerate = 0;
		}
	}
}
