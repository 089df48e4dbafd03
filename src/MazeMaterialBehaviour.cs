/*
 * Ties a maze renderer's brightness to the time-attack timer. Awake takes the renderer's own
 * material instance and sets it to minBrightness. Once loading is complete and timeAttack is on,
 * Update moves the grey level toward maxBrightness as timeRatio falls, and can also scroll the
 * texture. The colour goes to _TintColor when additive is set, otherwise to the main colour.
 */
using UnityEngine;

/// <summary>
/// 미궁 맵을 준비하는 동작이다.
/// </summary>
public class MazeMaterialBehaviour : MonoBehaviour
{
    /// <summary>
    /// 흐르는 텍스쳐 오프셋을 이용할 것인지이다.
    /// </summary>
    public bool flowTexOffset;

    /// <summary>
    /// 최소로 밝아질 때이다.
    /// </summary>
    public float minBrightness = 0.5f;
    /// <summary>
    /// 최대로 밝아질 때이다.
    /// </summary>
    public float maxBrightness = 0.5f;
    /// <summary>
    /// 재질이다.
    /// </summary>
    Material mazeMaterial;

    /// <summary>
    /// 텍스쳐 오프셋이다.
    /// </summary>
    Vector2 offset = Vector2.zero;
    /// <summary>
    /// 컬러이다.
    /// </summary>
    Color color = Color.white;
    /// <summary>
    /// 밝아지는 재질에 대한 어딧티브이다.
    /// </summary>
    public bool additive;

    void Awake()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null)
        {
            // renderer.material gives this renderer its own material instance, so the changes do
            // not reach other objects that share the asset.
            mazeMaterial = renderer.material;
        }
        if (mazeMaterial != null)
        {
            color.r = color.g = color.b = minBrightness;
            if (additive)
            {
                mazeMaterial.SetColor("_TintColor", color);
            }
            else
            {
                mazeMaterial.color = color;
            }
        }
    }

    void Update()
    {
        // 로딩되기 전까진 스킵
        if (!GameManager.isLoadingComplete || !GameManager.instance.UI.timeAttack.isOn)
        {
            return;
        }

        // 재질이 없으면 스킵
        if (mazeMaterial == null)
        {
            return;
        }

        // 흐르는 텍스쳐 오프셋이면 조정한다.
        if (flowTexOffset)
        {
            // The offset comes from Time.time rather than being accumulated, so it scrolls at
            // -0.01 per second.
            offset.y = Time.time * -0.01f;
            mazeMaterial.mainTextureOffset = offset;
        }

        // 밝기 조절
        color.r = color.g = color.b = minBrightness + (maxBrightness - minBrightness) * (1.0f - GameManager.instance.UI.timeAttack.timeRatio);
        if (additive)
        {
            mazeMaterial.SetColor("_TintColor", color);
        }
        else
        {
            mazeMaterial.color = color;
        }
    }
}
