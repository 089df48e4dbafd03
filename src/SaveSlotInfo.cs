/*
 * Plain data for one save slot: file, version, save ticks, play time, map, difficulty and
 * sub-scenario flag.
 */
using UnityEngine;

public class SaveSlotInfo
{
	public string filename;				// 파일명
	public int version;					// 파일버젼
	public long savedTime;				// 저장날짜 : DateTime.Now.Ticks;
	public float playTime;				// 플레이 시간
	
	public bool isSubScenario;
	public MapType mapID;				// 저장된 맵ID
	
	public LevelofDifficulty levelDifficulty;// 난이도
}
