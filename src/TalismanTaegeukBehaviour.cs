/*
 * Switches the talisman's lights by whether the player holds it. While held, the spotlight follows
 * the camera's rotation, the point light sits at a fixed local offset, the effect shows and the
 * trigger hides. Otherwise the point light sits 0.12 above the talisman and the rest is reversed.
 */
using UnityEngine;

public class TalismanTaegeukBehaviour : MonoBehaviour
{
	public Rigidbody rigidbody;
	public Transform spotLight;
	public Transform pointLight;
	public GameObject effect;
	public GameObject trigger;

	/// <summary>
	/// Local offset for the point light while the talisman is held.
	/// </summary>
	Vector3 pos = new Vector3(0, 0, -0.1f);

	void Update()
	{		
		if (GameManager.instance.player.bindedObject == gameObject)
		{
			spotLight.rotation = GameManager.instance.mainCamera.transform.rotation;
			spotLight.gameObject.SetActive(true);
			pointLight.transform.localPosition = pos;
			effect.SetActive(true);
			trigger.SetActive(false);
		}
		else
		{
			spotLight.gameObject.SetActive(false);
			pointLight.transform.position = gameObject.transform.position + Vector3.up * 0.12f;
			effect.SetActive(false);
			trigger.SetActive(true);
		}
	}
}
