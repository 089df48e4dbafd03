/*
 * Stands in for the platform game service when running in the editor, answering every query with
 * fixed values so game code can run without a store or account backend. Availability,
 * authentication and costume ownership all report true, the purchased-costume list is empty, the
 * store check passes and the language is English.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class PluginsGameCenterForEditor : PluginsGameCenter
{
	public PluginsGameCenterForEditor()
	{
	}
	
	public override void Init()
	{
		RegisterTrophyPack ();
	}
	
    public override bool IsGameCenterAvailable()
    {
		return true;
    }

    public override ulong GetAccountId()
    {
		return 12345676;
    }

    public override List<int> GetPurchasedCostumeIDList()
    {
        List<int> PurchasedCostumeIDList = new List<int>();

        return PurchasedCostumeIDList;
    }

    public override bool IsPurchasedCostume(int costumeID)
    {
        return true;
    }

    /// <summary>
    /// Because isAchievementUnlocked here always returns false, every report goes through; a
    /// multi-step achievement still advances the count shared through AccountManager, while
    /// TrophyUnlock does nothing.
    /// </summary>
    public override void ReportAchivement(string achievementID, int UnlockCount)
    {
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
                else
                {
                }
            }
        }

    }

    private void TrophyUnlock(string achievementID)
    {

    }

    public override bool isAchievementUnlocked(string achievementID)
    {
        return false;
    }

    public override bool IsAuthenticated()
    {
        return true;
    }
    

    public void RegisterTrophyPack()
    {
        
    }

    public override void OpenStore ()
	{
	}

	public override AgeRestrictionState AvailableStore()
	{
		return AgeRestrictionState.PASS;
	}

	public override Language CurrentGameLanguage ()
	{
		return Language.English;
	}
}
