/*
 * Drives an AI character over the navigation mesh with a small state machine run once per frame by
 * a coroutine. Move stores a destination and sets the Move state with a Repathing path status. The
 * coroutine then calls SetDestination, waits for the path, retries incomplete paths, and stops
 * once the agent holds no path, turning to a stored heading if asked. Stop, Pause and Resume
 * change the state and the isMoving and isRun flags directly, and the agent stays disabled
 * whenever the character is stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using Utils;

public class AICharacterBehaviour : CharacterBehaviour
{
    /// <summary>
    /// Path progress while moving: Repathing requests a path, Pending waits for it, and Complete
    /// follows it until the agent has no path left.
    /// </summary>
    protected enum PathStatus { None, Repathing, Pending, Complete }
	public enum MoveState { Stop, Move, Pause }

    protected NavMeshAgent navMeshAgent;

    public MoveState moveState { get; protected set; }
    protected PathStatus pathStatus;

    /// <summary>
    /// Yaw in degrees to face on arrival, used only when isRotateAtDestination is set by the
    /// three-argument Move.
    /// </summary>
    protected float destRotation;
    protected Vector3 destPosition = Vector3.zero;
    protected bool isRotateAtDestination;



    public NavMeshAgent GetNavMeshAgengt()
    {
        return navMeshAgent;
    }

    public override void OnAwake()
    {
        base.OnAwake();

        navMeshAgent = GetComponent<NavMeshAgent>();
        if (navMeshAgent == null)
        {
            WDLogger.LogError("ERROR : Not exist NavMeshAgent component.");
            return;
        }

        navMeshAgent.enabled = false;
        moveState = MoveState.Stop;
    }

    public override void OnEnabled()
    {
        base.OnEnabled();

        if (navMeshAgent != null)
        {
            navMeshAgent.enabled = false;

        }
        moveState = MoveState.Stop;
        pathStatus = PathStatus.None;

        // Seeding the destination with the current position makes a later non-instant Move to the
        // same point return without moving.
        destPosition = transform.position;
        destRotation = transform.eulerAngles.y;
        isRotateAtDestination = false;

        StartCoroutine("CoroutineUpdateMove");
    }

    public override void OnDisabled()
    {
        base.OnDisabled();

        if (navMeshAgent != null)
        {
            navMeshAgent.enabled = false;
        }
        moveState = MoveState.Stop;
        pathStatus = PathStatus.None;
    }

    public override void OnLoadedMesh(GameObject meshObject)
    {
        base.OnLoadedMesh(meshObject);

        if (headTracer != null)
        {
            this.headTracer.enabled = true;
        }
    }

    public void Move(Vector3 position, float speed)
    {
        Move(position, speed, false);
    }

    public void Move(Vector3 position, float speed, bool instant)
    {
        if (navMeshAgent == null)
            return;
        // A repeat request for the current destination is ignored unless instant forces a fresh
        // path.
        if (!instant && position == destPosition)
            return;

        // A speed near zero means walk speed and Infinity means run speed; any other value is used
        // as given.
        navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : (speed == Mathf.Infinity ? runSpeed : speed);
        navMeshAgent.enabled = true;

        moveState = MoveState.Move;
        pathStatus = PathStatus.Repathing;

        destPosition = position;
        isRotateAtDestination = false;

        isMoving = true;
        // Running means any speed above the midpoint of walk and run speed: with walkSpeed 2 and
        // runSpeed 6 the cutoff is 4, so 5 runs and 3 walks.
        isRun = (navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed);

    }

    /// <summary>
    /// Also turns to rotation on arrival; with no instant option, a request for the current
    /// destination is always ignored.
    /// </summary>
    public void Move(Vector3 position, float rotation, float speed)
    {
        if (navMeshAgent == null || position == destPosition)
            return;

        navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : (speed == Mathf.Infinity ? runSpeed : speed);
        navMeshAgent.enabled = true;

        moveState = MoveState.Move;
        pathStatus = PathStatus.Repathing;

        destPosition = position;
        destRotation = rotation;
        isRotateAtDestination = true;

        isMoving = true;
        isRun = (navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed);

    }

    public void Stop()
    {
        if (navMeshAgent == null)
            return;

        // The coroutine's Stop case keeps the agent disabled on later frames.
        navMeshAgent.enabled = false;

        moveState = MoveState.Stop;

        isMoving = false;
        isRun = false;
    }

    public void Pause()
    {
        // Only an enabled agent, meaning one that is moving or paused, can be paused.
        if (navMeshAgent == null || !navMeshAgent.enabled)
            return;

        // Speed drops to walk speed, so the path continues at walking pace after Resume.
        navMeshAgent.speed = walkSpeed;
        navMeshAgent.Stop();

        moveState = MoveState.Pause;

        isMoving = false;
        isRun = false;
    }

    public void Resume()
    {
        if (navMeshAgent == null || !navMeshAgent.enabled)
            return;

        navMeshAgent.Resume();

        moveState = MoveState.Move;

        isMoving = true;
        isRun = (navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed);
    }

    IEnumerator CoroutineUpdateMove()
    {
        yield return null;

        if (navMeshAgent == null)
            yield break;

        while (true)
        {
            // Nothing is processed until loading finishes, so earlier Move requests wait in their
            // Repathing state.
            if (!GameManager.isLoadingComplete)
            {
                yield return null;
                continue;
            }

            switch (moveState)
            {
                case MoveState.Stop:
                    navMeshAgent.enabled = false;
                    isMoving = false;
                    isRun = false;
                    break;

                case MoveState.Move:
                    switch (pathStatus)
                    {
                        case PathStatus.None:
                            break;

                        case PathStatus.Repathing:
                            // SetDestination is called once per Repathing; later frames poll
                            // pathPending instead.
                            navMeshAgent.SetDestination(destPosition);
                            pathStatus = PathStatus.Pending;
                            break;

                        case PathStatus.Pending:
                            // A partial or invalid path returns to Repathing, so an unreachable
                            // target is requested again every other frame.
                            if (!navMeshAgent.pathPending)
                               pathStatus = navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete ? PathStatus.Complete : PathStatus.Repathing;
                            break;
                        case PathStatus.Complete:
                            // Arrival is taken as the agent no longer holding a path.
                            if (!navMeshAgent.hasPath)
                            {
                                moveState = MoveState.Stop;
                                pathStatus = PathStatus.None;

                                isMoving = false;
                                isRun = false;

                                navMeshAgent.Stop();
                                navMeshAgent.enabled = false;

                                if (isRotateAtDestination)
                                {
                                    // The turn lasts 0.5 seconds, blending from the current
                                    // rotation toward the target yaw; at t 0.25 it is halfway. The
                                    // loop yields inside this coroutine, so a Move issued during
                                    // the turn waits until it ends.
                                    float t = 0;
                                    Quaternion start = transform.rotation;
                                    Quaternion end = Quaternion.Euler(0, destRotation, 0);

                                    while ((t += Time.deltaTime) < 0.5f)
                                    {
                                        transform.rotation = Quaternion.Lerp(start, end, Mathf.Min(t / 0.5f, 1f));
                                        yield return null;
                                    }
                                    transform.rotation = end;
                                }
                            }
                            break;
                    }

                    break;

                case MoveState.Pause:
                    isMoving = false;
                    isRun = false;
                    break;
            }

            yield return null;
        }
    }

    public bool IsArrived()
    {
        return IsArrived(navMeshAgent.stoppingDistance);
    }

    /// <summary>
    /// Stopped characters, or those with no path request, count as arrived. A moving one counts
    /// only once its path is Complete and the remaining distance is under distance, so Repathing
    /// and Pending always return false.
    /// </summary>
    public bool IsArrived(float distance)
    {
        if (moveState == MoveState.Stop || pathStatus == PathStatus.None)
            return true;

        if (pathStatus == PathStatus.Complete && navMeshAgent.remainingDistance < distance)
            return true;

        return false;
    }

    public override void OnCinemaEvent(bool enable)
    {
        base.OnCinemaEvent(enable);

        // Entering a cinema event clears the movement flags and the matching animator parameters
        // at once, but leaves moveState unchanged.
        if (enable && animator != null && gameObject.activeInHierarchy)
        {
            isMoving = false;
            isRun = false;
            animator.SetBool("isMoving", false);
            animator.SetBool("isRun", false);
        }
    }
}
