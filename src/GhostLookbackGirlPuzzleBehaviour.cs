/*
 * On start, if the player holds item 10230 and a talisman is assigned, binds the talisman to the
 * player at zero offset and starts a coroutine that runs every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostLookbackGirlPuzzleBehaviour : MonoBehaviour
{
    public GhostLookbackGirlBehaviour lookbackGirl;
    public TalismanTaegeukBehaviour talismanTaegeuk;

    public void OnStart()
    {
        if (Global.playerInfo.HasItem(10230) && talismanTaegeuk != null)
        {
            GameManager.instance.player.BindingObject(talismanTaegeuk.gameObject, Vector3.zero, false);
            // The coroutine is started by its name as a string, so renaming CoroutineUpdate stops
            // it from starting without a compile error.
            StartCoroutine("CoroutineUpdate");
        }
    }

    private IEnumerator CoroutineUpdate()
    {
        yield return null;
        while (true)
        {
            yield return null;
        }
    }
}
