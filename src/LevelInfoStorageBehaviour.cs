/*
 * Gathers and restores the state of the level's objects for the save slots (PluginsSaveAndLoadFor*).
 * Every MonoBehaviour in the loaded scenes, inactive and disabled ones included, whose class has a
 * Save(LevelInfoArgs) and a Load(LevelInfoArgs) (EventTrigger, DoorBehaviour, NonPlayerBehaviour, the
 * puzzles, the ghosts...) is one record; the methods are private, so they are reached by reflection as
 * SendMessage would, which skips inactive objects. A record's key is 17 bytes, the length
 * SaveDataFormat3000 reads back: the MD5 of "hierarchy/path:ClassName", then a byte numbering the
 * objects that share it, in hierarchy order. Its value is the bytes Save leaves in LevelInfoArgs.data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Utils;

public static class LevelInfoStorageBehaviour
{
	private const BindingFlags METHOD_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// Save and Load of each class; null when the class lacks either
	private static readonly Dictionary<Type, MethodInfo[]> methodCache = new Dictionary<Type, MethodInfo[]>();

	/// <summary>
	/// Adds every level object's state to levelInfos, replacing the entries it already holds (the autosave's).
	/// </summary>
	public static void GetLevelInfos(ref Dictionary<byte[], byte[]> levelInfos)
	{
		if (levelInfos == null)
		{
			levelInfos = new Dictionary<byte[], byte[]>(new ByteArrayComparer());
		}

		LevelInfoArgs args = new LevelInfoArgs();
		foreach (KeyValuePair<byte[], MonoBehaviour> record in CollectRecords())
		{
			args.Clear();
			if (Invoke(record.Value, 0, args) && args.proceed && args.data != null)
			{
				levelInfos[record.Key] = args.data;
			}
		}
	}

	/// <summary>
	/// Hands each level object the state stored under its key; objects without an entry keep theirs.
	/// </summary>
	public static void SetLevelInfos(ref Dictionary<byte[], byte[]> levelInfos)
	{
		if (levelInfos == null || levelInfos.Count == 0)
		{
			return;
		}

		LevelInfoArgs args = new LevelInfoArgs();
		foreach (KeyValuePair<byte[], MonoBehaviour> record in CollectRecords())
		{
			byte[] data;
			if (!levelInfos.TryGetValue(record.Key, out data) || data == null)
			{
				continue;
			}

			args.Clear();
			args.data = data;
			if (Invoke(record.Value, 1, args) && !args.proceed)
			{
				WDLogger.LogWarning("LevelInfoStorage : " + GetPath(record.Value.transform) + " did not load its state");
			}
		}
	}

	/// <summary>
	/// The keyed level objects of every loaded scene, in hierarchy order.
	/// </summary>
	private static List<KeyValuePair<byte[], MonoBehaviour>> CollectRecords()
	{
		List<KeyValuePair<byte[], MonoBehaviour>> records = new List<KeyValuePair<byte[], MonoBehaviour>>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		MD5 md5 = MD5.Create();

		for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; ++i)
		{
			UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(i);
			if (!scene.isLoaded)
			{
				continue;
			}

			foreach (GameObject root in scene.GetRootGameObjects())
			{
				foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
				{
					if (behaviour == null || GetMethods(behaviour.GetType()) == null)
					{
						continue;
					}

					string name = GetPath(behaviour.transform) + ":" + behaviour.GetType().Name;
					int count;
					counts.TryGetValue(name, out count);
					counts[name] = count + 1;
					if (count > byte.MaxValue)
					{
						WDLogger.LogError("LevelInfoStorage : too many objects named " + name);
						continue;
					}

					byte[] key = new byte[17];
					Buffer.BlockCopy(md5.ComputeHash(Encoding.UTF8.GetBytes(name)), 0, key, 0, 16);
					key[16] = (byte)count;
					records.Add(new KeyValuePair<byte[], MonoBehaviour>(key, behaviour));
				}
			}
		}
		return records;
	}

	/// <summary>
	/// Calls Save (index 0) or Load (index 1); an exception is logged and only skips that object.
	/// </summary>
	private static bool Invoke(MonoBehaviour behaviour, int index, LevelInfoArgs args)
	{
		try
		{
			GetMethods(behaviour.GetType())[index].Invoke(behaviour, new object[] { args });
			return true;
		}
		catch (TargetInvocationException e)
		{
			WDLogger.LogError("LevelInfoStorage : " + GetPath(behaviour.transform) + " " + e.InnerException);
			return false;
		}
	}

	/// <summary>
	/// The class's own or inherited Save(LevelInfoArgs) and Load(LevelInfoArgs), the nearest first.
	/// </summary>
	private static MethodInfo[] GetMethods(Type type)
	{
		MethodInfo[] methods;
		if (methodCache.TryGetValue(type, out methods))
		{
			return methods;
		}

		MethodInfo save = null;
		MethodInfo load = null;
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			save = save ?? t.GetMethod("Save", METHOD_FLAGS, null, new Type[] { typeof(LevelInfoArgs) }, null);
			load = load ?? t.GetMethod("Load", METHOD_FLAGS, null, new Type[] { typeof(LevelInfoArgs) }, null);
		}
		methods = (save != null && load != null) ? new MethodInfo[] { save, load } : null;
		methodCache[type] = methods;
		return methods;
	}

	/// <summary>
	/// "Root/Child/Object" from the scene root down.
	/// </summary>
	private static string GetPath(Transform transform)
	{
		StringBuilder path = new StringBuilder(transform.name);
		for (Transform parent = transform.parent; parent != null; parent = parent.parent)
		{
			path.Insert(0, '/').Insert(0, parent.name);
		}
		return path.ToString();
	}
}
