/*
 * Once enabled, a NavMesh agent chases the player for eventTime seconds while draining breath at
 * 100 per second, and coming within attackableDistance hits the player for 20 and fails the event.
 * Afterwards the agent stops; clearTrigger fires only if the player lasted the whole time, and
 * endTrigger fires either way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostDummyManBehaviour : MonoBehaviour
{
	public EventTrigger clearTrigger;
	public EventTrigger endTrigger;
	
	public float eventTime = 60.0f;
	public float attackableDistance = 0.7f;
	
	UnityEngine.AI.NavMeshAgent navMeshAgent;
	
	void Awake()
	{
		navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
	}
	
	void OnEnable()
	{
		StartCoroutine("CoroutineUpdateDummyMan");
	}
	
	IEnumerator CoroutineUpdateDummyMan()
	{
		yield return null;
		
		bool cleard = true;
		
		navMeshAgent.enabled = true;

		// Time is added before the check, so with eventTime 60 the loop ends on the first frame
		// where the summed deltaTime reaches 60.
		for(float time = 0.0f; (time += Time.deltaTime) < eventTime; ) {
			navMeshAgent.SetDestination( GameManager.instance.player.transform.position );
			
			GameManager.instance.UpdateBreath( -Time.deltaTime * 100.0f );
			
			if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < attackableDistance*attackableDistance) {
				Global.soundManager.PlayAudioBypass( "SFX_Char_Hit", string.Empty );
				GameManager.instance.player.TakeDamage(20.0f, Vector3.zero);
				cleard = false;
				break;
			}
			
			yield return null;
		}
		
		navMeshAgent.Stop();
		navMeshAgent.enabled = false;
		
		if ( cleard && clearTrigger != null && clearTrigger.gameObject.activeInHierarchy ) {
			clearTrigger.Trigger();
		}
		
		if ( endTrigger != null && endTrigger.gameObject.activeInHierarchy ) {
			endTrigger.Trigger();
		}
		
		yield break;
	}
	
}
