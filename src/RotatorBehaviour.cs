/*
 * Spins the object each frame by speedX/Y/Z degrees per second, and an event message can turn the
 * spinning on or off.
 */
using UnityEngine;

public class RotatorBehaviour : MonoBehaviour {
	public float speedX = 1.0f;
	public float speedY = 1.0f;
	public float speedZ = 1.0f;
	
	void Update () {
		if(enabled){
			gameObject.transform.Rotate(Time.deltaTime * speedX ,Time.deltaTime * speedY , Time.deltaTime * speedZ);
		}
	}
	
	// for EventTrigger
	public void TRG_EnableRotation(EventTriggerMessage msg){
		enabled = msg.boolParam;
	}
}
