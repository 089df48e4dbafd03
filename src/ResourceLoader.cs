/*
 * Maps asset categories to bundle file names, and loads scenes and assets through an
 * AssetBundleManager that it adds to its own GameObject. Initialize must run first: it creates the
 * manager, preloads the core bundles, and then reads two AssetBundleSplitInfo lists from
 * datas.unity3d, one for the voice language's sound bundles and one for cinema animations. Sound
 * and cinema assets are resolved by searching those lists for the asset name; the other categories
 * map to fixed bundle names. LoadLevelAsync waits for readiness and for any earlier scene load, so
 * scene loads run one at a time.
 */
using UnityEngine;
using System.IO;
using System.Collections;

/// <summary>
/// Serializable so Unity can store it inside the list of AssetBundleSplitInfo.
/// </summary>
[System.Serializable]
public class ABSplitInfo
{
	public string m_AssetbundleName;
	public System.Collections.Generic.List<string> m_AssetList = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Exact, case-sensitive match against the stored asset names.
	/// </summary>
	public bool Contains(string kAssetName)
	{
		return m_AssetList.Contains(kAssetName);
	}

}

/// <summary>
/// An asset that maps asset names to the bundles holding them; ResourceLoader reads two of these
/// from datas.unity3d.
/// </summary>
[System.Serializable]
public class AssetBundleSplitInfo : ScriptableObject
{
	public System.Collections.Generic.List<ABSplitInfo> m_AssetBundleInfoList = new System.Collections.Generic.List<ABSplitInfo>();

	public void ResetData()
	{
		m_AssetBundleInfoList.Clear();
	}

	public string GetAssetbundleName(string strAssetName)
	{
		// Linear search; if several bundles list the same asset name, the first one in list order
		// wins.
		ABSplitInfo kInfo = m_AssetBundleInfoList.Find(x => x.Contains(strAssetName));

		if (kInfo == null)
		{
			Utils.WDLogger.LogWarning("NotFound AssetBundle - " + strAssetName);
			return string.Empty;
		}

		return kInfo.m_AssetbundleName;
	}

	/// <summary>
	/// Creates a bundle entry the first time its name is seen and skips repeated asset names, so
	/// adding the same pair twice leaves one entry; null or empty names are dropped.
	/// </summary>
	public void AddSplitInfo(string strAssetbundleName, string strAssetName)
	{
		if(string.IsNullOrEmpty(strAssetbundleName) || string.IsNullOrEmpty(strAssetName))
			return;

		ABSplitInfo kInfo = m_AssetBundleInfoList.Find(x => x.m_AssetbundleName == strAssetbundleName);
		if (kInfo == null)
		{
			kInfo = new ABSplitInfo();
			kInfo.m_AssetbundleName = strAssetbundleName;
			m_AssetBundleInfoList.Add(kInfo);
		}

		if (kInfo.Contains(strAssetName) == false)
		{
			kInfo.m_AssetList.Add(strAssetName);
		}

	}
}
public class ResourceLoader : Utils.SingletonAsComponent<ResourceLoader>
{
	private const string kAssetBundlesPath = "/AssetBundles/";

	public enum SCENE
	{
		SceneGame,
		SceneIntro,
		SceneMainLobby,
	}

	/// <summary>
	/// GetAssetBundleName turns each category into a bundle file name; AT_NOTHING has no case there
	/// and resolves to an empty name.
	/// </summary>
	public enum ASSETBUNDLE
	{
		AT_NOTHING,
		AT_SOUND,
		AT_DATAS,
		AT_COMPANION,
		AT_ITEMS,
		AT_UI,
		AT_ITEM_ICON,
		AT_ENEMIES,
		AT_COSTUME_IMAGE,
		AT_EVENTS,
        AT_CINEMA,
	}

	bool m_bReady = false;
    /// <summary>
    /// The voice language index whose sound split info is loaded; GetAssetBundleName compares it to
    /// the config to decide when to reload.
    /// </summary>
    int voiceLanuage = 0;

    AssetBundleSplitInfo m_kAssetbundleSplitInfo;
    /// <summary>
    /// Loaded in Initialize and reloaded on demand by GetAssetBundleName while still null.
    /// </summary>
    AssetBundleSplitInfo m_CinemaAssetBundleSplitInfo;

	public static ResourceLoader Instance
	{
		get { return _Instance as ResourceLoader; }
		set { _Instance = value; }
	}

    WDAssetbundle.AssetBundleManager mAssetBundleManager;

	public bool IsReady
	{
		get { return m_bReady; }
	}
   
