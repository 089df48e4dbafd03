/*
 * A companion that turns back to the direction it faced at initialisation after something else has
 * turned it. RestoreDirection and CancelRestoreDirection start and stop the turning coroutine by
 * name; the animator state behaviours reach them through SendMessageUpwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CompanionWait : Companion
{
    Vector3 m_StartDirection = Vector3.forward;

    public override void Init(NS_Companion.CompanionData kData, bool bPause)
    {
        base.Init(kData, bPause);

        // 콩이가 바라보는 최초의 방향을 저장
        m_StartDirection = transform.forward;
    }

    public void RestoreDirection()
    {
        StartCoroutine("CoRestoreDirection");
    }

    public void CancelRestoreDirection()
    {
        StopCoroutine("CoRestoreDirection");
    }

    IEnumerator CoRestoreDirection()
    {
        // 강아지가 바라보는 방향과 저장된 방향이 1도 이상 차이 나면
        while (Vector3.Angle(transform.forward, m_StartDirection) > 1.0f)
        {
            // Turns by at most MAX_ROTATION_SPEED degrees per second, converted to radians; the
            // loop ends within 1 degree of the saved direction.
            Vector3 vtNewDir = Vector3.RotateTowards(transform.forward, m_StartDirection,
                Time.deltaTime * MAX_ROTATION_SPEED * Mathf.Deg2Rad, float.PositiveInfinity);
            transform.rotation = Quaternion.LookRotation(vtNewDir);

            yield return null;
        }
    }
}
