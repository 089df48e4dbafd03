/*
 * Mirrors whether a Player-tagged collider is inside this trigger into IsTargetDetect on the
 * parent's SungABehaviour, and only when the parent object is named SungA.
 */
using System;
using UnityEngine;

public class ColliderDetectRangeCompoent : MonoBehaviour {
	SungABehaviour ParentData;
	public void OnTriggerEnter(Collider other)
	{
		if (!other.tag.Equals("Player"))
			return;
		if(transform.parent.name.Equals("SungA"))
        {
			// The parent component is fetched on the first contact and cached for later enters and
			// exits.
			if (ParentData == null)
			{
				ParentData = transform.parent.GetComponent<SungABehaviour>();
			}
			ParentData.IsTargetDetect = true;
		}

	}
	public void OnTriggerExit(Collider other)
	{
		if (!other.tag.Equals("Player"))
			return;
		if (transform.parent.name.Equals("SungA"))
		{
			if (ParentData == null)
			{
				ParentData = transform.parent.GetComponent<SungABehaviour>();
			}
			ParentData.IsTargetDetect = false;
		}
	}

}
