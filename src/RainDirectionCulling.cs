/*
 * Every half second, shows the child only while the current camera is in front of this transform.
 * That means the direction to the camera lies within 90 degrees of its forward axis. While no
 * current camera exists, the check is skipped and the child stays as it was.
 */
using UnityEngine;
using System.Collections;

public class RainDirectionCulling : MonoBehaviour
{
    [SerializeField]
    GameObject m_Child;

    WaitForSeconds mWaitForSeconds;
    Transform mTransformCache;

    void Awake()
    {
        mWaitForSeconds = new WaitForSeconds(0.5f);
        mTransformCache = transform;
    }

    void OnEnable()
    {
        StartCoroutine("UpdateCoroutine");
    }

    void OnDisable()
    {
        StopCoroutine("UpdateCoroutine");
    }

    IEnumerator UpdateCoroutine()
    {
        while (true)
        {
            if(GameManager.currentCamera != null)
            {
                Transform camera = GameManager.currentCamera.transform;

                bool activeFlag = false;
                Vector3 forward = mTransformCache.forward;
                Vector3 direction = camera.position - mTransformCache.position;
                float dot = Vector3.Dot(forward.normalized, direction.normalized);
                activeFlag = dot > 0.0f ? true : false;

                // SetActive is called only when the state changes.
                if (m_Child.activeInHierarchy != activeFlag)
                {
                    m_Child.SetActive(activeFlag);
                }
            }

            yield return mWaitForSeconds;
        }
    }

}
