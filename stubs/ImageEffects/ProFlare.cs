/*
 * Stand-in for ProFlare's ProFlareBatch (the lens-flare batch renderer): SwitchCamera records the
 * camera the flares are drawn against (GameCamera and its transform); nothing is drawn.
 */
using UnityEngine;

public class ProFlareBatch : MonoBehaviour
{
	public Camera GameCamera;
	public Transform GameCameraTrans;

	public void SwitchCamera(Camera newCamera)
	{
		GameCamera = newCamera;
		GameCameraTrans = newCamera != null ? newCamera.transform : null;
	}
}
