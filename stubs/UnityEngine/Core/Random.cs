/* Stand-in for UnityEngine.Random (engine): a seedable generator; Range(int) excludes max, Range(float) includes it. */
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random(0);
		static int s_Seed;

		[System.Obsolete] public static int seed { get => s_Seed; set => InitState(value); }
		public static void InitState(int seed) { s_Seed = seed; s_Rng = new System.Random(seed); }
		/// <summary>
		/// Holds only the last seed, so restoring a saved state restarts the sequence from that
		/// seed. In Unity, restoring a state resumes from the saved position.
		/// </summary>
		public static State state { get => new State { s0 = s_Seed }; set => InitState(value.s0); }
		[System.Serializable] public struct State { internal int s0; }

		public static float value => (float)s_Rng.NextDouble();
		public static int Range(int min, int max) => min >= max ? min : s_Rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)(s_Rng.Next(0, 16777217) / 16777216.0);
		public static Vector3 insideUnitSphere
		{
			get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
		}
		public static Vector2 insideUnitCircle
		{
			get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
		}
		public static Vector3 onUnitSphere
		{
			get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-6f); return v.normalized; }
		}
		public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
		public static Quaternion rotationUniform => rotation;
		public static Color ColorHSV() => ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin = 1f, float alphaMax = 1f)
		{
			Color c = Color.HSVToRGB(Range(hueMin, hueMax), Range(saturationMin, saturationMax), Range(valueMin, valueMax));
			c.a = Range(alphaMin, alphaMax);
			return c;
		}
		internal static void Reset() => InitState(0);
	}
}
