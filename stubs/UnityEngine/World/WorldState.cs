/* Part of the engine stand-in, no Unity counterpart: puts the World statics (physics settings, render settings,
 * listener state, the temporary render-texture pool, the active render texture) back to their start values. The
 * host's reset calls WorldState.Reset(). */
namespace UnityEngine
{
	internal static class WorldState
	{
		internal static void Reset()
		{
			Physics.Reset();
			RenderSettings.Reset();
			AudioListener.Reset();
			RenderTexture.Reset();
			Camera.current = null;
		}
	}
}
