/*
 * Tracks a fade position from 0 to 1 that moves toward 1 when FadeIn is true and toward 0
 * otherwise, one full sweep per FadeTime seconds. Callers step it each frame with UpdateFadeTime
 * and read LerpTime.
 */
using UnityEngine;

public class FadeTimeComponent : MonoBehaviour {
	[SerializeField]
	private float m_FadeTime = 1.5f;
	public float FadeTime{
		get{
			return m_FadeTime;
		}
		set{
			m_FadeTime = value;
		}
	}
	
	[SerializeField, Header("페이드 진행 상태 정보")]
	private float m_LerpTime;
	#region LerpTime
	public float LerpTime{
		get{
			return m_LerpTime;
		}
		set{
			m_LerpTime = value;
		}
	}
	#endregion
	
	[SerializeField]
	private bool m_FadeIn;
	#region FadeIn
	public bool FadeIn{
		get{
			return m_FadeIn;
		}
		set{
			m_FadeIn = value;
		}
	}
	#endregion
	// 초기화
	public void Init(){
		LerpTime = 0f;
		FadeIn = false;
	}
	/// <summary>
	/// 페이드가 완료되었는지 반환한다.
	/// 보간 작업이 완료되면 false 를 반환한다.
	/// </summary>
	/// <returns>보간이 진행 중이면 true.</returns>
	public bool UpdateFadeTime(){
		if (FadeIn){
			m_LerpTime += Time.deltaTime / FadeTime;
			// Clamping and returning false tells a caller looping until false to stop on the frame
			// the end is reached.
			if (m_LerpTime > 1f){
				m_LerpTime = 1f;
				return false;
			}
		}
		else{
			m_LerpTime -= Time.deltaTime / FadeTime;
			if (m_LerpTime < 0f){
				m_LerpTime = 0f;
				return false;
			}
		}
		return true;
	}
}
