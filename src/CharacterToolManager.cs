/*
 * Runs a character viewer scene with an orbiting camera, a rotating ruler, a circling sound sphere
 * and model loading. Awake publishes the singleton and takes the Light from the camera before
 * calling Global.Create, and Start then resets the camera and loads the first model. Each Update
 * turns mouse drags into per-frame deltas: a left drag raises or lowers the camera and look point
 * together, a right drag adds to the orbit angles, and the wheel sets the zoom. The camera is then
 * placed on its orbit around lookPoint, and holding LeftShift gives steps ten times finer.
 */
using UnityEngine;

public class CharacterToolManager : MonoBehaviour {
	private enum Mode {Model, Effect}

	public DummyCharacterBehaviour charContainer;
	public GameObject ruller;
	public GameObject soundSphere;
	public GameObject effectNode;
	public GameObject[] models;
	public GameObject[] effects;
	[HideInInspector] new public Camera camera;
	[HideInInspector] public Light light;

	public static CharacterToolManager instance {get; private set;}

	private Vector3 lookPoint;
	private bool[] buttonDown = new bool[2];
	private Vector3[] buttonDownPos = new Vector3[]{Vector3.zero, Vector3.zero};
	private Vector3[] buttonDelta = new Vector3[]{Vector3.zero, Vector3.zero};
	private float cameraDistance = 0.15f;
	private float soundSphereDistance = 0.8f;

	private Vector3 position = Vector3.zero;	//include local translation
	private Vector3 rotation = Vector3.zero;

	void Awake () {
		instance = this;

		if (camera != null) {
			light = camera.GetComponent<Light>();
		}
		
		Global.Create();
	}

	void Start () {
		if (camera != null) {
			camera.transform.position = Vector3.up*1.0f;
			camera.transform.rotation = Quaternion.identity;
			lookPoint = Vector3.zero;
			lookPoint.y = camera.transform.position.y;
		}
		if (models != null && models.Length > 0) {
			ReloadModel(0);
		}
	}

	void Update () {
		//Mouse button input
		for (int i=0; i<2; i++) {
			if (Input.GetMouseButtonDown(i)) {
				// Presses over the leftmost 280 pixels never start a drag, but a release anywhere
				// ends one.
				if (Input.mousePosition.x > 280.0f) {
					buttonDown[i] = true;
					buttonDownPos[i] = Input.mousePosition;
				}
			}
			if (Input.GetMouseButtonUp(i)) {
				buttonDown[i] = false;
			}

			if (buttonDown[i]) {
				// The press position moves forward every frame, so the delta covers one frame's
				// motion only.
				buttonDelta[i] = Input.mousePosition-buttonDownPos[i];
				buttonDownPos[i] = Input.mousePosition;
			}
		}

		//Left button
		if (buttonDown[0]) {
			// The offset is in camera space, and lookPoint gets the same vertical shift so the
			// orbit centre follows the camera.
			position = camera.transform.TransformDirection(-buttonDelta[0].x*0.0f, -buttonDelta[0].y*(Input.GetKey(KeyCode.LeftShift) ? 0.001f : 0.01f), 0.0f);
			camera.transform.position += position;
			lookPoint.y += position.y;

		}

		//Right button
		if (buttonDown[1]) {
			rotation.x += buttonDelta[1].y*(Input.GetKey(KeyCode.LeftShift) ? 0.03f : 0.3f);
			rotation.y += buttonDelta[1].x*(Input.GetKey(KeyCode.LeftShift) ? 0.03f : 0.3f);
		}

		//Wheel
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel != 0.0f) {
			if (Input.mousePosition.x > 280.0f) {
				// Scrolling up lowers the distance, which is clamped to 0 to 1; at the default
				// 0.15 the orthographic size is 0.15*5+0.03 = 0.78.
				cameraDistance = Mathf.Clamp(cameraDistance-Input.GetAxis("Mouse ScrollWheel")*(Input.GetKey(KeyCode.LeftShift) ? 0.05f : 0.3f), 0.0f, 1.0f);
				camera.orthographicSize = cameraDistance*5.0f+0.03f;
			}
		}

		// The orbit radius runs from 0.15 to 8.15, and the default distance 0.15 gives 1.35 units
		// from lookPoint.
		position = lookPoint + Quaternion.Euler(rotation)*Vector3.forward*(cameraDistance*8.0f+0.15f);
		camera.transform.position = position;
		camera.transform.rotation = Quaternion.LookRotation(lookPoint-position);

		if (light != null) {
			light.enabled = true;
		}

		if (ruller != null) {
			Vector3 temp = camera.transform.forward;
			temp.y = 0.0f;
			ruller.transform.rotation = Quaternion.LookRotation(temp);
		}

		if (soundSphere != null) {
			Vector3 pos = soundSphere.transform.position;
			pos.x = Mathf.Cos(Time.time*1.0f) * soundSphereDistance;
			pos.z = Mathf.Sin(Time.time*1.0f) * soundSphereDistance;
			soundSphere.transform.position = pos;
			soundSphere.transform.Rotate(0.0f, Time.deltaTime*200.0f, 0.0f);

			// With the default distance 0.8 the scale is 0.8/5*0.5+0.05 = 0.13.
			float scale = soundSphereDistance/5.0f*0.5f+0.05f;
			soundSphere.transform.localScale = Vector3.one*scale;
		}
	}

	private void ReloadModel(int index) {
		charContainer.ReloadMesh(models[index]);

		// If no mesh is loaded, head tracking is not set up.
		if (!charContainer.isMeshLoaded) {
			return;
		}

		HeadTraceBehaviour headTrace = charContainer.mesh.GetComponentInChildren<HeadTraceBehaviour>();
		if (headTrace != null) {
			headTrace._target_transfom = camera.transform;
		}
	}
}
