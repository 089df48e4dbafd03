/*
 * Switches a held light on and off, with an optional sound, and fades it in while it follows the
 * player. Toggle routes to TurnOn or TurnOff. Each of these checks its preconditions, updates isOn
 * and starts a 0.2-second coroutine: turning on enables the Light, and turning off deactivates the
 * lighter object. Each LateUpdate, while the lighter object is active, brightness rises from 0 to
 * 1 over one second. That value scales the range and intensity stored in Awake, random flicker is
 * added, and the lighter is copied onto the player's nodeLighter pose.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 라이터 비주얼 동작 스크립트이다.
/// </summary>
public class LighterBehaviour : MonoBehaviour
{
    /// <summary>
    /// 라이터 게임오브젝트이다. 이 오브젝트는 카메라를 기준으로 붙어 있다.
    /// </summary>
    public GameObject lighter;
    /// <summary>
    /// 라이트 컴포넌트이다.
    /// </summary>
    public Light light;
    /// <summary>
    /// 라이트 반경이다.
    /// </summary>
    float range;
    /// <summary>
    /// 라이트 세기이다.
    /// </summary>
    float inensity;
    /// <summary>
    /// 라이터가 켜질때 울리는 소리이다.
    /// </summary>
    public string turnOnSound = string.Empty;
    /// <summary>
    /// 라이터가 꺼질때 울리는 소리이다.
    /// </summary>
    public string turnOffSound = string.Empty;
    /// <summary>
    /// 깜빡이는 효과이다.
    /// </summary>
    public float flcking = 0.02f;

    /// <summary>
    /// 현재 라이터가 유효한지이다.
    /// </summary>
    public bool isOn { get; private set; }

    /// <summary>
    /// 현재 라이터의 밝기이다.
    /// </summary>
    public float brightness { get; private set; }

    /// <summary>
    /// Stores the range and intensity set in the inspector as the full-brightness targets, then
    /// zeroes the live light so the lighter starts dark and hidden.
    /// </summary>
    void Awake()
    {
        isOn = false;
        brightness = 0.0f;

        if (lighter != null)
        {
            lighter.SetActive(false);
        }

        if (light != null)
        {
            range = light.range;
            inensity = light.intensity;
            light.range = 0.0f;
            light.intensity = 0.0f;
        }
    }

    /// <summary>
    /// 라이터를 토글 시키다.
    /// </summary>
    /// <param name="silence">소리를 끌지여부이다.</param>
    public void Toggle(bool silence = false)
    {
        if (!isOn)
        {
            TurnOn(silence);
        }
        else
        {
            TurnOff(silence);
        }
    }

    /// <summary>
    /// 라이터를 온 시키다.
    /// </summary>
    /// <param name="silence">소리를 끌지여부이다.</param>
    public void TurnOn(bool silence = false)
    {
        // These two activity checks make sure StartCoroutine is only called on an active object.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (isOn)
        {
            return;
        }
        // Turning on is refused while the player runs or is bound to an object. TurnOff has no
        // such check, so the lighter can still be put away in those states.
        if (GameManager.instance.player.isRun || GameManager.instance.player.bindedObject != null)
        {
            return;
        }
        // The player must also hold item 40010 in Global.playerInfo.
        if (!Global.playerInfo.HasItem(40010)) // 수리된 라이터를 가지고 있지 않음.
        {
            return;
        }

        if (!silence && !string.IsNullOrEmpty(turnOnSound))
        {
            Global.soundManager.PlayAudioBypass(turnOnSound, string.Empty);
        }

        // The light stays disabled and zeroed here so the LateUpdate ramp starts from zero.
        // CoroutineLighterOn enables it after the delay.
        if (light != null)
        {
            light.enabled = false;
            light.range = 0.0f;
            light.intensity = 0.0f;
        }

        if (lighter != null)
        {
            lighter.SetActive(true);
        }

        isOn = true;
        brightness = 0.0f;

        // Stopping a pending off coroutine keeps it from hiding the lighter just turned on, for
        // example when TurnOff and then TurnOn happen within 0.2 seconds.
        StopCoroutine("CoroutineLighterOff");
        StartCoroutine("CoroutineLighterOn");
    }

    /// <summary>
    /// 라이터를 조금씩 켜지게 하는 코루틴이다.
    /// </summary>
    IEnumerator CoroutineLighterOn()
    {
        yield return new WaitForSeconds(0.2f);
        if (light != null)
        {
            light.enabled = true;
        }
    }

    /// <summary>
    /// 라이터를 오프 시키다.
    /// </summary>
    /// <param name="silence">소리를 끌지여부이다.</param>
    public void TurnOff(bool silence = false)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (!isOn)
        {
            return;
        }

        // Stops a pending enable so the light cannot come on after it has been switched off.
        StopCoroutine("CoroutineLighterOn");

        if (!silence && !string.IsNullOrEmpty(turnOffSound))
        {
            Global.soundManager.PlayAudioBypass(turnOffSound, string.Empty);
        }

        isOn = false;
        brightness = 0.0f;

        StartCoroutine("CoroutineLighterOff");
    }

    /// <summary>
    /// 라이터를 조금씩 꺼지게 하는 코루틴이다.
    /// </summary>
    IEnumerator CoroutineLighterOff()
    {
        yield return new WaitForSeconds(0.2f);
        if (lighter != null)
        {
            lighter.SetActive(false);
        }
    }

    void LateUpdate()
    {
        if (light == null || lighter == null)
        {
            return;
        }
        if (!lighter.activeSelf || GameManager.instance.player.nodeLighter == null)
        {
            return;
        }

        // Brightness grows by deltaTime each frame and is capped at 1, so it reaches full in one
        // second, and it resets to 0 whenever the Light is disabled. For example, 0.5 seconds
        // after enabling, brightness is 0.5 and range is half the stored range.
        brightness = (light.enabled) ? Mathf.Min(brightness + Time.deltaTime * 1.0f, 1.0f) : 0.0f;
        light.range = range * brightness;
        // The flicker adds uniform noise in plus or minus flcking times 0.5, independent of
        // brightness. With the default 0.02 that is plus or minus 0.01.
        light.intensity = inensity * brightness + UnityEngine.Random.Range(-flcking, flcking) * 0.5f;

        // The lighter copies the node's world pose every frame instead of being parented to it.
        lighter.transform.position = GameManager.instance.player.nodeLighter.position;
        lighter.transform.rotation = GameManager.instance.player.nodeLighter.rotation;
    }

    /// <summary>
    /// Clears the state directly, with no sound and no coroutine, and only when a lighter object is
    /// assigned.
    /// </summary>
    void OnDisable()
    {
        if (lighter != null)
        {
            lighter.SetActive(false);
            isOn = false;
        }
    }
}