	public IEnumerator Initialize()
	{
		yield return null;

        mAssetBundleManager = gameObject.AddComponent<WDAssetbundle.AssetBundleManager>();
        mAssetBundleManager.Initialize();

        // Preloading datas.unity3d here means the split-info reads below find it already loaded
        // instead of loading it synchronously.
        yield return StartCoroutine(PreLoadAssetBundleAll());

        voiceLanuage = Global.config.voice;
        // The asset name carries the upper-cased language suffix: voice 1 reads
        // "SoundBundlesSplitInfo_EN" and voice 0 reads "SoundBundlesSplitInfo". AT_DATAS always
        // resolves to datas.unity3d.
        string strAssetBundleName = GetAssetBundleName( ResourceLoader.ASSETBUNDLE.AT_DATAS, "SoundBundlesSplitInfo" + AssetBundleConstants.SOUND_LAN_PATH[voiceLanuage].ToUpper());
        m_kAssetbundleSplitInfo = mAssetBundleManager.LoadAsset<AssetBundleSplitInfo>(strAssetBundleName, "SoundBundlesSplitInfo" + AssetBundleConstants.SOUND_LAN_PATH[voiceLanuage].ToUpper());

        strAssetBundleName = GetAssetBundleName( ResourceLoader.ASSETBUNDLE.AT_DATAS, "cinema_animations_split_info");
        m_CinemaAssetBundleSplitInfo = mAssetBundleManager.LoadAsset<AssetBundleSplitInfo>(strAssetBundleName, "cinema_animations_split_info");

        // Set last, so LoadLevelAsync callers waiting on it start only after both split infos have
        // been read.
        m_bReady = true;
	}

	/// <summary>
	/// Builds a URL base: the working directory in the editor, the page's StreamingAssets folder on
	/// the web player, and otherwise the bundle data path; the first two get forward slashes.
	/// </summary>
	private string GetRelativePath()
	{
		if (Application.isEditor)
		{
			return "file://" + System.Environment.CurrentDirectory.Replace("\\", "/");
		}
		else if (Application.isWebPlayer)
		{
			return System.IO.Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
		}
		else if (Application.isMobilePlatform || Application.isConsolePlatform)
		{
			return "file://" + CommonUtil.BundleDataPath();
		}
		// For standalone player.
		return "file://" + CommonUtil.BundleDataPath();
	}

	private static string GetSceneAssetbundleName(string strSceneName)
	{
		// "SceneIntro" becomes "scene_sceneintro.unity3d", because the whole result is
		// lower-cased.
		return string.Format("scene_{0}.unity3d", strSceneName).ToLower();
	}

