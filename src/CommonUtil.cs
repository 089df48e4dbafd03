using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Utils;

public class CommonUtil
{
    private static UIPopupServerConnectNotice mWaittingPopup = null;

    private static List<UnityEngine.Object> mDontDestroyObjList = new List<UnityEngine.Object>();

    #region Foot audio type method
    public static FootAudioType GetFootAudioTypeAtMapType(MapType mapType)
    {
        FootAudioType footAudioType = FootAudioType.Wood;
        switch (mapType)
        {
            case MapType.MainBuilding1:
            case MapType.MainBuilding2:
                footAudioType = FootAudioType.Wood;
                break;
            case MapType.NewBuilding:
                footAudioType = FootAudioType.Stone;
                break;
            case MapType.Hall:
                footAudioType = FootAudioType.Carpet;
                break;
            case MapType.Maze:
                footAudioType = FootAudioType.Stone;
                break;
            default:
                footAudioType = FootAudioType.Stone;
                break;
        }

        return footAudioType;
    }

    public static FootAudioType GetFootAudioTypeAtZoneMaterial(ZoneTriggerBehaviour.ZoneMaterial zoneMaterial)
    {
        FootAudioType footAudioType = FootAudioType.Wood;
        switch (zoneMaterial)
        {
            case ZoneTriggerBehaviour.ZoneMaterial.Wood:
                footAudioType = FootAudioType.Wood;
                break;
            case ZoneTriggerBehaviour.ZoneMaterial.Stone:
                footAudioType = FootAudioType.Stone;
                break;
            case ZoneTriggerBehaviour.ZoneMaterial.Tiled:
                footAudioType = FootAudioType.Stone;
                break;
            case ZoneTriggerBehaviour.ZoneMaterial.Carpet:
                footAudioType = FootAudioType.Carpet;
                break;

            case ZoneTriggerBehaviour.ZoneMaterial.Vent:
                footAudioType = FootAudioType.Vent;
                break;

            case ZoneTriggerBehaviour.ZoneMaterial.Water:
                footAudioType = FootAudioType.Water;
                break;
            default:
                footAudioType = FootAudioType.Stone;
                break;
        }

        return footAudioType;
    }
    #endregion

    /// <summary>
    /// UI에서 쓰는 Audio 출력되지 않음에 대한 예외처리 함수
    /// </summary>
    /// <param name="soundName">출력할 audio Name</param>
    public static void SafePlayAudioUI(string soundName)
    {
        // 빈 이름은 이유없는 실패로 간주
        if (string.IsNullOrEmpty(soundName))
        {
            return;
        }
        // 사운드 매니저 체크
        if (Global.soundManager != null
            )
        {
            Global.soundManager.PlayAudioUI(soundName);
        }
    }

    public static void DontDestroyExceptRestart(UnityEngine.Object kObj)
    {
        mDontDestroyObjList.Add(kObj);
        GameObject.DontDestroyOnLoad(kObj);
    }

    public static void ClearDontDestroyObjects()
    {
        for (int i=0;i<mDontDestroyObjList.Count;i++)
        {
            GameObject.Destroy(mDontDestroyObjList[i]);
        }
        mDontDestroyObjList.Clear();
    }
    
    public static bool FindGameObjectIgonreCase(Transform kRoot, string strName, out Transform kResult)
    {
        if (string.Compare(kRoot.name, strName, true) == 0)
        {
            kResult = kRoot;
            return true;
        }

        for (int i = 0; i < kRoot.childCount; ++i)
        {
            Transform kChildTr = kRoot.GetChild(i);
            if (FindGameObjectIgonreCase(kChildTr, strName, out kResult))
            {
                return true;
            }
        }

        kResult = null;
        return false;
    }

    public static T GetPrefabComponentInChildren<T>(Transform kRoot) where T : UnityEngine.Component
    {
        for (int i = 0; i < kRoot.childCount; ++i)
        {
            Transform kChildTr = kRoot.GetChild(i);
            if (kChildTr == null)
            {
                continue;
            }

            T childComponet = kChildTr.GetComponent<T>();
            if (childComponet == null)
            {
                continue;
            }

            return childComponet;
        }

        return default(T);
    }

    /// <summary>
    /// 지형 높이를 계산
    /// </summary>
    public static float GetGroundHeight(Vector3 vtPos)
    {
        Vector3 vtUp = Vector3.up * 1000;
        Vector3 vtDown = Vector3.down;

        Ray kRay = new Ray(vtPos + vtUp, vtDown);

        RaycastHit hitInfo;
        if (Physics.Raycast(kRay, out hitInfo, float.PositiveInfinity, LayerMask.GetMask("Terrain")))
        {
            return hitInfo.point.y;
        }

        return 0.0f;
    }

    public static Vector3 GetNavHitPosition(Vector3 pos)
    {
        NavMeshHit navMeshHit = new NavMeshHit();
        NavMesh.SamplePosition(pos, out navMeshHit, 0.5f, NavMesh.AllAreas);
        return navMeshHit.position;
    }

    /// <summary>
    /// 두 값을 스왑 시킬 수 있음
    /// </summary>
    public static void Swap<T>(ref T a, ref T b)
    {
        T temp = b;
        b = a;
        a = temp;
    }

    public static T IntToEnumType<T>(int value)
    {
        Array array = Enum.GetValues(typeof(T));
        return (T)array.GetValue(value);
    }

