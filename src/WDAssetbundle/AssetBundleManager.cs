/*
 * Loads Unity asset bundles from the bundle data folder and keeps each one in mLoadedAssetBundles
 * with a use count. It also loads the bundles each one depends on, as listed in the platform
 * manifest that Initialize reads. Initialize must run before any load with dependencies, because
 * those lookups read mAssetBundleManifest. Both the synchronous and the coroutine paths add the
 * bundle to the table, record its dependency names in mDependencies, and load each dependency
 * without looking up further dependencies. Asset and scene loads raise the count;
 * UnLoadAssetBundle lowers it and, at zero, unloads the bundle and then its recorded dependencies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace WDAssetbundle
{
	/// <summary>
	/// Pairs a loaded bundle with a count of loads made through it; the setter clamps negatives to
	/// zero, so extra unloads never push it below zero.
	/// </summary>
	public class AssetBundleReference
	{
        private AssetBundle mAssetBundle;
        private int mRefCount;
 
        public int RefCount
        {
            get
            {
                return mRefCount;
            }

            set
            {
                mRefCount = value;
                if (mRefCount < 0)
                {
                    mRefCount = 0;
                }
            }
        }

        public AssetBundle AssetBundle
        {
            get
            {
                return mAssetBundle;
            }

            set
            {
                mAssetBundle = value;
            }
        }
    }

    public class AssetBundleManager : MonoBehaviour
    {
        /// <summary>
        /// Static readonly and false here, so the decrypt branches below are skipped and every
        /// bundle loads straight from file.
        /// </summary>
        public static readonly bool USE_ENCRYPTION = false;
        AssetBundleManifest mAssetBundleManifest = null;
        Dictionary<string, AssetBundleReference> mLoadedAssetBundles = new Dictionary<string, AssetBundleReference>();

        /// <summary>
        /// Bundles whose asynchronous read is in flight, keyed by name; an entry is removed once
        /// its request completes.
        /// </summary>
        Dictionary<string, AssetBundleCreateRequest> mLoadingAssetBundles = new Dictionary<string, AssetBundleCreateRequest>();
        /// <summary>
        /// Dependency names for each bundle loaded with dependencies; UnloadDependencies reads
        /// them.
        /// </summary>
        Dictionary<string, string[]> mDependencies = new Dictionary<string, string[]>();

        /// <summary>
        /// Decrypts whole bundle files on the encrypted paths before they are passed to
        /// LoadFromMemory.
        /// </summary>
        CryptoBase mCrypto = CryptoFactory.createCryptoForAssetBundle("eO0VaEcEoBb35uDETCt8wL/V1bshV5F4TwEPGtfliWY=", "bb9fU07yg1kDgm5fM5e2J8mFFn6GQMuW");

        /// <summary>
        /// These are substring patterns, not exact names: any bundle whose name contains one, such
        /// as costume_image.unity3d, survives ClearAssetbundles.
        /// </summary>
        string[] dontClearAsssetbundleNames = { "datas.unity3d", "companion.unity3d","items.unity3d",   "sound0.unity3d",  "costume_"  };

        public void Initialize()
	    {
            // The manifest sits in a bundle named after the platform folder, so a folder name X
            // becomes the bundle X.unity3d.
            string strFolderName = CommonUtil.GetPlatformFolderForAssetBundles(Application.platform);
            string strAssetBundleName = strFolderName + ".unity3d";
            LoadAssetbundleManifest(strAssetBundleName, "AssetBundleManifest");
	    }

        string GetDownloadPath()
        {
            return CommonUtil.BundleDataPath();
        }

        void LoadAssetbundleManifest(string assetBundleName, string assetName)
        {
            string strDownloadPath = string.Format("{0}/{1}", GetDownloadPath(), assetBundleName);

            var bundle = AssetBundle.LoadFromFile(strDownloadPath);
            // On failure mAssetBundleManifest stays null, and the dependency lookups in both load
            // paths read it.
            if (bundle == null)
            {
                Utils.WDLogger.LogError("LoadAssetbundleManifest assetBundle is null: path {0}", strDownloadPath);
                return;
            }
            mAssetBundleManifest = bundle.LoadAsset<AssetBundleManifest>(assetName);
            // Unload(false) releases the manifest bundle but leaves the loaded AssetBundleManifest
            // object usable.
            bundle.Unload(false);
        }
 
        /// <summary>
        /// Synchronous load; a bundle already in mLoadedAssetBundles is left alone and its count is
        /// untouched.
        /// </summary>
        void LoadAssetBundle(string assetBundleName, bool withDependencies = true)
        {
            if (!mLoadedAssetBundles.ContainsKey(assetBundleName))
            {
                string strDownloadPath = string.Format("{0}/{1}", GetDownloadPath(), assetBundleName);
                AssetBundle kAssetBundle = null;

                if (USE_ENCRYPTION && IsEncryptedBundle(assetBundleName))
                {
                    // 이미지만 로드 복호화 안한채 넣어주자. 느려서 바이트 배열에 줍니다.
                    if (assetBundleName.Contains("costume_image"))
                    {
                        kAssetBundle = AssetBundle.LoadFromFile(strDownloadPath);
                    }
                    else
                    {
                        byte[] encriptedAssetBundle;

                        // The whole file is read into memory so it can be decrypted before it is
                        // handed to LoadFromMemory.
                        using (var file = new FileStream(strDownloadPath, FileMode.Open, FileAccess.Read))
                        {
                            encriptedAssetBundle = new byte[file.Length];
                            file.Read(encriptedAssetBundle, 0, (int)file.Length);
                        }                        

                        byte[] assetBundle = mCrypto.Decrypt(encriptedAssetBundle);
                        kAssetBundle = AssetBundle.LoadFromMemory(assetBundle);

                        if (kAssetBundle == null)
                        {
                            CommonUtil.ShowAssetbundleDecryptErrorPopup();
                        }
                    }
                }
                else
                {
                    kAssetBundle = AssetBundle.LoadFromFile(strDownloadPath);
                }

                // Nothing is added to the table on failure, so a later call tries the load again.
                if( kAssetBundle == null )
                {
                    Utils.WDLogger.LogError("LoadAssetBundle assetBundle is null: assetBundleName {0}, withDependencies {1}, path {2}", assetBundleName, withDependencies, strDownloadPath);
                    return;
                }

                AssetBundleReference kAssetBundleReference = new AssetBundleReference();
                kAssetBundleReference.AssetBundle = kAssetBundle;
                // Loading a bundle is not counted as a use; only asset and scene loads raise the
                // count.
                kAssetBundleReference.RefCount = 0;

                mLoadedAssetBundles.Add(assetBundleName, kAssetBundleReference);

                if (withDependencies)
                {
                    // The manifest lookup uses the lower-cased name, while both tables keep the
                    // caller's spelling as the key.
                    string[] dependencies = mAssetBundleManifest.GetAllDependencies(assetBundleName.ToLower());
                    mDependencies.Add(assetBundleName, dependencies);
                    for (int i = 0; i < dependencies.Length; i++)
                    {
                        // Passing false stops further recursion, since GetAllDependencies already
                        // includes indirect dependencies.
                        LoadAssetBundle(dependencies[i], false);
                    }
                }
            }
        }
 
        /// <summary>
        /// Coroutine version of LoadAssetBundle; progressCallback receives the request's progress,
        /// from 0 to 1, each frame until it is done.
        /// </summary>
        public IEnumerator LoadAssetBundleAsync(string assetBundleName, bool withDependencies = true, System.Action<float> progressCallback = null)
        {
            // If another coroutine is already reading this bundle, wait for it; the check below
            // then finds the bundle loaded and does nothing.
            while (mLoadingAssetBundles.ContainsKey(assetBundleName))
            {
                yield return null;
            }
            if (!mLoadingAssetBundles.ContainsKey(assetBundleName) && !mLoadedAssetBundles.ContainsKey(assetBundleName))
            {
                string path = string.Format("{0}/{1}", GetDownloadPath(), assetBundleName);
                AssetBundleCreateRequest request = null;

                if (USE_ENCRYPTION && IsEncryptedBundle(assetBundleName) )
                {
                    // 이미지만 로드 복호화 안한채 넣어주자. 느려서 바이트 배열에 줍니다.
                    if (assetBundleName.Contains("costume_image"))
                    {
                        request = AssetBundle.LoadFromFileAsync(path);
                    }
                    else
                    {                      
                        byte[] encriptedAssetBundle;

                        using (var file = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            if (file == null)
                                yield break;
                            encriptedAssetBundle = new byte[file.Length];
                            file.Read(encriptedAssetBundle, 0, (int)file.Length);
                        }                        

                        byte[] assetBundle = mCrypto.Decrypt(encriptedAssetBundle);
                        request = AssetBundle.LoadFromMemoryAsync(assetBundle);

                        if (request == null)
                        {
                            CommonUtil.ShowAssetbundleDecryptErrorPopup();
                        }
                    }
                }
                else
                {
                    request = AssetBundle.LoadFromFileAsync(path);
                }
                
                if (request != null)
                {
                    // Registered before the first yield, so concurrent callers for the same name
                    // wait instead of starting a second read.
                    mLoadingAssetBundles.Add(assetBundleName, request);
                    while (!request.isDone)
                    {
                        if (progressCallback != null)
                        {
                            progressCallback(request.progress);
                        }
                        yield return null;
                    }
                    // Removed even when the load failed, so a later call can retry.
                    mLoadingAssetBundles.Remove(assetBundleName);
                    if (request.assetBundle == null)
                    {
                        Utils.WDLogger.LogError("LoadAssetBundleAsync assetBundle is null: assetBundleName {0}, path {1}", assetBundleName, path);
                        yield break;
                    }
                    AssetBundleReference bundle = new AssetBundleReference();
                    bundle.AssetBundle = request.assetBundle;
                    bundle.RefCount = 0;
                    mLoadedAssetBundles.Add(assetBundleName, bundle);

                    if (withDependencies)
                    {
                        string[] dependencies = mAssetBundleManifest.GetAllDependencies(assetBundleName.ToLower());
                        mDependencies.Add(assetBundleName, dependencies);
                        for (int i = 0; i < dependencies.Length; i++)
                        {
                            // Dependencies load one after another, each awaited before the next
                            // starts.
                            yield return StartCoroutine(LoadAssetBundleAsync(dependencies[i], false));
                        }
                    }             
                }
            }

            yield break;
        }

        /// <summary>
        /// Loads the bundle first if needed, then reads the asset asynchronously; the callback runs
        /// once, with null when the bundle can't be loaded.
        /// </summary>
        public IEnumerator LoadAssetAsync<T>(string assetBundleName, string assetName, System.Action<T> callback) where T : UnityEngine.Object
        {
            AssetBundleReference kAssetBundleReference = null;
            if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
            {
                yield return StartCoroutine(LoadAssetBundleAsync(assetBundleName));
                mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference);
            }
            if (kAssetBundleReference == null)
            {
                callback(null);
                yield break;
            }
            AssetBundleRequest request = kAssetBundleReference.AssetBundle.LoadAssetAsync<T>(assetName);
            if (request != null)
            {
                while (!request.isDone)
                {
                    yield return null;
                }
                // Counted whenever the request exists, even if the asset isn't in the bundle;
                // LoadAsset counts only an asset it found.
                kAssetBundleReference.RefCount++;
            }
            T asset = request != null ? (T)request.asset : null;
            callback(asset);
        }

        /// <summary>
        /// Synchronous: loads the bundle and its dependencies if needed and returns the asset or
        /// null; the count rises only when the asset was found.
        /// </summary>
        public T LoadAsset<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
        {
            AssetBundleReference kAssetBundleReference = null;
            if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
            {
                LoadAssetBundle(assetBundleName);
                mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference);
            }
            T asset = null;
            if (kAssetBundleReference != null)
            {
                asset = kAssetBundleReference.AssetBundle.LoadAsset<T>(assetName);
                if (asset != null)
                {
                    kAssetBundleReference.RefCount++;
                }
            }
            return asset;
        }
 
        /// <summary>
        /// Synchronous scene load from a bundle; the scene is requested and the count raised only
        /// when the bundle is in the table.
        /// </summary>
        public void LoadLevel(string assetBundleName, string sceneName, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode, bool withDependencies = true)
        {
            AssetBundleReference kAssetBundleReference = null;
            if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
            {
                LoadAssetBundle(assetBundleName, withDependencies);
                mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference);
            }
            if (kAssetBundleReference != null)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, loadSceneMode);
                kAssetBundleReference.RefCount++;
            }
        }

        public IEnumerator LoadLevelAsync(string sceneName, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode, System.Action<bool, float> progressCallback = null, bool withDependencies = true )
        {
            // A null bundle name skips bundle loading, so the scene must be loadable by name on
            // its own.
            return LoadLevelAsync(null, sceneName, loadSceneMode, progressCallback, withDependencies);
        }

        public IEnumerator LoadLevelAsync(string assetBundleName, string sceneName, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode, System.Action<bool, float> progressCallback = null, bool withDependencies = true)
        {
            if (string.IsNullOrEmpty(assetBundleName) == false)
            {
                AssetBundleReference kAssetBundleReference = null;
                if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
                {
                    yield return StartCoroutine(LoadAssetBundleAsync(assetBundleName, withDependencies));
                    mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference);
                }
                if (progressCallback != null)
                {
                    // Reports zero progress before the scene starts, including when the bundle
                    // failed and the method stops just after.
                    progressCallback(false, 0.0f);
                }
                if (kAssetBundleReference == null)
                {
                    yield break;
                }       

                // Counted once per scene load, so the bundle stays loaded until it has been
                // unloaded the same number of times.
                kAssetBundleReference.RefCount++;
            }

            AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
            while (!async.isDone)
            {
                if (progressCallback != null)
                {
                    progressCallback(false, async.progress);
                }
                yield return null;
            }
            // Completion, with true and 1.0, is reported only after isDone, because Unity's
            // progress value may stop short of 1 while loading.
            if (progressCallback != null)
            {
                progressCallback(true, 1.0f);
            }
        }

        /// <summary>
        /// Substring test, so "costume_" keeps every bundle whose name contains it.
        /// </summary>
        bool CheckDontClearAssetBundle ( string assetBundleName )
        {
            for( int i = 0; i < dontClearAsssetbundleNames.Length; i++ )
            {
                if (assetBundleName.Contains( dontClearAsssetbundleNames[i]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unloads every bundle off the keep list regardless of its count, keeping objects already
        /// loaded from it; keys are gathered first because the dictionary can't change while it is
        /// being enumerated.
        /// </summary>
        public void ClearAssetbundles()
        {
            List<string> removeKeyList = new List<string>();

            foreach (KeyValuePair<string, AssetBundleReference> keyValuePair in mLoadedAssetBundles)
            {
                if(CheckDontClearAssetBundle(keyValuePair.Key) == false )
                {
                    AssetBundleReference kReference = keyValuePair.Value;
                    kReference.AssetBundle.Unload(false);
                    kReference.AssetBundle = null;
                    removeKeyList.Add(keyValuePair.Key);

                    // Only the dependency record is dropped here; the dependency bundles
                    // themselves are unloaded only if they are off the keep list too.
                    if (mDependencies.ContainsKey(keyValuePair.Key))
                        mDependencies.Remove(keyValuePair.Key);
                }
            }

            for( int i = 0; i < removeKeyList.Count; i++ )
            {
                if (mLoadedAssetBundles.ContainsKey(removeKeyList[i]))
                    mLoadedAssetBundles.Remove(removeKeyList[i]);
            }
         }
 
        /// <summary>
        /// Lowers the count and unloads at zero; because the count clamps at zero, a bundle never
        /// used for an asset unloads on the first call. A full garbage collection runs on every
        /// call, whether or not anything was unloaded.
        /// </summary>
        public void UnLoadAssetBundle(string assetBundleName)
        {
            AssetBundleReference kAssetBundleReference = null;
            if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
            {
                return;
            }
            kAssetBundleReference.RefCount--;
            if (kAssetBundleReference.RefCount == 0)
            {
                kAssetBundleReference.AssetBundle.Unload(false);
                kAssetBundleReference.AssetBundle = null;
                mLoadedAssetBundles.Remove(assetBundleName);
                // Dependencies are released after the bundle itself, each through this same
                // method, so each one's count drops by one.
                UnloadDependencies(assetBundleName);
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Ignores the count; with unloadAllLoadedObjects true, the assets already taken from the
        /// bundle are destroyed as well.
        /// </summary>
        public void UnLoadForceAssetBundle(string assetBundleName, bool unloadAllLoadedObjects)
        {
            AssetBundleReference kAssetBundleReference = null;
            if (!mLoadedAssetBundles.TryGetValue(assetBundleName, out kAssetBundleReference))
            {
                return;
            }
            kAssetBundleReference.RefCount = 0;
            kAssetBundleReference.AssetBundle.Unload(unloadAllLoadedObjects);
            kAssetBundleReference.AssetBundle = null;
            mLoadedAssetBundles.Remove(assetBundleName);
            UnloadDependencies(assetBundleName);
            System.GC.Collect();
        }
     
        /// <summary>
        /// Releases each recorded dependency once and then drops the record; a bundle loaded
        /// without dependencies has no record, so nothing happens.
        /// </summary>
        void UnloadDependencies(string assetBundleName)
        {
            string[] dependencies = null;
            if (!mDependencies.TryGetValue(assetBundleName, out dependencies))
            {
                return;
            }
         
            foreach (var dependency in dependencies)
            {
                UnLoadAssetBundle(dependency);
            }
            mDependencies.Remove(assetBundleName);
        }
 
        /// <summary>
        /// Unload(true) also destroys every object loaded from the bundles; both tables are
        /// emptied, but mLoadingAssetBundles is not touched.
        /// </summary>
        public void UnLoadAssetbundles()
        {
            var keyValuePairEnumerator = mLoadedAssetBundles.GetEnumerator();
            while (keyValuePairEnumerator.MoveNext())
            {
                AssetBundleReference kAssetBundleReference = keyValuePairEnumerator.Current.Value;
                kAssetBundleReference.AssetBundle.Unload(true);
                kAssetBundleReference.AssetBundle = null;
            }
            mLoadedAssetBundles.Clear();
            mDependencies.Clear();
        }
 
        /// <summary>
        /// Runs when the application quits and does the same as UnLoadAssetbundles, except that
        /// mDependencies is left as it is.
        /// </summary>
        void OnApplicationQuit()
        {
            Dictionary<string, AssetBundleReference>.Enumerator enumerator = mLoadedAssetBundles.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.AssetBundle.Unload(true);
                enumerator.Current.Value.AssetBundle = null;
            }
            mLoadedAssetBundles.Clear();            
        }

        /// <summary>
        /// Substring match, so both costume_image.unity3d and datas.unity3d count as encrypted, yet
        /// the load paths still read costume_image files straight from disk.
        /// </summary>
        public static bool IsEncryptedBundle(string bundleName)
        {
            if (bundleName.Contains("costume_") || bundleName.Contains("datas"))
            {
                return true;
            }

            return false;
        }
    }
}
