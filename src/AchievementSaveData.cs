/*
 * Serializable record wrapping one string-to-integer map.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AchievementSaveData
{
	/// <summary>
	/// Starts null, so it must be created before adding entries.
	/// </summary>
	public Dictionary<string, int> AchievementCountDic;
}
