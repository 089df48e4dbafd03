/*
 * A stationary ghost that makes a recurring earthquake and cries while visible.
 * CoroutineEarthquake starts 1 s after enable and repeats every 10 to 30 s. Each time, it plays
 * the quake sound, moves and restarts the effect, triggers vibration 50 and shakes the main
 * camera. The crying sound is keyed by the object's name, so OnInvisible can stop it through the
 * visibility hooks of DynamicCharacterBehaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostBigBabyBehaviour : DynamicCharacterBehaviour {
    public GameObject earthquakeEffect;
    public string cryingSoundName = string.Empty;
    public string earthquakeSoundName = string.Empty;

    /// <summary>
    /// Does not call the base hook, which is empty.
    /// </summary>
    public override void OnEnabled() {
        StartCoroutine("CoroutineEarthquake");
    }
    public override void OnVisible() {
        if (!string.IsNullOrEmpty(cryingSoundName)) {
            Global.soundManager.PlayAudioSFX(cryingSoundName, name, transform.position);
        }
    }
    public override void OnInvisible() {
        Global.soundManager.Stop(name, true);
    }

    IEnumerator CoroutineEarthquake() {
        yield return new WaitForSeconds(1.0f);
        while (true) {
            if (!string.IsNullOrEmpty(earthquakeSoundName)) {
                Global.soundManager.PlayAudioBypass(earthquakeSoundName, string.Empty);
            }
            if (earthquakeEffect != null) {
                // The effect follows the player unless the player's zone is an open space, where
                // it keeps its last position. Height is three times the floor index, so floor 2
                // gives y = 6.
                if (GameManager.instance.player.zoneTrigger == null || !GameManager.instance.player.zoneTrigger.isOpenSpace) {
                    Vector3 pos = GameManager.instance.player.transform.position;
                    pos.y = GameHelper.GetCurrentFloor(GameManager.instance.player.transform.position) * 3;
                    earthquakeEffect.transform.position = pos;
                }
                // Toggling off and on restarts the effect even when it is already active.
                earthquakeEffect.SetActive(false);
                earthquakeEffect.SetActive(true);
            }
            VibrationManager.Instance.StartVibrationByID(50);

            GameManager.instance.mainCamera.SetEarthQuakeEffect(1.0f, 1.0f);
            // Random.Range with floats draws anywhere from 10 to 30 seconds for the next quake.
            yield return new WaitForSeconds(Random.Range(10.0f, 30.0f));
        }
    }

    public void ReceiveEventMessage(string message)
    {
        if(message.Equals("SFX_Ghost_BB_Slap"))
        {
            // The slap is played at a fixed world position rather than at this object, followed by
            // vibration 51.
            Global.soundManager.PlayAudioSFX(message, string.Empty, new Vector3(-18.165f, 9.0f, -58.953f));
            VibrationManager.Instance.StartVibrationByID(51);
        }
    }
}
