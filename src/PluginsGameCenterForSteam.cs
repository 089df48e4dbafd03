/*
 * Connects the game to Steam through Steamworks.NET: it maps costume IDs to Steam DLC IDs, answers
 * costume ownership from the DLC list Steam reports, unlocks and tracks achievements, and picks
 * the game language from Steam. Init must run first, because it records the game ID that the stats
 * callbacks compare against and registers those callbacks; it ends the process if Steam is not
 * initialized. Most queries check IsGameCenterAvailable first and fall back to a neutral answer.
 * DLC installs and resume broadcast "costume_list_update".
 */
using System;
using System.IO;
using System.Diagnostics;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Steamworks;

public class PluginsGameCenterForSteam : PluginsGameCenter
{
    /// <summary>
    /// The callback objects are held in fields so the Steam registrations made in Init stay
    /// referenced for as long as this object lives.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;
    protected Callback<DlcInstalled_t> m_UserDLCInstalled;

    /// <summary>
    /// Set in Init from the running app ID; the stats callbacks ignore events whose game ID differs
    /// from it.
    /// </summary>
    private CGameID m_GameID;
    /// <summary>
    /// Forward table from costume ID to DLC ID string, filled once by InitIdDict;
    /// IsPurchasedCostume uses it to reject unknown costume IDs.
    /// </summary>
    private Dictionary<int, string> costumeIDEntitlementIDDict = new Dictionary<int, string>();
    /// <summary>
    /// Reverse of the table above, keyed by the DLC ID as a string because
    /// GetPurchasedCostumeIDList looks entries up with AppId_t.ToString().
    /// </summary>
    private Dictionary<string, int> entitlementIDCostumeIDDict = new Dictionary<string, int>();

