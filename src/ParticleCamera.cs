/*
 * Renders an orthographic camera into its own half-resolution texture once per frame, from a
 * coroutine that runs for the object's life.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class ParticleCamera : MonoBehaviour {

	private RenderTexture _renderTexture = null;

	void Awake () {
		if (!GetComponent<Camera>().orthographic)
		{
			Utils.WDLogger.LogError("The particle camera must be orthographic in order to work.");
		}
		// For example, a 1920 by 1080 screen gives a 960 by 540 texture with a 16-bit depth
		// buffer.
		_renderTexture = new RenderTexture(Screen.width / 2, Screen.height / 2, 16);
		GetComponent<Camera>().targetTexture = _renderTexture;
		StartCoroutine(RenderParticles());
	}

	void OnDestroy () {
		if (_renderTexture != null)
		{
			_renderTexture.Release();
			Destroy(_renderTexture);
			_renderTexture = null;
		}
	}

	// Use this for initialization
	void Start () {
        
	}

    IEnumerator RenderParticles()
    {
        while (true)
        {
            RenderTexture currentRT = RenderTexture.active;
            // The active render texture is saved and put back so other rendering this frame is not
            // redirected.
            RenderTexture.active = this.GetComponent<Camera>().targetTexture;
            this.GetComponent<Camera>().Render();
            RenderTexture.active = currentRT;
            yield return new WaitForEndOfFrame();
        }
    }
}
