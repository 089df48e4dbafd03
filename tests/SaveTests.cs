/*
 * J6: save slots through SaveAndLoadManager → PluginsSaveAndLoadForSteam → SaveDataFormat3000 and
 * WDSlotDataManager, with the level objects' state gathered and restored by LevelInfoStorageBehaviour;
 * J9: AccountManager and the collection managers kept in their .wdf files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts with Stage.Fresh and Global.Create before any SaveAndLoadManager call, and
/// reads outcomes through the static ok and result that Done fills in.
/// </summary>
public class SaveTests
{
	// A level object as the game's are (DoorBehaviour, EventTrigger …): private Save/Load(LevelInfoArgs).
	class LockState : MonoBehaviour
	{
		/// <summary>
		/// The only state this level object round-trips; a fresh instance starts false, so a true
		/// after Load shows the value came from the save.
		/// </summary>
		public bool locked;
		/// <summary>
		/// BitConverter.GetBytes(bool) gives a single byte, which Load reads back from index 0;
		/// both set proceed to true on the args they are handed.
		/// </summary>
		void Save(LevelInfoArgs args) { args.data = BitConverter.GetBytes(locked); args.proceed = true; }
		void Load(LevelInfoArgs args) { locked = BitConverter.ToBoolean(args.data, 0); args.proceed = true; }
	}

	/// <summary>
	/// Static, so a call that never invokes Done leaves the last test step's values in place; the
	/// corrupt-file test sets ok to true first for that reason.
	/// </summary>
	static bool ok;
	static object[] result;
	static void Done(bool isSuccess, params object[] list) { ok = isSuccess; result = list; }

	// A new launch on the same persistent-data folder.
	static void Restart(string dir)
	{
		Stage.Fresh();
		// Set between Stage.Fresh and Global.Create, so the recreated globals read the folder the
		// previous launch wrote.
		Environment.SetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH", dir);
		Global.Create();
	}

	[Fact]
	public void SlotSavedBeforeARestartLoadsBackPlayerAndLevelObjects()
	{
		string dir = Stage.Fresh();
		Global.Create();
		new GameObject("Door01").AddComponent<LockState>().locked = true;
		Global.playerInfo.mapID = MapType.MainBuilding2;
		Global.playerInfo.playTime = 321f;
		Global.playerInfo.AddItem(40040, 2);
		// Slot 2 lands as gamedata2.wdf in the persistent-data folder, as the next asserts check.
		SaveAndLoadManager.Save(2, Done);
		Assert.True(ok);
		Assert.True(File.Exists(Path.Combine(dir, "gamedata2.wdf")));

		Restart(dir);
		// A new Door01 after the restart, unlocked until Load restores it.
		LockState door = new GameObject("Door01").AddComponent<LockState>();
		Assert.Equal(321f, SaveAndLoadManager.GetSaveDataInfo(2).playTime);
		SaveAndLoadManager.Load(2, Done);
		Assert.True(ok);
		Assert.Equal(Path.Combine(dir, "gamedata2.wdf"), ((SaveSlotInfo)result[0]).filename);
		// The first four bytes of the slot data hold its total length; a decrypted buffer whose
		// leading Int32 equals its length came back whole.
		byte[] data = (byte[])result[5];
		Assert.Equal(BitConverter.ToInt32(data, 0), data.Length); // decrypted to the length it was saved with
		Assert.True(door.locked);
		Assert.Equal(MapType.MainBuilding2, Global.playerInfo.mapID);
		Assert.Equal(2, Global.playerInfo.GetItemQuantity(40040));
	}

	[Fact]
	public void AutosaveIsMergedContinuedCopiedAndDeleted()
	{
		Stage.Fresh();
		Global.Create();
		GameObject gate = new GameObject("Gate");
		gate.AddComponent<LockState>().locked = true;
		Global.playerInfo.difficulty = LevelofDifficulty.VeryHard;
		Global.playerInfo.magicPens.Add(30010, false);
		// The autosave slot reports index int.MaxValue, which later calls use directly.
		SaveAndLoadManager.Save(SaveAndLoadManager.AutoSaveSlotIndex, Done);
		Assert.True(ok);
		Assert.Equal(int.MaxValue, result[(int)ListObjectStatus.SlotIndex]);

		// VeryHard: the autosave may be continued while a magic pen is left; continuing uses one up.
		SaveAndLoadManager.IsAutoSaveContinuous(Done);
		Assert.True(ok);
		Assert.Equal(1, result[(int)ListObjectStatus.magicPen]);
		SaveAndLoadManager.ContinuedAutoSave(Done);
		Assert.True(ok);
		Assert.True(Global.playerInfo.magicPens.ContainsKey(30010));
		SaveAndLoadManager.IsAutoSaveContinuous(Done);
		Assert.False(ok);

		// A slot saved while the gate is unloaded still carries the autosave's state of it.
		UnityEngine.Object.DestroyImmediate(gate);
		Global.playerInfo.mapID = MapType.MainBuilding2;
		SaveAndLoadManager.Save(1, Done);
		LockState again = new GameObject("Gate").AddComponent<LockState>();
		SaveAndLoadManager.Load(1, Done);
		Assert.True(again.locked);

		// After the copy the autosave carries slot 1's MainBuilding2 map.
		SaveAndLoadManager.CopySaveDataToAutoSaveSlot(1, Done);
		Assert.True(ok);
		Assert.Equal(MapType.MainBuilding2, SaveAndLoadManager.GetSaveDataInfo(int.MaxValue).mapID);

		SaveAndLoadManager.DeleteSaveFile(1, Done);
		SaveAndLoadManager.DeleteAutoSave(Done);
		Assert.False(SaveAndLoadManager.IsExistSave(1));
		Assert.Equal(SaveAndLoadManager.SaveFileStatus.NotExist, SaveAndLoadManager.ExistAutoSaveFile());
		Assert.Null(SaveAndLoadManager.GetSaveDataInfo(1));
		Assert.Null(SaveAndLoadManager.GetSaveDataInfo(int.MaxValue));
	}

	[Fact]
	public void CorruptFilesAndOtherVersionsAreRefused()
	{
		string dir = Stage.Fresh();
		Global.Create();
		SaveAndLoadManager.Save(0, Done);
		// Five bytes replace the slot file: ExistSaveFile still reports Exist, while the summary
		// is null and Load fails.
		File.WriteAllBytes(Path.Combine(dir, "gamedata0.wdf"), new byte[] { 1, 2, 3, 4, 5 });
		Restart(dir);
		Assert.Equal(SaveAndLoadManager.SaveFileStatus.Exist, SaveAndLoadManager.ExistSaveFile(0));
		Assert.Null(SaveAndLoadManager.GetSaveDataInfo(0));
		SaveAndLoadManager.Load(0, Done);
		Assert.False(ok);

		// An autosave whose data does not add up, and one of another format: saving a slot on either answers false
		// (rather than never) and writes nothing, and loading it fails.
		SaveAndLoadManager.Save(int.MaxValue, Done);
		byte[] corrupt = WDSlotDataManager.Instance.GetSlotInfolByteArray(int.MaxValue);
		// Writes length+1 into the leading length field, so the size no longer matches the data.
		BitConverter.GetBytes(corrupt.Length + 1).CopyTo(corrupt, 0);
		// The autosave of another format: 40 bytes with 2000 written at offset 4.
		byte[] other = new byte[40];
		BitConverter.GetBytes(2000).CopyTo(other, 4);
		foreach (byte[] autosave in new[] { corrupt, other })
		{
			WDSlotDataManager.Instance.SetSlotInfo(int.MaxValue, autosave);
			// Reset to true so that a Done that never fires fails the Assert.False below.
			ok = true;
			SaveAndLoadManager.Save(1, Done);
			Assert.False(ok);
			Assert.False(SaveAndLoadManager.IsExistSave(1));
			ok = true;
			SaveAndLoadManager.Load(int.MaxValue, Done);
			Assert.False(ok);
		}
	}

	[Fact]
	public void AccountAndCollectionsAreKeptInTheirFiles()
	{
		Stage.Fresh();
		Global.Create();
		AccountManager account = AccountManager.Instance;
		Assert.Equal(new List<int> { 400 }, account.GetCostumeList(AccountManager.Character.LeeHeeMin));
		// After CheckClothedCostumeIndex the clothed index reads 700, not the 799 just set.
		account.ClothCostume(AccountManager.Character.YooMinJi, 799);
		account.CheckClothedCostumeIndex();
		Assert.Equal(700, account.GetClothedCostumeIndex(AccountManager.Character.YooMinJi));
		// Score 500 then 300 keeps 500; time 900 then 1200 keeps 900.
		account.SetPlayScore(500);
		account.SetPlayScore(300);
		account.SetPlayTime(900);
		account.SetPlayTime(1200);
		Global.playerInfo.difficulty = LevelofDifficulty.Hard;
		account.CollectionEnding.SetCollectEnding(3);
		account.CollectionEnding.SetCollectEnding(9);
		account.CollectionGhost.CollectGhostEncounter(12);
		account.CollectionGhost.CollectGhostStory(5);
		account.CollectionGhost.SetCollectionReward();
		account.CollectionRank.CollectionRank(8);
		account.CollectionFigure.CollectionFigure(50250);

		// Reset reloads the account, so the asserts below read what was kept in the files.
		account.Reset();
		Assert.True(account.IsHardLevelClear());
		Assert.Equal(500, account.GetPlayScore());
		Assert.Equal(900, account.GetPlayTime());
		Assert.Equal(20, account.CollectionEnding.GetCollectEdingPercent(300));
		Assert.Equal(4, account.CollectionEnding.GetAllCollectEdingPercent());
		Assert.Equal(2, account.CollectionEnding.GetMainCollectEdingPercent());
		Assert.Equal(10, account.CollectionEnding.GetSubCollectEdingPercent());
		Assert.True(account.CollectionGhost.CheckGhostEncounter(12));
		// Story 5, collected above, is reported through ghost ID 4.
		Assert.True(account.CollectionGhost.CheckGhostStoryAtGhostID(4));
		Assert.Equal(1, account.CollectionGhost.GetCurrentGhostStoryCount());
		// Figure 50250 is reported as FigureID.SY.
		Assert.True(account.CollectionFigure.CheckCollectionFigure(CollectionFigureManager.FigureID.SY));
		// Rewards: the ghost flag and rank 3 (index 8) give their costumes.
		Assert.True(account.HasCostume((int)CollectionReward.CollectionGhost));
		Assert.True(account.HasCostume((int)CollectionReward.CollectionSoYoung));
		Assert.False(account.HasCostume((int)CollectionReward.CollectionEnding));
	}
}
