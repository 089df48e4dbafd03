/* Stand-in for UnityEngine.WrapMode (engine): how curves and animations behave past their ends. */
namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}
}
