/*
 * Gives this object's renderer, or the renderer found through its particle system, a private copy
 * of its shared material with renderQueue set to i_RenderQueue.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
	
	private Material k_Material;
	public int i_RenderQueue = 3000;

	void Start()
	{
		Renderer k_Renderer = GetComponent<Renderer>();
		if (k_Renderer == null)
		{
			ParticleSystem particle = GetComponent<ParticleSystem>();
			if (particle != null)
				k_Renderer = particle.GetComponent<Renderer>();
		}

		if (k_Renderer != null)
		{
			// The copy keeps other objects that use the shared material unchanged.
			k_Material = new Material(k_Renderer.sharedMaterial);
			k_Material.renderQueue = i_RenderQueue;
			k_Renderer.material = k_Material;
		}
	}

	void OnDestroy()
	{
		// A material made with new is not freed with this object, so it is destroyed here.
		if (k_Material != null)
			Destroy(k_Material);
	}
}
