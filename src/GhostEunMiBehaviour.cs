/*
 * Drives a chasing ghost with a small state machine. CoroutineFSM starts the coroutine whose name
 * matches the current State value, waits for it to end, then commits any pending transition, so
 * None, Move and Attack must keep the enum members' names. EnableAI switches between None and
 * Move. In Move the ghost chases while the player stands in the Court zone and otherwise returns
 * to its spawn point. Coming within attackableDistance switches to Attack, which plays the attack
 * animation, waits, and returns to Move. Damage is dealt through the CheckAttackHit event message.
 */
using UnityEngine;
using System.Collections;

public class GhostEunMiBehaviour : AICharacterBehaviour {

	#region thread gloab variable
	protected FiniteStateMachine<State> fsm = new FiniteStateMachine<State>();
	
	#endregion
	enum PlayerState
	{
		Unknown,
		InCourt,
		OutCourt,
	}

	public enum State
	{
		None,
		Move,
		Attack
	}

	public string attackStateName;

	// 어택 플레이어 사이의 거리
	public float attackableDistance = 1.0f;

	// spawn position
	Vector3 spawnPosition = Vector3.zero;

	public override void OnAwake()
	{
		base.OnAwake();
		spawnPosition = transform.position;
	}

	public override void OnEnabled()
	{
		base.OnEnabled();

		fsm.InitFSM(State.None);
		StartCoroutine( CoroutineFSM() );
	}
	
	/// <summary>
	/// Only CheckAttackHit is handled: it deals 30 damage and counts a hit when the player is
	/// within 1.5 units, whatever attackableDistance is.
	/// </summary>
	public void ReceiveEventMessage( string message )
	{
		if ( message == "CheckAttackHit" ) {
			// 짧은 시간에 공격한다.
			if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < 1.5f*1.5f) {
				Global.soundManager.PlayAudioBypass( "SFX_Char_Hit", string.Empty );
				GameManager.instance.player.TakeDamage(30.0f, Vector3.zero);
				Global.playerInfo.damagedCount++;
			}
		}
	}

	public void EnableAI(bool enable)
	{
		if( gameObject.activeSelf == false)
			return;

		if (!enable) { fsm.TransitionState(State.None); return; }
		fsm.TransitionState(State.Move);			

		AnimatorExtend extend = GetComponentInChildren<AnimatorExtend>();
		if(extend)
			extend._lst_equiped_items[1].gameObject.SetActive(true);
	}

	/// <summary>
	/// AI  감지
	/// </summary>
	/// <returns><c>true</c> if this instance is running; otherwise, <c>false</c>.</returns>
	public bool IsEnabledAI()
	{
		if( gameObject.activeInHierarchy == false || fsm.currState == State.None )
		{
			return false;
		}
		
		return true;
	}


	IEnumerator CoroutineFSM()
	{
		while (true) {
			yield return StartCoroutine(fsm.currState.ToString());
			fsm.ChangedState();
		}
	}
	
	IEnumerator None()
	{
		yield return null;
		
		Stop();
		
		while (fsm.IsMaintainState()) {
			yield return null;
		}
	}
	
	IEnumerator Move()
	{
		yield return null;
		PlayerState lastPlayerState = PlayerState.Unknown;
		PlayerState currPlayerState = PlayerState.Unknown;
		
		// Sub-coroutines are started by name so they can be stopped by name when the zone changes
		// or this state ends. lastPlayerState starts as Unknown, so the first checked frame always
		// starts one of them.
		while (fsm.IsMaintainState()) {
			
			if (!GameManager.isLoadingComplete) {
				yield return null;
				continue;
			}

			if (GameManager.instance.player.isDead) {
				fsm.TransitionState(State.None);
				break;
			}

			if (GameManager.instance.player.zoneTrigger != null &&
			    GameManager.instance.player.zoneTrigger.zone == ZoneType.Court) {
				currPlayerState = PlayerState.InCourt;
			} else {
				currPlayerState = PlayerState.OutCourt;
			}

			if (currPlayerState != lastPlayerState) {
				if (currPlayerState == PlayerState.InCourt) {
					StopCoroutine("MoveToBack");
					StartCoroutine( "MoveChasePlayer" );
				} else {
					StopCoroutine("MoveChasePlayer");
					StartCoroutine( "MoveToBack" );
				}
				
				lastPlayerState = currPlayerState;
			}
			
			yield return null;
		}
		
		StopCoroutine("MoveChasePlayer");
		StopCoroutine("MoveToBack");
	}

	IEnumerator MoveChasePlayer()
	{
		yield return null;

		while (true) {
			Move(GameManager.instance.player.transform.position, runSpeed);

			if ((transform.position - GameManager.instance.player.transform.position).sqrMagnitude < attackableDistance*attackableDistance) {
				Stop();
				fsm.TransitionState(State.Attack);
				break;
			}
			
			yield return null;
		}
	}	
	
	IEnumerator MoveToBack()
	{
		// The ghost keeps its current course for 2 seconds, stands still for 3, then runs to its
		// spawn position until stopped.
		yield return new WaitForSeconds(2.0f);
		Stop();
		
		yield return new WaitForSeconds(3.0f);

		while (true) {
			Move(spawnPosition, runSpeed);
			yield return null;
		}
	}
	
	IEnumerator Attack()
	{
		yield return null;
		
		animator.Play(attackStateName);
		
		// The ghost turns to face the player on the horizontal plane for as long as the attack
		// state plays, then waits 3 seconds before chasing again.
		while (animator.GetCurrentAnimatorStateInfo(0).IsName(attackStateName)) {
			Vector3 diff = GameManager.instance.player.transform.position - transform.position;
			diff.y = 0;
			transform.rotation = Quaternion.LookRotation( diff );
			yield return null;
		}

		yield return new WaitForSeconds(3.0f);

		fsm.TransitionState(State.Move);
	}

	public override void OnPlaySound(string sndName)
	{
		if ( sndName.Contains("footstep") ) {
			if (footAudioComponent == null) {
				base.OnPlaySound("SFX_Footstep_Wood_F_Shoes_R");
			} else {
				FootAudioType type = FootAudioType.Stone;
				FootDir footDir = FootDir.Left;
				
				// An event such as footstep_L picks the left foot, any other second token picks
				// the right, and a name without an underscore is logged and ignored. The surface
				// comes from the zone material when one is set, otherwise from the map.
				string[] splitFootstep = sndName.Split('_');
				if ( splitFootstep.Length == 1 ) {
					Utils.WDLogger.LogError( "발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName );
					return;
				}
				
				if ( splitFootstep[1] == "L" ) {
					footDir = FootDir.Left;
				} else {
					footDir = FootDir.Right;
				}
				
				if ( zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None ) {
					type = CommonUtil.GetFootAudioTypeAtZoneMaterial( zoneTrigger.zoneMaterial );
				} else {
					type = CommonUtil.GetFootAudioTypeAtMapType( Global.playerInfo.mapID );
				}
				
				footAudioComponent.PlayAudio( footDir, type, this.transform.position, true, isRun, false);
			}
		} else {
			base.OnPlaySound( sndName );
		}
		
	}
}