    /// <summary>
    /// 두 좌표사의 경로 거리를 구함
    /// </summary>
    public static float CalculatePathDistance(Vector3 position0, Vector3 position1)
    {
        NavMeshPath path = new NavMeshPath();
        NavMesh.CalculatePath(position0, position1, 9, path);
        Vector3[] positions = new Vector3[path.corners.Length + 2];
        positions[0] = position0;
        positions[positions.Length - 1] = position1;
        for (int i = 0; i < path.corners.Length; i++)
        {
            positions[i + 1] = path.corners[i];
        }

        float distance = 0.0f;
        for (int i = 0; i < positions.Length - 1; ++i)
        {
            distance = distance + Vector3.Distance(positions[i], positions[i + 1]);
        }

        return distance;
    }

    /// <summary>
    /// 지정된 베이스 클래스를 상속받은 클래스들을 찾아옴
    /// </summary>
    public static List<Type> GetClasses(Type baseType)
    {
        return Assembly.GetCallingAssembly().GetTypes().Where(type => type.IsSubclassOf(baseType)).ToList();
    }

    #region Serialization

    /// <summary>
    /// 데이터를 이진파일로 만듬 
    /// </summary>
    /// <typeparam name="T">T형식의 들어오는 데이터</typeparam>
    /// <param name="endingCollectionSaveData">저장할 샘플데이터</param>
    /// <param name="filePath">저장할 파일이름(경로포함)</param>
    public static void BinarySerialize<T>(T endingCollectionSaveData, string filePath)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream file = new FileStream(filePath, FileMode.Create))
        {
            bf.Serialize(file, endingCollectionSaveData);
            file.Close();
        }
    }

    public static T BinaryDeserialize<T>(string filePath)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream file = new FileStream(filePath, FileMode.Open))
        {
            T endingCollectionSaveData = (T)bf.Deserialize(file);
            file.Close();

            return endingCollectionSaveData;
        }
    }

    /// <summary>
    /// 데이터를 이진파일로 만듬 
    /// </summary>
    /// <typeparam name="T">T형식의 들어오는 데이터</typeparam>
    /// <param name="SaveData">저장할 샘플데이터</param>
    public static byte[] BinaryToSerialize<T>(T SaveData)
    {
        BinaryFormatter bf = new BinaryFormatter();

        using (MemoryStream ms = new MemoryStream())
        {
            bf.Serialize(ms, SaveData);
            return ms.ToArray();
        }
    }

    public static T BinaryToDeserialize<T>(byte[] savedBytes)
    {
        BinaryFormatter bf = new BinaryFormatter();

        using (MemoryStream ms = new MemoryStream(savedBytes))
        {
            T saveData = (T)bf.Deserialize(ms);
            return saveData;
        }
    }
    #endregion




    public static Color ConvertColor(float r, float g, float b, float a)
    {
        Color color = new Color();
        color.r = (float)r / 255.0f;
        color.g = (float)g / 255.0f;
        color.b = (float)b / 255.0f;
        color.a = (float)a / 255.0f;

        return color;
    }

    /// <summary>
    /// 카메라의 컬링마스크 인덱스 레이어를 숨김
    /// </summary>
    public static void HideLayer(Camera camera, int layer)
    {
        camera.cullingMask &= ~(1 << layer);
    }

    /// <summary>
    /// 카메라의 컬링마스크 인덱스 레이어를 보여줌
    /// </summary>
    public static void ShowLayer(Camera camera, int layer)
    {
        camera.cullingMask |= (1 << layer);
    }

    /// <summary>
    /// 해당 이름의 WDF확장자를 가진 파일의 경로를 구한다.(PC,모바일 공용)
    /// </summary>
    public static string GetSaveFilePath(string fileName)
    {
        string strFile = null;

#if (UNITY_EDITOR || UNITY_STANDALONE) && UNITY_STANDALONE_WIN
        strFile= Application.persistentDataPath + "/" + fileName + ".wdf";
#elif UNITY_ANDROID
        strFile= Application.persistentDataPath + "/" + fileName + ".wdf";
#elif UNITY_IPHONE
        strFile= Application.persistentDataPath + "/" + fileName + ".wdf";
#elif UNITY_WSA
        strFile= Application.persistentDataPath + "/" + fileName + ".wdf";
#endif
        return strFile;
    }

    /// <summary>
    /// 해당 이름의 WDF확장자를 가진 파일이 존재하는 지 체크한다.(PC,모바일 공용)
    /// </summary>
    public static bool CheckSaveFileExists(string fileName)
    {
        return File.Exists(GetSaveFilePath(fileName));
    }

    /// <summary>
    /// Hash 값을 구한다.
    /// </summary>
    public static string GetHash()
    {
        string hashString = "STEAM_";
        hashString += Singleton<AccountManager>.Instance.StudentID;

        byte[] data = WDZip.GetMD5HashByte(hashString);
        string result = BitConverter.ToString(data).Replace("-", string.Empty);
        return result;
    }

    /// <summary>
    /// 문자열에서 바이너리 형식으로 변환시킨다.
    /// </summary>
    public static byte[] StringToBinary(string str)
    {
        return System.Text.Encoding.UTF8.GetBytes(str);
    }

    // string으로 변환
    public static string BinaryToString(byte[] bytes)
    {
        return System.Text.Encoding.Default.GetString(bytes);
    }

    // 통신 암호화 암호 (CryptoFactory.createCryptoForWeb 이 EncryptDecrypt(x, 4, false) 로 풀어 쓴다)
    public static readonly string KEY_WEB = EncryptDecrypt(WDVersion.ENC_PWD, 4);
    public static readonly string IV_WEB = EncryptDecrypt(WDVersion.DEC_PWD, 4);

    /// <summary>
    /// 문자열의 암호화 및 복호화
    /// </summary>
    /// <param name="input">암호를 걸/해제할 문자열</param>
    /// <param name="shift">이동할 자릿수 / 이동하는 자릿수가 같다면 암호가 같다. / 예) Caesar code = 3</param>
    /// <param name="encrypt">true : 암호화 / false : 복호화</param>
    /// <returns>암호화/복호화된 문자열</returns>
    public static string EncryptDecrypt(string input, int shift, bool encrypt = true)
    {
        if (!encrypt)                     // 암호화인가?
            shift *= -1;                  // 아니면 복호화
        System.Text.StringBuilder output = new System.Text.StringBuilder();
        for (int i = 0; i < input.Length; i++)
        {
            if (input[i] > 31 && input[i] < 256)
            {
                output.Append((char)((input[i] + shift - 32) % 224 + 32));
            }
            else
            {
                output.Append((input[i]));
            }
        }
        return output.ToString();
    }

    /// <summary>
    /// 네트워크 사용가능 여부를 확인
    /// </summary>
    public static bool CheckNetworkUseable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// 와이파이 사용여부를 확인
    /// </summary>
    public static bool CheckWifi()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// 게임을 종료 한다.
    /// </summary>
    public static void QuitGame()
    {
        if (Application.isEditor == false
            && (Application.isEditor == false))
		{
			Process.GetCurrentProcess().Kill();
		}
    }

	public static void ReleaseAudioResources()
	{
		Global.soundManager.StopAll(false);
		Global.soundManager.StopMusic(false);
	}

	/// <summary>
	/// 게임을 재시작 한다. (설정 초기화)
	/// </summary>
	public static void RestartGame()
	{
		Singleton<AccountManager>.Instance.Reset();
		ReleaseAudioResources();
	}

    /// <summary>
    /// device의 plaform과 game에서 지원하는 플랫폼으로 게임플레이가 가능한 체크
    /// </summary>
    public static bool CheckDeviceGamePlayable()
    {
        bool result = true;

        return result;
    }

    /// <summary>
    /// 파일 사이즈 구하기
    /// </summary>
    public static long GetFileSize(string filename)
    {
        long fileSize = 0;

        if (File.Exists(filename))
        {
            using (FileStream fileStream = File.OpenRead(filename))
            {
                fileSize = fileStream.Length;
                fileStream.Close();
            }
        }

        return fileSize;
    }

    /// <summary>
    /// Show web を指定した座標まで表示させるRectを作る
    /// </summary>
    public static Rect GetWebviewSize(Camera camera, Vector2 ltPosition, Vector2 rbPosition)
    {
        Rect rt = new Rect();

        Vector2 pos = RectTransformUtility.WorldToScreenPoint(camera, ltPosition);

        pos.y = Global.systemManager.DeviceScreenHeight - (pos.y * Global.systemManager.DeviceRatio);

        pos.x = pos.x * Global.systemManager.DeviceRatio;

        Vector2 pos2 = RectTransformUtility.WorldToScreenPoint(camera, rbPosition);

        pos2.y = Global.systemManager.DeviceScreenHeight - (pos2.y * Global.systemManager.DeviceRatio);
        pos2.x = pos2.x * Global.systemManager.DeviceRatio;

        rt.x = (int)pos.x;
        rt.y = (int)pos.y;

        rt.width = Global.systemManager.DeviceScreenWidth - (int)pos2.x;
        rt.height = Global.systemManager.DeviceScreenHeight - (int)pos2.y;

        return rt;
    }

	public static IEnumerable<T> GetEnumValues<T>()
	{
		return Enum.GetValues(typeof(T)).Cast<T>();
	}

	public static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
	{
		switch (platform)
		{
			case RuntimePlatform.Android: return "Android";
			case RuntimePlatform.IPhonePlayer: return "iOS";
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WSAPlayerX86:
			case RuntimePlatform.WSAPlayerX64:
			case RuntimePlatform.WSAPlayerARM:
				return "Windows";
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
				return "OSX";
			case RuntimePlatform.PS4:
				return "PS4";
			default:
				return null;
		}
	}

    public static string BundleDataPath()
    {
        string path = string.Empty;
        path = Application.streamingAssetsPath + "/Windows";

        return path;
    }

    public static void SetLocalPoistionX(Transform transform, float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }

    public static void SetLocalPositionY(Transform transform, float y)
    {
        Vector3 pos = transform.localPosition;
        pos.y = y;
        transform.localPosition = pos;
    }

    public static void SetLocalPositionZ(Transform transform, float z)
    {
        Vector3 pos = transform.localPosition;
        pos.z = z;
        transform.localPosition = pos;
    }

    public static void SetLocalScaleX(Transform transform, float scaleX)
    {
        Vector3 scale = transform.localScale;
        scale.x = scaleX;
        transform.localScale = scale;
    }

    public static void SetLocalScaleY(Transform transform, float scaleY)
    {
        Vector3 scale = transform.localScale;
        scale.y = scaleY;
        transform.localScale = scale;
    }

    public static Canvas FindCanvasForLayer(int layer)
    {
        Canvas[] canvases = GameObject.FindObjectsOfType<Canvas>();
        int count = canvases.Length;

        for (int i = 0 ; i < count ; ++i)
        {
            Canvas c = canvases[i];
            
            if (c && 
                c.enabled&&
                c.gameObject.layer == layer)
                return c;
        }
        return null;
    }

    public static GameObject AddChildInstantiate(GameObject parent, GameObject prefab)
    {
        GameObject go = MonoBehaviour.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChildInstantiate(GameObject parent, GameObject prefab, Vector3 localPosition)
    {
        GameObject go = MonoBehaviour.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform);
            t.localPosition = localPosition;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChildInstantiate(GameObject parent, string path)
    {
        GameObject go = MonoBehaviour.Instantiate(ResourceLoader.Instance.Load<GameObject>(ResourceLoader.ASSETBUNDLE.AT_UI, path)) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject child)
    {
        if (child != null && parent != null
            && child.activeInHierarchy)
        {
            Transform t = child.transform;
            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            child.layer = parent.layer;
        }
        return child;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;

        // Try the main camera first
        Camera cam = Camera.main;

        if (cam && (cam.cullingMask & layerMask) != 0) return cam;
        
        Camera[] cameraArr = new Camera[Camera.allCamerasCount];
        int count = Camera.GetAllCameras(cameraArr);

        for (int i = 0 ; i < count ; ++i)
        {
            cam = cameraArr[i];

            if (cam &&
                cam.enabled &&
                (cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

    /// <summary>
    /// Set the active state of the specified game object.
    /// </summary>

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go)
        {
            if (state)
            {
                Activate(go.transform, compatibilityMode);
            }
            else
            {
                Deactivate(go.transform);
            }
        }
    }

    /// <summary>
    /// Deactivation method that works for all Unity versions.
    /// </summary>

    static void Deactivate(Transform t)
    {
        SetActiveSelf(t.gameObject, false);
    }

    /// <summary>
    /// Recursive activation method that works for all Unity versions.
    /// </summary>

    static void Activate(Transform t, bool compatibilityMode)
    {
        SetActiveSelf(t.gameObject, true);

        if (compatibilityMode)
        {
            // If there is at least one active child, then the widget is visible
            for (int i = 0, imax = t.childCount; i < imax; ++i)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf) return;
            }

            // No active children found -- keep processing
            for (int i = 0, imax = t.childCount; i < imax; ++i)
            {
                Transform child = t.GetChild(i);
                Activate(child, true);
            }
        }
    }


    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>
    /// Get the specified object's active state.
    /// </summary>
    public static bool GetActive(GameObject go)
    {
        return go && go.activeInHierarchy;
    }

    /// <summary>
    /// Recursively set the game object's layer.
    /// </summary>

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

    public static GameObject AddChild(GameObject parent, GameObject child, bool reset)
    {
        if (child != null && parent != null
         && child.activeInHierarchy)
        {
            Transform t = child.transform;
            t.SetParent(parent.transform);
            if (reset)
            {
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
            }
            child.layer = parent.layer;
        }
        return child;
    }

    public static GameObject FindChildByName(GameObject target, string name)
    {
        if (target != null)
        {
            if (target.name == name ||
                target.name == name)
                return target;

            for (int i = 0; i < target.transform.childCount; ++i)
            {
                GameObject childObj = FindChildByName(target.transform.GetChild(i).gameObject, name);
                if (childObj != null) return childObj;
            }
        }
        return null;
    }

    public static GameObject FindChildByNameContains(GameObject target, string name)
    {
        if (target != null)
        {
            if (target.name.Contains(name))
                return target;

            for (int i = 0; i < target.transform.childCount; ++i)
            {
                GameObject childObj = FindChildByNameContains(target.transform.GetChild(i).gameObject, name);
                if (childObj != null) return childObj;
            }
        }
        return null;
    }

    public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour
    {
        T comp = obj.GetComponent<T>();
        if (comp == null)
        {
            WDLogger.LogError("Expected to find component of type " + typeof(T) + " but found none", obj);
        }
        return comp;
    }

    public static GameObject CopySkinnedMeshRenderer(GameObject parent, string resourcePath)
    {
        GameObject objResource = GameObject.Instantiate(Resources.Load(resourcePath)) as GameObject;		// 리소스타입이 랩터이기 때문에 Resorces폴더의 패스를 사용해줌.

        SkinnedMeshRenderer source = objResource.GetComponentInChildren<SkinnedMeshRenderer>();
        GameObject destGo = new GameObject(source.gameObject.name);
        destGo.transform.parent = parent.transform;
        SkinnedMeshRenderer destGoSkinMeshRender = destGo.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        Transform[] t = new Transform[source.bones.Length];

        for (int i = 0; i < source.bones.Length; i++)
        {
            t[i] = CommonUtil.FindChildByName(parent.transform.gameObject, (source.bones[i]).name).transform;
        }

        destGoSkinMeshRender.rootBone = CommonUtil.FindChildByName(parent.transform.gameObject, (source.rootBone).name).transform;
        destGoSkinMeshRender.bones = t;
        destGoSkinMeshRender.sharedMesh = source.sharedMesh;
        destGoSkinMeshRender.materials = source.materials;
        destGo.layer = parent.layer;
        GameObject.Destroy(objResource);
        return destGo;
    }

    static public GameObject LoadInstantiateUI(string path, GameObject parent)
    {
        GameObject prefab = ResourceLoader.Instance.Load<GameObject>(ResourceLoader.ASSETBUNDLE.AT_UI, path);

        if (prefab != null)
        {
            RectTransform prefabTransform = prefab.transform as RectTransform;

            Vector3 prefabPosition = prefabTransform.anchoredPosition3D;
            Vector2 prefabAnchorMax = prefabTransform.anchorMax;
            Vector2 prefabAnchorMin = prefabTransform.anchorMin;
            Vector2 prefabOffsetMax = prefabTransform.offsetMax;
            Vector2 prefabOffsetMin = prefabTransform.offsetMin;
            Vector2 prefabPivot = prefabTransform.pivot;
            Vector2 prefabSizeDelta = prefabTransform.sizeDelta;

            prefab = GameObject.Instantiate(prefab);

            prefab.name = prefab.name.Replace("(Clone)", string.Empty);
            Transform t = prefab.transform;
            t.SetParent(parent.transform);
            t.localScale = Vector3.one;

            prefabTransform = prefab.transform as RectTransform;
            prefabTransform.anchoredPosition3D = prefabPosition;
            prefabTransform.anchorMax = prefabAnchorMax;
            prefabTransform.anchorMin = prefabAnchorMin;
            prefabTransform.offsetMax = prefabOffsetMax;
            prefabTransform.offsetMin = prefabOffsetMin;
            prefabTransform.pivot = prefabPivot;
            prefabTransform.sizeDelta = prefabSizeDelta;
        }
        return prefab;
    }

    public static Vector3 Round(Vector3 v)
    {
        v.x = Mathf.Round(v.x);
        v.y = Mathf.Round(v.y);
        v.z = Mathf.Round(v.z);
        return v;
    }

    public static float distance2(Vector3 from, Vector3 to)
    {
        return (from.x - to.x) * (from.x - to.x) + (from.y - to.y) * (from.y - to.y) + (from.z - to.z) * (from.z - to.z);
    }

    public static float distanceXZ(Vector3 from, Vector3 to)
    {
        return Mathf.Sqrt((from.x - to.x) * (from.x - to.x) + (from.z - to.z) * (from.z - to.z));
    }

    public static float distanceXZ2(Vector3 from, Vector3 to)
    {
        return (from.x - to.x) * (from.x - to.x) + (from.z - to.z) * (from.z - to.z);
    }

    /// <summary>
    /// 벡터로 주어진 선에다가 원을 돌려, 교점 여부를 반환하는 함수
    /// </summary>
    public static bool IntersectLineCircle(Vector3 vOrginCircle, float r, Vector3 vtLineStart, Vector3 vtLineEnd, out Vector3 outIp)
    {
        // 원의 중심점에서 벡터의 길이
        Vector3 vLength = vOrginCircle - vtLineStart;

        Vector3 vNormal = (vtLineEnd - vtLineStart).normalized;

        // 벡터의 내적
        float DotValue = vLength.x * vNormal.x + vNormal.y * vLength.y;

        // 원의 중심에서 직선까지의 거리
        float disSquare = r * r - (vLength.x * vLength.x + vLength.y * vLength.y);

        float a = vNormal.x * vNormal.x + vNormal.y * vNormal.y;
        float sqrtA = 1 / a;


        // 만족하지 못하면 교점이 없음
        if (DotValue * DotValue + a * disSquare <= 0)
        {
            outIp = new Vector3();
            return false;
        }

        // 교점 Root 값 3개

        float temp = Mathf.Sqrt(DotValue * DotValue + a * disSquare);
        float m1 = (DotValue - temp) * sqrtA;
        float m2 = (DotValue + temp) * sqrtA;
        float mResult = m2;

        // 교점 2개일때만 가능
        if (m2 < m1)
            mResult = m1;
        outIp = vNormal * mResult + vtLineStart;

        return true;
    }

    /// <summary>
    /// 출발지점에서 목적지점으로의 회전값 구하기
    /// </summary>
    public static Quaternion GetRotationFromTo(Vector3 from, Vector3 to)
    {
        Quaternion q = new Quaternion();

        Vector3 a = from;
        Vector3 b = to;

        a.Normalize();
        b.Normalize();

        float dot = Vector3.Dot(a, b);
        if (dot >= 1.0f)     // parallel
            return Quaternion.identity;
        else if (dot < -0.999999f)  // oppisite
        {
            Vector3 axis = Vector3.Cross(new Vector3(1.0f, 0.0f, 0.0f), a);
            if (axis.magnitude == 0.0f)	// same
                axis = Vector3.Cross(new Vector3(0.0f, 1.0f, 0.0f), a);
            axis.Normalize();
            q = Quaternion.AngleAxis(180.0f, axis);
        }
        else
        {
            float s = Mathf.Sqrt((1.0f + dot) * 2.0f);
            float inv = 1.0f / s;

            Vector3 c = Vector3.Cross(a, b);

            q.x = c.x * inv;
            q.y = c.y * inv;
            q.z = c.z * inv;
            q.w = s * 0.5f;
        }

        return q;
    }

    /// <summary>
    /// 행렬에 의해서 구덩이를 판단해서 결과 값을 돌려 받는다
    /// </summary>
    public static float GetRandomValue(float[] array)
    {
        if (array == null)
            return 0.0f;
        if (array.Length == 0)
            return 0.0f;
        if (array.Length == 1)
            return array[0];
        return UnityEngine.Random.Range(array[0], array[1]);    // float Max는 포함되지 않습니다
    }

    /// <summary>
    /// 행렬에 의해서 구덩이를 판단해서 결과 값을 돌려 받는다
    /// </summary>
    public static int GetRandomValue(int[] array)
    {
        if (array == null)
            return 0;
        if (array.Length == 0)
            return 0;
        if (array.Length == 1)
            return array[0];
        return UnityEngine.Random.Range(array[0], array[1] + 1);    // int는 Max를 포함해서 구할 수 있다
    }


    /// <summary>
    /// 리스트에 의해서 구덩이를 판단해서 결과 값을 돌려 받는다(중복 확인 없음). int 타입
    /// </summary>
    public static int GetRandomValue(List<int> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 리스트에 의해서 구덩이를 판단해서 결과 값을 돌려 받는다(중복 확인 없음). float 타입
    /// </summary>
    public static float GetRandomValue(List<float> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// A에서 B의 front 판정에 걸리는지 확인
    /// </summary>
    public static bool DotFront(Transform a, Transform b)
    {
        Vector3 transPos = a.position;
        Vector3 dir = transPos - b.position;

        float result = Vector3.Dot(b.forward.normalized, dir.normalized);
        return result > 0.0f;
    }

    /// <summary>
    /// A에서 B의 front 판정에 걸리는지 확인
    /// </summary>
    public static bool DotFront(Vector3 a, Transform b)
    {
        Vector3 dir = a - b.position;
        float result = Vector3.Dot(b.forward.normalized, dir.normalized);
        return result > 0.0f;
    }

    /// <summary>
    /// A에서 B로 출력된 벡터 값 반환
    /// </summary>
    public static float Dot(Transform a, Transform b)
    {
        Vector3 transPos = a.position;
        Vector3 dir = transPos - b.position;

        float result = Vector3.Dot(b.forward.normalized, dir.normalized);
        return result;
    }

    /// <summary>
    /// 두 트랜스폼의 외적 값 반환
    /// </summary>
    public static Vector3 Cross(Transform a, Transform b)
    {
        Vector3 transPos = a.position;
        Vector3 dir = transPos - b.position;

        Vector3 result = Vector3.Cross(transPos, dir);
        return result;
    }

    /// <summary>
    /// a가 b 왼쪽에 있는 지 확인
    /// </summary>
    public static bool CrossLeft(Transform a, Transform b)
    {
        Vector3 transPos = a.position;
        Vector3 dir = transPos - b.position;

        Vector3 result = Vector3.Cross(dir, b.forward);
        return result.y > 0.0f;
    }

    /// <summary>
    /// 축을 중심으로 점을 회전 시킴
    /// </summary>
    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        Vector3 dir = point - pivot; // get point direction relative to pivot
        dir = Quaternion.Euler(angles) * dir; // rotate it
        point = dir + pivot; // calculate rotated point
        return point; // return it
    }

    public static void ShowServerErrorPopup(int error, string errorMessage, Action callback = null)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
        .SetTitle(null)
        .SetMessage(errorMessage)
        .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
        {
            if (error > 10000)
            {
                Application.LoadLevel("DownloadAssetbundles");

                return;
            }

            if (callback != null)
            {
                callback();
            }
        })
        .Show();
    }

    public static void ShowServerResultPopup(int resultCode, string errorMessage, Action callback = null)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
        .SetTitle(null)
        .SetMessage(errorMessage)
        .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
        {
            if (callback != null)
            {
                callback();
            }
        })
        .Show();
    }

    public static void ShowNetworkAlertPopup()
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
        .SetTitle(null)
        .SetMessage(DefaultStringManager.Instance.GetString("NETWORK_STATE_ALERT"))
        .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"))
        .Show();
    }

    public static void ShowQuitPopup()
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(Global.stringManager.GetString("QUIT_DESC"))
            .SetPositiveListener(Global.stringManager.GetString("YES"), () =>
            {
                QuitGame();
            })
            .SetNegativeListener(Global.stringManager.GetString("NO"))
            .Show();
    }

    public static void ShowWaittingPopup()
    {
        if (mWaittingPopup == null)
        {
            mWaittingPopup = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>()
                .SetMessage(Global.stringManager.GetString("UI_WAIT_POPUP_MESSAGE"));

            mWaittingPopup.Show();
        }
    }

    public static void CloseWaittingPopup()
    {
        if (mWaittingPopup != null)
        {
            mWaittingPopup.ClosePopup();
            mWaittingPopup = null;
        }
    }

    public static void ShowDontPlayAblePopup()
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
        .SetTitle(null)
        .SetMessage(DefaultStringManager.Instance.GetString("UNABLE_TO_PLAY_ALERT"))
        .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
        {
            QuitGame();
        })
        .Show();
    }

	/// <summary>
	/// 에셋 번들 복호화 인증 실패에 따른 알림팝업 (인증 실패에 따른 강제종료 팝업)
	/// </summary>
	public static void ShowAssetbundleDecryptErrorPopup()
	{
		Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
		.SetTitle(null)
		.SetMessage("암호화된 에셋번들 복호화에 실패 하였습니다, 암호 키를 확인하여 주시기 바랍니다.")
		.SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
		{
			QuitGame();
		})
		.Show();
	}

    public static void ShowAgeRestrictionPopup(UIPopupAlert.Positive callback)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(Global.stringManager.GetString("UI_POPUP_AGE"))
            .SetPositiveListener(Global.stringManager.GetString("COMFIRM"), callback)
            .Show();
    }

    public static void ShowSaveFileLoadFailPopup(UIPopupAlert.Positive callback, Action closeCallback = null)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(Global.stringManager.GetString("UI_POPUP_SAVEFILE_CORRUPTED"))
            .SetPositiveListener(Global.stringManager.GetString("COMFIRM"), callback)
            .SetCloseListener(closeCallback)
            .Show();
    }

    /// <summary>
    /// 숫자 콤마 넣기
    /// </summary>
    /// <param name="number">숫자</param>
    /// <returns>숫자에 콤마 들어간 문자열</returns>
    public static string NumberComma(int number)
    {
        return string.Format("{0:#,##0}", number);
    }

    /// <summary>
    /// 숫자 콤마 넣기
    /// </summary>
    /// <param name="number">숫자</param>
    /// <returns>숫자에 콤마 들어간 문자열</returns>
    public static string NumberComma(int number, bool bEnough)
    {
        if (bEnough)
        {
            return string.Format("{0:#,##0}", number);
        }
        else
        {
            return string.Format("<color=red>{0:#,##0}</color>", number);
        }
    }

    /// <summary>
    /// 스트링에 원하는 색상 입히기
    /// </summary>
    /// <param name="str">색상을 입힐 문자열</param>
    /// <param name="color">const 클래스에 있는 문자열</param>
    public static string StringColor(string str, string color)
    {
        string resultString = str;
        resultString = "<color=" + color + ">" + resultString + "</color>";
        return resultString;
    }

    /// <summary>
    /// 레벨을 문자열로 변환
    /// </summary>
    /// <param name="level">레벨 정보</param>
    /// <returns>LV._숫자형식</returns>
    public static string ConvertToLevelString(int level)
    {
        return "LV." + level;
    }

    /// <summary>
    /// 게임 스코어 초(int) -> 문자열(분,초)
    /// </summary>
    /// <param name="time">초(int)</param>
    /// <returns>문자열(분,초)</returns>
    public static string ConvertTimeToString2(int time)
    {
        // 반환할 시분초.
        int minute = 0;
        int second = 0;

        // 초.
        second = time % 60;
        // 분.
        minute = (time / 60) % 60;

        return string.Format("{0:00}분 {1:00}초", minute, second);
    }

    /// <summary>
    /// 게임 스코어 초(ticks) -> 문자열(분,초)
    /// </summary>
    /// <param name="time">초(ticks)</param>
    /// <returns>문자열(분,초)</returns>
    public static string ConvertDateTimeTicksToString(long time)
    {
        DateTime tDateTime = new DateTime(time);

        // 반환할 시분초.
        int minute = tDateTime.Minute;
        int second = tDateTime.Second;

        return string.Format("{0:00}분 {1:00}초", minute, second);
    }

    /// <summary>
    /// 시간 (초 -> 문자열)
    /// </summary>
    /// <param name="time">초 경과시간</param>
    /// <returns>00:00:00 형식</returns>
    public static string ConvertTimeToString(int time)
    {
        // 반환할 시분초.
        int hour = 0;
        int minute = 0;
        int second = 0;

        // 초.
        second = time % 60;
        // 분.
        minute = (time / 60) % 60;
        // 시.
        hour = (((time / 60) - minute) / 60);

        return string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
    }
    /// <summary>
    /// 시간 (시,분,초 순서 -> 문자열)
    /// </summary>
    /// <param name="hours">hours</param>
    /// <param name="minutes">minutes</param>
    /// <param name="seconds">seconds</param>
    /// <returns>00:00:00 형식</returns>
    public static string ConvertTimeToString(int hours, int minutes, int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    /// <summary>
    /// 시간 (초 -> 문자열 ex)11시간 11분 11초 , 1시간 12초) 00은 표시안함
    /// </summary>
    public static string TimeToString(params object[] parameters)
    {
        string strData = string.Empty;
        for (int i = 0; i < parameters.Length; i++)
        {
            int value = (int)parameters[i];

            if (value > 0 || i == parameters.Length - 1 || !string.IsNullOrEmpty(strData))
            {
                switch (i)
                {
                    case 0: strData += string.Format("{0}시", value); break;
                    case 1: strData += string.Format("{0}분", value); break;
                    case 2: strData += string.Format("{0}초", value); break;
                }
            }
        }

        return strData;
    }

    public static string TimeSpanToString(params object[] parameters)
    {
        string strData = string.Empty;
        for (int i = 0; i < parameters.Length; i++)
        {
            int value = (int)parameters[i];

            if (value > 0 || i == parameters.Length - 1 || !string.IsNullOrEmpty(strData))
            {
                switch (i)
                {
                    case 0: strData += string.Format("{0}시간", value); break;
                    case 1: strData += string.Format("{0}분", value); break;
                    case 2: strData += string.Format("{0}초", value); break;
                }
            }
        }

        return strData;
    }


    /// <summary>
    /// 리버스
    /// </summary>
    /// <param name="s">문자열</param>
    public static string Reverse(string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// 벡터 형식의 문자열 값을 벡터 형식으로 변환
    /// </summary>
    /// <param name="strVector"> Vector2(10, 20)</param>
    public static Vector3 StringToVector2(string strVector)
    {
        // Vector2(10, 20)
        char[] charArray = { '(', ' ', ',', ')' };
        string[] strings = strVector.Split(charArray, StringSplitOptions.RemoveEmptyEntries);

        if (strings.Length != 2)
        {
            WDLogger.LogWarning("Failed - StringToVector2 : " + strVector);

            return Vector3.zero;
        }

        Vector2 value = Vector3.zero;

        value.x = float.Parse(strings[0]);
        value.y = float.Parse(strings[1]);

        return value;
    }

    /// <summary>
    /// 벡터 형식의 문자열 값을 벡터 형식으로 변환
    /// </summary>
    /// <param name="strVector">Vector3(10, 20, 10)</param>
    public static Vector3 StringToVector3(string strVector)
    {
        // Vector3(10, 20, 10)
        char[] charArray = { '(', ' ', ',', ')' };
        string[] strings = strVector.Split(charArray, StringSplitOptions.RemoveEmptyEntries);

        if (strings.Length != 3)
        {
            WDLogger.LogWarning("Failed - StringToVector3 : " + strVector + "-" + strings.Length);
            foreach (var item in strings)
            {
                WDLogger.LogWarning(item);
            }
            return Vector3.zero;
        }

        Vector3 value = Vector3.zero;

        value.x = float.Parse(strings[0]);
        value.y = float.Parse(strings[1]);
        value.z = float.Parse(strings[2]);

        return value;
    }

    public static Color StringToColor(string strColor)
    {
        if (string.IsNullOrEmpty(strColor))
            return Color.black;
        strColor = strColor.Replace("RGBA", string.Empty);
        // RGBA(10, 20, 10, 1)
        char[] charArray = { '(', ' ', ',', ')' };
        string[] strings = strColor.Split(charArray, StringSplitOptions.RemoveEmptyEntries);

        if (strings.Length != 4)
        {
            WDLogger.LogWarning("Failed - StringToColor : " + strColor + "-" + strings.Length);
            foreach (var item in strings)
            {
                WDLogger.LogWarning(item);
            }
            return Color.black;
        }

        Color color = Color.black;

        color.r = float.Parse(strings[0]);
        color.g = float.Parse(strings[1]);
        color.b = float.Parse(strings[2]);
        color.a = float.Parse(strings[3]);

        return color;
    }

    public static Quaternion StringToQuaternion(string strQuaternion)
    {
        // Quaternion(10, 20, 10, 1)
        char[] charArray = { '(', ' ', ',', ')' };
        string[] strings = strQuaternion.Split(charArray, StringSplitOptions.RemoveEmptyEntries);

        if (strings.Length != 4)
        {
            WDLogger.LogWarning("Failed - StringToQuaternion : " + strQuaternion + "-" + strings.Length);
            foreach (var item in strings)
            {
                WDLogger.LogWarning(item);
            }
            return Quaternion.identity;
        }

        Quaternion quaternion = Quaternion.identity;

        quaternion.x = float.Parse(strings[0]);
        quaternion.y = float.Parse(strings[1]);
        quaternion.z = float.Parse(strings[2]);
        quaternion.w = float.Parse(strings[3]);

        return quaternion;
    }

    public static bool StringToBoolean(string strBoolean)
    {
        bool isSucceedConvert;
        bool returnValue;

        isSucceedConvert = bool.TryParse(strBoolean, out returnValue);

        if (!isSucceedConvert)
        {
            returnValue = !(strBoolean.Equals("0"));
        }
        return returnValue;
    }

    public static string GetPriceString(int iPrice, bool bCondition)
    {
        if (bCondition)
        {
            return string.Format("{0:N0}", iPrice);
        }
        else
        {
            return string.Format("[c][FF3333]{0:N0}[/c]", iPrice);
        }
    }

    /// <summary>
    /// 초단위 분단위 초단위 시, 분, 초 
    /// </summary>
    /// <param name="time">초단위</param>
    /// <returns>반환된 시간</returns>
    public static string ConvertIntToString(int time)
    {
        // 분.
        int minute = time / 60;
        // 초.
        int second = time % 60;

        return string.Format("{0}분 {1}초", minute, second);
    }

    /// <summary>
    /// 남은 시간 타이머 처리(시간 , 분) 표시
    /// </summary>
    /// <param name="iSec">초단위 시간</param>
    /// <returns>반환된 남은 시간</returns>
    public static string RemainTimeToString(int iSec)
    {
        TimeSpan t = new TimeSpan(0, 0, iSec);

        if (t.Hours > 0)
        {
            return string.Format("{0:00}시간 {1:00}분", t.Hours, t.Minutes);
        }
        else
        {
            return string.Format("{0}분", t.Minutes);
        }
    }

    /// <summary>
    /// 시간(Epoch Time)
    /// </summary>
    /// <returns>반환된 시간</returns>
    public static long GeEpochTime()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
    }

    public static DateTime GetDateTimeUtc()
    {
        return DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Utc);
    }
}
