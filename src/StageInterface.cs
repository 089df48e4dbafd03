/*
 * Holds new-game and continue-game objects and, each time it is enabled, starts a coroutine that
 * loops, yielding one frame per pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StageInterface : MonoBehaviour
{
    public GameObject newGame;
	public GameObject continueGame;

    void OnEnable()
    {
        StartCoroutine("CoroutineUpdateUI");
    }

    void OnDisable()
    {

    }

    IEnumerator CoroutineUpdateUI()
    {
        yield return null;
        while (true)
        {
            yield return null;
        }
    }
}