    /// <summary>
    /// These three scenes are loaded by name without a bundle; every other scene is expected in its
    /// own scene_ bundle.
    /// </summary>
    private static bool IsSceneInAssetBundle(string sceneName)
    {
        if ("SceneGameBase".Equals (sceneName) || "SceneGame".Equals (sceneName) || "SceneLobbyLoader".Equals (sceneName) )
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Serialises scene loads: a second LoadLevelAsync spins here until the first one clears it.
	/// </summary>
	bool bLoading = false;
    public IEnumerator LoadLevelAsync(string strSceneName, bool isAdditive = false)
    {
		while (m_bReady == false)
		{
			yield return null;
		}

        while( bLoading )
        {
            yield return null;
        }
        bLoading = true;

        // Only a single-mode load clears ambience and background music, since an additive load
        // keeps the current scene.
        if (isAdditive == false)
        {
            AmbienceManager.ClearAmbienceAudio();
            BgmManager.ClearBgm();
        }

        if (IsSceneInAssetBundle(strSceneName) == false)
        {
            yield return StartCoroutine(mAssetBundleManager.LoadLevelAsync(strSceneName, isAdditive ? UnityEngine.SceneManagement.LoadSceneMode.Additive : UnityEngine.SceneManagement.LoadSceneMode.Single));
        }
        else
        {
            string strAssetBundleName = GetSceneAssetbundleName(strSceneName);
            yield return StartCoroutine(mAssetBundleManager.LoadLevelAsync(strAssetBundleName, strSceneName, isAdditive ? UnityEngine.SceneManagement.LoadSceneMode.Additive : UnityEngine.SceneManagement.LoadSceneMode.Single));
        }

        // Releases what the replaced scene held; bLoading stays set until this finishes, so the
        // next load waits for it too.
        AsyncOperation kUnloadAsync = Resources.UnloadUnusedAssets();
		while (kUnloadAsync.isDone == false)
		{
			yield return null;
		}

        bLoading = false;
    }

	/// <summary>
	/// Every bundle loaded here is also on the manager's keep list, so ClearAssetbundles leaves
	/// them loaded.
	/// </summary>
	IEnumerator PreLoadAssetBundleAll()
	{
		yield return StartCoroutine(mAssetBundleManager.LoadAssetBundleAsync("datas.unity3d"));
        yield return StartCoroutine(mAssetBundleManager.LoadAssetBundleAsync("companion.unity3d"));
        yield return StartCoroutine(mAssetBundleManager.LoadAssetBundleAsync("items.unity3d"));
        yield return StartCoroutine(mAssetBundleManager.LoadAssetBundleAsync("sound0.unity3d"));
    }

    public void LoadLevel(SCENE eScene, bool isAdditive)
    {
        LoadLevel(eScene.ToString(), isAdditive);
    }

    public void LoadLevel(string strScene, bool isAdditive )
    {
        // The load runs as a coroutine on this component, and the caller gets no signal when it
        // finishes.
        StartCoroutine(LoadLevelAsync(strScene, isAdditive));
    }
 
    public T Load<T>(ASSETBUNDLE eType, string strName) where T : Object
	{
        // Only the file name without folder or extension is used, so "Sounds/hit.wav" becomes
        // "hit".
        string strAssetName = Path.GetFileNameWithoutExtension(strName);
        string strAssetBundleName = GetAssetBundleName(eType, strAssetName);
		return Load<T>(strAssetBundleName, strAssetName);
	}

    public T Load<T>(string assetBundleName, string assetName) where T : Object
	{
        return mAssetBundleManager.LoadAsset<T>(assetBundleName, assetName);
    }

    public IEnumerator LoadAsync<T>(string assetBundleName, string assetName, System.Action<T> callback) where T : Object
    {
        // Returns the manager's coroutine without starting it; the caller must start it, and the
        // callback then receives the asset or null.
        return mAssetBundleManager.LoadAssetAsync<T>(assetBundleName, assetName, callback);
    }

    public void UnloadAssetBundle(ASSETBUNDLE eType, string strAssetName = null)
    {
        // Fixed-name categories ignore strAssetName, but sound and cinema need it to find their
        // bundle in the split info.
        string strAssetBundleName = GetAssetBundleName(eType, strAssetName);
        // Unity's object test, which is false once the manager component has been destroyed.
        if (mAssetBundleManager)
        {
            mAssetBundleManager.UnLoadAssetBundle(strAssetBundleName);
        }
    }

    public void UnLoadForceAssetBundle(string assetBundleName, bool unloadAllLoadedObjects = false)
    {
        if (mAssetBundleManager)
        {
            mAssetBundleManager.UnLoadForceAssetBundle(assetBundleName, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Unloads every bundle outside the manager's keep list, waits for Unity to release unused
    /// assets, and only then runs a garbage collection.
    /// </summary>
    public IEnumerator ClearResourcesAsync()
    {
        mAssetBundleManager.ClearAssetbundles();
        AsyncOperation aoUnloadUnusedAssets = Resources.UnloadUnusedAssets();
        while (aoUnloadUnusedAssets != null && !aoUnloadUnusedAssets.isDone)
        {
            yield return null;
        }
        System.GC.Collect();
        yield return null;
    }
    
    
	private string GetAssetBundleName(ASSETBUNDLE eType, string strAssetName)
	{
		string strAssetBundleName = string.Empty;
		switch(eType)
		{
			case ASSETBUNDLE.AT_SOUND:
                // The sound split info follows the voice setting: switching from voice 0 to 1
                // reloads "SoundBundlesSplitInfo_EN" on the next sound lookup.
                if (Global.config != null && Global.config.voice != voiceLanuage)
                {
                    voiceLanuage = Global.config.voice;
                    // This recurses into GetAssetBundleName with AT_DATAS, which returns
                    // datas.unity3d straight away, so it doesn't loop.
                    m_kAssetbundleSplitInfo = Load<AssetBundleSplitInfo>(ASSETBUNDLE.AT_DATAS, "SoundBundlesSplitInfo" + AssetBundleConstants.SOUND_LAN_PATH[voiceLanuage].ToUpper());
                }

				if (m_kAssetbundleSplitInfo != null)
					strAssetBundleName = m_kAssetbundleSplitInfo.GetAssetbundleName(strAssetName);
				break;
			case ASSETBUNDLE.AT_DATAS:
				strAssetBundleName = "datas.unity3d";
				break;
			case ASSETBUNDLE.AT_COMPANION:
				strAssetBundleName = "companion.unity3d";
				break;
			case ASSETBUNDLE.AT_ITEMS:
				strAssetBundleName = "items.unity3d";
				break;
			case ASSETBUNDLE.AT_UI:
				strAssetBundleName = "ui.unity3d";
				break;
			case ASSETBUNDLE.AT_ITEM_ICON:
				strAssetBundleName = "item_icon.unity3d";
				break;
			case ASSETBUNDLE.AT_ENEMIES:
				strAssetBundleName = "enemies.unity3d";
				break;
			case ASSETBUNDLE.AT_COSTUME_IMAGE:
				strAssetBundleName = "costume_image.unity3d";
				break;
			case ASSETBUNDLE.AT_EVENTS:
				strAssetBundleName = "events.unity3d";
                break;
            case ASSETBUNDLE.AT_CINEMA:
                if( m_CinemaAssetBundleSplitInfo == null )
                {
                    m_CinemaAssetBundleSplitInfo = Load<AssetBundleSplitInfo>(ASSETBUNDLE.AT_DATAS, "cinema_animations_split_info");
                }
                // Unity's object test, which is false for null or a destroyed asset.
                if (m_CinemaAssetBundleSplitInfo)
                {
                    strAssetBundleName = m_CinemaAssetBundleSplitInfo.GetAssetbundleName( strAssetName );
                }
                break;
		}

		// Empty for AT_NOTHING and for sound or cinema assets that no split entry lists.
		return strAssetBundleName;
	}
}
