/*
 * Holds one player's saved record: hard-mode clear flag, score, a costume number per character,
 * play time and a hash string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

[System.Serializable]
public class AccountInfo
{
	public bool hardLevelClear;
	public long playScore;
	public Dictionary<AccountManager.Character, int> clothedCostumeDic = new Dictionary<AccountManager.Character, int>();
	public int playTime;
	public string hash;
}
