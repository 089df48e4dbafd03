/*
 * Base for scene controllers; LevelLoader calls OnLoadingCompleted on each once loading ends.
 */
using UnityEngine;

/// <summary>
/// 씬 로딩 시(StageLevel 등) 반드시 상속받아야 함.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public virtual void OnLoadingCompleted()
	{
	}
	public virtual void OnLoadingFailed()
	{
	}
}
