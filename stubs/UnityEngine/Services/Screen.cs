/* Stand-in for UnityEngine.Screen (engine): a 1920x1080 full-screen window whose size SetResolution changes, a fixed
 * list of supported resolutions, sleep timeout, dpi and orientation kept as values; with Resolution, FullScreenMode,
 * ScreenOrientation and SleepTimeout. */
using System;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
	}

	public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static int s_Width, s_Height, s_RefreshRate;
		static bool s_FullScreen;

		public static int sleepTimeout;
		public static ScreenOrientation orientation;

		static Screen() { Reset(); }

		internal static void Reset()
		{
			s_Width = 1920;
			s_Height = 1080;
			s_RefreshRate = 60;
			s_FullScreen = true;
			sleepTimeout = SleepTimeout.SystemSetting;
			orientation = ScreenOrientation.LandscapeLeft;
		}

		static Resolution Res(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 96f; } }
		// Full screen: the mode set; windowed: the desktop's.
		public static Resolution currentResolution
		{
			get { return s_FullScreen ? new Resolution { width = s_Width, height = s_Height, refreshRate = s_RefreshRate } : Res(1920, 1080); }
		}

		public static Resolution[] resolutions
		{
			get { return new[] { Res(1280, 720), Res(1366, 768), Res(1600, 900), Res(1920, 1080), Res(2560, 1440) }; }
		}

		public static bool fullScreen
		{
			get { return s_FullScreen; }
			set { s_FullScreen = value; }
		}

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			s_Width = width;
			s_Height = height;
			s_RefreshRate = preferredRefreshRate > 0 ? preferredRefreshRate : 60;
			fullScreen = fullscreen;
		}
	}
}
