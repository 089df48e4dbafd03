/*
 * Base class of the project's component managers (AccountManager, ReplayChecker, VibrationManager
 * ...). Each closed type, such as AccountManager : Singleton<AccountManager>, has one instance:
 * the one already in the scene, or a new one created on first use on its own GameObject and kept
 * across scene loads. The lookup is the one Utils.SingletonAsComponent performs. A manager may
 * also register itself through instance, for example from its own Start.
 */
using UnityEngine;

public class Singleton<T> : Utils.SingletonAsComponent<T> where T : Singleton<T>
{
	/// <summary> The manager, found or created on first use. </summary>
	public static T Instance
	{
		get { return _Instance as T; }
	}

	/// <summary>
	/// Reads like Instance; setting it makes the given component the manager, so a later lookup
	/// returns it instead of searching the scene.
	/// </summary>
	protected static T instance
	{
		get { return _Instance as T; }
		set { _Instance = value; }
	}
}
