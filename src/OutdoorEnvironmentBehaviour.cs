/*
 * Drives outdoor weather visuals. Awake saves the skybox rotation and exposure, zeroes the
 * intensity of the listed materials and gathers every renderer under the tree objects. Each frame,
 * renderers within 15 units of the main camera on the XZ plane turn to face it. A rain state event
 * starts a coroutine that, while enabledThunderEffect is set, briefly flashes the skybox exposure
 * and material intensity at random intervals; the None state stops it and clears the intensity.
 * OnDisable restores the saved skybox values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OutdoorEnvironmentBehaviour : MonoBehaviour
{
    // attribute
    private struct TreeInfo
    {
        public Transform transform;
        public Renderer renderer;
    }

    [HideInInspector]
    private float originRotation;
    [HideInInspector]
    private float originExposure;

    public bool enabledThunderEffect = false;
    public float skyboxRotateSpeed = 0.0f;
    public float skyboxExposureMin = 0.1f;
    public float skyboxExposureMax = 0.5f;
    public float thunderIntervalMin = 3.0f;
    public float thunderIntervalMax = 10.0f;
    public float thunderIntensityMin = 0.1f;
    public float thunderIntensityMax = 0.5f;
    public Material[] materials;
    public GameObject[] trees = null;
    [SerializeField]
    private List<TreeInfo> treeInfos = new List<TreeInfo>();

    private readonly string Rotation = "_Rotation";
    private readonly string Exposure = "_Exposure";
    private readonly string Intensity = "_Intensity";

    private Vector3 diff = Vector3.zero;

    // monobehaviour
    void Awake()
    {
        if (RenderSettings.skybox != null) {
            originRotation = RenderSettings.skybox.GetFloat(Rotation);
            originExposure = RenderSettings.skybox.GetFloat(Exposure);
        }

        for (int i = 0; i < materials.Length; ++i) {
            if (materials[i] != null) {
                materials[i].SetFloat(Intensity, 0.0f);
            }
        }

        // trees and each of its elements must be non-null, or Awake throws.
        for (int i = 0; i < trees.Length; ++i) {
            GetTreeInfoRecursive(trees[i].transform);
        }
    }

    void OnEnable()
    {
        EventDispatcher.AddEventListener("rain_state_change_event", new EventDispatcher.OnEventListener(OnRainStateChange));
    }

    public void OnRainStateChange(EventObject e)
    {
        // Stopping first keeps at most one thunder loop running when rain states arrive
        // repeatedly.
        StopCoroutine("CoroutineUpdateThunderEffect");

        ERainState data = (ERainState)e.Data;
        if (data == ERainState.None) {
            for (int i = 0; i < materials.Length; ++i) {
                if (materials[i] != null) {
                    materials[i].SetFloat(Intensity, 0.0f);
                }
            }
        } else {
            StartCoroutine("CoroutineUpdateThunderEffect");
        }
    }

    void OnDisable()
    {
        if (RenderSettings.skybox != null) {
            RenderSettings.skybox.SetFloat(Rotation, originRotation);
            RenderSettings.skybox.SetFloat(Exposure, originExposure);
        }

        for (int i = 0; i < materials.Length; ++i) {
            if (materials[i] != null) {
                materials[i].SetFloat(Intensity, 0.0f);
            }
        }

        EventDispatcher.RemoveEventListener("rain_state_change_event", new EventDispatcher.OnEventListener(OnRainStateChange));  
    }

    private void GetTreeInfoRecursive(Transform parent)
    {
        // Children are visited before their parent, so deeper renderers come before their
        // ancestors in treeInfos.
        foreach (Transform child in parent) {
            GetTreeInfoRecursive(child);
        }
     
        Renderer renderer = parent.GetComponent<Renderer>();
        if (renderer == null) {
            return;
        }

        TreeInfo treeInfo = new TreeInfo();
        treeInfo.transform = parent;
        treeInfo.renderer = renderer;

        treeInfos.Add(treeInfo);
    }

    // update
    void Update()
    {
        Camera cam = Camera.main;
        if (cam == null) {
            return;
        }

        if (GameHelper.IsSceneViewCamera(cam)) {
            return;
        }

        for (int i = 0; i < treeInfos.Count; ++i) {
            // Projecting onto the XZ plane keeps the renderers upright, so they only turn about
            // the vertical axis toward the camera.
            diff = GameHelper.ProjectPlaneXZ(cam.transform.position - treeInfos[i].transform.position);
            // 225 is 15 squared. For example, an offset of (9, 12) gives 81 + 144 = 225, which is
            // not below the limit, so that renderer is not turned.
            if (diff.sqrMagnitude < 225.0f)
            {
                treeInfos[i].transform.rotation = Quaternion.LookRotation(diff);
            }
        }
    }

    // coroutine
    IEnumerator CoroutineUpdateThunderEffect()
    {
        yield return null;

        while (true) {
            // While the flag is off, the loop only yields each frame, so setting the flag resumes
            // flashing without a new event.
            if (enabledThunderEffect) {
                // Float Random.Range includes both ends, so with the default values the wait is 3
                // to 10 seconds.
                yield return new WaitForSeconds(Random.Range(thunderIntervalMin, thunderIntervalMax));

                if (RenderSettings.skybox != null) {
                    float value = Random.Range(skyboxExposureMin, skyboxExposureMax);
                    RenderSettings.skybox.SetFloat(Exposure, value);
                }

                if (materials != null) {
                    float value = Random.Range(thunderIntensityMin, thunderIntensityMax);
                    for (int i = 0; i < materials.Length; ++i) {
                        if (materials[i] != null) {
                            materials[i].SetFloat(Intensity, value);
                        }
                    }
                }

                // The flash lasts about 30 milliseconds, or one frame if a frame takes longer,
                // before exposure and intensity reset.
                yield return new WaitForSeconds(0.03f);

                if (RenderSettings.skybox != null) {
                    RenderSettings.skybox.SetFloat(Exposure, originExposure);
                }

                for (int i = 0; i < materials.Length; ++i) {
                    if (materials[i] != null) {
                        materials[i].SetFloat(Intensity, 0.0f);
                    }
                }
            }
            yield return null;
        }
    }
}
