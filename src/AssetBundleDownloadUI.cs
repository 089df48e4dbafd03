/*
 * Shows the current download as a file name and percent, and refreshes the total allocated memory
 * every frame; Awake keeps it alive across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;

public class AssetBundleDownloadUI : MonoBehaviour
{
    public Text     m_DownloadProgress;
    public Text     m_Memory;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetProgress(string strFileName, float fProgress)
    {
        if (m_DownloadProgress == null)
            return;

        // A progress of 0.456 shows as 45%, since the cast truncates.
        m_DownloadProgress.text = string.Format("{0} - {1}%", strFileName, (int)(fProgress * 100));
    }

    public void DownloadFinish()
    {
        m_DownloadProgress.gameObject.SetActive (false);
    }

    private void Update()
    {
        m_Memory.text = string.Format("{0:N0}", Profiler.GetTotalAllocatedMemory());
    }
}
