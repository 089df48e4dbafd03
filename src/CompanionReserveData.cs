/*
 * Holds a companion's saved setup on a game object and applies it once loading has finished.
 * Update polls GameManager each frame; when loading is complete, it creates the companion from
 * dataName, then restores remaining waypoints, reaction counts and the saved pose. The component
 * then destroys itself, so the restore runs once.
 */
using UnityEngine;

public class CompanionReserveData : MonoBehaviour
{
    // 넘겨받을 그룹이름
    public string dataName = null;

    // 멈춤 여부
    public bool paused = false;

    // 오브젝트 위치
    public Vector3 position = Vector3.zero;
    public Quaternion rotation = Quaternion.identity;

    // 남은 경유지
    public int waypoints = 0;

    // 남은 반응체크
    public int touchReactions = 0;
    public int crawlingTouchReactions = 0;
    public int arrivalReactions = 0;
    public int closeReactions = 0;
    public int triggerReactions = 0;

    void Update()
    {
        if (GameManager.instance != null && GameManager.isLoadingComplete)
        {
            Companion kCompanion = Companion.AddCompanion(this.gameObject, dataName, paused);
            if (kCompanion != null)
            {
                kCompanion.SetRemainWaypoint(waypoints);
                kCompanion.SetRemainReaction(touchReactions, crawlingTouchReactions, arrivalReactions, closeReactions, triggerReactions);
            }

            // The saved pose is applied even when AddCompanion returns null.
            gameObject.transform.position = position;
            gameObject.transform.rotation = rotation;
            Destroy(this);
        }
    }
}
