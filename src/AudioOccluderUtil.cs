/*
 * Static raycast helpers that test whether the straight path between two positions is blocked. A
 * hit blocks only if the struck object has an AudioOccluder; CheckOccluders instead returns the
 * raw hit count. The array variants fill a buffer supplied by the caller, so its length caps how
 * many hits are seen.
 */
using UnityEngine;

public class AudioOccluderUtil
{
    public static int CheckOccluders(Vector3 start, Vector3 end, float distance, int layerMask, float drawLineDuration, ref RaycastHit[] hitArr)
    {
        Vector3 dir = (end - start).normalized;
        Ray ray = new Ray(start, dir);

        //壁判定取得.
        int hitCounter = Physics.RaycastNonAlloc(ray, hitArr, distance, layerMask);

        return hitCounter;
    }

    /// <summary>
    /// Linecast reports only the first hit, so a non-occluder in front hides any AudioOccluder
    /// behind it and the result is false.
    /// </summary>
    public static bool CheckOccluder(Vector3 start, Vector3 end, int layerMask, float drawLineDuration, out RaycastHit hit)
    {
        //壁判定取得.
        bool isOccluded = Physics.Linecast(start, end, out hit, layerMask);
        if (isOccluded)
        {
            //障害物コンポーネントを持っている場合のみ遮蔽とする.
            isOccluded = (!hit.transform.GetComponent<AudioOccluder>()) ? false : true;
        }

        return isOccluded;
    }

    public static void DebugDrawLine(Vector3 start, Vector3 end, bool occluded, float drawLineDuration)
    {
    }

    public static bool CheckOccluder(Vector3 start, Vector3 end, int layerMask, float drawLineDuration, ref RaycastHit[] hitArr)
    {
        Vector3 dir = (end - start).normalized;

        Ray ray = new Ray(start, dir);

        // The ray reaches exactly to end, unlike CheckOccluders, which casts as far as the given
        // distance.
        float distance = (end - start).magnitude;

        //壁判定取得.
        int hitCounter = Physics.RaycastNonAlloc(ray, hitArr, distance, layerMask);

        bool isOccluded = false;
        for (int i=0; i< hitCounter; ++i)
        {
            if (hitArr[i].transform.GetComponent<AudioOccluder>())
            {
                isOccluded = true;
                break;
            }
        }


        return isOccluded;
    }
}
