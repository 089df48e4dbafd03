/*
 * Keeps a fixed 1920x1080 reference size and switches the window among preset resolutions.
 * DeviceRatio records DeviceScreenHeight divided by the height being rendered. Initialize resets
 * the sizes, applies the reference resolution, stops screen sleep and stores the spec level. The
 * preset setters then read the full-screen flag from Global.config.
 */
using UnityEngine;

public class SystemManager
{
    public enum SystemSpec
    {
        Inexecutable,
        LowSpec,
        FullSpec
    };

    public SystemSpec specs = SystemSpec.FullSpec;

    public SystemManager()
    {
        // Both pairs start equal, so DeviceRatio comes out as 1 at the reference height.
        originWidth =
		DeviceScreenWidth = 1920;
		originHeight =
		DeviceScreenHeight = 1080;
    }

    public int originWidth { get; private set; }
    public int originHeight { get; private set; }
    public int DeviceScreenWidth { get; private set; }
    public int DeviceScreenHeight { get; private set; }

	/// <summary>
	/// Stays 1 until a preset setter runs; SetResolution leaves it unchanged.
	/// </summary>
	float mDeviceRatio = 1f;
	public float DeviceRatio {
		get {
			return mDeviceRatio;
		}
	}

	public void Initialize(bool landscapeMode) {
		originWidth =
		DeviceScreenWidth = 1920;
		originHeight =
		DeviceScreenHeight = 1080;

        Screen.SetResolution(DeviceScreenWidth, DeviceScreenHeight, Screen.fullScreen);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // システムスペックの計算
        specs = GetSystemSpec();
	}

	/// <summary>
	/// Casts the integer returned by the native call for this fixed argument list to SystemSpec.
	/// </summary>
	public static SystemSpec GetSystemSpec() {
		return (SystemSpec)Native.dll.sa.dllf_305_0(
			162, 3686.8, 1518.2f, 1518.2f,	// 1 ~ 4
			3686.8, -7, 37, -27,	// 5 ~ 8
			190, -20, 37, 2533.6,	// 9 ~ 12
			3501.9539f, -7, 3501.9539f, 591.4, 3686.8, 3686.8, 591.4, 2533.6, -27, -7,	// 13 ~ 22
			-27, 37, 37, -27, 184, 3686.8, 184, 3686.8,	// 23 ~ 30
			4649f, 591.4, 185, -7, 139.254f, 2533.6, 2190.4, 2135.6f, 184, 3501.9539f,	// 31 ~ 40
			-27, 139.254f, 139.254f, 184, 2190.4, 4649f, 2533.6, 3686.8, -20, 1518.2f,	// 41 ~ 50
			2533.6, 185, -11, 190, -27, 591.4, 190, 4649f, 3686.8, 190,	// 51 ~ 60
			37, 3501.9539f, -20, 3686.8, 591.4, 2135.6f, 2135.6f, 162, 4649f, 139.254f,	// 61 ~ 70
			2135.6f, 2533.6, -11, 185, -27, 37, 4649f, -20, -7, 591.4
		);
	}

	public void SetResolution(int width, int height) {
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

	/// <summary>
	/// Keeps the reference height and derives the width, with +0.5 rounding to nearest. For aspect
	/// 4/3, 1080 × 1.3333 + 0.5 is truncated to 1440.
	/// </summary>
	public void SetResolutionAspectRatio(float aspectRatio) {
		// アスペクト比固定
		int height = originHeight;
		int width = (int)(height * aspectRatio + 0.5f);
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    public void SetResolutionNative() {
		mDeviceRatio = (float)DeviceScreenHeight / (float)originHeight;
        Screen.SetResolution( originWidth , originHeight , Global.config.FullScreen);
    }

    /// <summary>
    /// The height is capped at the reference height and the width keeps the reference aspect.
    /// Example: a height of 480 gives width (int)(1920 × 0.4444) = 853 and DeviceRatio 1080 / 480 =
    /// 2.25.
    /// </summary>
    public void SetResolutionSD() {
        int height = Mathf.Min(originHeight, 480);
        int width = GetWidth(height);
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    public void SetResolutionHD() {
        int height = Mathf.Min(originHeight, 720);
        int width = GetWidth(height);
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    public void SetResolutionFHD() {
        int height = Mathf.Min(originHeight, 1080);
        int width = GetWidth(height);
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    /// <summary>
    /// With the 1080 reference height, the cap makes this the same as SetResolutionFHD.
    /// </summary>
    public void SetResolutionQHD() {
        int height = Mathf.Min(originHeight, 1440);
        int width = GetWidth(height);
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    public void SetResolutionBySystem() {
        UnityEngine.Resolution[] resolutions = Screen.resolutions;
        // A saved index past the end is clamped to the last listed resolution and written back to
        // the config.
        if (resolutions.Length <= Global.config.resolutionIndex) {
            Global.config.resolutionIndex = resolutions.Length - 1;
        }
        int height = resolutions[Global.config.resolutionIndex].height;
        int width = resolutions[Global.config.resolutionIndex].width;
		mDeviceRatio = (float)DeviceScreenHeight / (float)height;
        Screen.SetResolution(width, height, Global.config.FullScreen);
    }

    public int GetWidth(int height) {
        return (int)(originWidth * ((float)height / originHeight));
    }

    public void SetFrameRate(int frameRate) {
        // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is not zero.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = frameRate;
    }

    /// <summary>
    /// This and GetDeviceID both return SystemInfo.deviceUniqueIdentifier.
    /// </summary>
    public string GetCUID() {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string GetDeviceID() {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
