/*
 * Places the main camera once per frame in one of three modes, chosen in priority order. Dead
 * copies the head node, attached copies attachNode, and first person places the camera at the head
 * with a smoothed local rotation. After placing the camera, LateUpdate syncs the levels, FXAA,
 * bloom and SSAO components with Global.config. It then builds a radial blur from three sources: a
 * hit timer, an earthquake timer and a steady faintness value. The Set methods and the TRG_ event
 * wrappers only store these values, and UpdateBlurEffect decays and combines them each frame.
 * ShowHeeMin adds or removes the HeeMin layer bits in the camera's culling mask.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// 메인 카메라 비주얼 동작 스크립트이다.
/// </summary>
public class MainCameraBehaviour : MonoBehaviour
{
    /// <summary>
    /// 트랜스폼 레퍼런스이다.
    /// </summary>
    [HideInInspector]
    public Transform transform;
    /// <summary>
    /// 카메라 컴포넌트이다.
    /// </summary>
    public new Camera camera;
    /// <summary>
    /// 라이트 컴포넌트이다.
    /// </summary>
    public new Light light;
    /// <summary>
    /// Light intensity as authored, captured in Awake.
    /// </summary>
    float lightIntensity;
    /// <summary>
    /// 레벨 컹포넌트이다.
    /// </summary>
    public CC_Levels levels;
    /// <summary>
    /// 방사형 블러 컴포넌트이다.
    /// </summary>
    public CC_RadialBlur radialBlur;
    /// <summary>
    /// FXAA 안티앨리어싱 컴포넌트이다.
    /// </summary>
    public FXAA antialiasing;
    /// <summary>
    /// 블룸 컴포넌트이다.
    /// </summary>
    public Bloom bloom;
    /// <summary>
    /// SSAO 컴포넌트이다.
    /// </summary>
    public ScreenSpaceAmbientObscurance ssao;
    /// <summary>
    /// 왜곡 컴포넌트이다.
    /// </summary>
    public CameraFilterPack_AAA_WaterDrop distortion;
    /// <summary>
    /// 캐릭터의 카메라와 붙어 있는 노드이다.
    /// </summary>
    [HideInInspector]
    public Transform attachNode;

    /// <summary>
    /// 데미지 피격시 블러 강도이다.
    /// </summary>
    float blurHitDamage;
    /// <summary>
    /// 지진시 블러 강도이다.
    /// </summary>
    float blurEarthQuake;
    /// <summary>
    /// 가끔씩 주기적으로 블러가 들어간다.
    /// </summary>
    float blurFaintness;

    /// <summary>
    /// 데미지 피격시 블러 강도이다.
    /// </summary>
    float blurHitDamageStrength = 1.0f;
    /// <summary>
    /// 데미지 피격시 블러 방향이다.
    /// </summary>
    Vector2 blurHitDamageDir = Vector2.zero;
    /// <summary>
    /// 지진시 블러 강도이다.
    /// </summary>
    float blurEarthQuakeStrength = 1.0f;
    /// <summary>
    /// 지진시 블러 지속시간이다.
    /// </summary>
    float blurEarthQuakeDuration = 1.0f;

    /// <summary>
    /// 너민 레이어마스크이다.
    /// </summary>
    int heeminLayerMask;

    /// <summary>
    /// 회전을 고정시키는지의 여부이다.
    /// </summary>
    public bool lockRotation;
    /// <summary>
    /// 카메라의 회전각이다.
    /// </summary>
    [HideInInspector]
    public Vector3 localRotation = Vector3.zero;
    /// <summary>
    /// 카메라의 부드러운 회전각이다.
    /// </summary>
    Vector3 lerpLocalRotation = Vector3.zero;

    void Awake()
    {
        transform = GetComponent<Transform>();
        if (light != null)
        {
            lightIntensity = light.intensity;
        }
        // The blur starts off at zero. Only UpdateBlurEffect turns it on, and only when a source
        // is active.
        if (radialBlur != null)
        {
            radialBlur.amount = 0.0f;
            radialBlur.enabled = false;
        }
    } 

    void Start()
    {
        heeminLayerMask = LayerMask.GetMask("HeeMin");
    }

    /// <summary>
    /// 피격 이펙트를 시작시킨다.
    /// </summary>
    public void SetHitDamageEffect(float strength, Vector2 dir)
    {
        // Setting the timer to 1 makes the hit blur last one second, because UpdateBlurEffect
        // subtracts deltaTime and uses what remains as the ratio. A new hit restarts it.
        blurHitDamage = 1.0f;
        blurHitDamageStrength = strength;
        blurHitDamageDir = dir;
    }

    /// <summary>
    /// 지진 이펙트를 시작시킨다.
    /// </summary>
    public void SetEarthQuakeEffect(float strength, float duration)
    {
        // The remaining time and the total are both set to duration, so the ratio remaining
        // divided by duration starts at 1 and falls linearly to 0.
        blurEarthQuake = duration;
        blurEarthQuakeStrength = strength;
        blurEarthQuakeDuration = duration;
    }

    /// <summary>
    /// 이미니 상태 이펙트를 설정한다.
    /// </summary>
    public void SetFaintnessEffect(float strength)
    {
        // Faintness has no timer. It lasts until it is set again, and 0 turns it off.
        blurFaintness = strength;
    }

    /// <summary>
    /// 비정상 상태 이펙트를 설정한다.
    /// </summary>
    public void SetDistortionEffect(bool enabled, float strength)
    {
        if (distortion == null)
        {
            return;
        }
        distortion.enabled = enabled;
        // Strength 0 gives 128, 0.5 gives 89, and 1 or more gives 50, so a higher strength means a
        // lower Distortion value.
        distortion.Distortion = 50.0f + 78.0f * Mathf.Max(1.0f - strength, 0.0f);
    }

    /// <summary>
    /// 피격 이펙트 트리거 이벤트이다.
    /// </summary>
    public void TRG_HitDamageEffect(EventTriggerMessage message)
    {
        // Casting to Vector2 drops z, so x and y of vector3Param become the blur direction.
        SetHitDamageEffect(message.floatParam, (Vector2)message.vector3Param);
    }

    /// <summary>
    /// 지진 이펙트 트리거 이벤트이다.
    /// </summary>
    public void TRG_EarthQuake(EventTriggerMessage message)
    {
        // Earthquakes fired from events always last one second.
        SetEarthQuakeEffect(message.floatParam, 1.0f);
    }

    /// <summary>
    /// 비정상 이펙트 트리거 이벤트이다.
    /// </summary>
    public void TRG_Distortion(EventTriggerMessage message)
    {
        // Always strength 1, so Distortion becomes 50 whenever the component is enabled.
        SetDistortionEffect(message.boolParam, 1.0f);
    }

    /// <summary>
    /// 카메라가 너민 레이어를 보여주게 한다.
    /// </summary>
    public void ShowHeeMin(bool show)
    {
        if (show)
        {
            // OR adds the layer bits and AND with the complement removes them. Other layers are
            // untouched, and repeated calls change nothing.
            camera.cullingMask |= heeminLayerMask;
        }
        else
        {
            camera.cullingMask &= ~heeminLayerMask;
        }
    }

    /// <summary>
    /// 카메라의 컬링마스크를 얻는다.
    /// </summary>
    public int HeminCullingMask
    {
        get
        {
            return camera.cullingMask;
        }
    }

    /// <summary>
    /// The smoothed rotation closes deltaTime times 10 of the gap to localRotation each frame, per
    /// Euler component; at 100 fps that is a tenth per frame. Dead mode outranks attachNode.
    /// </summary>
    void LateUpdate()
    {
        // 로컬회전 보간
        lerpLocalRotation = Vector3.Lerp(lerpLocalRotation, localRotation, Time.deltaTime * 10.0f);

        // 죽으면 부검모드
        if (GameManager.instance != null && GameManager.instance.player != null && GameManager.instance.player.isDead)
        {
            UpdateDeadCamera();
        }
        // 바인드 된상태면 노드에 붙어야 함.
        else if (attachNode != null)
        {
            UpdateAttachedCamera();
        }
        // 1인칭 시점
        else
        {
            UpdateFirstPersonCamera();
        }

        // 레벨 조절
        if (levels != null)
        {
            // Levels run only when the camera exists, is enabled and the screenEffect option is
            // on.
            levels.enabled = (camera != null && camera.enabled && Global.config.screenEffect);
            // Gamma maps linearly to 0.6 plus gamma times 0.6: 0 gives 0.6, 0.5 gives 0.9 and 1
            // gives 1.2, applied to all channels.
            levels.inputGammaL =
                levels.inputGammaR =
                levels.inputGammaG =
                levels.inputGammaB = 0.6f + Global.config.gamma * 0.6f;
        }
        // 안티앨리어싱
        if (antialiasing != null)
        {
            antialiasing.enabled = Global.config.antiAliasing;
        }
        // 밝을 설정
        if (bloom != null)
        {
            bloom.enabled = Global.config.bloomEffect;
        }
        // SSAO
        if (ssao != null)
        {
            ssao.enabled = Global.config.ssao;
        }

        // 후처리 - 최종 확정된 포지션 위에서 이루어지는 처리들
        UpdateBlurEffect();
    }

    /// <summary>
    /// 첫 1인칭 시점 카메라 위치를 리셋시킨다.
    /// </summary>
    public void RefreshCameraPosition()
    {
        // Snapping the smoothed rotation to its target makes the pose jump straight there instead
        // of easing.
        lerpLocalRotation = localRotation;
        UpdateFirstPersonCamera();
    }

    /// <summary>
    /// 첫 1인칭 시점 카메라 위치와 회전을 갱신시킨다.
    /// </summary>
    void UpdateFirstPersonCamera()
    {
        if (GameManager.instance == null || GameManager.instance.player == null)
        {
            return;
        }

        // 머리 위치 - 기본 위치와 동작에 따른 차이 적용
        Vector3 headPosition = GameManager.instance.player.nodeHeadCamera.transform.position;
        // Recoil is pitch divided by 90, so a pitch of -45 degrees gives -0.5.
        float recoil = lerpLocalRotation.x / 90.0f;
        if (lerpLocalRotation.x < 0.0f && GameManager.instance.player.standingState != PlayerBehaviour.StandingState.Standing)
        {
            // For negative pitch when not standing, the offset is (0, -recoil times 0.13, |recoil|
            // times 0.17) in head-node space. For example, recoil -0.5 gives (0, 0.065, 0.085).
            headPosition += GameManager.instance.player.nodeHeadCamera.transform.TransformDirection(0.0f, -recoil * 0.13f, Mathf.Abs(recoil) * 0.17f);
        }
        else
        {
            headPosition += GameManager.instance.player.nodeHeadCamera.transform.TransformDirection(0.0f, -GameHelper.Pow2Sign(recoil) * 0.02f, GameHelper.Pow2(recoil) * 0.02f);
        }
        transform.position = headPosition;

        // 회전하지 않게 설정 했으면 회전은 건들이지 않는다.
        if (!lockRotation)
        {
            // The final rotation is the player body's rotation composed with the smoothed local
            // Euler angles. With lockRotation set, only position is written.
            transform.rotation = GameManager.instance.player.transform.rotation * Quaternion.Euler(lerpLocalRotation);
        }
    }

    /// <summary>
    /// 바인드된 상태에서 카메라 위치와 회전을 갱신시킨다.
    /// </summary>
    void UpdateAttachedCamera()
    {
        transform.position = attachNode.position;
        transform.rotation = attachNode.rotation;
    }

    /// <summary>
    /// 시체 검안 카메라 위치와 회전을 갱신시킨다.
    /// </summary>
    void UpdateDeadCamera()
    {
        // The dead camera copies the head node exactly, with no offset and no smoothing.
        transform.position = GameManager.instance.player.nodeHeadCamera.transform.position;
        transform.rotation = GameManager.instance.player.nodeHeadCamera.transform.rotation;
    }

    /// <summary>
    /// 블러 이펙트를 적용을 갱신시킨다.
    /// </summary>
    void UpdateBlurEffect()
    {
        // Without radialBlur the method returns before the timers count down, so they also stop
        // decaying.
        if (radialBlur == null)
        {
            return;
        }

        // 데미지 피격시 블러 - 움푹 빠지는 느낌으로 시간이 지나면 사라진다.
        blurHitDamage = Mathf.Max(blurHitDamage - Time.deltaTime, 0.0f);
        // 지진시 블러 - 지진 발생시 화면이 흔들린다.
        blurEarthQuake = Mathf.Max(blurEarthQuake - Time.deltaTime, 0.0f);

        float strength = 0.0f;
        float centerX = 0.5f;
        float centerZ = 0.5f;

        // Example: a hit with strength 2 and 0.5 seconds left gives strength 0.13, and the center
        // moves by dir times 0.75.
        if (blurHitDamage > Mathf.Epsilon)
        {
            float ratio = blurHitDamage;
            strength = Mathf.Max(blurHitDamageStrength * 0.13f * ratio, strength);
            centerX += blurHitDamageDir.x * ratio * 1.5f;
            centerZ += blurHitDamageDir.y * ratio * 1.5f;
        }
        if (blurEarthQuake > Mathf.Epsilon)
        {
            float ratio = blurEarthQuake / blurEarthQuakeDuration;
            // Strengths combine by maximum while center offsets add up, so overlapping effects
            // take the strongest blur and sum their shakes.
            strength = Mathf.Max(blurEarthQuakeStrength * 0.1f * ratio, strength);
            // The earthquake shake uses fast sine and cosine terms, scaled by both strength and
            // the remaining ratio.
            centerX += blurEarthQuakeStrength * ratio * (0.2f * Mathf.Sin(Time.time * 53.0f));
            centerZ += blurEarthQuakeStrength * ratio * (0.2f * Mathf.Cos(Time.time * 124.0f));
        }

        if (blurFaintness > Mathf.Epsilon)
        {
            // Faintness sways slowly and much more vertically (0.7) than horizontally (0.13).
            strength = Mathf.Max(blurFaintness * 0.13f, strength);
            centerX += blurFaintness * 0.13f * Mathf.Sin(Time.time * 1.72f);
            centerZ += blurFaintness * 0.7f * Mathf.Cos(Time.time * 2.45f);
        }

        // When every source is at or below Epsilon, the blur component is disabled instead of
        // running at zero amount.
        if (strength > Mathf.Epsilon)
        {
            radialBlur.amount = strength;
            // The value kept as centerZ goes into center.y.
            radialBlur.center.x = centerX;
            radialBlur.center.y = centerZ;
            radialBlur.enabled = true;
        }
        else
        {
            radialBlur.enabled = false;
        }
    }
}
