/*
 * Static object pools keyed by prefab. create_pool makes a pool for a prefab and fills it with
 * inactive copies; spawn takes a copy from the prefab's pool (or instantiates one when the pool is
 * empty), places it and activates it, and remembers which prefab it came from, so recycle can put
 * it back, deactivated, into that prefab's pool. A prefab with no pool is simply instantiated and
 * not tracked, and recycling an object that was not spawned from a pool destroys it. Every
 * operation has a GameObject form and a component form, which works on the component's object and
 * hands back components of the same type.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ObjectPool
{
	static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

	#region Pool creation
	public static void create_pool<T>(T prefab, int initialPoolSize) where T : Component
	{
		create_pool(prefab.gameObject, initialPoolSize);
	}

	public static void create_pool(GameObject prefab, int initialPoolSize)
	{
		if (prefab == null || pooledObjects.ContainsKey(prefab))
			return;

		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < initialPoolSize; i++)
		{
			GameObject obj = Object.Instantiate(prefab);
			obj.SetActive(false);
			list.Add(obj);
		}
		pooledObjects.Add(prefab, list);
	}
	#endregion

	#region Spawn
	public static T spawn<T>(T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Component
	{
		return spawn(prefab.gameObject, parent, position, rotation).GetComponent<T>();
	}

	public static GameObject spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
	{
		List<GameObject> list;
		GameObject obj = null;
		if (pooledObjects.TryGetValue(prefab, out list))
		{
			// Copies destroyed while pooled (a scene change) are dropped.
			while (obj == null && list.Count > 0)
			{
				obj = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
			}
			if (obj == null)
				obj = Object.Instantiate(prefab);
			spawnedObjects[obj] = prefab;
		}
		else
		{
			obj = Object.Instantiate(prefab);
		}

		Transform t = obj.transform;
		t.SetParent(parent, false);
		t.localPosition = position;
		t.localRotation = rotation;
		obj.SetActive(true);
		return obj;
	}
	#endregion

	#region Recycle
	public static void recycle<T>(T obj) where T : Component
	{
		recycle(obj.gameObject);
	}

	public static void recycle(GameObject obj)
	{
		GameObject prefab;
		if (spawnedObjects.TryGetValue(obj, out prefab))
			recycle(obj, prefab);
		else
			Object.Destroy(obj);
	}

	static void recycle(GameObject obj, GameObject prefab)
	{
		pooledObjects[prefab].Add(obj);
		spawnedObjects.Remove(obj);
		obj.transform.SetParent(null, false);
		obj.SetActive(false);
	}

	public static void recycle_all<T>(T prefab) where T : Component
	{
		recycle_all(prefab.gameObject);
	}

	public static void recycle_all(GameObject prefab)
	{
		foreach (GameObject obj in get_spawned(prefab, null, false))
			recycle(obj, prefab);
	}
	#endregion

	#region Counts and lists
	public static int count_pooled<T>(T prefab) where T : Component
	{
		return count_pooled(prefab.gameObject);
	}

	public static int count_pooled(GameObject prefab)
	{
		List<GameObject> list;
		return pooledObjects.TryGetValue(prefab, out list) ? list.Count : 0;
	}

	public static int count_spawned<T>(T prefab) where T : Component
	{
		return count_spawned(prefab.gameObject);
	}

	public static int count_spawned(GameObject prefab)
	{
		int count = 0;
		foreach (GameObject source in spawnedObjects.Values)
		{
			if (source == prefab)
				count++;
		}
		return count;
	}

	public static List<GameObject> get_spawned(GameObject prefab, List<GameObject> list, bool appendList)
	{
		if (list == null)
			list = new List<GameObject>();
		if (!appendList)
			list.Clear();
		foreach (KeyValuePair<GameObject, GameObject> pair in spawnedObjects)
		{
			if (pair.Value == prefab)
				list.Add(pair.Key);
		}
		return list;
	}

	public static List<T> get_spawned<T>(T prefab, List<T> list, bool appendList) where T : Component
	{
		return components(get_spawned(prefab.gameObject, null, false), list, appendList);
	}

	public static List<GameObject> get_pooled(GameObject prefab, List<GameObject> list, bool appendList)
	{
		if (list == null)
			list = new List<GameObject>();
		if (!appendList)
			list.Clear();
		List<GameObject> pooled;
		if (pooledObjects.TryGetValue(prefab, out pooled))
			list.AddRange(pooled);
		return list;
	}

	public static List<T> get_pooled<T>(T prefab, List<T> list, bool appendList) where T : Component
	{
		return components(get_pooled(prefab.gameObject, null, false), list, appendList);
	}

	static List<T> components<T>(List<GameObject> objects, List<T> list, bool appendList) where T : Component
	{
		if (list == null)
			list = new List<T>();
		if (!appendList)
			list.Clear();
		for (int i = 0; i < objects.Count; i++)
			list.Add(objects[i].GetComponent<T>());
		return list;
	}
	#endregion

	#region Destroy
	public static void destroy_pooled(GameObject prefab)
	{
		List<GameObject> pooled;
		if (!pooledObjects.TryGetValue(prefab, out pooled))
			return;
		for (int i = 0; i < pooled.Count; i++)
			Object.Destroy(pooled[i]);
		pooled.Clear();
	}

	public static void destroy_all(GameObject prefab)
	{
		recycle_all(prefab);
		destroy_pooled(prefab);
	}
	#endregion
}
