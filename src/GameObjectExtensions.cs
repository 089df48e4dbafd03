/*
 * Extension methods on GameObject. SetSaftyActive is SetActive made safe to call on a missing
 * object: a null (or destroyed) object is skipped, and an object already in the asked state is
 * left alone, so no OnEnable/OnDisable runs twice. FindInParents finds the nearest component of a
 * type on the object itself or one of its ancestors (the canvas a dragged icon is drawn on).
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

	/// <summary>
	/// Checks go itself first, then each parent up to the root, and returns the first T found, or
	/// null.
	/// </summary>
	public static T FindInParents<T>(this GameObject go) where T : Component
	{
		if (go == null) return null;
		var comp = go.GetComponent<T>();

		if (comp != null)
			return comp;

		Transform t = go.transform.parent;
		while (t != null && comp == null)
		{
			comp = t.gameObject.GetComponent<T>();
			t = t.parent;
		}
		return comp;
	}
}
