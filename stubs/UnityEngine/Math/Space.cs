/* Stand-in for UnityEngine.Space (engine): coordinate space for Transform.Rotate/Translate. */
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
