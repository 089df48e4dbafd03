/*
 * Instantiates each listed prefab under a child found by parentName once enabled, retrying each
 * frame for entries whose parent is not yet found, and destroys those instances when disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectLinker : MonoBehaviour {

    [SerializeField]
    private List<LinkInfo> m_LinkInfoList = null;

    void OnEnable () {
        StartCoroutine ("UpdateEffect");
    }

    private IEnumerator UpdateEffect () {

        int instanceCnt = 0; //インスタンス化が1回しか行なわれないようにする

        // Passes repeat once per frame until the creation count reaches the entry count.
        while (instanceCnt < m_LinkInfoList.Count) {

            for (int i = 0; i < m_LinkInfoList.Count; i++) {

                LinkInfo info = m_LinkInfoList [i];

                if (info.instanceObject != null) continue;

                GameObject parentObject = CommonUtil.FindChildByName (gameObject, info.parentName);

                //親オブジェクトが見つからなかったら生成しない
                if (!string.IsNullOrEmpty (info.parentName) && parentObject == null) {
                    continue;
                }

                info.instanceObject = CommonUtil.AddChildInstantiate (parentObject, info.prefab);;
                // Writing the entry back keeps the new instance in the list, so later passes skip
                // it and OnDisable can destroy it.
                m_LinkInfoList [i] = info;
                instanceCnt++;
            }

            yield return new WaitForEndOfFrame ();
        }
    }

    void OnDisable () {

        StopCoroutine ("UpdateEffect");

        for (int i = 0; i < m_LinkInfoList.Count; i++) {
            GameObject instance = m_LinkInfoList [i].instanceObject;

            Destroy (instance);
        }
    }
}
