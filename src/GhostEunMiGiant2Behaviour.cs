/*
 * Animates a giant ghost's head in a loop. Every 0.5 seconds the head toggles between +10 and -10
 * degrees of pitch, combined with a fixed base angle or a random jitter and a fixed 13 degree
 * roll, and eases toward that target. A sound plays from the head, or from this object when no
 * head is found, and stops on disable. SetEventMessage changes the base angle and the random mode
 * while the loop runs.
 */
using UnityEngine;
using System.Collections;

public class GhostEunMiGiant2Behaviour : MonoBehaviour
{
	public GameObject eunMi;
	
	Transform head;
	Transform leftEye;
	Transform rightEye;
	
	Vector3 vHeadAngle;
	bool	bRandom;
	
	void Start()
	{
		
		if ( eunMi != null ) {
			
			GameObject obj = GameHelper.HardFindGameObject(eunMi, "Bip001 Head", true);
			
			if ( obj != null ) {
				head = obj.transform;
			}
			
			obj = GameHelper.HardFindGameObject(eunMi, "Bip001 Eye L", true);
			
			if ( obj != null ) {
				leftEye = obj.transform;
			}
			
			obj = GameHelper.HardFindGameObject(eunMi, "Bip001 Eye R", true);
			
			if ( obj != null ) {
				rightEye = obj.transform;
			}
			
		}
		
		// Default base angle, used until an event message supplies a non-zero vector.
		vHeadAngle = new Vector3(35, 0, -5);
		
		bRandom = false;
	}
	
	void OnEnable()
	{
		StartCoroutine("CoroutineUpdateCharacter");
	}
	
	// Disable 됐을 때
	void OnDisable()
	{
		Global.soundManager.Stop("SFX_Ghost_GiantEunmi_Look_1", true);
	}
	
	IEnumerator CoroutineUpdateCharacter()
	{		
		
		yield return null;
		
		if ( head != null) {
			Global.soundManager.PlayAudioSFX( "SFX_Ghost_GiantEunmi_Look_1", "SFX_Ghost_GiantEunmi_Look_1", head.gameObject);
		} else {
			Global.soundManager.PlayAudioSFX( "SFX_Ghost_GiantEunmi_Look_1", "SFX_Ghost_GiantEunmi_Look_1", this.gameObject);
		}
		
		Quaternion[] headRotations = new Quaternion[2] { 
			Quaternion.Euler(10, 0, 0),
			Quaternion.Euler(-10, 0, 0)
		};
		
		Quaternion headLocalRotation = Quaternion.Euler(0, 0, 13);
		
		
		int headCurRotation = 0;
		
		Quaternion[] eyeRotations = new Quaternion[2] { 
			Quaternion.Euler(20, 0, 0),
			Quaternion.Euler(-20, 0, 0)
		};
		
		int eyeCurRotation = 0;
		float headUpdateTime = 0.0f;
		float eyeUpdateTime = 0.0f;
		
		while (true) {
			
			if ( (headUpdateTime += Time.deltaTime) > 0.5f ) {
				headCurRotation = (headCurRotation + 1) % headRotations.Length;
				headUpdateTime = 0.0f;
			}
			
			if ( (eyeUpdateTime += Time.deltaTime) > 0.3f ) {
				eyeCurRotation = (eyeCurRotation + 1) % eyeRotations.Length;
				eyeUpdateTime = 0.0f;
			}
			
			if ( head != null ) {
				
				Quaternion localHeadRotation = new Quaternion();
				
				if (!bRandom)
				{
					
					localHeadRotation = Quaternion.Euler(vHeadAngle.x,vHeadAngle.y,vHeadAngle.z);
					
				}
				else
				{
					
					// In random mode a new target is drawn every frame, so the eased head wanders
					// within 15 degrees of pitch and 5 of roll.
					localHeadRotation = Quaternion.Euler(UnityEngine.Random.Range(-15.0f, 15.0f),
					                                          0,
					                                          UnityEngine.Random.Range(-5.0f, 5.0f));
					
					
				}
				
				// Easing by deltaTime * 5 covers about a twelfth of the remaining rotation per
				// frame at 60 frames per second, so each toggle is smoothed rather than snapped.
				head.localRotation = Quaternion.Lerp(head.localRotation,
				                                     headRotations[headCurRotation] * localHeadRotation * headLocalRotation,
				                                     Time.deltaTime * 5.0f);
				
			}
			yield return null;
		}
	}
	
	public void SetEventMessage(EventTriggerMessage _EventMessage)
	{
		
		// A zero vector leaves the current angle unchanged, but the bool always overwrites random
		// mode.
		if (_EventMessage.vector3Param != Vector3.zero )
			vHeadAngle = _EventMessage.vector3Param;
		
		bRandom = _EventMessage.boolParam;
		
	}
	
}
