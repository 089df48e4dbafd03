/*
 * Lazily builds and hands out the game-center and save/load services through static properties. On
 * the first read of either property, a new GameObject is created, the concrete component is
 * attached, and the object is kept across scene loads. Callers see only the abstract types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class PluginsGameCenter : MonoBehaviour
{
    /// <summary>
    /// PASS is pinned to 0, so FAIL and AGE_RESTRICTION take the values 1 and 2; AvailableStore
    /// returns one of these.
    /// </summary>
    public enum AgeRestrictionState
    {
        PASS = 0,
        FAIL,
        AGE_RESTRICTION
    }

    /// <summary>
    /// Values count up from english = 0, so russian is 6; none of the members below take or return
    /// this type, and CurrentGameLanguage returns a separate Language type.
    /// </summary>
    public enum SDKLanguageState
    {
        english = 0,
        koreana,
        german,
        french,
        italian,
        spanish,
        russian
    }

    public abstract void Init();
    public abstract bool IsGameCenterAvailable();
    public abstract ulong GetAccountId();
    public abstract void ReportAchivement(string achivementID, int UnlockCount);
    public abstract bool IsAuthenticated();
   	public abstract bool isAchievementUnlocked(string achievementID);
    public abstract void OpenStore();
    public abstract List<int> GetPurchasedCostumeIDList();
    public abstract bool IsPurchasedCostume(int costumeID);
    public abstract AgeRestrictionState AvailableStore();
    public abstract Language CurrentGameLanguage();
}

public static class Plugins
{
    /// <summary>
    /// Both fields start null and are filled on the first read of their property; later reads
    /// return the same instance.
    /// </summary>
    private static PluginsGameCenter __gameCenterInstance = null;
    private static PluginsSaveAndLoad __saveAndLoadInstance = null;

    public static PluginsGameCenter GameCenter
    {
        get
        {
            // The null test goes through UnityEngine.Object's equality operator, so a component
            // that has been destroyed also reads as null, and a fresh GameObject is built instead
            // of handing back the dead one.
            if (__gameCenterInstance == null)
            {
                GameObject __go = new GameObject("PluginsGameCenter");
                __gameCenterInstance = __go.AddComponent<PluginsGameCenterForSteam>();
                // Keeping the object across scene loads lets the cached instance stay valid after
                // a scene change.
                UnityEngine.Object.DontDestroyOnLoad(__go);
            }

            return __gameCenterInstance;
        }
    }

    public static PluginsSaveAndLoad SaveAndLoad
    {
        get
        {
            if (__saveAndLoadInstance == null)
            {
                GameObject __go = new GameObject("PluginsSaveAndLoad");
                __saveAndLoadInstance = __go.AddComponent<PluginsSaveAndLoadForSteam>();
                UnityEngine.Object.DontDestroyOnLoad(__go);
            }
            
            return __saveAndLoadInstance;
        }
    }
    
}
