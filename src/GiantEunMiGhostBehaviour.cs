/*
 * Drives a giant ghost that drifts between puzzle waypoints and, when the player is exposed in a
 * safety zone, chases the player and sends shadow ghosts after them. Event callbacks switch
 * phases: OnStart gathers waypoints and shadows and starts two coroutines, one that moves the
 * ghost toward WayPoint and decides pursuit, and one that picks WayPoint. Z_ZoneEnter replaces
 * both coroutines with a Z-zone pair that uses its own waypoints and shadows, and OnEnd stops
 * everything. The coroutines share WayPoint, ZZoneWayPoint, bIsPursuit and PlayerEnterZone, which
 * OnPlayerSafetyZoneEnter updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiantEunMiGhostBehaviour : MonoBehaviour
{
    public GameObject EunMi; //이거 건들지마셈

    public GameObject WayPointGroup;
    public GameObject ZWayPoint;
    private Transform ZZoneWayPoint;

    private List<GiantGhostEunMiPuzzlePoint> ListWayPoint = new List<GiantGhostEunMiPuzzlePoint>();
    private List<Transform> Z_ZoneListWayPoint = new List<Transform>();
    private GiantGhostEunMiPuzzlePoint WayPoint;
    public GameObject GhostShadowGroup;
    public GameObject zZoneGhostShadowGroup;
    public GameObject EndZoneGhostShadowGroup;
    private List<GhostShadowBehaviour> ListGhostShadow = new List<GhostShadowBehaviour>();
    /// <summary>
    /// Holds the last zone passed to OnPlayerSafetyZoneEnter; nothing here clears it when the
    /// player leaves.
    /// </summary>
    private GhostGiantEunMiPuzzleSafetyzoneBehaviour PlayerEnterZone;
    /// <summary>
    /// True while chasing. It is set by a matching Danger zone, by a matching Safe zone with the
    /// player standing, or by Z_ZoneEnter, and both waypoint coroutines read it.
    /// </summary>
    private bool bIsPursuit;
    public float GhostShadowSpeed = 0.3f;
    public float GhostAttackRange = 1.0f;
    public float GhostShadwoDamage = 30.0f;
    /// <summary>
    /// Seconds between random waypoint changes while the ghost is not chasing.
    /// </summary>
    private float MAX_TIME = 3f;
    /// <summary>
    /// Compared against a squared distance, so a value of 10 means a radius of about 3.16 units.
    /// </summary>
    public float MaxTargetDistante = 10.0f;
    public float PursuitTime = 3.0f;
    public float Breath = -40f;
    public float Damage = 10.0f;
    /// <summary>
    /// Local offset (0, -29, -2.5), set in OnStart and reapplied to ChoiEunMi_Gaint on every frame
    /// that a waypoint exists.
    /// </summary>
    private Vector3 EunMiPos = new Vector3();
    private bool ZzoneEnter;
    public GameObject ChoiEunMi_Gaint;
    private Animator animator;
    public LookAtEye lookAtEye;
    /// <summary>
    /// Starts false, so StartLookAt does nothing until EndLookAt has run once.
    /// </summary>
    private bool isIdle;

    /// <summary>
    /// Fills the lists that the coroutines read. Shadows must be active when gathered, since
    /// GetComponentsInChildren skips inactive objects by default; they are then hidden until
    /// GhostShadowSpawn shows them.
    /// </summary>
    public void OnStart(EventTriggerMessage message)
    {
        if (WayPointGroup != null)
        {
            GiantGhostEunMiPuzzlePoint[] way = WayPointGroup.gameObject.GetComponentsInChildren<GiantGhostEunMiPuzzlePoint>();
            foreach (GiantGhostEunMiPuzzlePoint WayPointList in way)
            {
                ListWayPoint.Add(WayPointList);
            }
        }

        if (GhostShadowGroup != null)
        {
            GhostShadowBehaviour[] group = GhostShadowGroup.gameObject.GetComponentsInChildren<GhostShadowBehaviour>();
            foreach (GhostShadowBehaviour GhostShadow in group)
            {
                ListGhostShadow.Add(GhostShadow);
                GhostShadow.gameObject.SetActive(false);
            }
        }

        ZzoneEnter = false;
        // Started by name so StopAllCoroutines in Z_ZoneEnter and OnEnd can end them, and so the
        // Z-zone versions can be started the same way.
        StartCoroutine("CoroutineUpdate");
        StartCoroutine("CoroutineUpdateWaypoint");
        EunMiPos.x = 0;
        EunMiPos.y = -29;
        EunMiPos.z = -2.5f;

        animator = ChoiEunMi_Gaint.GetComponent<Animator>();

        if (lookAtEye == null && EunMi) lookAtEye = EunMi.GetComponent<LookAtEye>();
        if (lookAtEye) lookAtEye.target = GameManager.currentCamera.transform;

        // The key includes the instance id so that each instance's wind sound can be stopped on
        // its own in OnEnd and OnDisable; this line needs lookAtEye and its first eye to be set.
        Global.soundManager.PlayAudioSFX("SFX_Ghost_GiantEunmi_Wind", "SFX_Ghost_GiantEunmi_Wind" + GetInstanceID(), lookAtEye.eyes[0].transform.gameObject);
        
        
    }

    /// <summary>
    /// Spawns the end-zone shadows with this object's tuning values but does not add them to
    /// ListGhostShadow, so the coroutines never retarget them; eye tracking is switched off.
    /// </summary>
    public void EndZoneEnter(EventTriggerMessage message)
    {
        if (EndZoneGhostShadowGroup != null)
        {
            GhostShadowBehaviour[] group = EndZoneGhostShadowGroup.gameObject.GetComponentsInChildren<GhostShadowBehaviour>();
            foreach (GhostShadowBehaviour GhostShadow in group)
            {
                GhostShadow.PursuitTime = PursuitTime;
                GhostShadow.Breath = Breath;
                GhostShadow.Damage = Damage;
                GhostShadow.GhostShadowSpawn();
            }
            lookAtEye.isRunning = false;
        }
    }

    public void Z_ZoneEnter(EventTriggerMessage message)
    {
        // Ends CoroutineUpdate, CoroutineUpdateWaypoint and any pending DelayAttackAudioPlay
        // before the shadow list is swapped.
        StopAllCoroutines();

        for (int i = 0; i < ListGhostShadow.Count; ++i)
        {
            ListGhostShadow[i].ShadowDestroy();
        }

        GhostShadowGroup.gameObject.SetActive(false);

        ListGhostShadow.Clear();

        if (zZoneGhostShadowGroup != null)
        {
            // Z-zone shadows are hidden here and shown again by GhostShadowSpawn below.
            GhostShadowBehaviour[] group = zZoneGhostShadowGroup.gameObject.GetComponentsInChildren<GhostShadowBehaviour>();
            foreach (GhostShadowBehaviour GhostShadow in group)
            {
                GhostShadow.gameObject.SetActive(false);
                ListGhostShadow.Add(GhostShadow);
            }
        }

        GhostShadowSpawn();
        bIsPursuit = true;

        for (int i = 0; i < ListGhostShadow.Count; ++i)
        {
            ListGhostShadow[i].SetTargeting();
        }

        StartLookAt();
        animator.SetBool("isAttack", true);

        ListWayPoint.Clear();
        if (WayPointGroup != null)
        {
            // GetComponentsInChildren includes ZWayPoint's own transform, so the group root is
            // also a candidate waypoint.
            Transform[] way = ZWayPoint.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform WayPointList in way)
            {
                Z_ZoneListWayPoint.Add(WayPointList);
            }
        }
        // Setting ZzoneEnter makes the restarted CoroutineUpdate take its Z-zone branch.
        ZzoneEnter = true;
        StartCoroutine("CoroutineUpdateZZoneWaypoint");
        StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        StopAllCoroutines();
        if (lookAtEye) lookAtEye.isRunning = false;
        ListGhostShadow.Clear();
        ListWayPoint.Clear();

        Global.soundManager.StopAudioSFX("SFX_Ghost_GiantEunmi_Wind" + GetInstanceID(), true);
    }

    private void OnDisable()
    {
        Global.soundManager.StopAudioSFX("SFX_Ghost_GiantEunmi_Wind" + GetInstanceID(), true);
        Global.soundManager.StopAudioSFX("SFX_Ghost_GiantEunmi_Look_1" + GetInstanceID(), true);
    }

    /// <summary>
    /// Copies the tuning values onto each listed shadow, activates its object and then spawns it.
    /// </summary>
    public void GhostShadowSpawn()
    {
        for (int i = 0; i < ListGhostShadow.Count; ++i)
        {
            ListGhostShadow[i].PursuitTime = PursuitTime;
            ListGhostShadow[i].Breath = Breath;
            ListGhostShadow[i].Damage = Damage;
            ListGhostShadow[i].gameObject.SetActive(true);
            ListGhostShadow[i].GhostShadowSpawn();
        }
    }

    /// <summary>
    /// Acts only when idle. It stops the look sound and starts DelayAttackAudioPlay by name so that
    /// EndLookAt can cancel it.
    /// </summary>
    void StartLookAt()
    {
        if (!isIdle) return;

        isIdle = false;
        if (lookAtEye) lookAtEye.isRunning = true;

        Global.soundManager.StopAudioSFX("SFX_Ghost_GiantEunmi_Look_1" + GetInstanceID(), true);
        StartCoroutine("DelayAttackAudioPlay");
    }

    /// <summary>
    /// Polls once per frame until the ghost is within 1 unit of WayPoint (a squared distance of 1),
    /// then plays the attack sound once.
    /// </summary>
    IEnumerator DelayAttackAudioPlay()
    {
        // 공격 사운드 위칠 도달할 때 까지 기다림
        while ((WayPoint.transform.position - EunMi.transform.position).sqrMagnitude > 1.0f)  // 1.0나 0.3 이나 별 차이가 없다. 근데 sqr 사용한다.
        {
            yield return null;
        }

        // 공격 사운드 재생
        if (lookAtEye)
            Global.soundManager.PlayAudioSFX("SFX_Ghost_GiantEunmi_Attack", "SFX_Ghost_GiantEunmi_Attack" + GetInstanceID(), lookAtEye.eyes[0].transform.gameObject);

        yield return null;
    }

    /// <summary>
    /// Stops eye tracking, plays the look sound and cancels any pending attack sound, so a chase
    /// that ends before the ghost arrives plays no attack sound.
    /// </summary>
    void EndLookAt()
    {
        if (isIdle) return;

        if (lookAtEye) lookAtEye.isRunning = false;

        if (lookAtEye)
            Global.soundManager.PlayAudioSFX("SFX_Ghost_GiantEunmi_Look_1", "SFX_Ghost_GiantEunmi_Look_1" + GetInstanceID(), lookAtEye.eyes[0].transform.gameObject);

        StopCoroutine("DelayAttackAudioPlay");
        isIdle = true;
    }

    /// <summary>
    /// Loops every frame starting one frame after launch. Outside MainBuilding2, the ghost is shown
    /// only while a waypoint exists.
    /// </summary>
    private IEnumerator CoroutineUpdate()
    {
        yield return null;

        while (true)
        {
            if (Global.playerInfo.mapID != MapType.MainBuilding2)
            {
                EunMi.SetActive(WayPoint != null);
            }


            if (ZzoneEnter == false)
            {
                if (bIsPursuit)
                {
					// Drops the chase when there is no waypoint, the waypoint's TriggerIndex
					// differs from the zone's, the player in a Safe zone is not standing, or the
					// zone is Perfect. In this branch bIsPursuit only becomes true after a zone
					// has been set, so PlayerEnterZone is not null here.
					if (WayPoint == null || WayPoint.TriggerIndex != PlayerEnterZone.TriggerIndex || (PlayerEnterZone.safetyType == GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Safe && GameManager.instance.player.standingState != PlayerBehaviour.StandingState.Standing) || PlayerEnterZone.safetyType == GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Perfect)
					
					{
                        bIsPursuit = false;
                    }
                }

                if (WayPoint != null)
                {
                    if (ChoiEunMi_Gaint != null)
                    {
                        ChoiEunMi_Gaint.transform.localPosition = EunMiPos;
                    }

                    // A Lerp factor of deltaTime * 2 closes a fixed share of the remaining gap
                    // each frame, about 3.3 percent at 60 fps, so the ghost eases toward the point
                    // without ever quite reaching it.
                    EunMi.transform.position = Vector3.Lerp(EunMi.transform.position, WayPoint.transform.position, Time.deltaTime * 2f);
                    EunMi.transform.rotation = Quaternion.Lerp(EunMi.transform.rotation, WayPoint.transform.rotation, Time.deltaTime * 2f);

                    // Runs on every idle frame; the isIdle guard in EndLookAt keeps its sound from
                    // replaying.
                    if (bIsPursuit == false)
                    {
                        EndLookAt();
                        animator.SetBool("isAttack", false);
                    }

                    // A chase starts only when the ghost's waypoint shares the zone's TriggerIndex
                    // and the zone is Danger, or Safe with the player standing; a Perfect zone
                    // never starts one.
                    if (PlayerEnterZone != null && WayPoint.TriggerIndex == PlayerEnterZone.TriggerIndex)
                    {
                        if (PlayerEnterZone.safetyType == GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Safe && GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing)
                        {
                            StartLookAt();
                            animator.SetBool("isAttack", true);
                            bIsPursuit = true;
                            for (int i = 0; i < ListGhostShadow.Count; ++i)
                            {
                                // Only active shadows whose squared distance to the player is
                                // under MaxTargetDistante are sent after the player.
                                if ((GameManager.instance.player.transform.position - ListGhostShadow[i].transform.position).sqrMagnitude < MaxTargetDistante && ListGhostShadow[i].gameObject.activeSelf == true)
                                {
                                    ListGhostShadow[i].SetTargeting();
                                }
                            }
                        }
                        else if (PlayerEnterZone.safetyType == GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Danger)
                        {
                            StartLookAt();
                            animator.SetBool("isAttack", true);
                            bIsPursuit = true;
                            for (int i = 0; i < ListGhostShadow.Count; ++i)
                            {
                                if ((GameManager.instance.player.transform.position - ListGhostShadow[i].transform.position).sqrMagnitude < MaxTargetDistante && ListGhostShadow[i].gameObject.activeSelf == true)
                                {
                                    ListGhostShadow[i].SetTargeting();
                                }
                            }
                        }
                    }
                }

                yield return null;
            }
            else
            {
                // In the Z zone the ghost follows ZZoneWayPoint, and every active shadow is
                // retargeted on each pass with no distance limit. Once ZZoneWayPoint is set the
                // loop yields twice per pass, so this body runs every second frame.
                if (ZZoneWayPoint != null)
                {
                    EunMi.transform.position = Vector3.Lerp(EunMi.transform.position, ZZoneWayPoint.transform.position, Time.deltaTime * 2f);
                    EunMi.transform.rotation = Quaternion.Lerp(EunMi.transform.rotation, ZZoneWayPoint.transform.rotation, Time.deltaTime * 2f);
                    for (int i = 0; i < ListGhostShadow.Count; ++i)
                    {
                        if (ListGhostShadow[i].gameObject.activeSelf == true)
                        {
                            ListGhostShadow[i].SetTargeting();
                        }
                    }

                    yield return null;
                }

                yield return null;
            }
        }
    }
    /// <summary>
    /// Checks one waypoint per frame, so a full scan takes as many frames as there are waypoints,
    /// and WayPoint changes only when the scan ends, even if the chase stops midway. If no waypoint
    /// is on the player's floor the result is null, which hides the ghost and ends the chase.
    /// </summary>
    IEnumerator CoroutineUpdateWaypoint()
    {
        yield return null;

        // The player's transform is fetched once and reused for every scan.
        Transform target = GameManager.instance.player.transform;
        float fTime = 0f;
        int MaxCount = ListWayPoint.Count;
        GiantGhostEunMiPuzzlePoint next = null;
        float dist;
        Vector3 diff = Vector3.zero;
        float maxDist;

        while (true)
        {
            if (bIsPursuit)
            {
                next = null;
                maxDist = float.PositiveInfinity;

                for (int i = 0; i < ListWayPoint.Count; ++i)
                {
					if (GameHelper.GetCurrentFloor(ListWayPoint[i].transform.position) == GameManager.instance.player.GetCurrentFloor())
					{
						diff = target.position - ListWayPoint[i].transform.position;
						diff.y = 0f;
						dist = diff.sqrMagnitude;
						// Height is ignored because y is zeroed, and only waypoints on the
						// player's floor count; the first one found on that floor is always taken
						// as the starting best.
						if (next == null || dist < maxDist)
						{
							next = ListWayPoint[i];
							maxDist = dist;
						}
					}
                    yield return null; // 매 프레임에서 비교
                }

                WayPoint = next;
                yield return null;
            }
            else
            {
                // Idle wandering: once more than 3 seconds have built up, a random waypoint is
                // chosen (the integer Random.Range excludes its upper bound) and the timer
                // restarts. The timer only grows while the ghost is not chasing, and it keeps its
                // value across a chase.
                fTime += Time.deltaTime;
                if (fTime > MAX_TIME && ListWayPoint.Count > 0)
                {
                    int RandomWayPoint = UnityEngine.Random.Range(0, ListWayPoint.Count);
                    WayPoint = ListWayPoint[RandomWayPoint];
                    fTime = 0f;
                }

                yield return null;
            }
        }
    }

    /// <summary>
    /// Runs the same nearest-waypoint scan as CoroutineUpdateWaypoint over the Z-zone transforms
    /// and writes ZZoneWayPoint; when not chasing, it only waits.
    /// </summary>
    IEnumerator CoroutineUpdateZZoneWaypoint()
    {
        yield return null;

        Transform target = GameManager.instance.player.transform;
        int MaxCount = Z_ZoneListWayPoint.Count;
        Transform next = null;
        float dist;
        Vector3 diff = Vector3.zero;
        float maxDist;

        while (true)
        {
            if (bIsPursuit)
            {
                next = null;
                maxDist = float.PositiveInfinity;

                for (int i = 0; i < Z_ZoneListWayPoint.Count; ++i)
                {
					if (GameHelper.GetCurrentFloor(Z_ZoneListWayPoint[i].transform.position) == GameManager.instance.player.GetCurrentFloor())
					{
						diff = target.position - Z_ZoneListWayPoint[i].transform.position;
						diff.y = 0f;
						dist = diff.sqrMagnitude;
						if (next == null || dist < maxDist)
						{
							next = Z_ZoneListWayPoint[i];
							maxDist = dist;
						}
					}
                    yield return null; // 매 프레임에서 비교
                }

                ZZoneWayPoint = next;
                yield return null;

            }
            else yield return null;
        }
    }

    /// <summary>
    /// A null zone is ignored, so the previous zone stays in effect.
    /// </summary>
    public void OnPlayerSafetyZoneEnter(GhostGiantEunMiPuzzleSafetyzoneBehaviour zone)
    {
        if (zone != null)
        {
            PlayerEnterZone = zone;
        }
    }
}
