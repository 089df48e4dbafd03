/*
 * Trigger on a child of the player's attack-range object: when the player enters or leaves it, it
 * looks up the parent's SungABehaviour and caches it. The lookup happens only once, and only if
 * the parent is named "SungA".
 */
using UnityEngine;

public class ColliderActtackRangeCompoent : MonoBehaviour {


	private SungABehaviour ParentData;

	public void OnTriggerEnter(Collider other) 
	{
		if(other.tag.Equals("Player") == false)
		{
			return;
		}

		// The object is expected to have a parent; the lookup runs only until a SungABehaviour has
		// been cached.
		if(this.transform.parent.name.Equals("SungA") == true && ParentData == null)
		{
			ParentData = this.transform.parent.GetComponent<SungABehaviour>();
		}

	}

	public void OnTriggerExit(Collider other) 
	{
		if(other.tag.Equals("Player") == false)
		{
			return;
		}
		
		if(this.transform.parent.name.Equals("SungA") == true && ParentData == null)
		{
			ParentData = this.transform.parent.GetComponent<SungABehaviour>();
		}
	}
}
