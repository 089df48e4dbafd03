/*
 * Starts a countdown whose length depends on difficulty and swaps in this object's bloom values on
 * both the main and point cameras. OnEnd only hides the timer, and bloom comes back only through
 * OnRevertBloomSettings, which restores the values cached from the main camera.
 */
using UnityEngine;

public class GhostEunMiPuzzleBehaviour : MonoBehaviour
{
    public EventTrigger timeoutTrigger;
    public float bloomThreshold = 0.1f;
    public float bloomIntensity = 1.2f;

    /// <summary>
    /// These fallbacks are restored if OnRevertBloomSettings runs before OnStart has cached
    /// anything.
    /// </summary>
    private float cachedBloomThreshold = 0.5f;
    private float cachedBloomIntensity = 1.0f;

    private void OnDisable()
    {
        if (GameManager.isLoadingComplete)
        {
            GameManager.instance.UI.timeAttack.Hide();
        }
    }

    public void OnStart()
    {
        GameManager.instance.UI.timeAttack.Show(Constants.hallTimeAttack[(int)Global.playerInfo.difficulty - 1], OnOutOfTime);
        // Only the main camera's values are cached, and calling OnStart twice before reverting
        // caches the values that were already overridden.
        cachedBloomThreshold = GameManager.instance.mainCamera.bloom.bloomThreshold;
        cachedBloomIntensity = GameManager.instance.mainCamera.bloom.bloomIntensity;

        GameManager.instance.mainCamera.bloom.bloomThreshold = bloomThreshold;
        GameManager.instance.mainCamera.bloom.bloomIntensity = bloomIntensity;
        GameManager.instance.pointCamera.bloom.bloomThreshold = bloomThreshold;
        GameManager.instance.pointCamera.bloom.bloomIntensity = bloomIntensity;
    }

    public void OnEnd()
    {
        GameManager.instance.UI.timeAttack.Hide();
    }

    public void OnRevertBloomSettings()
    {
        // The point camera also gets the main camera's cached values, not its own earlier ones.
        GameManager.instance.mainCamera.bloom.bloomThreshold = cachedBloomThreshold;
        GameManager.instance.mainCamera.bloom.bloomIntensity = cachedBloomIntensity;
        GameManager.instance.pointCamera.bloom.bloomThreshold = cachedBloomThreshold;
        GameManager.instance.pointCamera.bloom.bloomIntensity = cachedBloomIntensity;
    }

    private void OnOutOfTime()
    {
        if (timeoutTrigger != null && timeoutTrigger.gameObject.activeInHierarchy)
        {
            timeoutTrigger.Trigger();
        }
    }
}
