/*
 * Switches a door's NavMeshObstacle so navigation avoids the door while it stands open. The
 * obstacle starts disabled. A "door_obstacle_acitve" event carries a bool that turns tracking on
 * or off and sets the obstacle at once. While tracking is on, Update enables the obstacle only
 * when the door is open and not busy.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshObstacle))]
public class DoorObstacle : MonoBehaviour
{
    private NavMeshObstacle mNavMeshObstacle;
    [SerializeField] private DoorBehaviour m_DoorBehaviour;
    private bool isUpdate;

    private void Awake()
    {
        mNavMeshObstacle = GetComponent<NavMeshObstacle>();
        mNavMeshObstacle.enabled = false;
    }

    private void OnEnable()
    {
        // Subscribing only while enabled, so a disabled door ignores the event.
        EventDispatcher.AddEventListener("door_obstacle_acitve", UpdateObstacle);
    }

    private void OnDisable()
    {
        EventDispatcher.RemoveEventListener("door_obstacle_acitve", UpdateObstacle);
    }

    void UpdateObstacle(EventObject eventObject)
    {
        isUpdate = (bool)eventObject.Data;
        if (isUpdate && m_DoorBehaviour.isOpened)
        {
            mNavMeshObstacle.enabled = true;
        }
        else
        {
            mNavMeshObstacle.enabled = false;
        }
    }

    void Update()
    {
        if (isUpdate)
        {
            mNavMeshObstacle.enabled = (m_DoorBehaviour.isOpened && !m_DoorBehaviour.isBusy);
        }
    }
}
