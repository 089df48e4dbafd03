/*
 * Stand-in for the Steam client behind Steamworks.NET's static interfaces: SteamAPI, SteamUser,
 * SteamFriends, SteamUtils, SteamApps and SteamUserStats (the members the game calls, plus a few
 * neighbours tests use). One signed-in local user (SteamID 76561197960265729, persona "LocalUser"),
 * app id 480 (env STANDIN_STEAM_APPID overrides), language from env STANDIN_STEAM_LANGUAGE
 * (default "english"), installed in the game assembly's folder.
 *
 * Achievements and stats are kept in steam_store.txt under env STANDIN_PERSISTENT_DATA_PATH
 * (else <temp>/standin-persistent): SetAchievement, ClearAchievement and SetStat change the local
 * copy (GetAchievement and GetStat read it), StoreStats writes it and
 * raises UserAchievementStored_t for each newly unlocked achievement then UserStatsStored_t (OK),
 * RequestCurrentStats re-reads it and raises UserStatsReceived_t (OK, this app's game id),
 * ResetAllStats clears and writes at once. The store is re-read when the folder setting changes.
 *
 * Test hooks (stand-in only, for test code; the game never touches them):
 *   SteamApps.StandInOwnedDlcs  - app ids of DLCs the user owns (default none: every DLC answers unpaid).
 *   SteamApps.StandInDlcCatalog - app ids of the app's DLCs besides the owned ones (default none);
 *                                 GetDLCCount/BGetDLCDataByIndex list both, sorted by id.
 *   SteamFriends.StandInLastOverlayStore / StandInLastOverlayStoreFlag / StandInLastOverlayWebPage
 *                               - the last overlay request.
 *   SteamAPI.StandInReset()     - forget callbacks, DLC sets, overlay requests and the cached store.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Steamworks
{
	public static class SteamAPI
	{
		public static bool Init() { return true; }
		public static void Shutdown() { }
		public static void RunCallbacks() { }
		public static bool IsSteamRunning() { return true; }
		public static bool RestartAppIfNecessary(AppId_t unOwnAppID) { return false; }

		public static void StandInReset()
		{
			foreach (Action reset in CallbackRegistry.Resets)
				reset();
			SteamApps.StandInOwnedDlcs.Clear();
			SteamApps.StandInDlcCatalog.Clear();
			SteamFriends.StandInLastOverlayStore = AppId_t.Invalid;
			SteamFriends.StandInLastOverlayStoreFlag = EOverlayToStoreFlag.k_EOverlayToStoreFlag_None;
			SteamFriends.StandInLastOverlayWebPage = null;
			StatsStore.Forget();
		}
	}

	public static class SteamUser
	{
		internal const ulong LocalSteamID = 76561197960265729ul;
		public static CSteamID GetSteamID() { return new CSteamID(LocalSteamID); }
		public static bool BLoggedOn() { return true; }
	}

	public static class SteamFriends
	{
		public static AppId_t StandInLastOverlayStore;
		public static EOverlayToStoreFlag StandInLastOverlayStoreFlag;
		public static string StandInLastOverlayWebPage;

		public static string GetPersonaName() { return "LocalUser"; }

		public static void ActivateGameOverlayToStore(AppId_t nAppID, EOverlayToStoreFlag eFlag)
		{
			StandInLastOverlayStore = nAppID;
			StandInLastOverlayStoreFlag = eFlag;
		}

		public static void ActivateGameOverlayToWebPage(string pchURL) { StandInLastOverlayWebPage = pchURL; }
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID()
		{
			uint id;
			string env = Environment.GetEnvironmentVariable("STANDIN_STEAM_APPID");
			return new AppId_t(!string.IsNullOrEmpty(env) && uint.TryParse(env, out id) ? id : 480u);
		}

		public static string GetSteamUILanguage() { return SteamApps.GetCurrentGameLanguage(); }
		public static bool IsOverlayEnabled() { return true; }
	}

	public static class SteamApps
	{
		public static readonly HashSet<uint> StandInOwnedDlcs = new HashSet<uint>();
		public static readonly HashSet<uint> StandInDlcCatalog = new HashSet<uint>();

		static uint[] Dlcs() { return StandInDlcCatalog.Union(StandInOwnedDlcs).OrderBy(id => id).ToArray(); }

		public static string GetCurrentGameLanguage()
		{
			string lang = Environment.GetEnvironmentVariable("STANDIN_STEAM_LANGUAGE");
			return string.IsNullOrEmpty(lang) ? "english" : lang;
		}

		public static bool BIsSubscribed() { return true; }
		public static bool BIsSubscribedApp(AppId_t appID) { return appID == SteamUtils.GetAppID() || StandInOwnedDlcs.Contains(appID.m_AppId); }
		public static bool BIsDlcInstalled(AppId_t appID) { return StandInOwnedDlcs.Contains(appID.m_AppId); }
		public static int GetDLCCount() { return Dlcs().Length; }

		public static bool BGetDLCDataByIndex(int iDLC, out AppId_t pAppID, out bool pbAvailable, out string pchName, int cchNameBufferSize)
		{
			uint[] dlcs = Dlcs();
			if (iDLC < 0 || iDLC >= dlcs.Length)
			{
				pAppID = AppId_t.Invalid;
				pbAvailable = false;
				pchName = string.Empty;
				return false;
			}
			pAppID = new AppId_t(dlcs[iDLC]);
			pbAvailable = true;
			pchName = "DLC " + dlcs[iDLC];
			return true;
		}

		public static void InstallDLC(AppId_t nAppID) { }
		public static void UninstallDLC(AppId_t nAppID) { }

		public static uint GetAppInstallDir(AppId_t appID, out string pchFolder, uint cchFolderBufferSize)
		{
			pchFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
			return (uint)Encoding.UTF8.GetByteCount(pchFolder) + 1;
		}
	}

	public static class SteamUserStats
	{
		public static bool RequestCurrentStats()
		{
			StatsStore.Load();
			CallbackRegistry.Raise(new UserStatsReceived_t { m_nGameID = GameID(), m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamUser.GetSteamID() });
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = pchName != null && StatsStore.Current.Achievements.Contains(pchName);
			return pchName != null;
		}

		public static bool SetAchievement(string pchName)
		{
			if (pchName == null)
				return false;
			StatsStore.Current.Achievements.Add(pchName);
			return true;
		}

		public static bool ClearAchievement(string pchName)
		{
			if (pchName == null)
				return false;
			StatsStore.Current.Achievements.Remove(pchName);
			return true;
		}

		public static bool GetStat(string pchName, out int pData)
		{
			double v;
			pData = pchName != null && StatsStore.Current.Stats.TryGetValue(pchName, out v) ? (int)v : 0;
			return pchName != null;
		}

		public static bool GetStat(string pchName, out float pData)
		{
			double v;
			pData = pchName != null && StatsStore.Current.Stats.TryGetValue(pchName, out v) ? (float)v : 0f;
			return pchName != null;
		}

		public static bool SetStat(string pchName, int nData) { return SetStatValue(pchName, nData); }
		public static bool SetStat(string pchName, float fData) { return SetStatValue(pchName, fData); }

		static bool SetStatValue(string name, double value)
		{
			if (name == null)
				return false;
			StatsStore.Current.Stats[name] = value;
			return true;
		}

		public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
		{
			if (pchName == null)
				return false;
			CallbackRegistry.Raise(new UserAchievementStored_t { m_nGameID = GameID(), m_rgchAchievementName = pchName, m_nCurProgress = nCurProgress, m_nMaxProgress = nMaxProgress });
			return true;
		}

		public static bool StoreStats()
		{
			string[] unlocked = StatsStore.Current.Save();
			foreach (string name in unlocked)
				CallbackRegistry.Raise(new UserAchievementStored_t { m_nGameID = GameID(), m_rgchAchievementName = name });
			CallbackRegistry.Raise(new UserStatsStored_t { m_nGameID = GameID(), m_eResult = EResult.k_EResultOK });
			return true;
		}

		public static bool ResetAllStats(bool bAchievementsToo)
		{
			StatsStore store = StatsStore.Current;
			store.Stats.Clear();
			if (bAchievementsToo)
				store.Achievements.Clear();
			store.Save();
			return true;
		}

		static ulong GameID() { return (ulong)new CGameID(SteamUtils.GetAppID()); }
	}

	// The local user's achievements and stats: steam_store.txt, one "achievement<TAB>name" or
	// "stat<TAB>name<TAB>value" line each.
	sealed class StatsStore
	{
		static StatsStore current;

		readonly string path;
		readonly HashSet<string> stored = new HashSet<string>();
		internal readonly HashSet<string> Achievements = new HashSet<string>();
		internal readonly Dictionary<string, double> Stats = new Dictionary<string, double>();

		StatsStore(string path) { this.path = path; }

		static string FilePath()
		{
			string dir = Environment.GetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(Path.GetTempPath(), "standin-persistent");
			return Path.Combine(dir, "steam_store.txt");
		}

		internal static StatsStore Current
		{
			get
			{
				if (current == null || current.path != FilePath())
					Load();
				return current;
			}
		}

		internal static void Forget() { current = null; }

		internal static void Load()
		{
			var store = new StatsStore(FilePath());
			if (File.Exists(store.path))
			{
				foreach (string line in File.ReadAllLines(store.path, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					double value;
					if (parts.Length == 2 && parts[0] == "achievement")
						store.Achievements.Add(parts[1]);
					else if (parts.Length == 3 && parts[0] == "stat" && double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						store.Stats[parts[1]] = value;
				}
			}
			store.stored.UnionWith(store.Achievements);
			current = store;
		}

		// Writes the store; answers the achievements unlocked since the last write.
		internal string[] Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var lines = new List<string>();
			foreach (string name in Achievements.OrderBy(n => n, StringComparer.Ordinal))
				lines.Add("achievement\t" + name);
			foreach (var kv in Stats.OrderBy(kv => kv.Key, StringComparer.Ordinal))
				lines.Add("stat\t" + kv.Key + "\t" + kv.Value.ToString("R", CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines, new UTF8Encoding(false));
			string[] unlocked = Achievements.Where(a => !stored.Contains(a)).OrderBy(a => a, StringComparer.Ordinal).ToArray();
			stored.Clear();
			stored.UnionWith(Achievements);
			return unlocked;
		}
	}
}
