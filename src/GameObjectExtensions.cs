/*
 * Extension methods on GameObject. SetSaftyActive is SetActive made safe to call on a missing
 * object: a null (or destroyed) object is skipped, and an object already in the asked state is
 * left alone, so no OnEnable/OnDisable runs twice.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static void SetSaftyActive(this GameObject gameObject, bool active)
	{
		if (gameObject == null || gameObject.activeSelf == active)
			return;

		gameObject.SetActive(active);
	}
}
