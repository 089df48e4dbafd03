/*
 * A group of renderers drawn only while the current camera is inside one of the group's boxes
 * (RenderGroupBounds, placed relative to this object). Every 0.2 seconds it checks
 * GameManager.currentCamera; when the state changes it switches the renderers under it on
 * (Renderable) or off (Culled). Lights and ghosts in the group read renderState to go dark with it.
 * With no camera the state is kept.
 */
using UnityEngine;
using System.Collections;

public class RenderGroupBehaviour : MonoBehaviour
{
	public enum RenderState
	{
		Renderable,
		Culled,
	}

	public RenderGroupBounds[] bounds;

	public RenderState renderState { get; private set; }

	Renderer[] renderers;

	void Awake()
	{
		renderers = GetComponentsInChildren<Renderer>(true);
		renderState = RenderState.Renderable;
	}

	void OnEnable()
	{
		StartCoroutine(CoroutineUpdate());
	}

	IEnumerator CoroutineUpdate()
	{
		WaitForSeconds wait = new WaitForSeconds(0.2f);
		while (true)
		{
			if (GameManager.currentCamera != null)
			{
				UpdateState(GameManager.currentCamera.transform.position);
			}
			yield return wait;
		}
	}

	void UpdateState(Vector3 point)
	{
		RenderState state = RenderState.Culled;
		if (bounds != null)
		{
			for (int i = 0; i < bounds.Length; ++i)
			{
				if (bounds[i] != null && bounds[i].Contains(transform.position, point))
				{
					state = RenderState.Renderable;
					break;
				}
			}
		}

		if (state == renderState)
			return;

		renderState = state;
		for (int i = 0; i < renderers.Length; ++i)
		{
			if (renderers[i] != null)
				renderers[i].enabled = state == RenderState.Renderable;
		}
	}
}
