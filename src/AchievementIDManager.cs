/*
 * Holds the string keys for achievements and leaderboards, grouped by what earns them. The field
 * names describe the trigger, and the values are mostly sequential keys, so renaming a field
 * changes nothing at runtime while changing a value points the field at a different achievement.
 */
using UnityEngine;

public static class AchievementIDManager
{
	/// <summary>
	/// One key for each of six stage starts, 01 through 06, numbered 1 to 6 in the same order.
	/// </summary>
	public const string achievement_StartStage_01				= "ACHIEVEMENT_1";
	public const string achievement_StartStage_02				= "ACHIEVEMENT_2";
	public const string achievement_StartStage_03				= "ACHIEVEMENT_3";
	public const string achievement_StartStage_04				= "ACHIEVEMENT_4";
	public const string achievement_StartStage_05				= "ACHIEVEMENT_5";
	public const string achievement_StartStage_06				= "ACHIEVEMENT_6";
	/// <summary>
	/// Death-count thresholds of 10, 50 and 100; the single-death entry sits apart further down
	/// with key 24.
	/// </summary>
	public const string achievement_Die_10						= "ACHIEVEMENT_7";
	public const string achievement_Die_50						= "ACHIEVEMENT_8";
	public const string achievement_Die_100						= "ACHIEVEMENT_9";                     
	/// <summary>
	/// Level completion at each difficulty from very easy to very hard, plus two further very-hard
	/// level numbers, 07 and 10.
	/// </summary>
	public const string achievement_CompleteLevel_VeryEasy_01	= "ACHIEVEMENT_10";
	public const string achievement_CompleteLevel_Easy_01		= "ACHIEVEMENT_11";
	public const string achievement_CompleteLevel_Normal_01		= "ACHIEVEMENT_12";
	public const string achievement_CompleteLevel_Hard_01		= "ACHIEVEMENT_13";
	public const string achievement_CompleteLevel_VeryHard_01	= "ACHIEVEMENT_14";
	public const string achievement_CompleteLevel_VeryHard_07	= "ACHIEVEMENT_15";
	public const string achievement_CompleteLevel_VeryHard_10	= "ACHIEVEMENT_16";

	/// <summary>
	/// Story endings, with happy, normal or bad variants for each character; key 24 in this run is
	/// a death achievement, so keys are not grouped strictly by kind.
	/// </summary>
	public const string achievement_SoyoungHappyEnding			= "ACHIEVEMENT_17";
	public const string achievement_SoyoungBadEnding			= "ACHIEVEMENT_18";
	public const string achievement_SoyoungNormalEnding			= "ACHIEVEMENT_19";
	public const string achievement_SungAHappyEnding			= "ACHIEVEMENT_20";
	public const string achievement_SungANormalEnding			= "ACHIEVEMENT_21";
	public const string achievement_JiHyunHappyEnding			= "ACHIEVEMENT_22";
	public const string achievement_JiHyunNormalEnding			= "ACHIEVEMENT_23";
	public const string achievement_Die_01			= "ACHIEVEMENT_24";
	public const string achievement_MinJiHappingEnding			= "ACHIEVEMENT_25";
	public const string achievement_MinJiNormalEnding			= "ACHIEVEMENT_26";

	/// <summary>
	/// Collection milestones, keys 27 to 30.
	/// </summary>
	public const string achievement_Collect_Ghost				= "ACHIEVEMENT_27";
	public const string achievement_Collect_Story				= "ACHIEVEMENT_28";
	public const string achievement_Collection_GhostCollection	= "ACHIEVEMENT_29";
	public const string achievement_Collection_EndingCollection	= "ACHIEVEMENT_30";

	/// <summary>
	/// Each secret action has an OnlyOne key in this block and a plain key in the next block, in
	/// the same order: Kick, PW, HW, HG, Soymilk, Pill; for example, Kick maps to 31 here and 37
	/// there.
	/// </summary>
	public const string achievement_SecretAction_Kick_OnlyOne	= "ACHIEVEMENT_31";
	public const string achievement_SecretAction_PW_OnlyOne		= "ACHIEVEMENT_32";
	public const string achievement_SecretAction_HW_OnlyOne		= "ACHIEVEMENT_33";
	public const string achievement_SecretAction_HG_OnlyOne		= "ACHIEVEMENT_34";
	public const string achievement_SecretAction_Soymilk_OnlyOne= "ACHIEVEMENT_35";
	public const string achievement_SecretAction_Pill_OnlyOne	= "ACHIEVEMENT_36";

	public const string achievement_SecretAction_Kick			= "ACHIEVEMENT_37";
	public const string achievement_SecretAction_PW				= "ACHIEVEMENT_38";
	public const string achievement_SecretAction_HW				= "ACHIEVEMENT_39";
	public const string achievement_SecretAction_HG				= "ACHIEVEMENT_40";
	public const string achievement_SecretAction_Soymilk		= "ACHIEVEMENT_41";
	public const string achievement_SecretAction_Pill			= "ACHIEVEMENT_42";

	/// <summary>
	/// The platinum key is the only achievement value without a number.
	/// </summary>
	public const string achievement_Platinum					= "ACHIEVEMENT_PLATINUM";

	/// <summary>
	/// Leaderboard keys share this class, but their values are their own field names rather than
	/// numbered keys.
	/// </summary>
	public const string leaderboard_NormalRanking				= "leaderboard_NormalRanking";
	public const string leaderboard_VeryHardRanking				= "leaderboard_VeryHardRanking";
}