    public PluginsGameCenterForSteam()
    {
        InitIdDict();
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so a duplicate costume ID stops the fill at that
    /// entry and the catch only logs it; the reverse table is built inside the same try, so it then
    /// stays empty, and a DLC ID used twice would stop the reverse fill partway.
    /// </summary>
    private void InitIdDict()
    {
        try
        {
            //shorts
            costumeIDEntitlementIDDict.Add(106, "687040");//0
            costumeIDEntitlementIDDict.Add(206, "687050");//1
            costumeIDEntitlementIDDict.Add(306, "687060");//2
            costumeIDEntitlementIDDict.Add(406, "687070");//3
            costumeIDEntitlementIDDict.Add(706, "687080");//4

            //skirt
            costumeIDEntitlementIDDict.Add(107, "687090");//5
            costumeIDEntitlementIDDict.Add(207, "687100");//6
            costumeIDEntitlementIDDict.Add(307, "687110");//7
            costumeIDEntitlementIDDict.Add(407, "687120");//8
            costumeIDEntitlementIDDict.Add(507, "687130");//9
            costumeIDEntitlementIDDict.Add(607, "687150");//10
            costumeIDEntitlementIDDict.Add(707, "687160");//11

            //swim
            costumeIDEntitlementIDDict.Add(103, "686970");//12
            costumeIDEntitlementIDDict.Add(203, "686980");//13
            costumeIDEntitlementIDDict.Add(303, "686990");//14
            costumeIDEntitlementIDDict.Add(403, "687000");//15
            costumeIDEntitlementIDDict.Add(503, "687010");//16
            costumeIDEntitlementIDDict.Add(603, "687020");//17
            costumeIDEntitlementIDDict.Add(703, "687030");//18

            //hotpants
            costumeIDEntitlementIDDict.Add(108, "687170");//19
            costumeIDEntitlementIDDict.Add(208, "687180");//20
            costumeIDEntitlementIDDict.Add(308, "687190");//21
            costumeIDEntitlementIDDict.Add(408, "687200");//22
            costumeIDEntitlementIDDict.Add(508, "687210");//23
            costumeIDEntitlementIDDict.Add(608, "687220");//24
            costumeIDEntitlementIDDict.Add(708, "687230");//25

            //etc
            costumeIDEntitlementIDDict.Add(101, "688280");//26
            costumeIDEntitlementIDDict.Add(201, "688290");//27
            costumeIDEntitlementIDDict.Add(301, "688300");//28
            costumeIDEntitlementIDDict.Add(701, "688310");//29

            //create reversed dict
            foreach (KeyValuePair<int, string> kv in costumeIDEntitlementIDDict)
            {
                entitlementIDCostumeIDDict.Add(kv.Value, kv.Key);
            }
        }
        catch (Exception ex)
        {
            Utils.WDLogger.LogError("Error InitIdDict : {0}", ex.Message);
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Steam is set up only when SteamManager reports it initialized; otherwise the current process
    /// is killed and the game does not continue.
    /// </summary>
    public override void Init()
    {
        if (IsGameCenterAvailable())
        {
            m_GameID = new CGameID(SteamUtils.GetAppID());
            
            m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
            m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            m_UserDLCInstalled = Callback<DlcInstalled_t>.Create(OnDlcInstalled);

            string pchGameName = SteamFriends.GetPersonaName();
            // Asks Steam for the current user's stats; Steamworks needs these received before
            // achievement reads and writes through SteamUserStats give meaningful results.
            bool b = SteamUserStats.RequestCurrentStats();
        }
        else
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }

    public void SteamAuth()
    {
        
    }

    public override bool IsGameCenterAvailable()
    {
        bool ret = SteamManager.Initialized;
        if (!ret)
        {

        }
        return ret;
    }

    /// <summary>
    /// Without Steam the fixed fallback ID is returned; otherwise the Steam ID is converted to its
    /// 64-bit value.
    /// </summary>
    public override ulong GetAccountId()
    {
        if (!IsGameCenterAvailable())
        {
            return 12345676;
        }
        return (ulong)SteamUser.GetSteamID();
    }

    private string GetSteamDLCPath(string filename)
    {
        string strPath;
        string fullFilePath = null;
        uint currentSize = SteamApps.GetAppInstallDir(SteamUtils.GetAppID(), out strPath, 260);
        if (strPath == null)
        {
            strPath = string.Empty;
            return null;
        }
        string filePath = strPath + "/" + filename;
        if (File.Exists(filePath))
        {
            fullFilePath = filePath;
        }
        else
        {
            fullFilePath = null;
        }
        return fullFilePath;
    }

    private void DLCInstall(AppId_t install_Appid)
    {
        SteamApps.InstallDLC(install_Appid);
    }

    private void DLCUnInstall(AppId_t uninstall_Appid)
    {
        SteamApps.UninstallDLC(uninstall_Appid);
    }

    /// <summary>
    /// Walks every DLC slot Steam reports for this app and keeps those whose ID is in the reverse
    /// table and that Steam says are installed; for example, an installed DLC reporting ID 687040
    /// adds costume 106. DLC IDs missing from the table are skipped without a log.
    /// </summary>
    public override List<int> GetPurchasedCostumeIDList()
    {
        List<int> PurchasedCostumeIDList = new List<int>();

        //check for dlc installation
        AppId_t DLCAppID = SteamUtils.GetAppID();
        for (int i = 0; i < SteamApps.GetDLCCount(); i++)
        {
            bool bAvailable = false;
            string bName = string.Empty;

            if (SteamApps.BGetDLCDataByIndex(i, out DLCAppID, out bAvailable, out bName, 1024))
            {
                if (entitlementIDCostumeIDDict.ContainsKey(DLCAppID.ToString()) &&
                    SteamApps.BIsDlcInstalled(DLCAppID))
                {
                    int costumeID = entitlementIDCostumeIDDict[DLCAppID.ToString()];
                    PurchasedCostumeIDList.Add(costumeID);
                }
            }
        }

        return PurchasedCostumeIDList;
    }

    public void OnInstalledApp()
    {
        AppId_t DLCAppID = SteamUtils.GetAppID();
        for (int i = 0; i < SteamApps.GetDLCCount(); i++)
        {
            bool bAvailable = false;
            string bName = string.Empty;

            if (SteamApps.BGetDLCDataByIndex(i, out DLCAppID, out bAvailable, out bName, 1024))
            {
                string message = string.Format("({0}) {1} {2} \n installed={3}", i, bName, DLCAppID, SteamApps.BIsDlcInstalled(DLCAppID));
                int costumeID;
                entitlementIDCostumeIDDict.TryGetValue(DLCAppID.ToString(), out costumeID);
            }
        }
    }

    /// <summary>
    /// Unknown costume IDs are logged and answered false without asking Steam; for known ones the
    /// full purchased list is rebuilt from Steam on every call.
    /// </summary>
    public override bool IsPurchasedCostume(int costumeID)
    {
        bool bRet = false;

        if (!costumeIDEntitlementIDDict.ContainsKey(costumeID))
        {
            Utils.WDLogger.LogError("No AppID : customeID {0}", costumeID);
            return false;
        }

        List<int> PurchasedCostumeIDList = GetPurchasedCostumeIDList();
        bRet = PurchasedCostumeIDList.Exists(id => (id == costumeID));

        return bRet;
    }

    /// <summary>
    /// Single-step achievements unlock directly; for multi-step ones the count in AccountManager is
    /// updated and read back, unlocking when it equals UnlockCount and otherwise showing Steam's
    /// progress notice while it lies between 0 and the target. Example: UnlockCount 5 and a stored
    /// count of 3 call IndicateAchievementProgress(id, 3, 5); a count of 0 or above 5 does nothing.
    /// Achievements Steam already reports as set are skipped, so their counts stop changing.
    /// </summary>
    public override void ReportAchivement(string achievementID, int UnlockCount)
    {
        if (!IsGameCenterAvailable())
        {
            return;
        }

        if (!isAchievementUnlocked(achievementID))
        {
            if (UnlockCount == 1)
            {
                TrophyUnlock(achievementID);
            }
            else
            {

                AccountManager.Instance.AchievementCount.SetAchieveMentCount(achievementID);
                int CurrentUnlockCount = AccountManager.Instance.AchievementCount.GetAchieveMentCount(achievementID);
                if (CurrentUnlockCount == UnlockCount)
                {
                    TrophyUnlock(achievementID);
                }
                else if (CurrentUnlockCount < UnlockCount && CurrentUnlockCount > 0)
                {
                    // The uint casts only see positive values, since this branch requires a count
                    // above zero and below the target.
                    SteamUserStats.IndicateAchievementProgress(achievementID, (uint)CurrentUnlockCount, (uint)UnlockCount);
                }
                else
                {

                }
            }
        }

    }

    /// <summary>
    /// SetAchievement changes Steam's local copy; StoreStats sends it to the server, and the
    /// outcome arrives later through OnUserStatsStored.
    /// </summary>
    private void TrophyUnlock(string achievementID)
    {
        if (!IsGameCenterAvailable())
        {
            return;
        }

        bool b = SteamUserStats.SetAchievement(achievementID);
        bool b2 = SteamUserStats.StoreStats();
    }

    public override bool isAchievementUnlocked(string achievementID)
    {
        if (!IsGameCenterAvailable())
        {
            return false;
        }

        bool bIsAchive = false;
        SteamUserStats.GetAchievement(achievementID, out bIsAchive);
        return bIsAchive;
    }

    public override bool IsAuthenticated()
    {
        return true;
    }

    //------ Callbacks 
    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_nMaxProgress == 0)
            {
            }
        }

    }

    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!IsGameCenterAvailable())
        {
            return;
        }

        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)
            {

            }
            else
            {

            }
        }
    }

    /// <summary>
    /// Steam returns k_EResultInvalidParam when some stored values broke their constraints and were
    /// reverted; in that case a synthetic successful UserStatsReceived_t for this game is passed to
    /// OnUserStatsReceived as if fresh stats had arrived.
    /// </summary>
    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        if (!IsGameCenterAvailable())
        {
            return;
        }

        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)
            {
            }
            else if (pCallback.m_eResult == EResult.k_EResultInvalidParam)
            {
                UserStatsReceived_t pCallbackFake = new UserStatsReceived_t();
                pCallbackFake.m_eResult = EResult.k_EResultOK;
                pCallbackFake.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(pCallbackFake);
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Announces a possible change to owned costumes with costume_list_update; the event carries no
    /// data about which DLC was installed.
    /// </summary>
    private void OnDlcInstalled(DlcInstalled_t pCallback)
    {
        EventDispatcher.Dispatch(new EventObject("costume_list_update"));

    }

    private void OnResume()
    {
        EventDispatcher.Dispatch(new EventObject("costume_list_update"));
    }

    public void OnAchievementProgressStats()
    {
    }

    /// <summary>
    /// Passing true clears achievements as well as stats on Steam, after which stats are requested
    /// again so later achievement calls work on the reset values.
    /// </summary>
    public void OnGameStateReset()
    {
        if (!IsGameCenterAvailable())
        {
            return;
        }

        SteamUserStats.ResetAllStats(true);
        SteamUserStats.RequestCurrentStats();
    }

    /// <summary>
    /// Opens the Steam overlay at this app's store page with no flags, so nothing is added to the
    /// cart.
    /// </summary>
    public override void OpenStore()
    {
        AppId_t appID = SteamUtils.GetAppID();
        EOverlayToStoreFlag storeOverlayMode = EOverlayToStoreFlag.k_EOverlayToStoreFlag_None;
        
        SteamFriends.ActivateGameOverlayToStore(appID, storeOverlayMode);
    }

	public override AgeRestrictionState AvailableStore()
	{
		return AgeRestrictionState.PASS;
	}

    /// <summary>
    /// Matches Steam's language name against the enum names; for example, "german" equals
    /// SDKLanguageState.german.ToString() and gives German. Any language not listed, English
    /// included, leaves the English default.
    /// </summary>
    public override Language CurrentGameLanguage ()
    {
        Language CurrentLanguage = Language.English;

        string SteamLanguage = SteamApps.GetCurrentGameLanguage();
        if (SteamLanguage.Equals(SDKLanguageState.koreana.ToString()))   
        {
            CurrentLanguage = Language.Korean;
        }
        else if(SteamLanguage.Equals(SDKLanguageState.german.ToString()))
        {
            CurrentLanguage = Language.German;
        }
        else if(SteamLanguage.Equals(SDKLanguageState.french.ToString()))
        {
            CurrentLanguage = Language.French;
        }
        else if(SteamLanguage.Equals(SDKLanguageState.italian.ToString()))
        {
            CurrentLanguage = Language.Italian;
        }
        else if(SteamLanguage.Equals(SDKLanguageState.spanish.ToString()))
        {
            CurrentLanguage = Language.Spanish;
        }
        else if(SteamLanguage.Equals(SDKLanguageState.russian.ToString()))
        {
             CurrentLanguage = Language.Russian;
        }
        else
        {

        }

        return CurrentLanguage;
    }
}
