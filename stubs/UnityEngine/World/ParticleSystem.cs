/* Stand-in for UnityEngine.ParticleSystem (engine) with its main/emission/shape modules, MinMaxCurve, MinMaxGradient
 * (constant colors; no gradients), EmitParams, the legacy properties (startColor, emissionRate, enableEmission ...)
 * and ParticleSystemRenderer. Nothing is drawn: a playing system counts particles (emitted at its rate, living their
 * start lifetime, capped by maxParticles), runs for its duration unless it loops, and reports isPlaying/isStopped. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The main, emission and shape module structs are views built afresh on each access that read
	/// and write the system's own fields, so a module setting persists only where it maps to such a
	/// field. LateUpdate feeds Step the frame time scaled by playbackSpeed, and Step ages the
	/// particles first, then emits by rate and bursts.
	/// </summary>
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
	public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
	public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
	public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
	public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, Circle = 10, Edge = 12 }
	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
	public enum ParticleSystemSortMode { None = 0, Distance = 1, OldestInFront = 2, YoungestInFront = 3 }

	public sealed class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode { get; set; }
		public ParticleSystemSortMode sortMode { get; set; }
		public float lengthScale { get; set; } = 2f;
		public float velocityScale { get; set; }
		public float cameraVelocityScale { get; set; }
		public float normalDirection { get; set; } = 1f;
		public float sortingFudge { get; set; }
		public float minParticleSize { get; set; }
		public float maxParticleSize { get; set; } = 0.5f;
		public Vector3 pivot { get; set; }
		public Mesh mesh { get; set; }
		public Material trailMaterial { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode { get; set; }
			public float constant { get { return constantMax; } set { constantMax = value; } }
			public float constantMin { get; set; }
			public float constantMax { get; set; }
			public float curveMultiplier { get; set; }
			/// <summary>
			/// Here curve and curveMax are separate values and Evaluate reads only curve; in Unity
			/// curve is the same value as curveMax, so setting either one changes the other.
			/// </summary>
			public AnimationCurve curve { get; set; }
			public AnimationCurve curveMin { get; set; }
			public AnimationCurve curveMax { get; set; }
			public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMax = constant; constantMin = constant; }
			public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
			public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; this.curve = curve; constantMax = multiplier; }
			public float Evaluate(float time) { return Evaluate(time, 1f); }
			public float Evaluate(float time, float lerpFactor)
			{
				switch (mode)
				{
					case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(constantMin, constantMax, lerpFactor);
					case ParticleSystemCurveMode.Curve: return curve != null ? curve.Evaluate(time) * curveMultiplier : curveMultiplier;
					default: return constantMax;
				}
			}
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode { get; set; }
			public Color color { get { return colorMax; } set { colorMax = value; } }
			public Color colorMin { get; set; }
			public Color colorMax { get; set; }
			public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMin = color; colorMax = color; }
			public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
			public Color Evaluate(float time) { return colorMax; }
			public Color Evaluate(float time, float lerpFactor) { return mode == ParticleSystemGradientMode.TwoColors ? Color.Lerp(colorMin, colorMax, lerpFactor) : colorMax; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		public struct Burst
		{
			public Burst(float time, short count) : this() { this.time = time; minCount = maxCount = count; cycleCount = 1; }
			public Burst(float time, short minCount, short maxCount) : this() { this.time = time; this.minCount = minCount; this.maxCount = maxCount; cycleCount = 1; }
			public float time { get; set; }
			public short minCount { get; set; }
			public short maxCount { get; set; }
			public int cycleCount { get; set; }
			public float repeatInterval { get; set; }
		}

		public struct EmitParams
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float startLifetime { get; set; }
			public float startSize { get; set; }
			public Color32 startColor { get; set; }
			public bool applyShapeToPosition { get; set; }
			internal bool hasLifetime => startLifetime > 0f;
		}

		public struct MainModule
		{
			readonly ParticleSystem s;
			internal MainModule(ParticleSystem s) { this.s = s; }
			public float duration { get { return s.m_Duration; } set { s.m_Duration = value; } }
			public bool loop { get { return s.m_Loop; } set { s.m_Loop = value; } }
			/// <summary>
			/// The prewarm flag is only stored and Play never consults it, whereas Unity starts a
			/// prewarmed looping system as if one full cycle had already run.
			/// </summary>
			public bool prewarm { get { return s.m_Prewarm; } set { s.m_Prewarm = value; } }
			public MinMaxCurve startDelay { get { return s.m_StartDelay; } set { s.m_StartDelay = value; } }
			public MinMaxCurve startLifetime { get { return s.m_StartLifetime; } set { s.m_StartLifetime = value; } }
			public MinMaxCurve startSpeed { get { return s.m_StartSpeed; } set { s.m_StartSpeed = value; } }
			public MinMaxCurve startSize { get { return s.m_StartSize; } set { s.m_StartSize = value; } }
			public MinMaxCurve startRotation { get { return s.m_StartRotation; } set { s.m_StartRotation = value; } }
			public MinMaxGradient startColor { get { return s.m_StartColor; } set { s.m_StartColor = value; } }
			public MinMaxCurve gravityModifier { get { return s.m_Gravity; } set { s.m_Gravity = value; } }
			public float startLifetimeMultiplier { get { return s.m_StartLifetime.constant; } set { s.m_StartLifetime.constant = value; } }
			public float startSpeedMultiplier { get { return s.m_StartSpeed.constant; } set { s.m_StartSpeed.constant = value; } }
			public float startSizeMultiplier { get { return s.m_StartSize.constant; } set { s.m_StartSize.constant = value; } }
			public float gravityModifierMultiplier { get { return s.m_Gravity.constant; } set { s.m_Gravity.constant = value; } }
			public ParticleSystemSimulationSpace simulationSpace { get { return s.m_Space; } set { s.m_Space = value; } }
			/// <summary>
			/// customSimulationSpace, like rateOverDistance and the shape module's mesh, lives in
			/// the module struct itself, which is rebuilt on every access, so a value set there is
			/// lost; in Unity these settings persist on the system.
			/// </summary>
			public Transform customSimulationSpace { get; set; }
			public float simulationSpeed { get { return s.playbackSpeed; } set { s.playbackSpeed = value; } }
			public ParticleSystemScalingMode scalingMode { get { return s.m_Scaling; } set { s.m_Scaling = value; } }
			public bool playOnAwake { get { return s.m_PlayOnAwake; } set { s.m_PlayOnAwake = value; } }
			public int maxParticles { get { return s.m_MaxParticles; } set { s.m_MaxParticles = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem s;
			internal EmissionModule(ParticleSystem s) { this.s = s; }
			public bool enabled { get { return s.m_Emitting; } set { s.m_Emitting = value; } }
			public MinMaxCurve rateOverTime { get { return s.m_Rate; } set { s.m_Rate = value; } }
			public float rateOverTimeMultiplier { get { return s.m_Rate.constant; } set { s.m_Rate.constant = value; } }
			public MinMaxCurve rateOverDistance { get; set; }
			[Obsolete] public MinMaxCurve rate { get { return rateOverTime; } set { rateOverTime = value; } }
			public int burstCount => s.m_Bursts.Length;
			public void SetBursts(Burst[] bursts) { s.m_Bursts = bursts != null ? (Burst[])bursts.Clone() : new Burst[0]; }
			/// <summary>
			/// The size argument is ignored and the whole array is copied, whereas Unity keeps only
			/// the first size entries.
			/// </summary>
			public void SetBursts(Burst[] bursts, int size) { SetBursts(bursts); }
			public int GetBursts(Burst[] bursts) { int n = Mathf.Min(bursts.Length, s.m_Bursts.Length); Array.Copy(s.m_Bursts, bursts, n); return n; }
		}

		public struct ShapeModule
		{
			readonly ParticleSystem s;
			internal ShapeModule(ParticleSystem s) { this.s = s; }
			public bool enabled { get { return s.m_ShapeEnabled; } set { s.m_ShapeEnabled = value; } }
			public ParticleSystemShapeType shapeType { get { return s.m_Shape; } set { s.m_Shape = value; } }
			public float radius { get { return s.m_ShapeRadius; } set { s.m_ShapeRadius = value; } }
			public float angle { get { return s.m_ShapeAngle; } set { s.m_ShapeAngle = value; } }
			public Vector3 box { get { return s.m_ShapeScale; } set { s.m_ShapeScale = value; } }
			public Vector3 scale { get { return s.m_ShapeScale; } set { s.m_ShapeScale = value; } }
			public Mesh mesh { get; set; }
		}

		float m_Duration = 5f, m_Time, m_Delay;
		bool m_Loop = true, m_Prewarm, m_PlayOnAwake = true, m_Emitting = true, m_ShapeEnabled = true, m_Playing, m_Paused, m_EmitStopped;
		MinMaxCurve m_StartDelay = 0f, m_StartLifetime = 5f, m_StartSpeed = 5f, m_StartSize = 1f, m_StartRotation = 0f, m_Gravity = 0f, m_Rate = 10f;
		MinMaxGradient m_StartColor = Color.white;
		ParticleSystemSimulationSpace m_Space;
		ParticleSystemScalingMode m_Scaling = ParticleSystemScalingMode.Local;
		ParticleSystemShapeType m_Shape = ParticleSystemShapeType.Cone;
		float m_ShapeRadius = 1f, m_ShapeAngle = 25f, m_EmitAccumulator;
		Vector3 m_ShapeScale = Vector3.one;
		int m_MaxParticles = 1000;
		Burst[] m_Bursts = new Burst[0];
		List<float> f_Particles = new List<float>();	// remaining lifetimes
		int m_Owner;
		List<float> m_Particles { get { if (m_Owner != GetInstanceID()) { f_Particles = new List<float>(f_Particles); m_Owner = GetInstanceID(); } return f_Particles; } }

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		public ShapeModule shape => new ShapeModule(this);

		// the legacy (pre-module) properties
		public float duration => m_Duration;
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float startDelay { get { return m_StartDelay.constant; } set { m_StartDelay = value; } }
		public float startLifetime { get { return m_StartLifetime.constant; } set { m_StartLifetime = value; } }
		public float startSpeed { get { return m_StartSpeed.constant; } set { m_StartSpeed = value; } }
		public float startSize { get { return m_StartSize.constant; } set { m_StartSize = value; } }
		public float startRotation { get { return m_StartRotation.constant; } set { m_StartRotation = value; } }
		public Color startColor { get { return m_StartColor.color; } set { m_StartColor = value; } }
		public float gravityModifier { get { return m_Gravity.constant; } set { m_Gravity = value; } }
		public float emissionRate { get { return m_Rate.constant; } set { m_Rate = value; } }
		public bool enableEmission { get { return m_Emitting; } set { m_Emitting = value; } }
		public int maxParticles { get { return m_MaxParticles; } set { m_MaxParticles = value; } }
		public ParticleSystemSimulationSpace simulationSpace { get { return m_Space; } set { m_Space = value; } }
		public float playbackSpeed { get; set; } = 1f;
		public uint randomSeed { get; set; }
		public bool useAutoRandomSeed { get; set; } = true;

		public float time { get { return m_Time; } set { m_Time = Mathf.Max(0f, value); } }
		public int particleCount => m_Particles.Count;
		public bool isPlaying => m_Playing && !m_Paused;
		public bool isPaused => m_Paused;
		public bool isStopped => !m_Playing && !m_Paused && m_Particles.Count == 0;
		public bool isEmitting => m_Playing && !m_Paused && !m_EmitStopped && m_Emitting;

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) { yield return this; yield break; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) yield return p;
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (!p.m_Playing || p.m_EmitStopped) { p.m_Time = 0f; p.m_Delay = p.m_StartDelay.constant; p.m_EmitAccumulator = 0f; }
				p.m_Playing = true; p.m_Paused = false; p.m_EmitStopped = false;
			}
		}
		public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = false; p.m_Paused = false; p.m_EmitStopped = true; p.m_Time = 0f;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Particles.Clear();
			}
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.m_Playing || p.m_Particles.Count > 0) p.m_Paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Particles.Clear(); }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.m_Playing || p.m_Particles.Count > 0) return true; return false; }
		/// <summary>
		/// Emitted and rate-spawned particles all take the single constant (constantMax) of the
		/// start lifetime, so a two-constant or curve lifetime never gives the random or
		/// curve-shaped values Unity picks per particle.
		/// </summary>
		public void Emit(int count) { Add(count, m_StartLifetime.constant); }
		public void Emit(EmitParams emitParams, int count) { Add(count, emitParams.hasLifetime ? emitParams.startLifetime : m_StartLifetime.constant); }
		public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (restart) { p.m_Particles.Clear(); p.m_Time = 0f; p.m_EmitAccumulator = 0f; p.m_Playing = true; p.m_EmitStopped = false; }
				p.Step(t);
				p.m_Paused = true;
			}
		}

		void Add(int count, float life)
		{
			for (int i = 0; i < count && m_Particles.Count < m_MaxParticles; i++) m_Particles.Add(life);
		}

		void Step(float dt)
		{
			for (int i = m_Particles.Count - 1; i >= 0; i--)
			{
				m_Particles[i] -= dt;
				if (m_Particles[i] <= 0f) m_Particles.RemoveAt(i);
			}
			if (!m_Playing || m_EmitStopped) return;
			if (m_Delay > 0f) { m_Delay -= dt; if (m_Delay > 0f) return; dt = -m_Delay; m_Delay = 0f; }
			float before = m_Time;
			m_Time += dt;
			if (m_Emitting)
			{
				m_EmitAccumulator += m_Rate.constant * dt;
				int n = (int)m_EmitAccumulator;
				m_EmitAccumulator -= n;
				Add(n, m_StartLifetime.constant);
				// Each burst fires once per crossing of its time with exactly maxCount particles;
				// minCount, cycleCount and repeatInterval are ignored, whereas Unity picks a count
				// between minCount and maxCount and repeats the burst by its cycles and interval.
				foreach (Burst b in m_Bursts)
					if (b.time >= before && b.time < m_Time) Add(b.maxCount, m_StartLifetime.constant);
			}
			if (m_Time >= m_Duration)
			{
				if (m_Loop) m_Time = m_Duration > 0f ? Mathf.Repeat(m_Time, m_Duration) : 0f;
				else { m_Time = m_Duration; m_EmitStopped = true; m_Playing = false; }
			}
		}

		// playOnAwake starts the system when its object becomes active
		void OnEnable() { if (m_PlayOnAwake && !m_Playing) Play(false); }
		void LateUpdate() { if (!m_Paused) Step(Time.deltaTime * playbackSpeed); }
	}
}
