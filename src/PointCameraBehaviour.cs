/*
 * The point camera (GameManager.pointCamera): a second view that takes over from the main camera.
 * Starting a view places it where the main camera is, shows it and locks the player's input:
 * Flying moves it to the reserved transform, Free turns it with the look axes where it stands,
 * Observer circles an event trigger within angle ranges (ZoomIn goes one level closer to another
 * trigger, ZoomOut one level back; the cancel key does the same through
 * PointCameraObserveViewBehaviour), and Cinema follows a target. EndPointCamera hands the view back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PointCameraBehaviour : MonoBehaviour
{
	/// <summary>
	/// A view past Stop is a running point-camera view.
	/// </summary>
	public enum ViewType
	{
		None,
		Stop,
		Free,
		Observer,
		Flying,
		Cinema,
	}

	class ObserverView
	{
		public Transform target;
		public float radius;
		public Vector2 horiRotRange;
		public Vector2 vertRotRange;
		public Vector2 rotation;
	}

	public new Camera camera;
	public Bloom bloom;
	public TouchPanelBehaviour touchPanel;
	public bool isVignetteEnable = true;
	/// <summary>
	/// Degrees turned per unit of look axis.
	/// </summary>
	public float rotateSpeed = 3.0f;
	/// <summary>
	/// How fast the camera closes on the place it moves to (Flying, Cinema, observer moves).
	/// </summary>
	public float followSpeed = 4.0f;

	[HideInInspector]
	public Vector3 reservedPosition;
	[HideInInspector]
	public Quaternion reservedRotation = Quaternion.identity;

	public ViewType viewType { get; private set; }
	public bool isStarted { get; private set; }

	readonly List<ObserverView> observerViews = new List<ObserverView>();
	Transform cinemaTarget;
	bool cinemaSmooth;
	Vector2 freeRotation;

	void Awake()
	{
		if (camera != null)
			camera.enabled = false;
		SetObserveInput(false);
	}

	public int GetObserverDepth()
	{
		return observerViews.Count;
	}

	public void StartPointCameraToFlying()
	{
		Begin(ViewType.Flying);
	}

	public void StartPointCameraToFree()
	{
		Begin(ViewType.Free);
		Vector3 euler = transform.rotation.eulerAngles;
		freeRotation = new Vector2(euler.y, euler.x);
	}

	/// <summary>
	/// Circles trigger at radius, turning within the ranges from the start angles resVec, seen from
	/// monitorRadius at first. showCursor shows the pointer for picking; smooth moves in from there.
	/// </summary>
	public void StartPointCameraToObserver(Component trigger, bool showCursor, float radius, Vector2 horiRotRange, Vector2 vertRotRange, Vector2 resVec, float monitorRadius, bool smooth)
	{
		Begin(ViewType.Observer);
		observerViews.Clear();
		PushObserver(trigger, radius, horiRotRange, vertRotRange, resVec);
		ObserverView view = observerViews[0];
		transform.position = view.target.position - ObserverRotation(view) * Vector3.forward * monitorRadius;
		transform.rotation = ObserverRotation(view);
		if (!smooth)
			PlaceObserver(1.0f);
		SetObserveInput(true);
		SetCursorVisible(showCursor);
	}

	public void StartPointCameraToCinema(Transform target, bool smooth)
	{
		Begin(ViewType.Cinema);
		cinemaTarget = target;
		cinemaSmooth = smooth;
		if (!smooth)
			transform.SetPositionAndRotation(target.position, target.rotation);
	}

	public void ZoomIn(Component trigger, float radius, Vector2 horiRotRange, Vector2 vertRotRange, Vector2 resVec, float monitorRadius)
	{
		if (viewType != ViewType.Observer)
			return;
		PushObserver(trigger, radius, horiRotRange, vertRotRange, resVec);
	}

	public void ZoomOut()
	{
		if (observerViews.Count > 1)
			observerViews.RemoveAt(observerViews.Count - 1);
	}

	/// <summary>
	/// Hands the view back to the main camera; smooth first moves back to it.
	/// </summary>
	public void EndPointCamera(bool smooth = false)
	{
		if (!isStarted)
			return;
		StopAllCoroutines();
		viewType = ViewType.Stop;
		observerViews.Clear();
		SetObserveInput(false);
		SetCursorVisible(false);
		if (smooth && gameObject.activeInHierarchy)
			StartCoroutine(CoroutineEnd());
		else
			End();
	}

	public void SetReservedTransform(bool smooth)
	{
		StopCoroutine("CoroutineMoveToReserved");
		if (smooth && gameObject.activeInHierarchy)
			StartCoroutine("CoroutineMoveToReserved");
		else
			transform.SetPositionAndRotation(reservedPosition, reservedRotation);
	}

	public void SetCursorVisible(bool visible)
	{
		Global.cursorManager.SetVisible(visible);
		if (GameManager.instance.mouse != null)
			GameManager.instance.mouse.SetVisible(visible);
	}

	void Begin(ViewType type)
	{
		StopAllCoroutines();
		if (!isStarted)
		{
			Transform from = GameManager.instance.mainCamera.camera.transform;
			transform.SetPositionAndRotation(from.position, from.rotation);
			reservedPosition = from.position;
			reservedRotation = from.rotation;
		}
		viewType = type;
		isStarted = true;
		camera.enabled = true;
		GameManager.instance.mainCamera.camera.enabled = false;
		GameManager.instance.player.ignoreInput = true;
		GameManager.currentCamera = camera;
	}

	void End()
	{
		viewType = ViewType.None;
		isStarted = false;
		camera.enabled = false;
		GameManager.instance.mainCamera.camera.enabled = true;
		GameManager.instance.player.ignoreInput = false;
		GameManager.currentCamera = GameManager.instance.mainCamera.camera;
	}

	void PushObserver(Component trigger, float radius, Vector2 horiRotRange, Vector2 vertRotRange, Vector2 resVec)
	{
		ObserverView view = new ObserverView();
		view.target = trigger.transform;
		view.radius = radius;
		view.horiRotRange = horiRotRange;
		view.vertRotRange = vertRotRange;
		view.rotation = resVec;
		observerViews.Add(view);
	}

	static Quaternion ObserverRotation(ObserverView view)
	{
		return view.target.rotation * Quaternion.Euler(view.rotation.y, view.rotation.x, 0.0f);
	}

	void PlaceObserver(float t)
	{
		ObserverView view = observerViews[observerViews.Count - 1];
		Quaternion rotation = ObserverRotation(view);
		Vector3 position = view.target.position - rotation * Vector3.forward * view.radius;
		transform.position = Vector3.Lerp(transform.position, position, t);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, t);
	}

	void SetObserveInput(bool enable)
	{
		PointCameraObserveViewBehaviour observe = GetComponent<PointCameraObserveViewBehaviour>();
		if (observe != null)
			observe.enabled = enable;
	}

	Vector2 LookInput()
	{
		return new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")) * rotateSpeed * Global.config.controlSensitivity;
	}

	void LateUpdate()
	{
		if (!isStarted)
			return;
		float t = Mathf.Clamp01(Time.deltaTime * followSpeed);
		switch (viewType)
		{
		case ViewType.Flying:
			transform.position = Vector3.Lerp(transform.position, reservedPosition, t);
			transform.rotation = Quaternion.Slerp(transform.rotation, reservedRotation, t);
			break;
		case ViewType.Free:
			freeRotation += new Vector2(LookInput().x, -LookInput().y);
			freeRotation.y = Mathf.Clamp(freeRotation.y, -80.0f, 80.0f);
			transform.rotation = Quaternion.Euler(freeRotation.y, freeRotation.x, 0.0f);
			break;
		case ViewType.Observer:
			ObserverView view = observerViews[observerViews.Count - 1];
			Vector2 look = LookInput();
			view.rotation.x = Mathf.Clamp(view.rotation.x - look.x, view.horiRotRange.x, view.horiRotRange.y);
			view.rotation.y = Mathf.Clamp(view.rotation.y + look.y, view.vertRotRange.x, view.vertRotRange.y);
			PlaceObserver(t);
			break;
		case ViewType.Cinema:
			if (cinemaTarget == null)
				break;
			if (cinemaSmooth)
			{
				transform.position = Vector3.Lerp(transform.position, cinemaTarget.position, t);
				transform.rotation = Quaternion.Slerp(transform.rotation, cinemaTarget.rotation, t);
			}
			else
				transform.SetPositionAndRotation(cinemaTarget.position, cinemaTarget.rotation);
			break;
		}
	}

	IEnumerator CoroutineMoveToReserved()
	{
		Vector3 fromPosition = transform.position;
		Quaternion fromRotation = transform.rotation;
		for (float time = 0.0f; time < 0.5f; time += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(fromPosition, reservedPosition, time / 0.5f);
			transform.rotation = Quaternion.Slerp(fromRotation, reservedRotation, time / 0.5f);
			yield return null;
		}
		transform.SetPositionAndRotation(reservedPosition, reservedRotation);
	}

	IEnumerator CoroutineEnd()
	{
		reservedPosition = GameManager.instance.mainCamera.camera.transform.position;
		reservedRotation = GameManager.instance.mainCamera.camera.transform.rotation;
		yield return StartCoroutine("CoroutineMoveToReserved");
		End();
	}
}
