/*
 * Stand-in for Sony's PS4 SavedGame plug-in (Sony.PS4.SavedGame: Main, SaveLoad and the plug-in
 * messages), as PluginsSaveAndLoadForPS4 / IPS4SaveLoadCallback name them. No PS4 exists: Initialise
 * and Update do nothing, no event is ever raised, SaveGame/LoadGame/Delete answer false, Exists
 * answers "not found", GetLoadedGame answers null and no dialog is ever open.
 */
using System;

namespace Sony.PS4.SavedGame.Messages
{
	public class PluginMessage
	{
		public int type;
		public IntPtr data = IntPtr.Zero;
		public int dataSize;
		public string Text { get; set; } = string.Empty;
	}

	public delegate void PluginMessageHandler(PluginMessage msg);
}

namespace Sony.PS4.SavedGame
{
	using Sony.PS4.SavedGame.Messages;

	public static class Main
	{
		public static event PluginMessageHandler OnLog;
		public static event PluginMessageHandler OnLogWarning;
		public static event PluginMessageHandler OnLogError;

		public static bool Initialised { get; private set; }
		public static void Initialise() { }
		public static void Update() { }
	}

	public static class SaveLoad
	{
		// SCE_SAVE_DATA_ERROR_NOT_FOUND: what Exists answers for every slot.
		public const uint ErrorNotFound = 0x809F0008u;

		public enum DialogSysmsgType { NONE = 0, OK = 1, OK_CANCEL = 2, CANCEL = 3 }

		public struct SavedGameSlotParams
		{
			public int userId;
			public string titleId;
			public string dirName;
			public string fileName;
			public string title;
			public string newTitle;
			public string subTitle;
			public string detail;
			public string iconPath;
			public DialogSysmsgType noSpaceSysMsg;
		}

		public static event PluginMessageHandler OnGameSaved;
		public static event PluginMessageHandler OnGameLoaded;
		public static event PluginMessageHandler OnGameDeleted;
		public static event PluginMessageHandler OnCanceled;
		public static event PluginMessageHandler OnSaveError;
		public static event PluginMessageHandler OnLoadError;
		public static event PluginMessageHandler OnLoadNoData;

		public static bool IsDialogOpen { get { return false; } }
		public static bool SaveGame(byte[] data, SavedGameSlotParams slotParams, bool useDialogs) { return false; }
		public static bool LoadGame(SavedGameSlotParams slotParams, bool useDialogs) { return false; }
		public static bool Delete(SavedGameSlotParams slotParams, bool useDialogs) { return false; }
		public static uint Exists(SavedGameSlotParams slotParams) { return ErrorNotFound; }
		public static byte[] GetLoadedGame() { return null; }
	}
}
