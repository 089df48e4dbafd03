/*
 * The game's tuning values. The tables of five are read at [(int)difficulty - 1], VeryEasy to
 * VeryHard; endingPoint and endingName at the ending number (1 to 10, 0 unused); difficultyString
 * at (int)difficulty (0 unused). No values came with the code: each one is chosen from what its
 * callers do with it (units, what it is compared with, which way it should move with difficulty)
 * and kept plain. Distances are in metres, times in seconds, rates in percent per roll.
 */

public static class Constants
{
	// --- Time-attack limits of the timed puzzles (seconds shown by UI.timeAttack), shorter when harder.
	public static readonly float[] hallTimeAttack = { 180f, 150f, 120f, 100f, 80f };
	public static readonly float[] mazeTimeAttack = { 480f, 420f, 360f, 300f, 240f };
	public static readonly float[] treeManTimeAttack = { 300f, 270f, 240f, 210f, 180f };
	// SaveMinJiPuzzle reads bigBabyTimeAttack and GhostBigBabyPuzzle reads saveMinJiTimeAttack, so
	// the two tables are kept equal.
	public static readonly float[] bigBabyTimeAttack = { 240f, 210f, 180f, 150f, 120f };
	public static readonly float[] saveMinJiTimeAttack = { 240f, 210f, 180f, 150f, 120f };

	// --- Player.
	/// <summary> Reach of a touch or click on an interactable, and of the aim and icon checks. </summary>
	public const float touchDistance = 1.5f;
	/// <summary> Breath added per second of running (negative: GameManager.UpdateBreath adds it). </summary>
	public static readonly float[] breathConsumeFactor = { -6f, -8f, -10f, -12f, -15f };
	/// <summary> Breath added per second when not running (halved while walking). </summary>
	public static readonly float[] breathRecoverFactor = { 15f, 12f, 10f, 8f, 6f };
	/// <summary> Multiplies all damage the player takes. </summary>
	public static readonly float[] damageModFactor = { 0.5f, 0.75f, 1f, 1.25f, 1.5f };
	/// <summary> HP taken by one hit of a black ghost shadow (before damageModFactor). </summary>
	public static readonly float[] GhostShadowTakeHP = { 10f, 15f, 20f, 25f, 30f };

	// --- Aggro points: at 100 the guard comes to search the player's position.
	/// <summary> Points added per second of running. </summary>
	public static readonly float[] securityGuardRunAggroPntFactor = { 1f, 2f, 3f, 4f, 5f };
	/// <summary> Points added each time the player opens or closes a door. </summary>
	public static readonly float[] securityGuardDoorAggroPntFactor = { 2f, 3f, 5f, 7f, 10f };
	/// <summary> Extra seconds a chasing guard waits at a door the player shut. </summary>
	public static readonly float[] DoorWaitTime = { 3f, 2.5f, 2f, 1.5f, 1f };

	// --- Guard (and SungA) senses, in metres: Close < Near < AmbushRadius < Far.
	/// <summary> Within this the guard sees the player whatever his facing, and attacks. </summary>
	public static readonly float[] securityGuardCloseDistance = { 1.5f, 1.75f, 2f, 2.5f, 3f };
	/// <summary> Within this the guard hears the player walking (sight ray to the player). </summary>
	public static readonly float[] securityGuardNearDistance = { 3f, 3.5f, 4f, 5f, 6f };
	/// <summary> Radius searched for ambush points; the player must be beyond it for an ambush. </summary>
	public static readonly float[] securityGuardAmbushRadius = { 5f, 6f, 7f, 8f, 9f };
	/// <summary> Sight range. </summary>
	public static readonly float[] securityGuardFarDistance = { 8f, 10f, 12f, 14f, 16f };
	/// <summary> Path length within which running and door noises are heard. </summary>
	public static readonly float[] securityGuardAudibleDistance = { 8f, 10f, 12f, 15f, 18f };
	/// <summary> SungA: visibility (0..1) lost per second once the player is out of sight. </summary>
	public static readonly float[] securityGuardVisibilityDropFactor = { 0.5f, 0.4f, 0.3f, 0.25f, 0.2f };

	// --- Guard reaction. Sight: visibility (0..1) grows by React_V_Add / (d² + React_V_Add) * 300
	// / React_V per second (×2 in light) and falls by √d / React_V_Sub * 50 / React_V; below
	// Cancle_V / React_V it drops to 0. Hearing grows by React_H_Add / (d² + React_H_Add) * 300 per
	// second up to React_H, which makes the guard suspect, and falls by √d / React_H_Sub * 50.
	/// <summary> Sight reaction divisor: larger is slower to notice. </summary>
	public static readonly float[] React_V = { 250f, 200f, 150f, 120f, 100f };
	/// <summary> Sight forget threshold, as Cancle_V / React_V: 0.3 to 0.1. </summary>
	public static readonly float[] Cancle_V = { 75f, 50f, 30f, 18f, 10f };
	/// <summary> Hearing level at which the guard goes to the noise. </summary>
	public static readonly float[] React_H = { 250f, 200f, 150f, 120f, 100f };
	/// <summary> Sight fall-off constant (m²): rate halves at 5 m. </summary>
	public const float React_V_Add = 25f;
	/// <summary> Sight decay divisor. </summary>
	public const float React_V_Sub = 5f;
	/// <summary> Hearing fall-off constant (m²): rate halves at 4 m. </summary>
	public const float React_H_Add = 16f;
	/// <summary> Hearing decay divisor. </summary>
	public const float React_H_Sub = 5f;
	/// <summary> Sight decays this many times faster while the player is in a restroom. </summary>
	public const float RestRoomMoveSpeed = 2f;

	// --- Guard choices: percent chance per roll, and restroom stalls searched.
	public static readonly float[] TraceCheckRate = { 10f, 20f, 30f, 40f, 50f };
	public static readonly float[] SupposeRate = { 20f, 35f, 50f, 65f, 80f };
	public static readonly float[] ApproachRate = { 10f, 20f, 30f, 40f, 50f };
	public static readonly float[] AmbushRate = { 10f, 15f, 20f, 30f, 40f };
	public static readonly int[] ScanPoint = { 1, 2, 2, 3, 4 };

	// --- Result screen.
	/// <summary> Points of each ending; 8 (death) scores nothing. </summary>
	public static readonly int[] endingPoint = { 0, 5000, 4000, 3000, 2000, 2000, 1000, 1000, 0, 3000, 3000 };
	/// <summary> String keys of the ending names. </summary>
	public static readonly string[] endingName =
	{
		"", "NOTICE_ENDING_NAME_1", "NOTICE_ENDING_NAME_2", "NOTICE_ENDING_NAME_3",
		"NOTICE_ENDING_NAME_4", "NOTICE_ENDING_NAME_5", "NOTICE_ENDING_NAME_6", "NOTICE_ENDING_NAME_7",
		"NOTICE_ENDING_NAME_8", "NOTICE_ENDING_NAME_9", "NOTICE_ENDING_NAME_10",
	};
	/// <summary> String keys of the difficulty names (those of the new-game menu). </summary>
	public static readonly string[] difficultyString =
	{
		"", "LEVEL_VERY_EASY", "LEVEL_EASY", "LEVEL_NORMAL", "LEVEL_HARD", "LEVEL_VERY_HARD",
	};
}
