/*
 * The ending-credit scene's actors: each entry of sceneInfoList names the actor prefab of one
 * credit scene, where it stands and the animator state it plays. CreateActor puts the entry's
 * actor into the scene (once), PlayActorAnimation plays the entry's state on it; an
 * EndingCreditActorDummy placed in the scene asks for both.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dba
{
	public class NewEndingCredit : MonoBehaviour
	{
		[System.Serializable]
		public class SceneInfo
		{
			public GameObject actorPrefab;
			public Transform actorPoint;
			public string animationState;
			[System.NonSerialized]
			public GameObject actor;
		}

		public List<SceneInfo> sceneInfoList = new List<SceneInfo>();

		/// <summary>
		/// Instantiates the entry's prefab at its point (or at this object) under this object; an
		/// entry whose actor already exists keeps it.
		/// </summary>
		public void CreateActor(SceneInfo info)
		{
			if (info.actor != null)
				return;
			if (info.actorPrefab == null)
			{
				Utils.WDLogger.LogWarning("NewEndingCredit: no actor prefab");
				return;
			}
			Transform point = info.actorPoint != null ? info.actorPoint : transform;
			info.actor = (GameObject)Instantiate(info.actorPrefab, point.position, point.rotation);
			info.actor.transform.SetParent(transform, true);
			info.actor.SetActive(true);
		}

		public void PlayActorAnimation(SceneInfo info)
		{
			if (info.actor == null || string.IsNullOrEmpty(info.animationState))
				return;
			Animator animator = info.actor.GetComponentInChildren<Animator>();
			if (animator != null)
				animator.Play(info.animationState);
		}
	}
}
