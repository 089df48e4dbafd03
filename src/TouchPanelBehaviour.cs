/*
 * Turns pointer events and gamepad input into scene interactions. A left press raycasts from the
 * active camera and either sends "Trigger", grabs a DragObjectBehaviour for dragging, or sends
 * "ClickDrawer"; pointer drags move the grabbed object or pass the screen delta to dragCallback. A
 * coroutine started in OnEnable repeats this each frame for the right stick and the configured
 * select button, aimed at the virtual mouse position, and also grabs and releases drag objects.
 * Both paths share pointerID, touchedObjectType, the drag fields and isPointerDown. isMouseInput,
 * set on press and cleared on release, pauses the gamepad path while a mouse gesture is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class TouchPanelBehaviour : UnityEngine.EventSystems.EventTrigger
{
	// public
	public bool enableDragObject = false;
	/// <summary>
	/// Receives raw pointer deltas from drags that did not start on a drag object, and scaled
	/// right-stick values from the gamepad loop every frame.
	/// </summary>
	public DragCallback dragCallback = null;

    private Ray ray;
    private RaycastHit raycastHit;
    private LayerMask layerMask;
	/// <summary>
	/// -1 means no pointer owns the gesture; up and drag events from any other pointer id are
	/// ignored.
	/// </summary>
	private int pointerID;

    private enum JoyStickDownState
    {
        None,
        Down,
        Up
    }

	// public
	public TouchObjectType touchedObjectType;
	/// <summary>
	/// Records what the select button is holding, kept apart from touchedObjectType so the loop can
	/// tell a gamepad drag is in progress.
	/// </summary>
	public TouchObjectType JoyStickObjectType;
	public bool isPointerDown { get; private set; }
    public bool isJoyStickDown { get; private set; }
	
	// private
	private bool isMouseInput = false;
	/// <summary>
	/// Whether the latest raycast still hits the dragged object; passed to DragObject together with
	/// the last contact point.
	/// </summary>
	private bool isDragObjectTouched = false;
	private bool isDragged = false;
	private DragObjectBehaviour dragObject = null;
	private Vector3 dragObjectPoint = Vector3.zero;
	private Vector3 dragObjectVelocity = Vector3.zero;

    void OnEnable()
	{
		pointerID = -1;
        touchedObjectType = TouchObjectType.None;
		isPointerDown = false;
        isJoyStickDown = false;
		isDragObjectTouched = false;
		isDragged = false;
		dragObject = null;
		dragObjectPoint = Vector3.zero;
		dragObjectVelocity = Vector3.zero;
		JoyStickObjectType = TouchObjectType.None;
		isMouseInput = false;
		GameManager.instance.mouse.SetDragState(false);
		
		// Each enable launches the gamepad polling loop; the pointer state above is cleared first
		// so the loop starts from an idle state.
		StartCoroutine("CoroutineUpdateJoystick");
	}

    void Start()
    {
        // Every raycast here is limited to these three layers; pointer events and the loop's first
        // pass both come after Start has set this.
        layerMask = LayerMask.GetMask("Default", "DynamicLighting", "TouchCollision");
        isJoyStickDown = false;
    }

    /// <summary>
    /// Unlike OnEnable this leaves isPointerDown true, which blocks the select-button raycast until
    /// the loop sees select released and clears it.
    /// </summary>
    public void Reset()
    {
        pointerID = -1;
        touchedObjectType = TouchObjectType.None;
        isPointerDown = true;
        isJoyStickDown = true;
        isDragObjectTouched = false;
        isDragged = false;
        dragObject = null;
        dragObjectPoint = Vector3.zero;
        dragObjectVelocity = Vector3.zero;
	}

    public override void OnPointerDown(PointerEventData eventData)
    {
        // Only the left button starts a gesture; other buttons leave the current state untouched.
        if (eventData.button != PointerEventData.InputButton.Left) return;

        pointerID = eventData.pointerId;
        touchedObjectType = TouchObjectType.None;
        isPointerDown = true;
        isDragObjectTouched = false;
        isDragged = false;
        dragObject = null;
        dragObjectPoint = Vector3.zero;
        dragObjectVelocity = Vector3.zero;

		// Set before the camera check, so even a press that hits nothing pauses the gamepad loop
		// until OnPointerUp.
		isMouseInput = true;

        if (enableDragObject)
        {
			if(!GameManager.instance.mainCamera.camera && !GameManager.instance.pointCamera.camera) return;

			// Prefers the main camera when it exists and is enabled, otherwise the point camera;
			// hits farther than 2 units are ignored.
			ray = (GameManager.instance.mainCamera.camera && GameManager.instance.mainCamera.camera.enabled ? GameManager.instance.mainCamera.camera : GameManager.instance.pointCamera.camera).ScreenPointToRay(eventData.position);

            if (Physics.Raycast(ray, out raycastHit, 2.0f, layerMask))
            {
                if (raycastHit.collider.CompareTag("EventTrigger"))
                {
                    // Triggers are ignored while the tutorial panel is shown, and also when no
                    // panel reference is set.
                    if(GameManager.instance.UI.tutorial.panel != null && GameManager.instance.UI.tutorial.panel.activeInHierarchy == false)
                    {
						touchedObjectType = TouchObjectType.EventTrigger;
                    	raycastHit.collider.SendMessage("Trigger");
                    }
				}
				else if (raycastHit.collider.CompareTag("DragObject"))
                {
                    touchedObjectType = TouchObjectType.DragObject;

                    isDragObjectTouched = true;
                    // Can be null if the collider lacks the component; OnDrag checks for that
                    // before moving anything.
                    dragObject = raycastHit.collider.GetComponent<DragObjectBehaviour>();
                    dragObjectPoint = raycastHit.point;
					
                }else if(raycastHit.collider.CompareTag("DrawerTrigger"))
                {
                   touchedObjectType = TouchObjectType.DrawerTrigger;
                   raycastHit.collider.SendMessage("ClickDrawer");
                }
            }
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.pointerId != pointerID) return;
        // Restores the authored depth, undoing the fixed z of 0.009 that OnDrag applies to
        // picture-depth objects.
        if(dragObject != null && dragObject.bPictureDepth)
        {
            Vector3 newposition = dragObject.transform.localPosition;
            newposition.z = dragObject.initPosition.z;
            dragObject.transform.localPosition = newposition;
        }
        pointerID = -1;
        touchedObjectType = TouchObjectType.None;
        isPointerDown = false;
        isDragObjectTouched = false;
        isDragged = false;
        dragObject = null;
        dragObjectPoint = Vector3.zero;
        dragObjectVelocity = Vector3.zero;

		isMouseInput = false;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerId != pointerID) return;
        
        // Any drag from the owning pointer sets this; a dial being dragged also switches both
        // cursors to the grip icon.
        isDragged = true;
		
		if(touchedObjectType == TouchObjectType.DragObject && dragObject != null && dragObject.bIsDial)
        {
            // Dial 그랩 커서 출력
            GameManager.instance.mouse.SetIcon((int)MouseIcon.Icon.dial_grip);
            Global.cursorManager.SetIcon(CursorManager.IconType.DialGrip);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerId != pointerID) return;

        // A drag that did not grab an object, including one with no hit, goes to dragCallback as
        // the raw screen delta.
        if (touchedObjectType == TouchObjectType.DragObject) 
        {
			if (dragObject != null)
			{	
                if (GameManager.instance.mainCamera.camera.enabled)
                {
                    // Maps the screen delta onto the camera's right and up axes; scaled at the
                    // next step, e.g. delta (10, 0) becomes 0.01 units along camera right.
                    dragObjectVelocity = GameManager.instance.mainCamera.camera.transform.right * eventData.delta.x + GameManager.instance.mainCamera.camera.transform.up * eventData.delta.y;
                    ray = GameManager.instance.mainCamera.camera.ScreenPointToRay(eventData.position);
                }
                else if (GameManager.instance.pointCamera.camera.enabled)
                {
                    dragObjectVelocity = GameManager.instance.pointCamera.camera.transform.right * eventData.delta.x + GameManager.instance.pointCamera.camera.transform.up * eventData.delta.y;
                    ray = GameManager.instance.pointCamera.camera.ScreenPointToRay(eventData.position);
                }
                else
                {
                    // With no enabled camera the object is dropped, and touchedObjectType stays
                    // DragObject, so the rest of this gesture does nothing.
                    dragObject = null;
					return;
                }

                dragObjectVelocity *= 0.001f;
                dragObject.DragObject(isDragObjectTouched, dragObjectVelocity, dragObjectPoint);
                if (dragObject.bPictureDepth)
                {
                    Vector3 newposition = dragObject.transform.localPosition;
                    newposition.z = 0.009f;
                    dragObject.transform.localPosition = newposition;
                }
                // Re-raycasts up to 3 units; only a hit on the same object updates the contact
                // point, otherwise the flag tells DragObject the pointer slipped off.
                if (Physics.Raycast(ray, out raycastHit, 3.0f, layerMask) &&
					raycastHit.collider.gameObject == dragObject.gameObject)
                {
                    dragObjectPoint = raycastHit.point;
                    isDragObjectTouched = true;
                }
                else
                {
                    isDragObjectTouched = false;
                }
            }
        }else 
        {
			if(dragCallback != null) dragCallback(eventData.delta);
		}
    }
	
	// 컨트롤러 패드 정보를 갱신
	private IEnumerator CoroutineUpdateJoystick()
	{
		// Skips the enabling frame before polling begins.
		yield return null;

		var vel = Vector2.zero;
		var ControllerVel = Vector2.zero;
		var DragPos = Vector3.zero;
		while(true)
		{
			// While a mouse gesture is active the loop only waits, leaving all shared state to the
			// pointer handlers.
			if(isMouseInput)
			{
				yield return null;
			}
			else
			{
            // Each right-stick axis is read only when its config value exceeds 2; it is scaled by
            // 20 and the vertical axis is inverted. The result goes to dragCallback every frame,
            // even when it is zero.
            vel.x = Global.config.joypadHor2 > 2 ? Input.GetAxis(Global.config.joypadRightHorizontal) * 20.0f : 0.0f;
            vel.y = Global.config.joypadVer2 > 2 ? -Input.GetAxis(Global.config.joypadRightVertical) * 20.0f : 0.0f;
					
					if(dragCallback != null) dragCallback(vel);

                    if (Input.GetKey((KeyCode)Global.config.joypadSelect) && JoyStickObjectType != TouchObjectType.DragObject)
                    {
						ray = (GameManager.instance.mainCamera.camera.enabled ? GameManager.instance.mainCamera.camera : GameManager.instance.pointCamera.camera).ScreenPointToRay(GameManager.instance.mouse.GetPos());
						
                        // The !isPointerDown check makes each select press fire at most once: a
                        // hit sets the flag, and the else branch below clears it once select is
                        // released.
                        if (Physics.Raycast(ray, out raycastHit, 2.0f, layerMask) && !isPointerDown)
                        {
                            if (raycastHit.collider.CompareTag("EventTrigger"))
                            {
                                if(GameManager.instance.UI.tutorial.panel != null && GameManager.instance.UI.tutorial.panel.activeInHierarchy == false)
                                {
                                    isPointerDown = true;
                                    JoyStickObjectType = TouchObjectType.EventTrigger;
                                    touchedObjectType = TouchObjectType.EventTrigger;
                                    raycastHit.collider.SendMessage("Trigger");
                                }
							}else if (raycastHit.collider.CompareTag("DrawerTrigger"))
                            {
								isPointerDown = true;
                                touchedObjectType = TouchObjectType.DrawerTrigger;
                                touchedObjectType = TouchObjectType.DrawerTrigger;
                                raycastHit.collider.SendMessage("ClickDrawer");
                            }
                        }
                    }
					else if(JoyStickObjectType != TouchObjectType.DragObject)
					{
						pointerID = -1;
						JoyStickObjectType = TouchObjectType.None;
						touchedObjectType = TouchObjectType.None;
						isPointerDown = false;
						isDragObjectTouched = false;
						isDragged = false;
						dragObject = null;
						dragObjectPoint = Vector3.zero;
						dragObjectVelocity = Vector3.zero;
						isMouseInput = false;
					}
                // A separate grab check: it needs the point camera component enabled, nothing held
                // and select down, and it only grabs when the ray hits a DragObject.
                if (GameManager.instance.pointCamera.enabled && JoyStickObjectType == TouchObjectType.None && Input.GetKey((KeyCode)Global.config.joypadSelect))
                {
					ray = GameManager.instance.pointCamera.camera.ScreenPointToRay(GameManager.instance.mouse.GetPos());
                    if (Physics.Raycast(ray, out raycastHit, 2.0f, layerMask) && raycastHit.collider.CompareTag("DragObject"))
                    {
						GameManager.instance.mouse.SetDragState(false);
						
 						JoyStickObjectType = TouchObjectType.DragObject;
                        touchedObjectType = TouchObjectType.DragObject;

                        isDragObjectTouched = true;
                        dragObject = raycastHit.collider.GetComponent<DragObjectBehaviour>();
                        dragObjectPoint = raycastHit.point;
                    }
                }
                else if (JoyStickObjectType == TouchObjectType.DragObject && !Input.GetKey((KeyCode)Global.config.joypadSelect))
                {
					GameManager.instance.mouse.SetDragState(false);
					
                    if(dragObject != null)
                    {
                        if (dragObject.bPictureDepth)
                        {
                            Vector3 newposition = dragObject.transform.localPosition;
                            newposition.z = dragObject.initPosition.z;
                            dragObject.transform.localPosition = newposition;
                        }

                        DragObjectPosition temp = dragObject.GetComponentInParent<DragObjectPosition>();
                        if (temp != null)
                        {
                            temp.initialize();
                        }
                    }

                    pointerID = -1;
					JoyStickObjectType = TouchObjectType.None;
                    touchedObjectType = TouchObjectType.None;
					isPointerDown = false;
                    isDragObjectTouched = false;
                    isDragged = false;
                    dragObject = null;
                    dragObjectPoint = Vector3.zero;
                    dragObjectVelocity = Vector3.zero;
					isMouseInput = false;
                }
                // The left stick drives the held object each frame. ControllerVel is zeroed after
                // use, so only this frame's input counts, e.g. speed 5 and stick x 0.4 give x 4,
                // then 0.004 along camera right after scaling.
                if (JoyStickObjectType == TouchObjectType.DragObject && dragObject != null)
                {
					float VMouseSpeed = Global.config.VirtualMouseSpeed;
					float ControllerVec_X = Input.GetAxis (Global.config.joypadHorizontal);
					float ControllerVec_Y = -Input.GetAxis (Global.config.joypadVertical);

                    ControllerVel.x += (ControllerVec_X * (VMouseSpeed*2.0f));
                    ControllerVel.y += (ControllerVec_Y * (VMouseSpeed*2.0f));

                    // Dials move along the dominant stick axis only, compared by absolute value,
                    // e.g. x -0.8, y 0.3 keeps x and zeroes y.
                    if (dragObject.bIsDial)
                    {
                        if (ControllerVec_X < 0)
                        {
                            ControllerVec_X *= -1;
                        }

                        if (ControllerVec_Y < 0)
                        {
                            ControllerVec_Y *= -1;
                        }

                        if (ControllerVec_X >= ControllerVec_Y)
                        {
                            ControllerVel.y = 0;
                        }
                        else
                        {
                            ControllerVel.x = 0;
                        }

						 // Dial 그랩 커서 출력
						GameManager.instance.mouse.SetIcon((int)MouseIcon.Icon.dial_grip);
						Global.cursorManager.SetIcon(CursorManager.IconType.DialGrip);
                    }

					if (GameManager.instance.mainCamera.camera.enabled)
					{
						dragObjectVelocity = GameManager.instance.mainCamera.camera.transform.right * ControllerVel.x + GameManager.instance.mainCamera.camera.transform.up * ControllerVel.y;
						ray = GameManager.instance.mainCamera.camera.ScreenPointToRay(GameManager.instance.mouse.GetPos());
					}
					else if (GameManager.instance.pointCamera.camera.enabled)
					{
						dragObjectVelocity = GameManager.instance.pointCamera.camera.transform.right * ControllerVel.x + GameManager.instance.pointCamera.camera.transform.up * ControllerVel.y;
						ray = GameManager.instance.pointCamera.camera.ScreenPointToRay(GameManager.instance.mouse.GetPos());
					}
					else
					{
						// With no enabled camera the object is let go this frame while
						// JoyStickObjectType stays DragObject, so the release branch runs once
						// select is let up.
						dragObject = null;
					}
					ControllerVel = Vector2.zero; 
					if(dragObject != null) {
					dragObjectVelocity *= 0.001f;
					dragObject.DragObject(isDragObjectTouched, dragObjectVelocity, dragObjectPoint);

                    if (dragObject.bPictureDepth)
                    {
                        Vector3 newposition = dragObject.transform.localPosition;
                        newposition.z = 0.009f;
                        dragObject.transform.localPosition = newposition;
                    }

                    DragObjectPosition temp = dragObject.GetComponentInParent<DragObjectPosition>();
                    if (temp != null)
                    {
                        // The virtual mouse follows the object: it uses a parent
                        // DragObjectPosition mapping when present, else the object's world
                        // position. This is projected through the point camera whichever camera
                        // produced the ray.
                        DragPos = temp.GetDragObjectPos(GameManager.instance.mouse.GetPos());
                    }
                    else
                    {
                        DragPos = dragObject.transform.position;
                    }

                    GameManager.instance.mouse.SetDragPos(GameManager.instance.pointCamera.camera.WorldToScreenPoint(DragPos));

                    if (Physics.Raycast(ray, out raycastHit, 3.0f, layerMask) && raycastHit.collider.gameObject == dragObject.gameObject)
					{
						dragObjectPoint = raycastHit.point;
						isDragObjectTouched = true;
					}
					else
					{
						isDragObjectTouched = false;
					}
					}
				}
			}
			yield return null;
		}
	}

	public delegate void DragCallback(Vector2 delta);

	/// <summary>
	/// None marks that nothing is touched or held; the other values record which kind of collider
	/// the press hit.
	/// </summary>
	public enum TouchObjectType
	{
		None,
		EventTrigger,
		DragObject,
		DrawerTrigger
	}
}
