/*
 * The Steam test component WDInitBehaviour creates. TestWhiteDayDLC checks the game's DLCs on
 * the Steam client: it goes through the app's DLC list and logs each one's name and whether it
 * is installed (owned), so a build can be checked against the Steam account it runs under.
 */
using Steamworks;
using UnityEngine;
using Utils;

namespace RalteLin.Steam
{
	public class SteamStatsAndAchievements : MonoBehaviour
	{
		/// <summary>
		/// Logs every DLC of the app with its install state; returns how many are installed.
		/// </summary>
		public int TestWhiteDayDLC()
		{
			if (!SteamManager.Initialized)
			{
				return 0;
			}

			SteamStatsAndAchievementsTestUI ui = FindObjectOfType<SteamStatsAndAchievementsTestUI>();
			int installed = 0;
			int count = SteamApps.GetDLCCount();
			for (int i = 0; i < count; i++)
			{
				AppId_t appID;
				bool available;
				string name;
				if (SteamApps.BGetDLCDataByIndex(i, out appID, out available, out name, 128))
				{
					bool isInstalled = SteamApps.BIsDlcInstalled(appID);
					if (isInstalled)
					{
						installed++;
					}
					string line = string.Format("DLC ({0}) {1} {2} available={3} installed={4}", i, name, appID, available, isInstalled);
					WDLogger.Log(line);
					if (ui != null)
					{
						ui.SetText(line, i);
					}
				}
			}
			if (ui != null)
			{
				ui.SetTextMsg(string.Format("DLC installed {0}/{1}", installed, count));
			}
			return installed;
		}
	}
}
