/*
 * An enemy driven by a FiniteStateMachine over None, Move and Attack. CoroutineFSM starts the
 * coroutine whose method name matches the current state, waits for it to end, then calls
 * ChangedState, so state names and method names must stay identical. EnableAI switches between
 * None and Move. Move chases the player until within attackableDistance, and Attack plays the
 * attack, tracks the player, rests 3 s and returns to Move. Damage is applied only when the
 * animation sends "CheckAttackHit".
 */
using UnityEngine;
using System.Collections;

public class EunMiBehaviour : AICharacterBehaviour {
    public enum State {
        None,
        Move,
        Attack,
    }

    protected FiniteStateMachine<State> fsm = new FiniteStateMachine<State>();
    public string attackStateName;
    public float attackableDistance = 1;

    /// <summary>
    /// Re-initialising to None on every enable means the AI stays idle until EnableAI(true) is
    /// called.
    /// </summary>
    public override void OnEnabled() {
        base.OnEnabled();

        fsm.InitFSM(State.None);
        StartCoroutine(CoroutineFSM());
    }
    public void ReceiveEventMessage(string message) {
        if (message == "CheckAttackHit")
        {
            // The hit lands only if the player is within 1.5 units (squared 2.25) at the moment
            // the event fires. It deals 30 damage and counts toward damagedCount.
            if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < 1.5f * 1.5f)
            {
                Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
                GameManager.instance.player.TakeDamage(30.0f, Vector3.zero);
                Global.playerInfo.damagedCount++;
            }
        }
    }
    public void EnableAI(bool enable) {
        if (!gameObject.activeSelf) return;
        // Disabling stops the agent and parks the machine in None, whose coroutine idles until
        // another transition.
        if (!enable) { Stop(); fsm.TransitionState(State.None); return; }
        fsm.TransitionState(State.Move);

        AnimatorExtend   ani = GetComponentInChildren<AnimatorExtend>();
        // Unity's bool conversion skips this when no AnimatorExtend exists among the children.
        // When one exists, only the first equipped item is shown.
        if(ani)
        {
            ani._lst_equiped_items[0].gameObject.SetActive(true);   
        }
    }
    public bool IsEnabledAI() {
        return gameObject.activeInHierarchy && fsm.currState != State.None;
    }

    IEnumerator CoroutineFSM() {
        while (true) {
            // Each state coroutine loops while IsMaintainState() holds. Move and Attack end by
            // calling TransitionState themselves.
            yield return StartCoroutine(fsm.currState.ToString());
            fsm.ChangedState();
        }
    }

    IEnumerator None() {
        yield return null;
        while (fsm.IsMaintainState())
            yield return null;
    }
    IEnumerator Move() {
        yield return null;
        while (fsm.IsMaintainState()) {
            // Waits without leaving the state while loading is still in progress.
            if (!GameManager.isLoadingComplete) {
                yield return null;
                continue;
            }
            if (GameManager.instance.player.isDead) {
                fsm.TransitionState(State.None);
                break;
            }
            // Uses a full 3D squared distance; with the default of 1, the player must be under 1
            // unit away.
            if ((transform.position - GameManager.instance.player.transform.position).sqrMagnitude < attackableDistance * attackableDistance) {
                Stop();
                fsm.TransitionState(State.Attack);
                break;
            }
            Move(GameManager.instance.player.transform.position, runSpeed);
            yield return null;
        }
    }
    IEnumerator Attack() {
        yield return null;
        animator.Play(attackStateName);
        // Re-aims the character at the player on the XZ plane every frame for as long as layer 0
        // stays in the attack state.
        while (animator.GetCurrentAnimatorStateInfo(0).IsName(attackStateName)) {
            Vector3 diff = GameManager.instance.player.transform.position - transform.position;
            diff.y = 0.0f;
            transform.rotation = Quaternion.LookRotation(diff);
            yield return null;
        }
        // A fixed 3 s pause after the attack animation ends, before chasing again.
        yield return new WaitForSeconds(3.0f);
        fsm.TransitionState(State.Move);
    }
    public override void OnPlaySound(string sndName) 
    {
        if(sndName.Contains("footstep"))
        {
            if(footAudioComponent == null)
            {
                base.OnPlaySound("SFX_Footstep_Wood_F_Shoes_R");    // 기본 채우기 
                return; 
            }
            
            FootAudioType   footAudioType = FootAudioType.Stone;
            FootDir         footDir = FootDir.Left;

            // "footstep_L" yields the left foot; any second token other than "L" yields the right.
            // A name without an underscore is logged and ignored.
            string[] tokens = sndName.Split('_');
            if(tokens.Length == 1)
            {
                Utils.WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
                return;
            }
            if (tokens[1] == "L")
                footDir = FootDir.Left;
            else
                footDir = FootDir.Right;

            if(zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
            {
                footAudioType = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
            }
            else
            {
                footAudioType = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
            }

            footAudioComponent.PlayAudio(footDir, footAudioType, this.transform.position, true, isRun, false);
        }
        else
        {
            base.OnPlaySound(sndName);
        }
    }
    
}
