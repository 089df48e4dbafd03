/*
 * An AI character that walks to destinations given by event triggers, breaks off now and then to
 * play a random animation, and switches for good to a chase-and-kill attack once it detects the
 * player. MoveTo, PlayAnimation and Lookback, and their TRG_ wrappers that unpack an
 * EventTriggerMessage, each call StopAll and then start one coroutine by its string name. The
 * shared isAttackPlayer flag is set only by OnAttackPlayer, and while it is set those entry points
 * return at once. Detection in IsPlayerVisibled combines facing, a sphere cast, the floor, the
 * distance and the player's movement state. Footstep animation events are turned into
 * surface-aware foot audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrazyEunMiBehaviour : AICharacterBehaviour {
    /// <summary>
    /// Animation state names; CoroutineMove picks one at random each time its cooldown runs out.
    /// </summary>
    public string[] unpredictedActions;
    /// <summary>
    /// Not read anywhere in this class; Lookback takes its animation name as a parameter instead.
    /// </summary>
    public string[] lookbackActions;
    /// <summary>
    /// Bounds for the random delay between unpredicted actions, drawn once per CoroutineMove run.
    /// </summary>
    public float unpredictedActionCooltimeMin = 7.0f;
    public float unpredictedActionCooltimeMax = 10.0f;
    /// <summary>
    /// Maximum sphere-cast length, and the radius of the distance checks in IsPlayerVisibled.
    /// </summary>
    public float sightRange = 5;

    Vector3 destination = Vector3.zero;
    /// <summary>
    /// Latches true in OnAttackPlayer and is never cleared here, so after an attack starts every
    /// MoveTo, PlayAnimation and Lookback call is ignored.
    /// </summary>
    bool    isAttackPlayer;
    LayerMask layerMask = -1;

    void Start() {
        layerMask = LayerMask.GetMask("Default", "CharacterContainer", "DynamicLighting");
    }

    public void ReceiveEventMessage(string message) {
    }
    /// <summary>
    /// Stopping by name only affects coroutines that were started with the string overload, which
    /// is why every StartCoroutine here passes a name. CoroutineAttack is not in this list, so
    /// StopAll never interrupts an attack.
    /// </summary>
    void StopAll() {
        Stop();
        StopCoroutine("CoroutineMove");
        StopCoroutine("CoroutineAction");
        StopCoroutine("CoroutineLookback");
    }

    public void MoveTo(Vector3 pos) {
        if (isAttackPlayer) return;

        StopAll();
        
        destination = pos;
        
        StartCoroutine("CoroutineMove");
    }
    public void TRG_MoveTo(EventTriggerMessage msg) {
        MoveTo(msg.vector3Param);
    }
    IEnumerator CoroutineMove() {
        yield return null;
        float cooltime = 0;
        // With the defaults this is a value between 7 and 10 seconds. It is not redrawn after an
        // action, so later pauses on the same walk use the same interval.
        float maxCooltime = Random.Range(unpredictedActionCooltimeMin, unpredictedActionCooltimeMax);
        Move(destination, walkSpeed, true);
        while (true) {
            // Frame time accumulates until it passes maxCooltime. Navigation is then paused, a
            // random entry of unpredictedActions is played, and the walk resumes. The integer
            // Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
            if ((cooltime += Time.deltaTime) > maxCooltime) {
                Pause();
                int action = Random.Range(0, unpredictedActions.Length);
                // Yielding the started coroutine blocks this loop until CoroutineAction finishes:
                // at least 3 seconds, plus however long the animator takes to return to Idle.
                yield return StartCoroutine("CoroutineAction", unpredictedActions[action]);
                cooltime = 0;
                Resume();
            }
            // Detection is checked every frame, including the frame right after an action ends.
            // Breaking here leaves CoroutineAttack, started by OnAttackPlayer, in control.
            if (IsPlayerVisibled()) {
                OnAttackPlayer();
                break;
            }
            Move(destination, walkSpeed);
            if (IsArrived()) {
                StopAll();
                break;
            }
            yield return null;
        }
    }

    public void PlayAnimation(string aniName) {
        if (isAttackPlayer) return;

        StopAll();
        StartCoroutine("CoroutineAction", aniName);
    }
    public void TRG_PlayAnimation(EventTriggerMessage msg) {
        PlayAnimation(msg.strParam);
    }
    /// <summary>
    /// Cross-fades over 0.5 s and waits a fixed 3 s. It then keeps waiting for as long as layer 0
    /// is in any state other than one named "Idle".
    /// </summary>
    IEnumerator CoroutineAction(string aniName) {
        yield return null;
        animator.CrossFade(aniName, 0.5f);
        yield return new WaitForSeconds(3.0f);
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            yield return null;
    }

    public void Lookback(string aniName) {
        if (isAttackPlayer) return;

        StopAll();
        StartCoroutine("CoroutineLookback", aniName);
    }
    public void TRG_Lookback(EventTriggerMessage msg) {
        Lookback(msg.strParam);
    }
    /// <summary>
    /// Waits 1 s, turns the head with a 0.1 s cross-fade, waits 2 s, and then looks for the player
    /// behind the character for up to 2 s. If nothing is seen, it waits for Idle and resumes
    /// walking to the last destination through MoveTo.
    /// </summary>
    IEnumerator CoroutineLookback(string aniName) {
        yield return new WaitForSeconds(1.0f);
        animator.CrossFade(aniName, 0.1f);
        yield return new WaitForSeconds(2.0f);

        float time = 0;
        while ((time += Time.deltaTime) < 2.0f) {
            // Passing true makes the facing test use -forward, so the player counts as seen behind
            // the character. The character then snaps to face the player on the XZ plane, cuts to
            // Idle and starts running before the attack begins.
            if (IsPlayerVisibled(true)) {
                Vector3 diff = GameHelper.ProjectPlaneXZ(GameManager.instance.player.transform.position - transform.position);
                transform.rotation = Quaternion.LookRotation(diff);
                animator.Play("Idle");
                Move(GameManager.instance.player.transform.position, runSpeed, true);
                OnAttackPlayer();
                yield break;
            }
            yield return null;
        }
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            yield return null;

        MoveTo(destination);
    }

    /// <summary>
    /// The flag check makes repeated detections harmless: only the first call starts
    /// CoroutineAttack.
    /// </summary>
    public void OnAttackPlayer() {
        if (isAttackPlayer) return;
        
        isAttackPlayer = true;
        StopAll();
        StartCoroutine("CoroutineAttack");
    }
    IEnumerator CoroutineAttack() {
        yield return null;

        // Shows the knife child object if one is found; the chase runs with or without it.
        GameObject knife = GameHelper.HardFindGameObject(gameObject, "EM_Knife_Item", true);
        if (knife != null) {
            knife.SetActive(true);
        }

        bool freezePlayer = false;
        while (true) {
            // Re-targets the player's current position every frame at runSpeed. Distance checks
            // only run once the agent has a path, because remainingDistance is used as the
            // measure.
            Move(GameManager.instance.player.transform.position, runSpeed);
            if (navMeshAgent.hasPath) {
                float dist = navMeshAgent.remainingDistance;
                // Runs once per attack, the first time the path is shorter than 5 units. It hands
                // control to the point camera and turns its vignette off.
                if (!freezePlayer && dist < 5.0f) {
                    GameManager.instance.pointCamera.StartPointCameraToFree();
                    GameManager.instance.pointCamera.isVignetteEnable = false;
                    freezePlayer = true;
                }
                if (freezePlayer && GameManager.instance.pointCamera.camera.enabled) {
                    // Lerps the camera toward a look from the player to this character. The factor
                    // is deltaTime × 8, about 0.13 per frame at 60 fps, so the turn eases in over
                    // a few frames.
                    GameManager.instance.pointCamera.transform.rotation = Quaternion.Lerp(GameManager.instance.pointCamera.transform.rotation, Quaternion.LookRotation(transform.position - GameManager.instance.player.transform.position), Time.deltaTime * 8.0f);
                }
                // Within 0.7 units of path distance the character stops, plays "Attack", and after
                // 0.5 s turns the player to face it and deals 99999 damage. The coroutine then
                // ends.
                if (dist < 0.7f) {
                    Stop();
                    animator.CrossFade("Attack", 0.1f);
                    yield return new WaitForSeconds(0.5f);
                    GameManager.instance.player.transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(transform.position - GameManager.instance.player.transform.position));
                    GameManager.instance.player.TakeDamage(99999.0f, Vector3.zero);
                    break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// The test passes when the player is in front (dot above 0.1, roughly within 84° of the facing
    /// axis) and the 0.1-radius sphere cast from one unit up first hits the player. Otherwise it
    /// needs the same floor plus one of: horizontal distance under 1.5 with a hit; under half of
    /// sightRange (2.5 by default) while the player runs, even without a hit; that same range with
    /// a hit while the player moves standing; or within full sightRange with a hit while running.
    /// </summary>
    bool IsPlayerVisibled(bool isReversed = false) {
        Vector3 diff = GameManager.instance.player.transform.position - transform.position;
        Vector3 dir  = diff.normalized;
        float   distSqrMag = GameHelper.ProjectPlaneXZ(diff).sqrMagnitude;
        bool    isGotDot = Vector3.Dot(isReversed ? -transform.forward : transform.forward, dir) > 0.1f;
        RaycastHit hitInfo;
        // The cast stops at the first collider in layerMask. Any object in those layers between
        // the two characters blocks the hit.
        bool    isHitted = Physics.SphereCast(transform.position + Vector3.up, 0.1f, dir, out hitInfo, sightRange, layerMask) && hitInfo.collider.gameObject == GameManager.instance.player.gameObject;
        if (isGotDot && isHitted) {
            return true;
        }

        float flyingY = GameHelper.GetCurrentFloor(transform.position);
        if (flyingY == GameManager.instance.player.GetCurrentFloor()) {
            if (distSqrMag < GameHelper.Pow2(1.5f) && isHitted)
                return true;
            if (distSqrMag < GameHelper.Pow2(sightRange * 0.5f)) {
                if (GameManager.instance.player.isRun) return true;
                if (isHitted && GameManager.instance.player.isMoving && GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing)
                    return true;
            }
            if (distSqrMag < GameHelper.Pow2(sightRange) && isHitted && GameManager.instance.player.isRun)
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Compares floors first, then the squared horizontal distance; a player at exactly maxDistance
    /// still counts as in range.
    /// </summary>
    public bool IsPlayerInRange(float maxDistance) {
        float flyingY = GameHelper.GetCurrentFloor(transform.position);
        if (flyingY != GameManager.instance.player.GetCurrentFloor()) return false;
        float distSqrMag = GameHelper.ProjectPlaneXZ(GameManager.instance.player.transform.position - transform.position).sqrMagnitude;
        if (distSqrMag > GameHelper.Pow2(maxDistance)) return false;
        return true;
    }
    public void TRG_IsPlayerInRange(EventTriggerMessage msg) {
        // The result is inverted: 0 means in range and 1 means out of range.
        msg.result = IsPlayerInRange(msg.floatParam) ? 0 : 1;
    }

    /// <summary>
    /// Any sound name containing "footstep" is parsed as "&lt;prefix&gt;_&lt;side&gt;…". For
    /// example, "footstep_L" splits into ["footstep", "L"] and gives the left foot; any second
    /// token other than "L" gives the right foot. Without a foot audio component, a fixed wood
    /// footstep is played through the base class instead.
    /// </summary>
    public override void OnPlaySound(string sndName) {
        if (sndName.Contains("footstep")) {
            if (footAudioComponent == null) {
                base.OnPlaySound("SFX_Footstep_Wood_F_Shoes_R"); 
                return;
            }

            FootAudioType footAudioType = FootAudioType.Stone;
            FootDir footDir = FootDir.Left;

            string[] tokens = sndName.Split('_');
            if (tokens.Length == 1) {
                Utils.WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
                return;
            }
            if (tokens[1] == "L")
                footDir = FootDir.Left;
            else
                footDir = FootDir.Right;

            // The zone's material decides the surface when the character stands in a zone with a
            // material. Otherwise the surface type is derived from the current map ID.
            if (zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None) {
                footAudioType = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
            }
            else {
                footAudioType = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
            }
            
            footAudioComponent.PlayAudio(footDir, footAudioType, transform.position, true, isRun, false);
        }
        else {
            base.OnPlaySound(sndName);
        }
    }
}
