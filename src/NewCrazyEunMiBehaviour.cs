/*
 * Drives a chasing character that walks toward a set destination while measuring the navmesh path
 * length from the player to itself in lng and comparing it with the four ascending thresholds in
 * LimitRange. Inside the first threshold it attacks if it sees the player. In the second band it
 * periodically pauses for random look-back or action animations. In the third it just keeps
 * walking. In the fourth it pauses and, after DeadTime, either attacks or deals 99999 damage to
 * the player; beyond the fourth it deals that damage at once. Movement, action and look-back
 * coroutines are started by name so StopAll can stop them. OnAttackPlayer sets a one-way flag that
 * blocks every public entry point and runs the attack chase.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using System.Collections;
using System.Collections.Generic;

public class NewCrazyEunMiBehaviour : AICharacterBehaviour
{
    /// <summary>
    /// Animation state names picked at random in the second band; it must hold at least one entry
    /// when that branch runs, because Random.Range(0, Length) is used as an index.
    /// </summary>
    [SerializeField]
    public string[] unpredictedActions;
    /// <summary>
    /// Only element 0 is ever used, as the state name passed to CoroutineLookback.
    /// </summary>
    [SerializeField]
    public string[] lookbackActions;
    /// <summary>
    /// Set once by OnAttackPlayer and never cleared here, so after the first attack MoveTo,
    /// PlayAnimation and Lookback all return at once.
    /// </summary>
    private bool isAttackPlayer = false;

    public float unpredictedActionCooltimeMin = 7.0f;
    public float unpredictedActionCooltimeMax = 10.0f;
    /// <summary>
    /// Length of every sight sphere cast; IsPlayerVisibled also derives its half-range and
    /// full-range distance checks from it.
    /// </summary>
    public float sightRange = 5.0f;

    /// <summary>
    /// Target stored by MoveTo; CoroutineLookback reuses it when it restarts movement.
    /// </summary>
    private UnityEngine.Vector3 destination = UnityEngine.Vector3.zero;
    /// <summary>
    /// -1 sets every bit, so casts hit all layers until Start narrows the mask.
    /// </summary>
    private UnityEngine.LayerMask layerMask = (UnityEngine.LayerMask)(-1);

    /// <summary>
    /// Navmesh path length from the player to this character, summed over the path corners; 0 means
    /// no path has been measured, and callers then fall back to straight-line checks or skip the
    /// band logic.
    /// </summary>
    private float lng = 0;

    public float ChangeStateMinLimitTime = 8.0f;
    public float ChangeStateMaxLimitTime = 18.0f;
    /// <summary>
    /// Seconds between reshuffles of the middle thresholds; it starts at the minimum and is redrawn
    /// between min and max after each reshuffle.
    /// </summary>
    public float ChangeStateLimitTime = 8.0f;
    /// <summary>
    /// Seconds the player must stay continuously in the fourth band before that band's outcome
    /// fires.
    /// </summary>
    public float DeadTime = 15.0f;
    /// <summary>
    /// Must stay ascending: [0] is the close attack range and [3] the outer limit, while [1] and
    /// [2] are rewritten by ChangeAIStateRange.
    /// </summary>
    public float[] LimitRange = { 2, 10, 30, 40 };

    private LayerMask layerMaskCharacter = (UnityEngine.LayerMask)(-1);
    GameObject headMeshGo;
    /// <summary>
    /// CoroutineActionNew is started from an IEnumerator rather than by name, so StopAll cannot
    /// reach it; this handle lets the attack branch stop it explicitly.
    /// </summary>
    Coroutine actionNew;
    

    private void Start()
    {
        SetHeadMesh(this.mesh);

        this.ChangeStateLimitTime = this.ChangeStateMinLimitTime;
        // Sight casts collide only with these layers; any other collider they hit first counts as
        // blocking the view.
        layerMask = LayerMask.GetMask(new string[] { "Default", "CharacterContainer", "DynamicLighting", "ExtraDynamicLighting" });
        layerMaskCharacter = LayerMask.NameToLayer("CharacterContainer");
    }

    /// <summary>
    /// If no object with that name is found, headMeshGo keeps its previous value.
    /// </summary>
    void SetHeadMesh(GameObject a_head)
    {
        GameObject foundHead = GameHelper.HardFindGameObject(a_head, "Bip001 Head");

        if (foundHead != null)
        {
            headMeshGo = foundHead;
        }
    }

    /// <summary>
    /// Draws the second threshold uniformly between the first and fourth and sets the third halfway
    /// from it to the fourth; with {2,10,30,40} and a draw of 20, the result is {2,20,30,40}. A
    /// draw of exactly 2 leaves the second band empty because all band tests are strict.
    /// </summary>
    private void ChangeAIStateRange()
    {
        float newMinRange = UnityEngine.Random.Range(LimitRange[0], LimitRange[3]);

        LimitRange[1] = newMinRange;
        float newIdleRange = LimitRange[1] + (LimitRange[3] - LimitRange[1]) * 0.5f;
        LimitRange[2] = newIdleRange;
    }

    /// <summary>
    /// Every message reaches the default case and is ignored.
    /// </summary>
    public void ReceiveEventMessage(string message)
    {
        switch (message)
        {
            default:
                break;
        }
    }
    /// <summary>
    /// StopCoroutine by name reaches only coroutines started by name, so CoroutineAttack and
    /// CoroutineActionNew keep running.
    /// </summary>
    private void StopAll()
    {
        Stop();
        StopCoroutine("CoroutineMove");
        StopCoroutine("CoroutineAction");
        StopCoroutine("CoroutineLookback");
    }
    public void MoveTo(UnityEngine.Vector3 pos)
    {
        if (isAttackPlayer)
            return;
        StopAll();
        destination = pos;
        StartCoroutine("CoroutineMove");
    }
    public void TRG_MoveTo(EventTriggerMessage msg)
    {
        MoveTo(msg.vector3Param);
    }
    /// <summary>
    /// The first yield delays the walk by one frame after MoveTo.
    /// </summary>
    IEnumerator CoroutineMove()
    {
        yield return null;

        NavMeshPath pathTest = new NavMeshPath();
        lng = 0.0f;
        float UpdateSecond = 0.0f;
        float UpdateStateSecond = 0.0f;
        float UpdateLengthLimit = 0.5f;
        float cooltime = 0.0f;
        float maxCooltime = UnityEngine.Random.Range(unpredictedActionCooltimeMin, unpredictedActionCooltimeMax);
        float CurrentDeadTime = 0.0f;
        maxCooltime = UnityEngine.Random.Range(10f, 25f);

        Move(destination, walkSpeed, true);
        while (true)
        {
            UpdateSecond += Time.deltaTime;
            UpdateStateSecond += Time.deltaTime;

            // The path is recomputed at most every 0.5 seconds; between updates the band logic
            // reuses the last lng.
            if (UpdateSecond > UpdateLengthLimit)
            {
                // The path runs from the player to this character, so lng is measured along the
                // walkable route, not in a straight line.
                if (UnityEngine.AI.NavMesh.CalculatePath(GameManager.instance.player.transform.position, this.transform.position, UnityEngine.AI.NavMesh.AllAreas, pathTest))
                {
                    UpdateSecond = 0.0f;
                    lng = 0.0f;
                    for (int i = 1; i < pathTest.corners.Length; ++i)
                        lng += ((pathTest.corners[i - 1] - pathTest.corners[i]).magnitude);
                }
                else
                {
                    // A failed path also resets the reshuffle timer and zeroes lng, so thresholds
                    // cannot change while no path exists and the band logic below is skipped.
                    UpdateSecond = 0.0f;
                    UpdateStateSecond = 0.0f;
                    lng = 0.0f;
                }
            }

            if (UpdateStateSecond > ChangeStateLimitTime)
            {
                UpdateStateSecond = 0.0f;
                this.ChangeAIStateRange();
                ChangeStateLimitTime = UnityEngine.Random.Range(ChangeStateMinLimitTime, ChangeStateMaxLimitTime);
            }


            // With no measured length, the frame does no band checks, no Move, no sight check and
            // no arrival check.
            if (lng == 0)
            {
                yield return null;
                continue;
            }
            bool IsDeathZone = false;
            // First band: when the player is not visible here, control falls through to Move and
            // the forward sight check below.
            if (LimitRange[0] > lng)
            {
                IsDeathZone = true;
                CurrentDeadTime = 0.0f;
                // Other coroutines are stopped before attacking, and this one ends with yield
                // break, so no walking step runs after the attack begins.
                if (IsPlayerVisibled(false))
                {
                    StopCoroutine("CoroutineLookback");
                    StopCoroutine("CoroutineAction");
                    if (actionNew != null) StopCoroutine(actionNew);
                    Global.soundManager.Stop("Eunmi_Crazy");

                    OnAttackPlayer();
                    yield break;
                }
            }
            else if (LimitRange[0] < lng && lng < LimitRange[1])
            {
                CurrentDeadTime = 0.0f;
                cooltime += Time.deltaTime;
                // The cooldown builds only while lng is in this band; after firing it is redrawn
                // between 10 and 25 seconds.
                if (cooltime > maxCooltime)
                {
                    Pause();
                    float Random = UnityEngine.Random.Range(10f, 25f);
                    maxCooltime = Random;
                    // Random.Range with int bounds excludes the maximum, so this is a 50/50 choice
                    // and the later Range(0, 3) is three equal outcomes: 0, 1 or 2, where 2 adds
                    // nothing.
                    int randomLookBack = UnityEngine.Random.Range(0, 2);
                    if (randomLookBack > 0 && false == IsDeathZone)
                    {
                        // Yielding a started coroutine waits for it to finish; CoroutineLookback
                        // itself ends by calling MoveTo(destination), which runs StopAll and
                        // starts a new CoroutineMove.
                        yield return StartCoroutine("CoroutineLookback", lookbackActions[0]);
                        randomLookBack = UnityEngine.Random.Range(0, 3);
                        if (randomLookBack == 0 && false == IsDeathZone)
                        {
                            int action = UnityEngine.Random.Range(0, unpredictedActions.Length);
                            // The handle is stored so the first-band attack branch can stop this
                            // animation if the player comes close.
                            yield return actionNew = StartCoroutine(CoroutineActionNew(unpredictedActions[action], true));
                        }
                        else if (randomLookBack == 1 && false == IsDeathZone)
                        {
                            yield return StartCoroutine("CoroutineLookback", lookbackActions[0]);
                        }
                    }
                    else if (false == IsDeathZone)
                    {
                        int action = UnityEngine.Random.Range(0, unpredictedActions.Length);
                        yield return StartCoroutine("CoroutineAction", unpredictedActions[action]);
                        randomLookBack = UnityEngine.Random.Range(0, 3);
                        if (randomLookBack == 0 && false == IsDeathZone)
                        {
                            yield return StartCoroutine("CoroutineLookback", lookbackActions[0]);
                        }
                        else if (randomLookBack == 1 && false == IsDeathZone && false == IsDeathZone)
                        {
                            int action2 = UnityEngine.Random.Range(0, unpredictedActions.Length);
                            yield return actionNew = StartCoroutine(CoroutineActionNew(unpredictedActions[action2], true));
                        }
                    }
                    // After the animations, the cooldown restarts from zero and walking resumes.
                    cooltime = 0.0f;
                    Resume();
                }
            }
            else if (LimitRange[1] < lng && lng < LimitRange[2])
            {
                CurrentDeadTime = 0.0f;
                //Running
            }
            else if (LimitRange[2] < lng && lng < LimitRange[3])
            {
                //Idle
                if (MoveState.Pause != moveState)
                    Pause();
                CurrentDeadTime += Time.deltaTime;
                if (CurrentDeadTime > DeadTime)
                {
                    UnityEngine.Vector3 diff = GameManager.instance.player.transform.position - this.transform.position;
                    UnityEngine.Vector3 dir = diff.normalized;

                    float sqrMagnitude = lng;
                    if (sqrMagnitude == 0)
                        sqrMagnitude = GameHelper.ProjectPlaneXZ(diff).sqrMagnitude;

                    // A dot product above 0.1 means the player lies within about 84 degrees of the
                    // facing direction.
                    bool front = (UnityEngine.Vector3.Dot(transform.forward, dir) > 0.1f);

                    bool casted = false;
                    RaycastHit hitInfo;
                    // The cast starts one unit above the character with radius 0.1 and reaches
                    // sightRange; it counts as sight only when the first collider hit belongs to
                    // the player object itself.
                    if (UnityEngine.Physics.SphereCast(this.transform.position + UnityEngine.Vector3.up, 0.1f, dir, out hitInfo, this.sightRange, layerMask))
                    {
                        casted = (hitInfo.collider.gameObject == GameManager.instance.player.gameObject);
                    }
                    if (front && casted)
                    {
                        navMeshAgent.enabled = true;
                        Global.soundManager.Stop("Eunmi_Crazy");
                        OnAttackPlayer();
                    }
                    else
                    {
                        GameManager.instance.player.TakeDamage(99999, UnityEngine.Vector3.zero);
                    }
                    CurrentDeadTime = 0;
                    yield break;
                }
            }

            else if (LimitRange[3] < lng)
            {
                CurrentDeadTime = 0.0f;
                GameManager.instance.UI.dyingMessageType = GameInterface.e_DyingMessageType.EunMiChase;
                GameManager.instance.player.TakeDamage(99999, UnityEngine.Vector3.zero);
                yield break;
            }
            Move(destination, walkSpeed);
            {
                UnityEngine.Vector3 diff = GameManager.instance.player.transform.position - this.transform.position;
                UnityEngine.Vector3 dir = diff.normalized;

                bool front = (UnityEngine.Vector3.Dot(transform.forward, dir) > 0.1f);

                bool casted = false;
                RaycastHit hitInfo;
                if (UnityEngine.Physics.SphereCast(this.transform.position + UnityEngine.Vector3.up, 0.1f, dir, out hitInfo, this.sightRange, layerMask))
                {
                    casted = (hitInfo.collider.gameObject == GameManager.instance.player.gameObject);
                }
                if (front && casted)
                {
                    Global.soundManager.Stop("Eunmi_Crazy");
                    OnAttackPlayer();
                    yield break;
                }
            }
            // On arrival, StopAll also stops this coroutine by name; the break ends it regardless.
            if (IsArrived())
            {
                StopAll();
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// This overload uses CoroutineAction, which can randomize playback speed; the two-argument one
    /// uses CoroutineActionNew and keeps its handle.
    /// </summary>
    public void PlayAnimation(string aniName)
    {
        if (isAttackPlayer)
            return;
        StopAll();
        StartCoroutine("CoroutineAction", aniName);
    }

    public void PlayAnimation(string aniName, bool IsSkippedIdle)
    {
        if (isAttackPlayer)
            return;
        StopAll();
        actionNew = StartCoroutine(CoroutineActionNew(aniName, IsSkippedIdle));
    }

    /// <summary>
    /// Only the "Stand6" request is acted on; any other name is ignored.
    /// </summary>
    public void TRG_PlayAnimation(EventTriggerMessage msg)
    {
        if (msg.strParam.Equals("Stand6"))
            PlayAnimation(msg.strParam);
    }

    /// <summary>
    /// Stand2, Stand3 and Stand6 snap straight to their state, while other names blend over 0.5
    /// seconds.
    /// </summary>
    IEnumerator CoroutineActionNew(string aniName, bool a_SkipIdle)
    {
        yield return null;

        if (aniName.Equals("Stand2") || aniName.Equals("Stand3") || aniName.Equals("Stand6"))
        {
            animator.Play(aniName);
        }
        else
        {
            animator.CrossFade(aniName, 0.5f);
        }
        NavMeshPath pathTest1 = new NavMeshPath();
        // Waiting until the animator has left Idle keeps the later loop, which ends on Idle, from
        // finishing before the animation has started.
        while (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            yield return null;
        }
        if (aniName.Equals("Stand2"))
            Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_2", "Eunmi_Crazy", transform.position);

        else if (aniName.Equals("Stand3"))
            Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_3", "Eunmi_Crazy", transform.position);
        else if (aniName.Equals("Stand6"))
            Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_6", "Eunmi_Crazy", transform.position);

        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            // If the path cannot be computed, lng keeps its previous value for the distance test.
            if (UnityEngine.AI.NavMesh.CalculatePath(GameManager.instance.player.transform.position, this.transform.position, UnityEngine.AI.NavMesh.AllAreas, pathTest1))
            {
                lng = 0.0f;
                for (int i = 1; i < pathTest1.corners.Length; ++i)
                    lng += ((pathTest1.corners[i - 1] - pathTest1.corners[i]).magnitude);
            }
            // A close player cuts the animation short; with a_SkipIdle set, the Idle blend is left
            // to whatever runs next.
            if (lng > 0 && lng < LimitRange[0])
            {
                animator.speed = 1.0f;
                if (!a_SkipIdle)
                    animator.CrossFade("Idle", 0.1f);
                break;
            }
            yield return null;
        }
        animator.speed = 1.0f;
    }
    IEnumerator CoroutineAction(string aniName)
    {
        yield return null;
        if (aniName.Equals("Stand2") || aniName.Equals("Stand3"))
        {
            if (aniName.Equals("Stand2"))
                Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_2", "Eunmi_Crazy", transform.position);

            else if (aniName.Equals("Stand3"))
                Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_3", "Eunmi_Crazy", transform.position);

            // The float overload gives a playback speed between 1 and 1.8, which is reset to 1
            // when the loop ends.
            float random = UnityEngine.Random.Range(1, 1.8f);
            animator.Play(aniName);
            animator.speed = random;
        }
        else if (aniName.Equals("Stand6"))
        {
            Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_6", "Eunmi_Crazy", transform.position);
            animator.Play(aniName);
        }
        else
        {
            animator.CrossFade(aniName, 0.5f);
        }

        NavMeshPath pathTest1 = new NavMeshPath();
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (UnityEngine.AI.NavMesh.CalculatePath(GameManager.instance.player.transform.position, this.transform.position, UnityEngine.AI.NavMesh.AllAreas, pathTest1))
            {
                lng = 0.0f;
                for (int i = 1; i < pathTest1.corners.Length; ++i)
                    lng += ((pathTest1.corners[i - 1] - pathTest1.corners[i]).magnitude);
            }
            if (lng > 0 && lng < LimitRange[0])
            {
                animator.speed = 1.0f;
                animator.CrossFade("Idle", 0.1f);
                break;
            }
            yield return null;
        }
        animator.speed = 1.0f;
    }
    public void Lookback(string aniName)
    {
        if (isAttackPlayer)
            return;
        StopAll();
        StartCoroutine("CoroutineLookback", aniName);
    }

    public void TRG_Lookback(EventTriggerMessage msg)
    {

    }
    /// <summary>
    /// Plays the look-back with a random blend of 0.1 to 1 second, waits 2 seconds, then for 2 more
    /// seconds tests sight with the facing reversed, so the check covers what lies behind the
    /// character.
    /// </summary>
    IEnumerator CoroutineLookback(string aniName)
    {
        animator.CrossFade(aniName, UnityEngine.Random.Range(0.1f, 1f));
        Global.soundManager.PlayAudioSFX("SFX_Char_Eunmi_Crazy_5", "Eunmi_Crazy", transform.position);
        yield return new WaitForSeconds(2.0f);
        float time = 0.0f;
        // Elapsed time is accumulated inside the condition, so the loop runs until the summed
        // frame times reach 2 seconds.
        while ((time += Time.deltaTime) < 2.0f)
        {
            if (IsPlayerVisibled(true))
            {
                UnityEngine.Vector3 diff = GameHelper.ProjectPlaneXZ(GameManager.instance.player.transform.position - this.transform.position);
                this.transform.rotation = UnityEngine.Quaternion.LookRotation(diff);

                animator.Play("Idle");
                Global.soundManager.Stop("Eunmi_Crazy");
                OnAttackPlayer();
                yield break;
            }
            yield return null;
        }

        animator.speed = 1.0f;
        NavMeshPath pathTest2 = new NavMeshPath();
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (UnityEngine.AI.NavMesh.CalculatePath(GameManager.instance.player.transform.position, this.transform.position, UnityEngine.AI.NavMesh.AllAreas, pathTest2))
            {
                lng = 0.0f;
                for (int i = 1; i < pathTest2.corners.Length; ++i)
                    lng += ((pathTest2.corners[i - 1] - pathTest2.corners[i]).magnitude);
            }
            if (lng > 0 && lng < LimitRange[0])
            {
                animator.CrossFade("Idle", 0.1f);
                break;
            }
            yield return null;
        }
        // Walking restarts toward the last destination; after an attack the isAttackPlayer guard
        // in MoveTo makes this call do nothing.
        MoveTo(destination);

    }

    /// <summary>
    /// The flag check makes the attack start only once; StopAll ends walking, actions and
    /// look-backs before the chase.
    /// </summary>
    public void OnAttackPlayer()
    {
        if (isAttackPlayer)
            return;
        isAttackPlayer = true;
        StopAll();
        StartCoroutine("CoroutineAttack");
    }
    /// <summary>
    /// Shows the knife, clears the action triggers, then each frame runs toward the player and
    /// remeasures lng until the distance drops below 0.7, at which point it plays the attack, turns
    /// the player to face it and deals 99999 damage after 0.5 seconds.
    /// </summary>
    IEnumerator CoroutineAttack()
    {
        GameObject knife = GameHelper.HardFindGameObject(gameObject, "EM_Knife_Item");
        if (knife != null)
            knife.SetActive(true);
        bool freezePlayer = false;
        NavMeshPath pathTest2 = new NavMeshPath();
        animator.ResetTrigger("Action2");
        animator.ResetTrigger("Action3");
        animator.ResetTrigger("Action4");
        animator.ResetTrigger("Action5");
        while (true)
        {
            Move(GameManager.instance.player.transform.position, runSpeed);
            if (UnityEngine.AI.NavMesh.CalculatePath(GameManager.instance.player.transform.position, this.transform.position, UnityEngine.AI.NavMesh.AllAreas, pathTest2))
            {
                lng = 0.0f;
                for (int i = 1; i < pathTest2.corners.Length; ++i)
                    lng += ((pathTest2.corners[i - 1] - pathTest2.corners[i]).magnitude);
            }
            if (navMeshAgent.hasPath)
            {


                float dist = lng;
                // When no path length is measured, the agent's remaining distance stands in.
                if (dist == 0)
                    dist = navMeshAgent.remainingDistance;


                // The freezePlayer flag makes the camera switch happen once, on first entering the
                // close range.
                if (!freezePlayer && dist < LimitRange[0])
                {
                    GameManager.instance.pointCamera.StartPointCameraToFree();
                    GameManager.instance.pointCamera.isVignetteEnable = false;
                    freezePlayer = true;
                }
                if (freezePlayer && GameManager.instance.pointCamera.camera.enabled)
                {
                    // Lerping by deltaTime times 8 closes about 13% of the remaining angle per
                    // frame at 60 frames per second.
                    GameManager.instance.pointCamera.transform.rotation = UnityEngine.Quaternion.Lerp(GameManager.instance.pointCamera.transform.rotation, UnityEngine.Quaternion.LookRotation(this.transform.position - GameManager.instance.player.transform.position), UnityEngine.Time.deltaTime * 8.0f);
                }
                this.transform.LookAt(GameManager.instance.player.transform.position);
                if (dist < 0.7f)
                {
                    this.Stop();
                    animator.CrossFade("Attack", 0.1f);
                    yield return new WaitForSeconds(0.5f);
                    GameManager.instance.player.transform.rotation = UnityEngine.Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(this.transform.position - GameManager.instance.player.transform.position));
                    GameManager.instance.player.TakeDamage(99999, UnityEngine.Vector3.zero);
                    break;
                }

            }

            yield return null;
        }
    }
    /// <summary>
    /// Returns true when the player is ahead and hit by the cast, when the cast hits and the player
    /// is within the first threshold, when the player is within half of sightRange and running, or
    /// moving upright with a cast hit, or when the player is within full sightRange, running and
    /// hit. isReversed tests behind instead of ahead.
    /// </summary>
    private bool IsPlayerVisibled(bool isReversed)
    {
        UnityEngine.Vector3 diff = GameManager.instance.player.transform.position - this.transform.position;
        UnityEngine.Vector3 dir = diff.normalized;

        // Distances are compared squared, using the path length when there is one and the flat
        // offset otherwise; with sightRange 5, the half and full limits are 6.25 and 25.
        float sqrMagnitude = lng * lng;
        if (sqrMagnitude == 0)
            sqrMagnitude = GameHelper.ProjectPlaneXZ(diff).sqrMagnitude;

        bool front = (UnityEngine.Vector3.Dot((isReversed) ? -transform.forward : transform.forward, dir) > 0.1f);

        bool casted = false;
        RaycastHit hitInfo;
        if (UnityEngine.Physics.SphereCast(this.transform.position + UnityEngine.Vector3.up, 0.1f, dir, out hitInfo, this.sightRange, layerMask))
        {
            casted = (hitInfo.collider.gameObject == GameManager.instance.player.gameObject);
        }
        if (front && casted)
        {
            return true;
        }
        // This is reached only when both the path length and the flat distance are zero; the 1.5
        // test then always passes, so the cast hit alone decides.
        if (sqrMagnitude == 0)
        {
            if (sqrMagnitude < GameHelper.Pow2(1.5f))
                if (casted) return true;
        }
        else if (GameHelper.Pow2(LimitRange[0]) >= sqrMagnitude)
            if (casted) return true;
        float HalfsightRangeSqr = GameHelper.Pow2(sightRange * 0.5f);
        float sightRangeSqr = GameHelper.Pow2(sightRange);
        if (sqrMagnitude < HalfsightRangeSqr)
        {
            if (GameManager.instance.player.isRun) return true;
            if (casted && GameManager.instance.player.isMoving && GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing) return true;
        }
        if (sqrMagnitude < sightRangeSqr)
        {
            if (casted && GameManager.instance.player.isRun) return true;
        }
        return false;
    }

    /// <summary>
    /// maxDistance and the floor check apply only when lng is 0; after that, a zero lng always
    /// passes the final test when LimitRange[3] is positive.
    /// </summary>
    public bool IsPlayerInRange(float maxDistance)
    {
        if (lng == 0)
        {
            float currentFloor = GameHelper.GetCurrentFloor(transform.position);
            if (currentFloor != GameManager.instance.player.GetCurrentFloor())
                return false;

            float sqrMagnitude = GameHelper.ProjectPlaneXZ(GameManager.instance.player.transform.position - this.transform.position).sqrMagnitude;
            if (sqrMagnitude > GameHelper.Pow2(maxDistance))
                return false;
        }
        if (LimitRange[3] > lng)
        {
            return true;
        }
        return false;
    }
    public void TRG_IsPlayerInRange(EventTriggerMessage msg)
    {
        // The trigger result is 0 when the player is in range and 1 otherwise.
        msg.result = (IsPlayerInRange(msg.floatParam) ? 0 : 1);
    }
    public override void OnPlaySound(string sndName)
    {
        if (sndName.Contains("footstep"))
        {
            if (this.footAudioComponent == null)
            {
                base.OnPlaySound("SFX_Footstep_Wood_F_Shoes_R");
            }
            else
            {
                FootAudioType type = FootAudioType.Stone;

                FootDir dir = FootDir.Left;

                // Footstep names are split on underscores: "footstep_L" steps left, any other
                // second token steps right, and a name with no underscore is logged and dropped.
                string[] tokens = sndName.Split('_');
                if (tokens.Length == 1)
                {
                    Utils.WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
                    return;
                }
                if (tokens[1] == "L")
                    dir = FootDir.Left;
                else
                    dir = FootDir.Right;
                // A zone trigger with a material decides the surface sound; otherwise the current
                // map's type does.
                if (null != zoneTrigger && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
                {
                    type = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
                }
                else
                {
                    type = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
                }

                footAudioComponent.PlayAudio(dir, type, transform.position, true, isRun, false);
            }
        }
        else
        {
            base.OnPlaySound(sndName);
        }
    }
}
