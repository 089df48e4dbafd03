/*
 * Stand-in for SteamManager, the Steamworks.NET sample component that starts the Steam API. The
 * stand-in client is always up, so Initialized answers true (tests may set StandInInitialized).
 */
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public static bool StandInInitialized = true;

	public static bool Initialized { get { return StandInInitialized; } }
}
