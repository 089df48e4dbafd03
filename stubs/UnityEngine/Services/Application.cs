/* Stand-in for UnityEngine.Application (engine): paths from settings (environment variables), platform WindowsPlayer,
 * system language, play-mode flags, Quit/OpenURL recorded for the host; with RuntimePlatform, SystemLanguage,
 * NetworkReachability and ThreadPriority.
 * Settings: STANDIN_PERSISTENT_DATA_PATH (else <temp>/standin-persistent, created on first use),
 * STANDIN_STREAMING_ASSETS_PATH (else StreamingAssets beside the game assembly), STANDIN_SYSTEM_LANGUAGE (a SystemLanguage
 * name, default English), STANDIN_INTERNET_REACHABILITY (a NetworkReachability name, default ReachableViaLocalAreaNetwork),
 * STANDIN_APP_VERSION (default 1.0.0). */
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13,
		FlashPlayer = 15, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
		WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23, PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27,
		SamsungTVPlayer = 28, WiiU = 30, tvOS = 31, Switch = 32, Lumin = 33, Stadia = 34, CloudRendering = 35,
		GameCoreXboxSeries = 36, GameCoreXboxOne = 37, PS5 = 38,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
		Hugarian = 18,
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		internal static bool QuitRequested;
		internal static int QuitExitCode;
		internal static string LastOpenedURL;
		public static event Action quitting;

		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

		internal static string BaseDirectory
		{
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
		}

		internal static string Setting(string name)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? null : v;
		}

		static string Slashes(string path) { return path.Replace('\\', '/').TrimEnd('/'); }

		public static string persistentDataPath
		{
			get
			{
				// Unity builds this folder from the company and product names, but here neither
				// plays a part, and the existence check runs on every read.
				string path = Setting("STANDIN_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "standin-persistent");
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);
				return Slashes(path);
			}
		}

		public static string streamingAssetsPath
		{
			get { return Slashes(Setting("STANDIN_STREAMING_ASSETS_PATH") ?? Path.Combine(BaseDirectory, "StreamingAssets")); }
		}

		public static string dataPath { get { return Slashes(BaseDirectory); } }
		public static string absoluteURL { get { return string.Empty; } }

		/// <summary>
		/// This always gives WindowsPlayer, whatever system the process runs on, unlike Unity,
		/// which reports the platform the player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isConsolePlatform { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static string version { get { return Setting("STANDIN_APP_VERSION") ?? "1.0.0"; } }
		public static string unityVersion { get { return "2017.4.40f1"; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				string v = Setting("STANDIN_SYSTEM_LANGUAGE");
				SystemLanguage lang;
				if (v != null && Enum.TryParse(v, true, out lang))
					return lang;
				return SystemLanguage.English;
			}
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				string v = Setting("STANDIN_INTERNET_REACHABILITY");
				NetworkReachability r;
				if (v != null && Enum.TryParse(v, true, out r))
					return r;
				return NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		// Quit does not stop the process: it records the request (for the host), saves PlayerPrefs as Unity does, and raises quitting.
		public static void Quit() { Quit(0); }

		public static void Quit(int exitCode)
		{
			QuitRequested = true;
			QuitExitCode = exitCode;
			PlayerPrefs.Save();
			if (quitting != null)
				quitting();
		}

		/// <summary>
		/// This only stores the URL for the host, and nothing is opened, whereas Unity hands the
		/// URL to the operating system to open.
		/// </summary>
		public static void OpenURL(string url) { LastOpenedURL = url; }

		// Pre-SceneManager API, still called by the code.
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

		internal static void Reset()
		{
			QuitRequested = false;
			QuitExitCode = 0;
			LastOpenedURL = null;
			quitting = null;
			targetFrameRate = -1;
			runInBackground = false;
			backgroundLoadingPriority = ThreadPriority.BelowNormal;
		}
	}
}
