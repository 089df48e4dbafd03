/* Stand-in for the legacy UnityEngine.Animation component (engine) with AnimationClip, AnimationState, AnimationEvent,
 * PlayMode, QueueMode and AnimationBlendMode. Clips carry a name and a length (1 second unless set); Play/CrossFade
 * start a state by name (a state is made on demand when no clip of that name was added), and a playing state's time
 * advances each frame until its length, unless it wraps in a loop. */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Animation reaches each AnimationState only through State, which looks it up by name and
	/// creates one when absent. Play enables the chosen state at full weight and stops and rewinds
	/// the others on its layer, or all of them under StopAll. LateUpdate then ends states that do
	/// not loop. Fades, queue modes and curve sampling have no effect in this stub, unlike in
	/// Unity.
	/// </summary>
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public sealed class AnimationEvent
	{
		public AnimationEvent() { }
		public string functionName { get; set; } = "";
		public string stringParameter { get; set; } = "";
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public SendMessageOptions messageOptions { get; set; }
		public float time { get; set; }
		public AnimationState animationState { get; internal set; }
		public AnimatorStateInfo animatorStateInfo { get; internal set; }
		public AnimatorClipInfo animatorClipInfo { get; internal set; }
		public bool isFiredByLegacy => animationState != null;
		public bool isFiredByAnimator => animationState == null;
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public AnimationClip() { }
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool humanMotion => false;
		public bool empty => false;
		public Bounds localBounds { get; set; }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { if (evt != null) m_Events.Add(evt); }
		public void SampleAnimation(GameObject go, float time) { }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
		public void ClearCurves() { }
		public void EnsureQuaternionContinuity() { }
	}

	public class AnimationState
	{
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		public float length => clip != null ? clip.length : 1f;
		public int layer { get; set; }
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public void AddMixingTransform(Transform mix, bool recursive = true) { }
		public void RemoveMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> f_States = new List<AnimationState>();
		int m_Owner;
		// Instantiate copies fields by reference: a clone takes its own states on first use.
		List<AnimationState> m_States
		{
			get { if (m_Owner != GetInstanceID()) { f_States = f_States.ConvertAll(s => s.Copy()); m_Owner = GetInstanceID(); } return f_States; }
		}
		AnimationClip m_Clip;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; if (value != null) State(value.name, value); } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public Bounds localBounds { get; set; }
		public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; } }
		public int GetClipCount() { return m_States.Count; }
		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

		AnimationState State(string name, AnimationClip clip = null)
		{
			if (name == null) name = m_Clip != null ? m_Clip.name : "";
			AnimationState s = this[name];
			if (s == null)
			{
				s = new AnimationState { name = name, clip = clip ?? new AnimationClip { name = name }, wrapMode = wrapMode };
				m_States.Add(s);
			}
			else if (clip != null) s.clip = clip;
			return s;
		}

		public void AddClip(AnimationClip clip, string newName) { if (clip != null) State(newName, clip); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame = false) { AddClip(clip, newName); }
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return m_Clip != null && Play(m_Clip.name, mode); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = State(animation);
			foreach (AnimationState o in m_States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) s.time = 0f;
			s.enabled = true; s.weight = 1f;
			// Always true in this stub, even for a name with no added clip, where Unity returns
			// false.
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { AnimationState s = State(animation); s.enabled = true; s.weight = targetWeight; }
		/// <summary>
		/// Plays at once and ignores the queue mode, whereas Unity starts the animation only after
		/// the others have finished.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { return PlayQueued(animation, queue, mode); }
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// Does nothing in this stub, whereas Unity applies the current states to the object.
		/// </summary>
		public void Sample() { }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public void SyncLayer(int layer) { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }

		void LateUpdate()
		{
			float dt = Time.deltaTime;
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip != null ? s.clip.wrapMode : WrapMode.Default);
				bool loops = w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever;
				if (!loops && s.time >= s.length) { s.enabled = false; s.time = 0f; }
			}
		}
	}
}
