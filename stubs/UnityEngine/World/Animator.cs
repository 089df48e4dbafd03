/* Stand-in for UnityEngine.Animator (engine) with AnimatorStateInfo, AnimatorClipInfo, AnimatorTransitionInfo,
 * RuntimeAnimatorController, AnimatorOverrideController, AnimatorControllerParameter(Type), StateMachineBehaviour,
 * Avatar, HumanBodyBones, AnimatorCullingMode and AnimatorUpdateMode. There are no clips: parameters are stored and
 * read back, Play/CrossFade make a state current at once (no blending), and each state lasts a fixed 1 second,
 * its normalizedTime advancing with Time.deltaTime * speed each frame (in the LateUpdate phase, after scripts' Update). A state named like a cycle (Idle, Walk, Run,
 * Move, Loop, Locomotion) loops; any other state, once played through, returns to the layer's default state
 * ("Idle"), as a controller's exit-time transition back to idle would. StringToHash is CRC-32, as in Unity.
 * The host attaches state scripts (StateMachineBehaviour) to a base-layer state, as a controller asset holds them, with
 * the parameter value that enters that state from any other (StandIn.Host.AddStateScript): from a looping state, or
 * at the end of a one-shot one (as with exit time); a state entered by a bool/int/float value lasts while the
 * parameter holds it, then returns to the default state. A state's scripts get OnStateEnter/OnStateExit as it
 * becomes current or is left, and OnStateUpdate each frame while it is current. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Animator keeps parameter values, layers and state scripts in fields that Own copies for each
	/// cloned instance before first use. L makes layers on demand, each starting in the default
	/// state. Enter switches a layer's state, sending exit to the old state's scripts and then
	/// enter to the new state's scripts. Advance runs from LateUpdate or Update(float), moves every
	/// layer's time and picks the next state. Unlike in Unity, no motion, clip, transition or IK
	/// data is produced.
	/// </summary>
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public struct AnimatorStateInfo
	{
		internal int m_FullPath, m_Short;
		internal float m_Time, m_Length, m_Speed;
		internal bool m_Loop;

		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_Short; }
		public int fullPathHash => m_FullPath;
		public int nameHash => m_FullPath;
		public int shortNameHash => m_Short;
		public float normalizedTime => m_Time;
		public float length => m_Length;
		public float speed => m_Speed;
		public float speedMultiplier => 1f;
		public int tagHash => 0;
		/// <summary>
		/// Always false, and tagHash is always 0 in this stub, whereas Unity compares against the
		/// tag set on the state.
		/// </summary>
		public bool IsTag(string tag) { return false; }
		public bool loop => m_Loop;
	}

	public struct AnimatorTransitionInfo
	{
		public bool IsName(string name) { return false; }
		public bool IsUserName(string name) { return false; }
		public int fullPathHash => 0;
		public int nameHash => 0;
		public int userNameHash => 0;
		public float normalizedTime => 0f;
		public bool anyState => false;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public int nameHash => Animator.StringToHash(name);
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		internal List<AnimationClip> m_Clips = new List<AnimationClip>();
		public AnimationClip[] animationClips => m_Clips.ToArray();
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name]
		{
			get { AnimationClip c; return m_Overrides.TryGetValue(name ?? "", out c) ? c : null; }
			set { m_Overrides[name ?? ""] = value; }
		}
		public AnimationClip this[AnimationClip clip] { get { return clip != null ? this[clip.name] : null; } set { if (clip != null) this[clip.name] = value; } }
		public int overridesCount => m_Overrides.Count;
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}

	public class Avatar : Object
	{
		/// <summary>
		/// Always true in this stub, while in Unity these depend on the avatar asset.
		/// </summary>
		public bool isValid => true;
		public bool isHuman => true;
	}

	public enum HumanBodyBones
	{
		Hips = 0, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
		LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
		LeftToes, RightToes, LeftEye, RightEye, Jaw, LeftThumbProximal, LeftThumbIntermediate, LeftThumbDistal,
		LeftIndexProximal, LeftIndexIntermediate, LeftIndexDistal, LeftMiddleProximal, LeftMiddleIntermediate,
		LeftMiddleDistal, LeftRingProximal, LeftRingIntermediate, LeftRingDistal, LeftLittleProximal,
		LeftLittleIntermediate, LeftLittleDistal, RightThumbProximal, RightThumbIntermediate, RightThumbDistal,
		RightIndexProximal, RightIndexIntermediate, RightIndexDistal, RightMiddleProximal, RightMiddleIntermediate,
		RightMiddleDistal, RightRingProximal, RightRingIntermediate, RightRingDistal, RightLittleProximal,
		RightLittleIntermediate, RightLittleDistal, UpperChest, LastBone
	}

	public class Animator : Behaviour
	{
		public const string DefaultStateName = "Idle";
		const float StateLength = 1f;

		class Layer
		{
			public string name;
			public float weight;
			public string state;	// may be null when played by an unknown hash
			public int shortHash, fullHash;
			public float time;	// seconds in the state
			public bool loop;
			public Layer Copy() { return (Layer)MemberwiseClone(); }
		}

		// A state with scripts, and the parameter value that enters it from any other state (none when parameter is null).
		class State
		{
			public List<StateMachineBehaviour> scripts = new List<StateMachineBehaviour>();
			public string parameter;
			public float value;
		}

		// Serialized, so Instantiate hands them to the copy by reference; a clone takes its own copy of them on first use.
		[SerializeField] Dictionary<int, AnimatorControllerParameter> f_Params = new Dictionary<int, AnimatorControllerParameter>();
		[SerializeField] Dictionary<int, object> f_Values = new Dictionary<int, object>();
		[SerializeField] List<Layer> f_Layers = new List<Layer>();
		[SerializeField] Dictionary<int, State> f_States = new Dictionary<int, State>();
		int m_Owner;
		void Own()
		{
			if (m_Owner == GetInstanceID()) return;
			f_Params = new Dictionary<int, AnimatorControllerParameter>(f_Params);
			f_Values = new Dictionary<int, object>(f_Values);
			f_Layers = f_Layers.ConvertAll(l => l.Copy());
			var states = new Dictionary<int, State>();	// each animator runs its own instances of the scripts, as in Unity
			foreach (var s in f_States) states[s.Key] = new State { scripts = s.Value.scripts.ConvertAll(b => Instantiate(b)), parameter = s.Value.parameter, value = s.Value.value };
			f_States = states;
			m_Owner = GetInstanceID();
		}
		Dictionary<int, AnimatorControllerParameter> m_Params { get { Own(); return f_Params; } }
		Dictionary<int, object> m_Values { get { Own(); return f_Values; } }
		List<Layer> m_Layers { get { Own(); return f_Layers; } }
		Dictionary<int, State> m_States { get { Own(); return f_States; } }
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		static readonly uint[] s_Crc = MakeCrcTable();

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool animatePhysics { get; set; }
		public bool fireEvents { get; set; } = true;
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public bool logWarnings { get; set; } = true;
		public bool stabilizeFeet { get; set; }
		public bool layersAffectMassCenter { get; set; }
		public float feetPivotActive { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public Avatar avatar { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool hasBoundPlayables => false;
		public bool isHuman => avatar != null;
		public bool isOptimizable => false;
		public bool hasRootMotion => false;
		public bool hasTransformHierarchy => true;
		public bool isInitialized => runtimeAnimatorController != null;
		public float humanScale => 1f;
		/// <summary>
		/// Root motion deltas and velocities are always zero in this stub, whereas Unity reports
		/// the motion of the last evaluated frame.
		/// </summary>
		public Vector3 deltaPosition => Vector3.zero;
		public Quaternion deltaRotation => Quaternion.identity;
		public Vector3 velocity => Vector3.zero;
		public Vector3 angularVelocity => Vector3.zero;
		public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// The setters of bodyPosition and bodyRotation ignore the value in this stub, whereas
		/// Unity applies them during the IK pass.
		/// </summary>
		public Vector3 bodyPosition { get { return transform.position; } set { } }
		public Quaternion bodyRotation { get { return transform.rotation; } set { } }

		// ---- hashes ----

		static uint[] MakeCrcTable()
		{
			var t = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint c = i;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t[i] = c;
			}
			return t;
		}

		public static int StringToHash(string name)
		{
			if (name == null) name = "";
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
			int h = unchecked((int)(crc ^ 0xFFFFFFFFu));
			lock (s_Names) s_Names[h] = name;
			return h;
		}

		static string NameOf(int hash) { string n; lock (s_Names) return s_Names.TryGetValue(hash, out n) ? n : null; }

		// ---- parameters ----

		T Get<T>(int id, T fallback)
		{
			object v;
			return m_Values.TryGetValue(id, out v) && v is T ? (T)v : fallback;
		}

		void Set(int id, string name, AnimatorControllerParameterType type, object value)
		{
			m_Values[id] = value;
			if (!m_Params.ContainsKey(id))
				m_Params[id] = new AnimatorControllerParameter { name = name ?? NameOf(id) ?? id.ToString(), type = type };
		}

		public void SetFloat(string name, float value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Float, value); }
		/// <summary>
		/// Damping is ignored and the value is set at once, where Unity moves it toward the value
		/// over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value) { Set(id, null, AnimatorControllerParameterType.Float, value); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id)
		{
			object v;
			if (!m_Values.TryGetValue(id, out v)) return 0f;
			return v is float f ? f : v is int i ? i : 0f;
		}
		public void SetInteger(string name, int value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Int, value); }
		public void SetInteger(int id, int value) { Set(id, null, AnimatorControllerParameterType.Int, value); }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id)
		{
			object v;
			if (!m_Values.TryGetValue(id, out v)) return 0;
			return v is int i ? i : v is float f ? (int)f : 0;
		}
		public void SetBool(string name, bool value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Bool, value); }
		public void SetBool(int id, bool value) { Set(id, null, AnimatorControllerParameterType.Bool, value); }
		public bool GetBool(string name) { return Get(StringToHash(name), false); }
		public bool GetBool(int id) { return Get(id, false); }
		public void SetTrigger(string name) { Set(StringToHash(name), name, AnimatorControllerParameterType.Trigger, true); }
		public void SetTrigger(int id) { Set(id, null, AnimatorControllerParameterType.Trigger, true); }
		public void ResetTrigger(string name) { Set(StringToHash(name), name, AnimatorControllerParameterType.Trigger, false); }
		public void ResetTrigger(int id) { Set(id, null, AnimatorControllerParameterType.Trigger, false); }
		/// <summary>
		/// Always false in this stub, whereas Unity returns true for a parameter driven by a clip
		/// curve.
		/// </summary>
		public bool IsParameterControlledByCurve(string name) { return false; }
		public bool IsParameterControlledByCurve(int id) { return false; }

		public AnimatorControllerParameter[] parameters => new List<AnimatorControllerParameter>(m_Params.Values).ToArray();
		public int parameterCount => m_Params.Count;
		public AnimatorControllerParameter GetParameter(int index) { return parameters[index]; }

		// ---- layers and states ----

		Layer L(int layerIndex)
		{
			if (layerIndex < 0) layerIndex = 0;
			while (m_Layers.Count <= layerIndex)
			{
				int i = m_Layers.Count;
				var l = new Layer { name = i == 0 ? "Base Layer" : "Layer " + i, weight = i == 0 ? 1f : 0f };
				m_Layers.Add(l);
				Enter(l, DefaultStateName, StringToHash(DefaultStateName), 0f);
			}
			return m_Layers[layerIndex];
		}

		static bool Loops(string state)
		{
			if (string.IsNullOrEmpty(state)) return false;
			string s = state.ToLowerInvariant();
			return s.Contains("idle") || s.Contains("walk") || s.Contains("run") || s.Contains("move") || s.Contains("loop") || s.Contains("locomotion");
		}

		void Enter(Layer l, string state, int hash, float normalizedTime)
		{
			Call(l, (b, info, i) => b.OnStateExit(this, info, i));
			// a hash may be a short name or a "Layer.State" path; keep the short name as the state
			string name = state ?? NameOf(hash);
			string shortName = name;
			if (name != null && name.StartsWith(l.name + ".", StringComparison.Ordinal)) shortName = name.Substring(l.name.Length + 1);
			l.state = shortName;
			l.shortHash = shortName != null ? StringToHash(shortName) : hash;
			l.fullHash = shortName != null ? StringToHash(l.name + "." + shortName) : hash;
			l.loop = Loops(shortName);
			l.time = (float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime) ? 0f : normalizedTime) * StateLength;
			Call(l, (b, info, i) => b.OnStateEnter(this, info, i));
		}

		// Calls each script of the layer's current state with the state's info and the layer's index.
		void Call(Layer l, Action<StateMachineBehaviour, AnimatorStateInfo, int> call)
		{
			State s;
			if (m_States.TryGetValue(l.shortHash, out s))
				foreach (StateMachineBehaviour b in s.scripts.ToArray()) call(b, Info(l), m_Layers.IndexOf(l));
		}

		// Whether the state's parameter holds its value (a set trigger or a true bool holds 1); trigger tells a trigger.
		bool Holds(State s, out bool trigger)
		{
			int id = StringToHash(s.parameter);
			AnimatorControllerParameter p;
			object v;
			trigger = m_Params.TryGetValue(id, out p) && p.type == AnimatorControllerParameterType.Trigger;
			return m_Values.TryGetValue(id, out v) && Convert.ToSingle(v) == s.value;
		}

		internal void AddStateScript(string state, StateMachineBehaviour script, string parameter, float value)
		{
			State s;
			if (!m_States.TryGetValue(StringToHash(state), out s)) m_States[StringToHash(state)] = s = new State();
			s.scripts.Add(script);
			if (parameter != null) { s.parameter = parameter; s.value = value; }
		}

		/// <summary>
		/// Any name or hash becomes the current state, with no check that it exists, whereas Unity
		/// warns and keeps the current state when the state is unknown.
		/// </summary>
		void PlayState(string stateName, int hash, int layer, float normalizedTime)
		{
			Layer l = L(layer);
			string name = stateName ?? NameOf(hash);
			int sh = name != null ? StringToHash(name) : hash;
			bool same = sh == l.shortHash || sh == l.fullHash;
			if (same && float.IsNegativeInfinity(normalizedTime)) return;	// replaying the current state continues it
			Enter(l, name, hash, normalizedTime);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { PlayState(stateName, StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { PlayState(null, stateNameHash, layer, normalizedTime); }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateName, layer, fixedTime / StateLength); }
		public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateNameHash, layer, fixedTime / StateLength); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
		{ Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
		{ Play(stateHashName, layer, normalizedTimeOffset); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
		{ Play(stateName, layer, fixedTimeOffset / StateLength); }
		public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
		{ Play(stateHashName, layer, fixedTimeOffset / StateLength); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(L(layerIndex)); }
		static AnimatorStateInfo Info(Layer l)
		{
			return new AnimatorStateInfo { m_FullPath = l.fullHash, m_Short = l.shortHash, m_Time = l.time / StateLength, m_Length = StateLength, m_Speed = 1f, m_Loop = l.loop };
		}
		/// <summary>
		/// Transition and next-state queries always report none, because no state ever blends here;
		/// in Unity they describe the target of an ongoing transition.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
		public bool IsInTransition(int layerIndex) { return false; }
		/// <summary>
		/// No clips are bound, so clip info is always empty, whereas Unity lists the clips the
		/// current state plays, with their weights.
		/// </summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return 0; }
		public int GetNextAnimatorClipInfoCount(int layerIndex) { return 0; }
		/// <summary>
		/// Always true in this stub, even for an unknown hash, where Unity returns false.
		/// </summary>
		public bool HasState(int layerIndex, int stateID) { return true; }

		public int layerCount => Mathf.Max(m_Layers.Count, 1);
		public string GetLayerName(int layerIndex) { return L(layerIndex).name; }
		public int GetLayerIndex(string layerName)
		{
			for (int i = 0; i < m_Layers.Count; i++) if (m_Layers[i].name == layerName) return i;
			return layerName == "Base Layer" ? 0 : -1;
		}
		public float GetLayerWeight(int layerIndex) { return L(layerIndex).weight; }
		public void SetLayerWeight(int layerIndex, float weight) { L(layerIndex).weight = weight; }

		/// <summary>
		/// Finds the first descendant, searched depth first, whose name ends with the bone's enum
		/// name, ignoring case; Unity uses the avatar's bone mapping instead.
		/// </summary>
		public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return FindChild(transform, humanBoneId.ToString()); }
		static Transform FindChild(Transform t, string bone)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				Transform c = t.GetChild(i);
				if (c.name == bone || c.name.EndsWith(bone, StringComparison.OrdinalIgnoreCase)) return c;
				Transform r = FindChild(c, bone);
				if (r != null) return r;
			}
			return null;
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour { T[] all = GetBehaviours<T>(); return all.Length > 0 ? all[0] : null; }
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			var found = new List<T>();
			foreach (State s in m_States.Values) foreach (StateMachineBehaviour b in s.scripts) if (b is T t) found.Add(t);
			return found.ToArray();
		}

		public void Rebind() { m_Layers.Clear(); }
		public void ResetControllerState() { m_Layers.Clear(); }
		public void SetTime(double time) { foreach (Layer l in m_Layers) l.time = (float)time; }
		public double GetTime() { return m_Layers.Count > 0 ? m_Layers[0].time : 0.0; }
		public void Update(float deltaTime) { Advance(deltaTime); }
		/// <summary>
		/// Playback mode is never entered in this stub, whereas in Unity these calls switch the
		/// animator to and from replaying recorded frames.
		/// </summary>
		public void StartPlayback() { }
		public void StopPlayback() { }
		public void ApplyBuiltinRootMotion() { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f) { }

		/* One frame of time in every layer's state; a played-through one-shot state (or one held by a value no longer
		 * held) returns to the default state; from a looping or value-held state, the base layer takes the transition
		 * whose parameter holds its state's value (using up a trigger); then the current state's scripts get OnStateUpdate. */
		internal void Advance(float dt)
		{
			if (m_Layers.Count == 0) L(0);
			for (int i = 0; i < m_Layers.Count; i++)
			{
				Layer l = m_Layers[i];
				l.time += dt * speed;
				State s;
				bool trigger = true, held = false;
				if (m_States.TryGetValue(l.shortHash, out s) && s.parameter != null) held = Holds(s, out trigger);
				bool byValue = !trigger;
				if (byValue ? !held : !l.loop && l.time >= StateLength && l.shortHash != StringToHash(DefaultStateName))
				{
					float over = byValue ? 0f : l.time - StateLength;
					Enter(l, DefaultStateName, StringToHash(DefaultStateName), 0f);
					l.time = over;
				}
				if (i == 0 && (l.loop || byValue))
					foreach (var to in m_States)
						if (to.Key != l.shortHash && to.Value.parameter != null && Holds(to.Value, out trigger))
						{
							if (trigger) m_Values[StringToHash(to.Value.parameter)] = false;
							Enter(l, NameOf(to.Key), to.Key, 0f);
							break;
						}
				Call(l, (b, info, index) => b.OnStateUpdate(this, info, index));
			}
		}

		void LateUpdate() { Advance(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime); }
	}
}
