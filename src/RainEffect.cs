/*
 * Every half second, checks the current camera's distance. It plays the child particle systems
 * once the camera is within m_ActiveDistance and stops them once it leaves. While active, the
 * object follows m_SyncTransform plus m_SyncOffSet each frame. StopEffect stops the particles
 * without touching the active flag.
 */
using UnityEngine;
using System.Collections;

public class RainEffect : MonoBehaviour
{
    WaitForSeconds mWaitForSeconds;
    Transform mTransformCache;
    bool isActived = false;

    ParticleSystem[] mParticleSystems;

    [SerializeField]
    Transform m_SyncTransform;

    [SerializeField]
    Vector3 m_SyncOffSet;

    [SerializeField]
    float m_ActiveDistance = 8.0f;

    void Awake()
    {
        mWaitForSeconds = new WaitForSeconds(0.5f);
        mTransformCache = transform;
        mParticleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    void OnEnable()
    {
        // With the flag reset, a nearby camera on the first check plays the particles. A distant
        // camera leaves them as they were.
        isActived = false;
        StartCoroutine("UpdateCoroutine");
    }

    void OnDisable()
    {
        StopCoroutine("UpdateCoroutine");
    }

    void Update()
    {
        if(m_SyncTransform != null && isActived == true)
        {
            // While inactive the object stays at its last synced position.
            mTransformCache.position = m_SyncTransform.position + m_SyncOffSet;
        }
    }

    public void StopEffect()
    {
        if (mParticleSystems == null) return;

        for (int i = 0; i < mParticleSystems.Length; i++)
        {
            mParticleSystems[i].Stop();
        }
    }

    IEnumerator UpdateCoroutine()
    {
        while (true)
        {
            if(GameManager.currentCamera != null)
            {
                Transform camera = GameManager.currentCamera.transform;

                bool activeFlag = false;
                float distance = (camera.position - mTransformCache.position).sqrMagnitude;

                // Squared lengths are compared. With the default 8, a camera closer than 8 units
                // (squared distance under 64) counts as near.
                if (m_ActiveDistance * m_ActiveDistance > distance)
                {
                    activeFlag = true;
                }

                if (isActived != activeFlag)
                {
                    isActived = activeFlag;
                    ActiveEffect();
                }
            }

            yield return mWaitForSeconds;
        }
    }

    void ActiveEffect()
    {
        for (int i = 0; i < mParticleSystems.Length; i++)
        {
            if (isActived == true)
            {
                mParticleSystems[i].Play();
            }
            else
            {
                mParticleSystems[i].Stop();
            }
        }
    }

}
