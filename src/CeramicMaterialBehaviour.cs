/*
 * Scrolls this renderer's texture offset by speed per second once loading is complete.
 * renderer.material gives the renderer its own material copy.
 */
using UnityEngine;

public class CeramicMaterialBehaviour : MonoBehaviour
{
	Material material;
	public Vector2 speed = new Vector2(0.1f, 0);
	Vector2 offset = Vector2.zero;

	void Awake()
	{
		Renderer renderer = GetComponent<Renderer>();
		if(renderer != null)
		{
			material = renderer.material;
		}
	}
	
	void Update()
	{
		if(GameManager.isLoadingComplete == false)
		{
			return;
		}

		if(material == null)
		{
			return;
		}

		offset += Time.deltaTime * speed;
		material.mainTextureOffset = offset;
	}
}
