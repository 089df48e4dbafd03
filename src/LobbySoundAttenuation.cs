/*
 * Lowers the global lobby attenuation value when a "LobbySoundAttenuation" event asks for it and
 * raises it back afterwards. The event's bool sets the fade direction. Update steps the
 * FadeTimeComponent, maps its LerpTime onto Global.lobbyAttenuationAudioValue, and applies it with
 * Global.UpdateAudioSettings.
 */
using UnityEngine;

/// <summary>
/// 로비 씬에서 지하지도, 옥상열쇠, 지하주차장 열쇠 획득 
/// 단계마다 미세화음 발동이 되면
/// 효과음 volume 가 약간 줄어든 채로 BGM화음이 완성이 될 때 까지 플레이하고 
/// 화음이 완성되면 다시 원래 볼륨으로 돌아선채 플레이.
/// </summary>
[RequireComponent(typeof(FadeTimeComponent))]
public class LobbySoundAttenuation : MonoBehaviour {

    private bool m_bUpdate;
    [SerializeField]
    private float m_AttenuationValue = 0.5f;
    private FadeTimeComponent m_FadeTimeComponent;


    void Awake()
    {
        m_FadeTimeComponent = GetComponent<FadeTimeComponent>();
        // LerpTime 1 maps to 1.0, matching the unattenuated value OnEnable sets.
        m_FadeTimeComponent.LerpTime = 1.0f;
    }

    void OnEnable()
    {
        Global.lobbyAttenuationAudioValue = 1.0f;
        EventDispatcher.AddEventListener("LobbySoundAttenuation", OnEvent);
    }

    public void OnEvent(EventObject e)
    {
        bool isBoolean = (bool)e.Data;
        SetFadeIn(isBoolean);
    }

    void Update () {
        if ( m_bUpdate )
        {
            m_bUpdate = m_FadeTimeComponent.UpdateFadeTime();
            // Runs once more on the frame the fade ends, writing the clamped end value. With
            // attenuation 0.5, LerpTime 0.4 gives 0.7; false data fades toward 0.5.
            Global.lobbyAttenuationAudioValue = Mathf.Lerp(m_AttenuationValue, 1.0f, m_FadeTimeComponent.LerpTime);
            Global.UpdateAudioSettings();
        }
	}

    void OnDisable()
    {
        Global.lobbyAttenuationAudioValue = 1.0f;
        Global.UpdateAudioSettings();
        EventDispatcher.RemoveEventListener("LobbySoundAttenuation", OnEvent);
    }
    
    public void SetFadeIn(bool state)
    {
        m_bUpdate = true;
        m_FadeTimeComponent.FadeIn = state;
    }
}
