/*
 * The tree-man boss of the haunted-pot puzzle. GhostTreeManPuzzleBehaviour activates it when the
 * puzzle starts and calls OnGroggy once every pot is cleansed: the boss is stunned (the animator's
 * isGroggy is set) and its light takes the colour and intensity of groggyLightSetting.
 */
using UnityEngine;

public class GhostTreeManBehaviour : MonoBehaviour
{
	public Animator animator;
	public Light groggyLight;
	public TreeManGroggyLightSetting groggyLightSetting;

	public void OnGroggy()
	{
		if (animator != null)
			animator.SetBool("isGroggy", true);

		if (groggyLight != null)
		{
			groggyLight.color = groggyLightSetting.color;
			groggyLight.intensity = groggyLightSetting.intensity;
		}
	}
}
