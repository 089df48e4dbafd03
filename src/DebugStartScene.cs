/*
 * Waits on a debug start screen until any key or button is pressed, then loads SceneStartUp
 * asynchronously in place of all open scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugStartScene : MonoBehaviour
{
    private bool bIsInput = false;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (bIsInput)
            return;

        if (Input.anyKeyDown)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("SceneStartUp", LoadSceneMode.Single);
            bIsInput = true;
        }
    }
}
