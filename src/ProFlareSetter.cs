/*
 * Keeps a ProFlareBatch drawing its flares against whichever game camera is active. Each frame it
 * checks the main camera first, then the three cinema cameras in that order, and takes the first
 * one that is enabled. It calls SwitchCamera only when that camera differs from the cached one, so
 * the batch is re-pointed once per change and not every frame.
 */
using UnityEngine;

[RequireComponent ( typeof (ProFlareBatch) )]
public class ProFlareSetter : MonoBehaviour
{
	private ProFlareBatch m_ProFlareBatch;
	/// <summary>
	/// The camera last handed to the batch; comparing against it stops SwitchCamera from being
	/// called every frame.
	/// </summary>
	private Camera m_CacheCamera;

	// Use this for initialization
	private void Start()
	{
		m_ProFlareBatch = GetComponent<ProFlareBatch>();
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(GameManager.instance)
		{
			// If no listed camera is enabled, nothing changes and the batch keeps the last camera
			// it was given.
			if(GameManager.instance.mainCamera.camera.enabled)
			{
				if(m_CacheCamera != GameManager.instance.mainCamera.camera)
				{
					m_CacheCamera = GameManager.instance.mainCamera.camera;
					m_ProFlareBatch.SwitchCamera(GameManager.instance.mainCamera.camera);
				}
			}
			else if(GameManager.instance.cinemaCamera.enabled)
			{
				if(m_CacheCamera != GameManager.instance.cinemaCamera)
				{
					m_CacheCamera = GameManager.instance.cinemaCamera;
					m_ProFlareBatch.SwitchCamera(GameManager.instance.cinemaCamera);
				}
			}
			else if(GameManager.instance.cinemaCamera1.enabled)
			{
				if(m_CacheCamera != GameManager.instance.cinemaCamera1)
				{
					m_CacheCamera = GameManager.instance.cinemaCamera1;
					m_ProFlareBatch.SwitchCamera(GameManager.instance.cinemaCamera1);
				}
			}
			else if(GameManager.instance.cinemaCamera2.enabled)
			{
				if(m_CacheCamera != GameManager.instance.cinemaCamera2)
				{
					m_CacheCamera = GameManager.instance.cinemaCamera2;
					m_ProFlareBatch.SwitchCamera(GameManager.instance.cinemaCamera2);
				}
			}

		}
	}
}
