/*
 * Fades a screen image in as the player nears the goal and faces it. Awake keeps the image's
 * colour but clears its alpha. Each frame, Update combines a distance ratio with a facing factor
 * to set the alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class MazeWhiteScreenBehaviour : MonoBehaviour 
{
    /// <summary>
    /// 화면의 이미지이다.
    /// </summary>
    public Image image;
    /// <summary>
    /// 목표가 되는 게임오브젝트이다.
    /// </summary>
    public GameObject goalObject;

    /// <summary>
    /// 이펙트 보일 나타나기 시작할 최소거리이다.
    /// </summary>
    public float minDistance = 0.3f;
    /// <summary>
    /// 이펙트 보일 최대거리이다.
    /// </summary>
    public float maxDistance = 5.0f;
    /// <summary>
    /// 컬러이다.
    /// </summary>
    Color color = Color.white;

    void Awake()
    {
        if (image != null)
        {
            color = image.color;
            color.a = 0.0f;
            image.color = color;
        }
    }

    void Update()
    {
        if (image == null || goalObject == null)
        {
            return;
        }

        // 거리계산
        float distance = (goalObject.transform.position - GameManager.instance.player.transform.position).magnitude;
        // The ratio is 0 within minDistance and 1 at maxDistance and beyond. With the defaults, a
        // distance of 2.65 gives 2.35 divided by 4.7, which is 0.5.
        float ratio = Mathf.Min(Mathf.Max(distance - minDistance, 0.0f) / (maxDistance - minDistance), 1.0f);
        float alpha = Vector3.Dot(GameManager.instance.mainCamera.transform.forward, (goalObject.transform.position - GameManager.instance.mainCamera.transform.position).normalized);
        // The facing factor is 1.5 looking straight at the goal before clamping, and is clamped to
        // 1. It is 0.5 when the goal is at right angles, and 0 once the dot product is at or below
        // -0.5.
        alpha = Mathf.Clamp(alpha + 0.5f, 0.0f, 1.0f);

        // 이미지 알파 조정
        color.a = 1.0f - ratio - (1.0f - alpha) * ratio;
        image.color = color;
    }
}
