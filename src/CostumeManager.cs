/*
 * Caches, per character, the render data taken from a costume prefab's skinned mesh renderers:
 * meshes, materials, bone names, root bone names and bounds. Costumes can then be applied without
 * keeping the prefab. Costumes are added from an asset bundle, either synchronously or by
 * coroutine, and the bundle is unloaded through ResourceLoader afterwards. Arrangement loads each
 * character's worn costume if it is missing and frees every other cached costume. UnLoadCostume
 * frees one costume ID across all characters. The object persists across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CostumeManager : Singleton<CostumeManager>
{
    public static string COSTUME_BUNDLE_NAME_FORMAT = "costume_{0}.unity3d";

    /// <summary>
    /// Only the seven characters added in Awake are keys, so any other character throws
    /// KeyNotFoundException in every method. A list can hold two entries with the same ID, one per
    /// bag variant.
    /// </summary>
    private Dictionary<AccountManager.Character, List<CostumeRenderInfo>> mCostumeRenderInfo;

    private void Awake()
    {
        mCostumeRenderInfo = new Dictionary<AccountManager.Character, List<CostumeRenderInfo>>();

        mCostumeRenderInfo.Add(AccountManager.Character.HanSoYoung, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.KimSungA, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.LeeBongGoo, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.LeeHeeMin, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.SeolJiHyeon, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.SonDalSu, new List<CostumeRenderInfo>());
        mCostumeRenderInfo.Add(AccountManager.Character.YooMinJi, new List<CostumeRenderInfo>());

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The arrays are parallel by renderer index: meshes[i], materials[i], rootBones[i],
    /// localBounds[i] and bones[i] all describe renderers[i]. Bones are kept by name, so the target
    /// skeleton must have matching bone names. Each renderer needs a root bone. Only
    /// sharedMaterial, the first material slot, is kept.
    /// </summary>
    public CostumeRenderInfo CreateCostumeRenderInfo(SkinnedMeshRenderer[] renderers, int costumeID, bool haveBag)
    {
        CostumeRenderInfo info = new CostumeRenderInfo();

        info.costumeID = costumeID;

        info.meshes = new Mesh[renderers.Length];
        info.materials = new Material[renderers.Length];
        info.bones = new List<string[]>();

        info.haveBag = haveBag;

        info.rootBones = new string[renderers.Length];
        info.localBounds = new Bounds[renderers.Length];

        for (int i = 0; i < renderers.Length; i++)
        {
            SkinnedMeshRenderer mr = renderers[i];

            info.meshes[i] = mr.sharedMesh;
            info.materials[i] = mr.sharedMaterial;
            info.rootBones[i] = mr.rootBone.name;
            info.localBounds[i] = mr.localBounds;

            string[] boneNames = new string[mr.bones.Length];
            for (int b = 0; b < mr.bones.Length; b++)
            {
                boneNames[b] = mr.bones[b].name;
            }
            info.bones.Add(boneNames);
        }

        return info;
    }

    public IEnumerator AsyncAddCostume(AccountManager.Character character, int costumeID, string bundleName, string prefabName)
    {
        // A cached ID ends the coroutine at once, so repeat calls load nothing.
        if (CheckCostume(character, costumeID) == true)
        {
            yield break;
        }

        GameObject costumeGameObject;
        // The outer yield waits for the load to finish, so the entry is stored before the bundle
        // is unloaded below.
        yield return StartCoroutine(ResourceLoader.Instance.LoadAsync<GameObject>(bundleName, prefabName, (arg) =>
        {
            costumeGameObject = arg;
            SkinnedMeshRenderer[] renderers = costumeGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(false);
            mCostumeRenderInfo[character].Add(CreateCostumeRenderInfo(renderers, costumeID, false));
        }));

        // For this one character a second prefab with the _NoBag suffix is loaded and stored under
        // the same ID with haveBag true. GetRenderInfoNobag selects that entry.
        if (character == AccountManager.Character.LeeHeeMin)
        {
            yield return StartCoroutine(ResourceLoader.Instance.LoadAsync<GameObject>(bundleName, prefabName + "_NoBag", (arg) =>
            {
                costumeGameObject = arg;
                SkinnedMeshRenderer[] renderers = costumeGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(false);
                mCostumeRenderInfo[character].Add(CreateCostumeRenderInfo(renderers, costumeID, true));
            }));
        }

        ResourceLoader.Instance.UnLoadForceAssetBundle(bundleName, false);
    }

    public void AddCostume(AccountManager.Character character, int costumeID, string bundleName, string prefabName)
    {
        if (CheckCostume(character, costumeID) == true)
        {
            return;
        }

        GameObject costumeGameObject = ResourceLoader.Instance.Load<GameObject>(bundleName, prefabName);
        SkinnedMeshRenderer[] renderers = costumeGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(false);

        mCostumeRenderInfo[character].Add(CreateCostumeRenderInfo(renderers, costumeID, false));

        if (character == AccountManager.Character.LeeHeeMin)
        {
            costumeGameObject = ResourceLoader.Instance.Load<GameObject>(bundleName, prefabName + "_NoBag");
            renderers = costumeGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(false);

            mCostumeRenderInfo[character].Add(CreateCostumeRenderInfo(renderers, costumeID, true));
        }

        ResourceLoader.Instance.UnLoadForceAssetBundle(bundleName, false);
    }

    public CostumeRenderInfo GetRenderInfo(AccountManager.Character character, int costumeID)
    {
        // Find returns the first matching entry. For a two-entry costume that is the one added
        // first, with haveBag false.
        return mCostumeRenderInfo[character].Find(x => x.costumeID == costumeID);
    }

    public CostumeRenderInfo GetRenderInfoNobag(AccountManager.Character character, int costumeID)
    {
        return mCostumeRenderInfo[character].Find(x => x.costumeID == costumeID && x.haveBag == true) ;
    }

    public bool CheckCostume(AccountManager.Character character, int costumeID)
    {
        // Matches on ID alone, whatever haveBag is.
        return mCostumeRenderInfo[character].FindIndex(x => x.costumeID == costumeID) > -1;
    }

    public void Arrangement()
    {
        // 캐릭터별로 체크
        var renderInfoEnumerator = mCostumeRenderInfo.GetEnumerator();
        while (renderInfoEnumerator.MoveNext())
        {
            // 착용된 코스튬 ID
            int clothedCostumeID = Singleton<AccountManager>.Instance.GetClothedCostumeIndex(renderInfoEnumerator.Current.Key);

            CostumeData costumeData = Global.costumeDataManager.GetCostumeData(clothedCostumeID);
            // No data or Bundle 0 means nothing is loaded here. The worn ID is still the one kept
            // by the removal loop below.
            if(costumeData != null && costumeData.Bundle != 0)
            {
                // 착용된 코스튬이 로딩 안된 상태라면
                if (CheckCostume(renderInfoEnumerator.Current.Key, clothedCostumeID) == false)
                {
                    // 착용된 코스튬부터 로드
                    string bundleName = string.Format(COSTUME_BUNDLE_NAME_FORMAT, costumeData.ID);
                    // For ID 12 the bundle name is costume_12.unity3d.
                    AddCostume(renderInfoEnumerator.Current.Key, clothedCostumeID, bundleName, costumeData.Prefabname);
                }
            }
            
            List<CostumeRenderInfo> renderInfoList = renderInfoEnumerator.Current.Value;
            // Walking backwards keeps indexes valid as RemoveAt shifts later entries down. Both
            // bag variants of an unworn costume are removed.
            for(int i = renderInfoList.Count - 1; i >= 0; --i)
            {
                // 착용된 코스튬이 아니면 로드된 데이터 삭제
                CostumeRenderInfo info = renderInfoList[i];
                if (info.costumeID != clothedCostumeID)
                {
                    for (int m = 0; m < info.meshes.Length; m++)
                    {
                        Resources.UnloadAsset(info.meshes[m]);
                    }

                    for (int m = 0; m < info.materials.Length; m++)
                    {
                        Resources.UnloadAsset(info.materials[m]);
                    }

                    info.Clear();
                    renderInfoList.RemoveAt(i);

                    string bundleName = string.Format(COSTUME_BUNDLE_NAME_FORMAT, info.costumeID);
                    ResourceLoader.Instance.UnLoadForceAssetBundle(bundleName, false);
                }
            }

            // UseGC
            System.GC.Collect();
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Uses the same release steps as Arrangement, but targets one costume ID in every character's
    /// list and loads nothing.
    /// </summary>
    public void UnLoadCostume(int costumeID)
    {
        var renderInfoEnumerator = mCostumeRenderInfo.GetEnumerator();
        while(renderInfoEnumerator.MoveNext())
        {
            List<CostumeRenderInfo> renderInfoList = renderInfoEnumerator.Current.Value;
            for(int i = renderInfoList.Count - 1; i >= 0; --i)
            {
                CostumeRenderInfo info = renderInfoList[i];
                if(info.costumeID == costumeID)
                {
                    for (int m = 0; m < info.meshes.Length; m++)
                    {
                        Resources.UnloadAsset(info.meshes[m]);
                    }

                    for (int m = 0; m < info.materials.Length; m++)
                    {
                        Resources.UnloadAsset(info.materials[m]);
                    }

                    info.Clear();
                    renderInfoList.RemoveAt(i);

                    string bundleName = string.Format(COSTUME_BUNDLE_NAME_FORMAT, info.costumeID);
                    ResourceLoader.Instance.UnLoadForceAssetBundle(bundleName, false);
                }
            }

            System.GC.Collect();
        }

        Resources.UnloadUnusedAssets();
    }
}
