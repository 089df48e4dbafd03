/*
 * Creates a stats-and-achievements object in Awake, so it exists by Start, which runs its DLC test
 * only when Steam has initialized and the loaded scene is DownloadAssetbundles.
 */
using RalteLin.Steam;
using UnityEngine;
using UnityEngine.UI;

class WDInitBehaviour : MonoBehaviour {

    SteamStatsAndAchievements m_SteamStatsAndAchievements;

    void Awake()
    {
        m_SteamStatsAndAchievements = new GameObject("StatsAndAchievements").AddComponent<SteamStatsAndAchievements>();
    }

    void Start()
    {
        if(SteamManager.Initialized == false)
            return;

        if (Application.loadedLevelName == "DownloadAssetbundles")
        {
            m_SteamStatsAndAchievements.TestWhiteDayDLC();
        }
    }

    public static ulong StGetSteamID()
    {
        return 123456;
    }
}
