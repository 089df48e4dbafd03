/*
 * Stand-in for Steamworks.NET's value types: AppId_t, CSteamID, CGameID, EResult,
 * EOverlayToStoreFlag and the callback structs (UserStatsReceived_t, UserStatsStored_t,
 * UserAchievementStored_t, DlcInstalled_t) with the fields the game reads.
 */
using System;

namespace Steamworks
{
	public struct AppId_t : IEquatable<AppId_t>, IComparable<AppId_t>
	{
		public static readonly AppId_t Invalid = new AppId_t(0);
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
		public override string ToString() { return m_AppId.ToString(); }
		public override bool Equals(object other) { return other is AppId_t a && a.m_AppId == m_AppId; }
		public bool Equals(AppId_t other) { return m_AppId == other.m_AppId; }
		public int CompareTo(AppId_t other) { return m_AppId.CompareTo(other.m_AppId); }
		public override int GetHashCode() { return m_AppId.GetHashCode(); }
		public static bool operator ==(AppId_t x, AppId_t y) { return x.m_AppId == y.m_AppId; }
		public static bool operator !=(AppId_t x, AppId_t y) { return x.m_AppId != y.m_AppId; }
		public static explicit operator AppId_t(uint value) { return new AppId_t(value); }
		public static explicit operator uint(AppId_t that) { return that.m_AppId; }
	}

	public struct CSteamID : IEquatable<CSteamID>
	{
		public static readonly CSteamID Nil = new CSteamID();
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
		public uint GetAccountID() { return (uint)(m_SteamID & 0xFFFFFFFFul); }
		/// <summary>
		/// This stub's IsValid only tests for a nonzero id. Steamworks.NET's CSteamID.IsValid also
		/// rejects invalid account types and universes.
		/// </summary>
		public bool IsValid() { return m_SteamID != 0; }
		public override string ToString() { return m_SteamID.ToString(); }
		public override bool Equals(object other) { return other is CSteamID c && c.m_SteamID == m_SteamID; }
		public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
		public override int GetHashCode() { return m_SteamID.GetHashCode(); }
		public static bool operator ==(CSteamID x, CSteamID y) { return x.m_SteamID == y.m_SteamID; }
		public static bool operator !=(CSteamID x, CSteamID y) { return x.m_SteamID != y.m_SteamID; }
		public static explicit operator CSteamID(ulong value) { return new CSteamID(value); }
		public static explicit operator ulong(CSteamID that) { return that.m_SteamID; }
	}

	// A game id as Steam builds it for a plain Steam app: the app id in the low 24 bits, type 0, mod 0.
	public struct CGameID : IEquatable<CGameID>
	{
		public ulong m_GameID;
		public CGameID(ulong id) { m_GameID = id; }
		public CGameID(AppId_t appId) { m_GameID = appId.m_AppId & 0xFFFFFFul; }
		public AppId_t AppID() { return new AppId_t((uint)(m_GameID & 0xFFFFFFul)); }
		public bool IsValid() { return m_GameID != 0; }
		public override string ToString() { return m_GameID.ToString(); }
		public override bool Equals(object other) { return other is CGameID g && g.m_GameID == m_GameID; }
		public bool Equals(CGameID other) { return m_GameID == other.m_GameID; }
		public override int GetHashCode() { return m_GameID.GetHashCode(); }
		public static bool operator ==(CGameID x, CGameID y) { return x.m_GameID == y.m_GameID; }
		public static bool operator !=(CGameID x, CGameID y) { return x.m_GameID != y.m_GameID; }
		public static explicit operator CGameID(ulong value) { return new CGameID(value); }
		public static explicit operator ulong(CGameID that) { return that.m_GameID; }
	}

	public enum EResult
	{
		k_EResultNone = 0,
		k_EResultOK = 1,
		k_EResultFail = 2,
		k_EResultNoConnection = 3,
		k_EResultInvalidPassword = 5,
		k_EResultInvalidParam = 8,
		k_EResultFileNotFound = 9,
		k_EResultBusy = 10,
		k_EResultInvalidState = 11,
		k_EResultAccessDenied = 15,
		k_EResultTimeout = 16,
	}

	public enum EOverlayToStoreFlag
	{
		k_EOverlayToStoreFlag_None = 0,
		k_EOverlayToStoreFlag_AddToCart = 1,
		k_EOverlayToStoreFlag_AddToCartAndShow = 2,
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
		public CSteamID m_steamIDUser;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public bool m_bGroupAchievement;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public struct DlcInstalled_t
	{
		public AppId_t m_nAppID;
	}
}
