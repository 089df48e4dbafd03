/*
 * Stand-in for the namespace SonyPS4.SaveData that StageManager and LevelLoader import but use nothing
 * from; the namespace only has to exist, so it holds one internal marker type.
 */
namespace SonyPS4.SaveData
{
	internal static class NamespaceMarker { }
}
