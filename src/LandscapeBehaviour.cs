/*
 * Once loading completes, keeps this object's y equal to the player's every frame, while x and z
 * keep the values from when tracking began.
 */
using System.Collections;

using UnityEngine;

public class LandscapeBehaviour : MonoBehaviour {
    void OnEnable() {
        StartCoroutine("CoroutineUpdate");
    }

    IEnumerator CoroutineUpdate() {
        while (!GameManager.isLoadingComplete) yield return null;

        Transform t = gameObject.transform;
        Transform player = GameManager.instance.player.transform;

        Vector3 pos = t.position;

        while (true) {
            pos.y = player.position.y;
            t.position = pos;

            yield return null;
        }
    }
}
