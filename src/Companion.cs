/*
 * Runs an NPC that accompanies the player. A static factory loads companion data by name, attaches
 * the subclass that the data's type selects, and calls Init. Init places the NPC, swaps in the
 * common animator controller and merges the NPC's reactions with the common touch reactions into
 * one list. Update feeds agent speed and costume locomotion to the animator and samples animator
 * state and player crawling, and subclasses call OnActorMove to pause near the player and fire
 * trigger reactions. Played reactions leave the list, indispensable ones queue and play in order,
 * and Save/Load write a fixed-size block per companion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public partial class Companion : MonoBehaviour
{
	/// <summary>
	/// AddCompanion appends the data name with any ".asset" suffix stripped, so "Guide.asset" loads
	/// "Companion/Datas/Guide".
	/// </summary>
	private const string DATA_PATH = "Companion/Datas/";

	// Reaction
	private const float TOUCH_REACTION_RADIUS = 1.0f;
	/// <summary>
	/// OnTouched and Player_OnCrawling react only within this radius of the player. After a
	/// successful touch or crawling-touch reaction, further touches are ignored for this many
	/// seconds.
	/// </summary>
	private const float TOUCH_REACTION_COOLTIME = 5.0f;

	/// <summary>
	/// LookPlayer uses this rate in degrees per second, scaled per frame: at 60 fps it turns at
	/// most 360 / 60 = 6 degrees per frame.
	/// </summary>
	protected const float MAX_ROTATION_SPEED = 360.0f;

	private NonPlayerBehaviour m_CompanionActor = null;
	/// <summary>
	/// Found among children on first access and cached; while nothing is found, each access
	/// searches again. NavAgent, FacialAnimation and AniExtend follow the same pattern.
	/// </summary>
	protected NonPlayerBehaviour CompanionActor
	{
		get
		{
			if(m_CompanionActor == null)
				m_CompanionActor = GetComponentInChildren<NonPlayerBehaviour>();
			return m_CompanionActor;
		}
	}
	private NavMeshAgent m_NavMeshAgent = null;
	protected NavMeshAgent NavAgent
	{
		get
		{
			if(m_NavMeshAgent == null)
				m_NavMeshAgent = GetComponentInChildren<NavMeshAgent>();
			return m_NavMeshAgent;
		}
	}
	private FacialAnimationBehaviour m_FacialAnimation = null;
	protected FacialAnimationBehaviour FacialAnimation
	{
		get
		{
			if(m_FacialAnimation == null)
				m_FacialAnimation = GetComponentInChildren<FacialAnimationBehaviour>();
			return m_FacialAnimation;
		}
	}

	private bool m_bMovePause = false;
	/// <summary>
	/// The setter acts only on a change, so OnActorMove can assign it every frame without calling
	/// the actor's Pause or Resume each time.
	/// </summary>
	public bool MovePause
	{
		get { return m_bMovePause; }
		set
		{
			if(m_bMovePause != value)
			{
				m_bMovePause = value;
				if(m_bMovePause)
					CompanionActor.Pause();
				else
					CompanionActor.Resume();
			}
		}
	}
	private bool m_bBlockMove = false;
	private Coroutine m_MovePauseCoroutine = null;
	/// <summary>
	/// Setting it to true starts CoMovePauseReaction, which loops for as long as this flag stays
	/// true; setting it to false stops that coroutine through the stored handle.
	/// </summary>
	protected bool BlockMove
	{
		get { return m_bBlockMove; }
		set
		{
			if(m_bBlockMove != value)
			{
				m_bBlockMove = value;
				if(m_bBlockMove)
					m_MovePauseCoroutine = StartCoroutine(CoMovePauseReaction());
				else
					StopCoroutine(m_MovePauseCoroutine);
			}
		}
	}

	private bool m_bPlayer_Crawling = false;
	/// <summary>
	/// Player_OnCrawling fires only on the false-to-true edge, so the sit reaction is tried once
	/// each time the player leaves the Standing state, not every frame.
	/// </summary>
	private bool Player_IsCrawling
	{
		get { return m_bPlayer_Crawling; }
		set
		{
			if(m_bPlayer_Crawling != value)
			{
				m_bPlayer_Crawling = value;
				if(m_bPlayer_Crawling)
					Player_OnCrawling();
			}
		}
	}

	// Animation
	private static readonly int ACTION_LOCOMOTION_NORMAL = Animator.StringToHash("Base Layer.Locomotion.Normal");
	/// <summary>
	/// These are full-path hashes compared with layer 0's fullPathHash. Normal, Morphing, Stop and
	/// the three Idle states are the states IsMovableAniState accepts.
	/// </summary>
	private static readonly int ACTION_LOCOMOTION_MORPHING = Animator.StringToHash("Base Layer.Locomotion.Morphing");
	private static readonly int ACTION_STOP = Animator.StringToHash("Base Layer.Stop");
	private static readonly int ACTION_IDLE_00 = Animator.StringToHash("Base Layer.Idle_00");
	private static readonly int ACTION_IDLE_01 = Animator.StringToHash("Base Layer.Idle_01");
	private static readonly int ACTION_IDLE_02 = Animator.StringToHash("Base Layer.Idle_02");
	/// <summary>
	/// While the animator is in this state, EnableCompanionHeadTracer does nothing.
	/// </summary>
	private static readonly int ACTION_PANIC = Animator.StringToHash("Base Layer.Panic");

	public NS_Companion.CompanionData Data { get { return m_kData; } }

	protected NS_Companion.CompanionData m_kData = null;  // Companion Data
	/// <summary>
	/// This is a working copy that shrinks as reactions play, and SaveCompanionData counts what is
	/// left per condition type.
	/// </summary>
	protected List<NS_Companion.ReactionData> m_Reactions = null;
	private Animator m_kAnimator = null;
	/// <summary>
	/// Refreshed at the end of each Update. IsMovableAniState, MovePauseReaction and
	/// EnableCompanionHeadTracer read it.
	/// </summary>
	private AnimatorStateInfo m_CurrentAnimatorStateInfo;
	protected CostumeRender m_kCostumeRender = null;  // Companion Costume Renderer

	/// <summary>
	/// Speed is a float and Locomotion an int set every frame; the remaining hashes are triggers
	/// that PlayAnimation picks from.
	/// </summary>
	private static readonly int ANI_PARAM_SPEED = Animator.StringToHash("Speed");
	private static readonly int ANI_PARAM_LOCOMOTION = Animator.StringToHash("Locomotion");
	private static readonly int ANI_PARAM_FINISH = Animator.StringToHash("Finish");
	private static readonly int ANI_PARAM_SPEAK_0 = Animator.StringToHash("Speak0");
	private static readonly int ANI_PARAM_SPEAK_1 = Animator.StringToHash("Speak1");
	private static readonly int ANI_PARAM_ANNOYED_0 = Animator.StringToHash("Annoyed0");
	private static readonly int ANI_PARAM_ANNOYED_1 = Animator.StringToHash("Annoyed1");
	private static readonly int ANI_PARAM_ANNOYED_2 = Animator.StringToHash("Annoyed2");
	private static readonly int ANI_PARAM_ANNOYED_3 = Animator.StringToHash("Annoyed3");
	private static readonly int ANI_PARAM_ANGRY = Animator.StringToHash("Angry");
	private static readonly int ANI_PARAM_ATTACK = Animator.StringToHash("Attack");

	private AnimatorExtend m_kAniExtend = null;
	protected AnimatorExtend AniExtend
	{
		get
		{
			if(m_kAniExtend == null)
				m_kAniExtend = GetComponentInChildren<AnimatorExtend>();
			return m_kAniExtend;
		}
	}

	// Reaction
	private RuntimeAnimatorController m_OriginAnimatorController = null;
	/// <summary>
	/// Holds the Time.time of the last successful touch or crawling-touch reaction. Because it
	/// starts at 0, touches in the first 5 seconds of game time are ignored.
	/// </summary>
	private float m_TouchReactionTime = 0.0f;
	/// <summary>
	/// Set once the final reaction has played, so FinalReaction runs only once.
	/// </summary>
	private bool m_bUsedFinalReaction = false;
	/// <summary>
	/// This is a FIFO queue. Its head is removed only when the PlayIndispensableReaction coroutine
	/// for it finishes.
	/// </summary>
	private List<NS_Companion.ReactionData> m_IndispensableReactions = new List<NS_Companion.ReactionData>();  //  필수 리액션 목록
	/// <summary>
	/// True while an indispensable reaction is playing. If a coroutine starts while it is still
	/// set, the connecting fill sound plays first.
	/// </summary>
	private bool m_bPlayIndispensableReaction = false;

	public static bool IsIdleState(int iAniState)
	{
		if(iAniState == ACTION_STOP || iAniState == ACTION_IDLE_00 || iAniState == ACTION_IDLE_01 || iAniState == ACTION_IDLE_02)
			return true;
		return false;
	}
	/// <summary>
	/// Any hash other than locomotion, Stop or Idle counts as a reaction state, including Panic and
	/// hashes not listed here.
	/// </summary>
	public static bool IsReactionState(int iAniState)
	{
		if(iAniState == ACTION_STOP || iAniState == ACTION_LOCOMOTION_NORMAL || iAniState == ACTION_LOCOMOTION_MORPHING
			|| iAniState == ACTION_IDLE_00 || iAniState == ACTION_IDLE_01 || iAniState == ACTION_IDLE_02)
			return false;
		return true;
	}

	/// <summary>
	/// Returns null when the target is null or the data asset is not found. An existing Companion
	/// is removed with DestroyImmediate so the new subclass can be added in the same call. An
	/// unknown type leaves the result null, but the door event is still sent.
	/// </summary>
	public static Companion AddCompanion(GameObject kTarget, string strDataName, bool bPause)
	{
		if(kTarget == null)
			return null;

		kTarget.SetActive(true);
		Companion kComp = kTarget.GetComponent<Companion>();
		if(kComp != null)
			Object.DestroyImmediate(kComp);

		NS_Companion.CompanionData kData = ResourceLoader.Instance.Load<NS_Companion.CompanionData>(ResourceLoader.ASSETBUNDLE.AT_COMPANION, DATA_PATH + strDataName.Replace(".asset", string.Empty));
		if(kData == null)
		{
			Utils.WDLogger.LogError("Not Found CompanionData - " + strDataName);
			return null;
		}

		Companion kCompanion = null;
		switch(kData.m_Type)
		{
		case NS_Companion.CompanionType.CT_MOVE:
			kCompanion = kTarget.AddComponent<CompanionMove>();
			break;
		case NS_Companion.CompanionType.CT_CHASE:
			kCompanion = kTarget.AddComponent<CompanionChase>();
			break;
		case NS_Companion.CompanionType.CT_WAIT:
			kCompanion = kTarget.AddComponent<CompanionWait>();
			break;
		}
		if(kCompanion != null)
			kCompanion.Init(kData, bPause);

		// The event is sent with true here; RemoveCompanion sends it with false.
		EventDispatcher.Dispatch(new EventObject("door_obstacle_acitve", true));

		return kCompanion;
	}
	public static void RemoveCompanion(GameObject kTarget)
	{
		if(kTarget == null)
			return;

		// The door event below is sent even when the target has no Companion.
		Companion kCompanion = kTarget.GetComponent<Companion>();
		if(kCompanion != null)
			kCompanion.Remove();

		EventDispatcher.Dispatch(new EventObject("door_obstacle_acitve", false));
	}
	public static void PauseCompanion(GameObject kTarget, bool bPause)
	{
		if(kTarget == null)
			return;

		Companion kCompanion = kTarget.GetComponent<Companion>();
		if(kCompanion != null)
			kCompanion.Pause(bPause);
	}
	/// <summary>
	/// The base implementation is empty, so this has an effect only for subclasses that override
	/// it.
	/// </summary>
	public static void ContinueCompanionMove(GameObject kTarget, int waypointIndex)
	{
		if(kTarget == null)
			return;

		Companion kCompanion = kTarget.GetComponent<Companion>();
		if(kCompanion != null)
			kCompanion.ContinueCompanionMove(waypointIndex);
	}

	public virtual void Init(NS_Companion.CompanionData kData, bool bPause)
	{
		// The data is stored first because SetAnimatorController reads m_kData.m_CommonReaction.
		m_kData = kData;
		transform.position = m_kData.m_StartPos;
		transform.rotation = m_kData.m_StartRotation;

		m_kAnimator = GetComponentInChildren<Animator>();
		m_kCostumeRender = GetComponentInChildren<CostumeRender>();
		// A paused companion keeps its original controller and is disabled so Update does not run.
		// Pause(false) later enables it and swaps the controller in.
		if(bPause == false)
			SetAnimatorController();
		else
		{
			MovePause = true;
			this.enabled = false; // 일시정지가 필요한 Companion은 Update()를 처리하지 않음.
		}

		// Copies the data's own list and then appends the common touch reactions, so removing
		// played reactions does not change the asset's lists.
		m_Reactions = new List<NS_Companion.ReactionData>(kData.m_Reaction);
		foreach(NS_Companion.ReactionData kReaction in kData.m_CommonReaction.m_TouchReaction)
		{
			m_Reactions.Add(kReaction);
		}

		// Polls every 0.1 s, starting now, to begin the next queued indispensable reaction.
		InvokeRepeating("UpdateIndispensableReaction", 0, 0.1f);

		FacialAnimation.enabled = true; 
	}
	protected virtual void Update()
	{
		if(m_kAnimator != null)
		{
			// Eases Speed toward the agent's velocity at 2 units per second: going from 0 to 1.5
			// takes 0.75 s.
			if(NavAgent != null)
				m_kAnimator.SetFloat(ANI_PARAM_SPEED, Mathf.MoveTowards(m_kAnimator.GetFloat(ANI_PARAM_SPEED), NavAgent.velocity.magnitude, Time.deltaTime * 2.0f));
			
			if(m_kCostumeRender != null)
			{
				// Uses the current costume's animation type, or Normal when no costume data is
				// set.
				m_kAnimator.SetInteger(ANI_PARAM_LOCOMOTION, 
					m_kCostumeRender.mCurrentCostumeData != null ? m_kCostumeRender.mCurrentCostumeData.Animation : (int)CostumeData.AniType.Normal);
			}
		}

		// Any standing state other than Standing counts as crawling.
		m_CurrentAnimatorStateInfo = m_kAnimator.GetCurrentAnimatorStateInfo(0);
		Player_IsCrawling = GameManager.instance.player.standingState != PlayerBehaviour.StandingState.Standing;
	}

	public virtual void SetRemainWaypoint (int iCnt ) { }
	/// <summary>
	/// The base returns 0. SaveCompanionData writes whatever the subclass returns.
	/// </summary>
	public virtual int GetRemainWaypoint() { return 0; }

	private void OnDestroy()
	{
		// Clears AniExtend's ignore flag, stops the polling started in Init, and disables facial
		// animation.
		RestoreAnimatorController();
		if(IsInvoking("UpdateIndispensableReaction"))
			CancelInvoke("UpdateIndispensableReaction");

		FacialAnimation.enabled = false; // FacialAnimation은 Component로 유지되는데 ActorSound는 숨기게 되면 CPU Time이 증가하는 현상이 있어서 Disable 처리.
	}
	private void OnTouched(Vector3 point)
	{
		// Only touches made while the player is within 1.0 units count. The crawling variant is
		// used when common touch reactions exist, the player is not standing, and the touch point
		// is less than 0.7 above the companion's origin. For example, with the origin at y 0, a
		// touch at y 0.5 while crawling goes to CrawlingTouchReaction, and a touch at y 0.9 goes
		// to TouchReaction.
		if((GameManager.instance.player.transform.position - transform.position).magnitude < TOUCH_REACTION_RADIUS) 
		{
			if(m_kData.m_CommonReaction.m_TouchReaction.Count > 0 && Player_IsCrawling
				&& (point.y - transform.position.y) < 0.7f)
				CrawlingTouchReaction(point);
			else
				TouchReaction(point);
		}
	}

	private void SetAnimatorController()
	{
		// Raises AniExtend's m_bIgnoreChangeAniController flag, then keeps the current controller
		// and swaps in the common one, but only when the data has a common reaction.
		if(AniExtend != null)
			AniExtend.m_bIgnoreChangeAniController = true;

		if(m_kAnimator != null && m_kData.m_CommonReaction != null)
		{	// Common Animator Controller 적용
			m_OriginAnimatorController = m_kAnimator.runtimeAnimatorController;
			m_kAnimator.runtimeAnimatorController = (RuntimeAnimatorController)m_kData.m_CommonReaction.m_AnimatorController;
		}
	}
	private void RestoreAnimatorController()
	{
		// This only clears the flag. Pause(true) also calls AniExtend.change_original_controller.
		if(AniExtend != null)
			AniExtend.m_bIgnoreChangeAniController = false;
	}

	#region Player Reaction

	// Every NPC Update
	protected void OnActorMove()
	{
		// Distances are compared squared and on the XZ plane only. The companion pauses when the
		// player is within 0.7 units, in front (dot above 0.5), and the main camera is on. It
		// resumes when paused with the camera off, or when the player is beyond 1.2 units, or when
		// the dot falls below 0.4. Between those bands the current state is kept. Outside movable
		// states it pauses without starting the close-reaction timer.
		if(IsMovableAniState())
		{
			Vector3 dir = GameManager.instance.player.transform.position - transform.position;
			if(MovePause == false && GameManager.instance.mainCamera.camera.enabled
				&& (dir.x * dir.x + dir.z * dir.z) < (0.7f * 0.7f) && Vector3.Dot(dir.normalized, transform.forward) > 0.5f)
			{
				MovePause = true;
				BlockMove = true;
			}
			else if(MovePause && !GameManager.instance.mainCamera.camera.enabled || ((dir.x * dir.x + dir.z * dir.z) > (1.2f * 1.2f))
				|| Vector3.Dot(dir.normalized, transform.forward) < 0.4f)
			{
				MovePause = false;
				BlockMove = false;
			}
		}
		else
		{
			MovePause = true;
			BlockMove = false;
		}

		// The trigger check runs on every call, whether or not the companion is paused.
		TriggerReaction(transform.position);
	}
	protected bool IsMovableAniState()
	{
		return m_CurrentAnimatorStateInfo.fullPathHash == ACTION_LOCOMOTION_NORMAL
			|| m_CurrentAnimatorStateInfo.fullPathHash == ACTION_LOCOMOTION_MORPHING
			|| m_CurrentAnimatorStateInfo.fullPathHash == ACTION_STOP
			|| m_CurrentAnimatorStateInfo.fullPathHash == ACTION_IDLE_00 || m_CurrentAnimatorStateInfo.fullPathHash == ACTION_IDLE_01 || m_CurrentAnimatorStateInfo.fullPathHash == ACTION_IDLE_02;
	}

	private IEnumerator CoMovePauseReaction()
	{
		// The first call happens immediately with an elapsed time near 0, then about once per
		// second for as long as BlockMove stays true.
		float fMovePauseTime = Time.time;
		while(BlockMove)
		{
			MovePauseReaction(Time.time - fMovePauseTime);
			yield return new WaitForSeconds(1.0f);  // 1초동안 멈춰있으면 반응
		}
	}
	protected void MovePauseReaction(float fTime)
	{
		// Close reactions play only while the animator is in Stop.
		if(m_CurrentAnimatorStateInfo.fullPathHash != ACTION_STOP)
			return;

		// Takes the first RC_CLOSE reaction in list order whose m_fElapseTime is strictly less
		// than the elapsed time. For example, with 2 and 5, the 2-second one plays on the first
		// tick past 2 s, and the 5-second one can play later in the same pause.
		NS_Companion.ReactionData kReaction = m_Reactions.Find(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_CLOSE && x.m_fElapseTime < fTime);
		if(kReaction != null && ActiveReaction(kReaction))
			m_Reactions.Remove(kReaction);
	}

	// Trigger Radius 내에 캐릭터가 들어왔을 때
	protected void TriggerReaction(Vector3 vtPos)
	{
		// OnActorMove passes the companion's own position, which is tested against each trigger's
		// centre and radius. The first match in list order plays.
		NS_Companion.ReactionData kReaction = m_Reactions.Find(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_TRIGGER && (x.m_TriggerPos - vtPos).magnitude < x.m_TriggerRadius);
		if(kReaction != null && ActiveReaction(kReaction))
			m_Reactions.Remove(kReaction);
	}

	// NPC Touch
	protected void TouchReaction(Vector3 vtPos)
	{
		// The cooldown timestamp is set only by a successful touch reaction. FinalReaction does
		// not set it, so once touches run out, each touch within range calls FinalReaction.
		if(Time.time - m_TouchReactionTime < TOUCH_REACTION_COOLTIME)  // 터치 후, 일정 시간 설정
			return;

		NS_Companion.ReactionData kReaction = m_Reactions.Find(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_TOUCH);
		if(kReaction != null)
		{
			if(ActiveReaction(kReaction))
			{
				m_Reactions.Remove(kReaction);
				m_TouchReactionTime = Time.time;
			}
		}
		else // 통상적인 방법의 반응이 모두 끝나면 FinalReaction 수행
		{
			FinalReaction();
		}
	}

	#region Player Sit
	private void Player_OnCrawling()
	{
		// The dot product uses the unnormalised offset, so 0.05 is a distance: the player must be
		// more than 0.05 units in front of the companion. The sit reaction is never removed, so it
		// can play on every crawl.
		if((GameManager.instance.player.transform.position - transform.position).magnitude < TOUCH_REACTION_RADIUS)
		{
			float fDot = Vector3.Dot(transform.forward, GameManager.instance.player.transform.position - transform.position);
			if(fDot > 0.05f)
				ActiveReaction(m_kData.m_CommonReaction.m_SitReaction);
		}
	}

	private void FinalReaction()
	{
		if(m_bUsedFinalReaction) // 한번만 수행
			return;

		// ActiveReaction always returns true, so the flag is set on the first call.
		if(ActiveReaction(m_kData.m_CommonReaction.m_FinalReaction))
			m_bUsedFinalReaction = true;
	}
	private void CrawlingTouchReaction(Vector3 vtPos)
	{
		// Behaves like TouchReaction, except that there is no final-reaction fallback when no
		// crawling-touch reactions are left.
		if(Time.time - m_TouchReactionTime < TOUCH_REACTION_COOLTIME)  // 터치 후, 일정 시간 설정
			return;

		NS_Companion.ReactionData kReaction = m_Reactions.Find(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_CRAWLING_TOUCH);
		if(kReaction != null)
		{
			if(ActiveReaction(kReaction))
			{
				m_Reactions.Remove(kReaction);
				m_TouchReactionTime = Time.time;
			}
		}
	}
	#endregion

	protected bool ActiveReaction(NS_Companion.ReactionData kReaction)
	{
		// An indispensable reaction waits in the queue. Any other reaction plays at once, which
		// stops a running indispensable coroutine and its voice. That reaction stays at the queue
		// head with m_bPlayIndispensableReaction still true, so the next poll restarts it after
		// the fill sound.
		if(kReaction.m_Indispensable == true)  // 리액션이 필수적인 경우
		{
			m_IndispensableReactions.Add(kReaction);  // 필수 리액션 목록에 추가 후, 이전 필수 리액션의 출력이 끝나면 재생
		}
		else
		{
			// 필수 리액션이 아니면 바로 출력
			PlayInstantaneousReaction(kReaction);
		}

		// 반응 결과에 따른 스테이터스 조절
		switch(kReaction.m_Result)
		{
			case NS_Companion.ReactionResult.RR_HATE:
				// 싫어요 한단계 증가
				int iIndex = (int)((PlayerInfo.FriendlyPoint)System.Enum.Parse(typeof(PlayerInfo.FriendlyPoint), gameObject.name));
				Global.playerInfo.friendlyPoint[iIndex] = Mathf.Clamp(Global.playerInfo.friendlyPoint[iIndex] - 1.0f, 0.0f, 200.0f);
				break;
		}

		// Always true, so callers' success checks always pass.
		return true;
	}
	private void UpdateIndispensableReaction()
	{
		// Starts the head reaction only when no voice is playing and the object is active.
		// Starting by name lets PlayInstantaneousReaction stop it with StopCoroutine(string).
		if(string.IsNullOrEmpty(FacialAnimation.voiceSoundName) == true
			&& m_IndispensableReactions.Count > 0
			&& gameObject.activeSelf == true)
		{
			StartCoroutine("PlayIndispensableReaction", m_IndispensableReactions[0]);  // 가장 먼저 들어온 필수 리액션부터 재생
		}
	}

	private void PlayVoiceSound(string strSound)
	{
		if(string.IsNullOrEmpty(strSound) == false)
		{
			// FacialAnimation returns the clip length. When the sound name is also a string key, a
			// caption shows for that length plus 0.5 s. An empty name does nothing.
			float fTime = FacialAnimation.PlayVoiceSound(strSound, transform.position);
			if(Global.stringManager.IsExistString(strSound))
				GameManager.instance.UI.inGameCaption.Show(Global.stringManager.GetString(strSound), fTime + 0.5f);
		}
	}
	private void PlayAnimation(uint uiAnimationTrigger)
	{
		// Collects one trigger for each set flag and fires one at random. For example, SPEAK_0 |
		// ANNOYED_1 gives each a 50% chance, and a zero mask fires nothing.
		List<int> slctAni = new List<int>();

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_FINISH) != 0)
			slctAni.Add(ANI_PARAM_FINISH);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_SPEAK_0) != 0)
			slctAni.Add(ANI_PARAM_SPEAK_0);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_SPEAK_1) != 0)
			slctAni.Add(ANI_PARAM_SPEAK_1);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ANNOYED_0) != 0)
			slctAni.Add(ANI_PARAM_ANNOYED_0);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ANNOYED_1) != 0)
			slctAni.Add(ANI_PARAM_ANNOYED_1);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ANNOYED_2) != 0)
			slctAni.Add(ANI_PARAM_ANNOYED_2);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ANNOYED_3) != 0)
			slctAni.Add(ANI_PARAM_ANNOYED_3);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ANGRY) != 0)
			slctAni.Add(ANI_PARAM_ANGRY);

		if((uiAnimationTrigger & (uint)NS_Companion.AnimationTrigger.AT_ATTACK) != 0)
			slctAni.Add(ANI_PARAM_ATTACK);

		if(slctAni.Count > 0)
			m_kAnimator.SetTrigger(slctAni[Random.Range(0, slctAni.Count)]);
	}
	private IEnumerator PlayIndispensableReaction(NS_Companion.ReactionData kReaction)
	{
		// When the previous indispensable reaction was interrupted or is still flagged, the
		// connecting fill sound plays first and the coroutine waits for it to finish.
		if(m_bPlayIndispensableReaction == true)
		{
			PlayVoiceSound(m_kData.m_CommonReaction.m_ConnectReaction.m_Sound);  // Play Fill Sound

			while(string.IsNullOrEmpty(FacialAnimation.voiceSoundName) == false) // Wait End Fill Sound
				yield return null;
		}

		m_bPlayIndispensableReaction = true;

		PlayVoiceSound(kReaction.m_Sound);  // Play Reaction Sound
		PlayAnimation(kReaction.m_AnimationTrigger);

		// Playing Sound
		while(string.IsNullOrEmpty(FacialAnimation.voiceSoundName) == false)
			yield return null;

		// Removes the first queue entry equal to this reaction once its voice has ended, which
		// frees the poll to start the next one.
		m_IndispensableReactions.Remove(kReaction);
		m_bPlayIndispensableReaction = false;
	}
	private void PlayInstantaneousReaction(NS_Companion.ReactionData kReaction)
	{
		// Stops only coroutines started by name, which is how UpdateIndispensableReaction starts
		// them.
		StopCoroutine("PlayIndispensableReaction");
		FacialAnimation.StopVoiceSound();

		PlayVoiceSound(kReaction.m_Sound);  // Play Reaction Sound
		PlayAnimation(kReaction.m_AnimationTrigger);
	}

	#endregion

	public void Remove()
	{
		// Destroy takes effect at the end of the frame, so OnDestroy runs after the object has
		// been deactivated.
		Destroy(this);
		gameObject.SetActive(false);
	}

	protected void LookPlayer()
	{
		Vector3 vtPlayerPos = GameManager.instance.player.transform.position;
		Vector3 dir = vtPlayerPos - transform.position;
		dir.y = 0;
		// Turns only while the player is more than 45 degrees off on the horizontal plane. Facing
		// stops once within 45 degrees, not exactly at the player.
		if(Vector3.Angle(transform.forward, dir) > 45.0f)
		{
			Vector3 newDir = Vector3.RotateTowards(transform.forward, dir.normalized, Time.deltaTime * MAX_ROTATION_SPEED * Mathf.Deg2Rad, float.PositiveInfinity);
			transform.rotation = Quaternion.LookRotation(newDir, Vector3.up);
		}
	}

	public virtual void ContinueCompanionMove(int waypointIndex)
	{
	}

	public virtual void Pause(bool bPause)
	{
		// Pausing disables Update and returns AniExtend to its original controller. Unpausing
		// re-enables, resumes the actor and swaps the common controller back in.
		if(bPause)
		{
			MovePause = true;
			RestoreAnimatorController();
			if(AniExtend != null)
				AniExtend.change_original_controller();
			this.enabled = false;
		}
		else
		{
			this.enabled = true;
			MovePause = false;
			SetAnimatorController();
		}	
	}

	public void EnableCompanionHeadTracer()
	{
		// Skipped while the component is disabled (paused) or in Panic. The head tracer targets
		// the current camera, or null when there is none.
		if(!enabled)
			return;

		if(m_CurrentAnimatorStateInfo.fullPathHash == ACTION_PANIC)
			return;

		// LookAt Cursor
		if(CompanionActor != null && CompanionActor.headTracer != null)
		{
			CompanionActor.headTracer.enabled = true;
			CompanionActor.headTracer._target_transfom = GameManager.currentCamera != null ? GameManager.currentCamera.transform : null;
		}
	}

	#region Save / Load
	/// <summary>
	/// Fixed width of the name field. ptr always advances by 64 whatever the name's length, so
	/// every record stays the same size.
	/// </summary>
	private const int DATA_NAME_SIZE = 64;

	/// <summary>
	/// Totals 110 bytes: 4 + 64 + 16 + 8 + 12 + 4 + 1 + 1. This covers the leading presence flag
	/// written by the static SaveCompanionData plus the 109-byte record that the instance method
	/// writes.
	/// </summary>
	public static int GetSaveDataSize()
	{
		return
			+ sizeof(int) + DATA_NAME_SIZE  // CompanionData.name
			+ sizeof(float) * 4  // Position(3), Rotation.y.
			+ sizeof(int) * 2	// Indispensable Reactions(Touch、Crawling Touch)
			+ sizeof(int) * 3	// Spot Reactions(Arrival、Close、Trigger)
			+ sizeof(int)  // waypointcount
			+ sizeof(bool)
			+ sizeof(bool)
		;
	}
	
	/// <summary>
	/// Field order is name length, name, remaining waypoints, pause flag, position x/y/z, yaw, then
	/// five reaction counts. LoadCompanionData reads them in the same order. With no Data, the name
	/// length is 0.
	/// </summary>
	public void SaveCompanionData(ref byte[] buff, ref int ptr)
	{
		string strDataName = string.Empty;
		if(Data != null)
			strDataName = Data.name;
		byte[] byteDataName = System.Text.Encoding.UTF8.GetBytes(strDataName);
			
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(byteDataName.Length), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(byteDataName, 0, buff, ptr, byteDataName.Length);
		ptr += DATA_NAME_SIZE;
		
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(GetRemainWaypoint()), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(MovePause), 0, buff, ptr, sizeof(bool));
		ptr += sizeof(bool);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(transform.position.x), 0, buff, ptr, sizeof(float));
		ptr += sizeof(float);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(transform.position.y), 0, buff, ptr, sizeof(float));
		ptr += sizeof(float);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(transform.position.z), 0, buff, ptr, sizeof(float));
		ptr += sizeof(float);

		// Only yaw is stored; pitch and roll are lost on load.
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(transform.rotation.eulerAngles.y), 0, buff, ptr, sizeof(float));
		ptr += sizeof(float);

		// These are counts of reactions not yet played, per condition type. Other condition types
		// are not counted.
		int cntTouchReaction = 0;
		int cntCrawlingTouchReaction = 0;
		int cntArrivalReaction = 0;
		int cntCloseReaction = 0;
		int cntTriggerReaction = 0;

		foreach(var iter in m_Reactions)
		{
			switch(iter.m_ConditionType)
			{
				case NS_Companion.ReactionConditionType.RC_TOUCH:
					cntTouchReaction++;
					break;

				case NS_Companion.ReactionConditionType.RC_CRAWLING_TOUCH:
					cntCrawlingTouchReaction++;
					break;

				case NS_Companion.ReactionConditionType.RC_ARRIVAL:
					cntArrivalReaction++;
					break;

				case NS_Companion.ReactionConditionType.RC_CLOSE:
					cntCloseReaction++;
					break;

				case NS_Companion.ReactionConditionType.RC_TRIGGER:
					cntTriggerReaction++;
					break;
			}
		}

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(cntTouchReaction), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(cntCrawlingTouchReaction), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(cntArrivalReaction), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(cntCloseReaction), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);

		System.Buffer.BlockCopy(System.BitConverter.GetBytes(cntTriggerReaction), 0, buff, ptr, sizeof(int));
		ptr += sizeof(int);
	}

	public static void SaveCompanionData(GameObject kTarget, ref byte[] buff, ref int ptr)
	{
		Companion kCompanion = kTarget.GetComponent<Companion>();
		if(kCompanion != null)
		{
			// A presence flag comes first so the loader knows whether a record follows.
			System.Buffer.BlockCopy(System.BitConverter.GetBytes(true), 0, buff, ptr, sizeof(bool));
			ptr += sizeof(bool);

			kCompanion.SaveCompanionData(ref buff, ref ptr);
		}
		else
		{
			System.Buffer.BlockCopy(System.BitConverter.GetBytes(false), 0, buff, ptr, sizeof(bool));
			// Skips the full 110 bytes, which already include this flag's byte, so the next record
			// lands at the same offset as when a companion is present.
			ptr += GetSaveDataSize();
		}
	}

	public static void LoadCompanionData(GameObject kTarget, ref byte[] buff, ref int ptr)
	{
		if(System.BitConverter.ToBoolean(buff, ptr))
		{
			ptr += sizeof(bool);

			// No Companion is created here; the values are stored on a CompanionReserveData for
			// later use.
			CompanionReserveData data = kTarget.AddComponent<CompanionReserveData>();

			int dataNameSize = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			// Decodes only the stored number of name bytes, then skips the whole 64-byte field.
			data.dataName = System.Text.Encoding.UTF8.GetString(buff, ptr, dataNameSize);
			ptr += DATA_NAME_SIZE;

			data.waypoints = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			data.paused = System.BitConverter.ToBoolean(buff, ptr);
			ptr += sizeof(bool);

			data.position.x = System.BitConverter.ToSingle(buff, ptr);
			ptr += sizeof(float);

			data.position.y = System.BitConverter.ToSingle(buff, ptr);
			ptr += sizeof(float);

			data.position.z = System.BitConverter.ToSingle(buff, ptr);
			ptr += sizeof(float);

			// The rotation is rebuilt from yaw alone.
			data.rotation = Quaternion.Euler(0.0f, System.BitConverter.ToSingle(buff, ptr), 0.0f);
			ptr += sizeof(float);

			data.touchReactions = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			data.crawlingTouchReactions = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			data.arrivalReactions = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			data.closeReactions = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);

			data.triggerReactions = System.BitConverter.ToInt32(buff, ptr);
			ptr += sizeof(int);
		}
		else
			ptr += GetSaveDataSize();
	}

	/// <summary>
	/// Trims each reaction kind down to the given count by removing from the front of the list, so
	/// the last ones in list order are kept. For example, with 3 touch reactions and a count of 1,
	/// the first two go. A count at or above the current number removes nothing, and nothing is
	/// ever added.
	/// </summary>
	public void SetRemainReaction(int iTouchReaction, int iCrawlingTouchReaction, int iArrivalReaction, int iCloseReaction, int iTriggerReaction)
	{
		List<NS_Companion.ReactionData> touchList = m_Reactions.FindAll(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_TOUCH);
		while(iTouchReaction < touchList.Count)
		{
			m_Reactions.Remove(touchList[0]);
			touchList.RemoveAt(0);
		}

		List<NS_Companion.ReactionData> crawlingTouchList = m_Reactions.FindAll(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_CRAWLING_TOUCH);
		while(iCrawlingTouchReaction < crawlingTouchList.Count)
		{
			m_Reactions.Remove(crawlingTouchList[0]);
			crawlingTouchList.RemoveAt(0);
		}

		List<NS_Companion.ReactionData> arrivalList = m_Reactions.FindAll(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_ARRIVAL);
		while(iArrivalReaction < arrivalList.Count)
		{
			m_Reactions.Remove(arrivalList[0]);
			arrivalList.RemoveAt(0);
		}

		List<NS_Companion.ReactionData> closeList = m_Reactions.FindAll(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_CLOSE);
		while(iCloseReaction < closeList.Count)
		{
			m_Reactions.Remove(closeList[0]);
			closeList.RemoveAt(0);
		}

		List<NS_Companion.ReactionData> triggerList = m_Reactions.FindAll(x => x.m_ConditionType == NS_Companion.ReactionConditionType.RC_TRIGGER);
		while(iTriggerReaction < triggerList.Count)
		{
			m_Reactions.Remove(triggerList[0]);
			triggerList.RemoveAt(0);
		}
	}
	#endregion
}
