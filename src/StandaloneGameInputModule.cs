/*
 * Turns keyboard keys and joypad buttons or axes into one InputEventType per frame. It moves or
 * submits on the uGUI Selectable that is currently selected, then sends the action to the
 * registered casters. Each Update reads input through TranslateKeyInput and applies a
 * hold-to-repeat delay. It also puts a lost selection back from LastSelectableGameObject and
 * drives Selectable navigation unless isEditing is set. Last, it sends OnSendEvent to the casters
 * from highest sortingOrder down, stopping when one sets proceed on the message. The static
 * current, isInputForUI, isEditing and LastSelectableGameObject let other code change how input is
 * routed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class StandaloneGameInputModule : MonoBehaviour {

	// singleton
	public static StandaloneGameInputModule	current = null;

	/// <summary>
	/// When false, direction keys, the d-pad and the stick produce no action at all; every
	/// AddCaster call sets it back to true.
	/// </summary>
	public bool		sendNavigationEvents = true;
	public bool		enableKeyboardEvent = true;
	public bool		enableJoypadEvent = true;

	/// <summary>
	/// Repeat timing for a held action, in unscaled seconds; StopRepeatInput and RunRepeatInput
	/// choose which value applies.
	/// </summary>
	public float	repeatDelay = 0.5f;
	public float	runRepeatDelay = 0.1f;

	/// <summary>
	/// current is set here, so it points at the most recently constructed instance.
	/// </summary>
	public StandaloneGameInputModule() : base() {
		current = this;
	}

	// The last input action
	InputEventType lastInputType = InputEventType.None;
	
	// Delay of the next input reception
	float inputDelay = 0.0f;

	// Whether the input from the Select transmits it to the UI
	public static bool	isInputForUI;

	/// <summary>
	/// When true, Update skips Selectable navigation and the Submit/Cancel dispatch, but the action
	/// is still sent to the casters.
	/// </summary>
	public static bool	isEditing;

	/// <summary>
	/// Fallback selection that CheckSelectedGameObject puts back whenever the EventSystem's
	/// selection has become null.
	/// </summary>
	static GameObject	lastSelectableGameObject;
	public static  GameObject LastSelectableGameObject{
		get{
			return lastSelectableGameObject;
		}
		set {
			lastSelectableGameObject = value;
		}
	}

	/// <summary>
	/// Runs when a held action's wait has run out and the action fires again. A UI movement action
	/// then repeats every runRepeatDelay; anything else repeats every repeatDelay. With the
	/// defaults, holding Down in UI fires at once, again after 0.5 s, then every 0.1 s.
	/// </summary>
	void RunRepeatInput() {
		if (isInputForUI) {
			if (CheckMoveInputKey (lastInputType))
				inputDelay = runRepeatDelay;
			else 
				inputDelay = repeatDelay;
		}else
			inputDelay = repeatDelay;
	}
	
	/// <summary>
	/// Sets the wait after a newly started action. A UI movement action waits repeatDelay before
	/// its first repeat; anything else waits a fixed 1 second. With isInputForUI false, a held
	/// action fires, waits 1 s, then repeats every repeatDelay.
	/// </summary>
	void StopRepeatInput() {
		if (isInputForUI) {
			if (CheckMoveInputKey (lastInputType))
				inputDelay = repeatDelay;
			else
				inputDelay = 1;
		} else
			inputDelay = 1;
	}

	/// <summary>
	/// Acts only when the selection has been cleared, not when it has moved to another object, so a
	/// real change of selection is kept.
	/// </summary>
	void CheckSelectedGameObject()
	{
		if (EventSystem.current && EventSystem.current.currentSelectedGameObject != lastSelectableGameObject) {            
			if (EventSystem.current.currentSelectedGameObject == null 
				&& lastSelectableGameObject != null) {
				EventSystem.current.SetSelectedGameObject (lastSelectableGameObject.gameObject);
			}
		}
	}
	void Update()
	{
		// While GameManager reports inputPress, only its own check runs. The selection is not put
		// back and lastInputType is not reset, so an action held through this state still counts
		// as continuing.
		if (GameManager.instance && GameManager.instance.inputPress) {
            GameManager.instance.InputPressCheck();
			return;
		}

        CheckSelectedGameObject();

        InputEventType type = InputEventType.None;
		KeyCode keyCode = 0;

		// Convert keyboard input or joypad input to input action
		TranslateKeyInput( ref type, ref keyCode );
		// A frame with no input clears lastInputType, which lets the next press of any action fire
		// at once.
		if ( type == InputEventType.None ) {
			lastInputType = InputEventType.None;
			return;
		}
	
		// Ignore if it is the same as the previous input action
		if (isInputForUI &&
			CheckSubmitCancelKey (type) &&
			lastInputType == type){
			// In UI mode a held Submit or Cancel fires only once; it can fire again only after a
			// frame with no input.
			return;
		}

		// Key input wait processing
		if ( type == lastInputType ) {
			// Counts down in unscaled time, so repeats still work when Time.timeScale is 0. When
			// the wait reaches zero the action fires again and RunRepeatInput sets the next wait.
			inputDelay -= Time.unscaledDeltaTime;
			if ( inputDelay > Mathf.Epsilon ) return;
            RunRepeatInput();
		} else {
			// A different action fires at once and starts a new wait.
			lastInputType = type;
            StopRepeatInput();
		}


		// Control Selectable
        if (!isEditing)
        {
            // Menu and the shoulder actions have no case here and reach only the casters.
            switch (type)
            {
                case InputEventType.None:
                    break;

                case InputEventType.Up:
                case InputEventType.Down:
                case InputEventType.Left:
                case InputEventType.Right:
                case InputEventType.CrossUp:
                case InputEventType.CrossDown:
                case InputEventType.CrossLeft:
                case InputEventType.CrossRight:
                case InputEventType.AxisUp:
                case InputEventType.AxisDown:
                case InputEventType.AxisLeft:
                case InputEventType.AxisRight:
                    if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                    {
                        Selectable selectable = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
                        if (selectable != null)
                        {
                            Selectable next = null;
                            bool up = type == InputEventType.Up || type == InputEventType.CrossUp || type == InputEventType.AxisUp;
                            bool down = type == InputEventType.Down || type == InputEventType.CrossDown || type == InputEventType.AxisDown;
                            bool left = type == InputEventType.Left || type == InputEventType.CrossLeft || type == InputEventType.AxisLeft;
                            bool right = type == InputEventType.Right || type == InputEventType.CrossRight || type == InputEventType.AxisRight;
                            // Vertical mode ignores left and right, and Horizontal mode ignores up
                            // and down; every other mode tries all four directions. If no
                            // neighbour is found, the selection stays where it is.
                            switch (selectable.navigation.mode)
                            {
                                case Navigation.Mode.None:
                                    break;

                                case Navigation.Mode.Vertical:
                                    if (up)
                                    {
                                        next = selectable.FindSelectableOnUp();
                                    }
                                    else if (down)
                                    {
                                        next = selectable.FindSelectableOnDown();
                                    }
                                    break;

                                case Navigation.Mode.Horizontal:
                                    if (left)
                                    {
                                        next = selectable.FindSelectableOnLeft();
                                    }
                                    else if (right)
                                    {
                                        next = selectable.FindSelectableOnRight();
                                    }
                                    break;

                                default:
                                    if (up)
                                    {
                                        next = selectable.FindSelectableOnUp();
                                    }
                                    else if (down)
                                    {
                                        next = selectable.FindSelectableOnDown();
                                    }
                                    else if (left)
                                    {
                                        next = selectable.FindSelectableOnLeft();
                                    }
                                    else if (right)
                                    {
                                        next = selectable.FindSelectableOnRight();
                                    }
                                    break;
                            }
                            if (next != null)
                            {
                                next.Select();
                            }
                        }
                    }
                    break;

                case InputEventType.Submit:
                    SendEventToCurrentSelctedObject("OnSubmit");
                    break;

                case InputEventType.Cancel:
                    SendEventToCurrentSelctedObject("OnCancel");
                    break;
            }
        }

		// Send input action message
		message.type = type;
		// One message object is reused every frame. proceed is reset so that a receiver can set it
		// to stop delivery to the casters with lower sortingOrder.
		message.proceed = false;
		for ( int i = 0; i < casters.Count; i++ ) {
			// Inactive casters are skipped but stay in the list.
			if ( casters[i].gameObject.activeInHierarchy ) {
				casters[i].SendMessage( eventMethodName, message, SendMessageOptions.DontRequireReceiver );
				if ( message.proceed ) break;
			}
		}
	}

	/// <summary>
	/// Checks run in a fixed order and the first match wins, so keyboard beats joypad; for example,
	/// the menu key beats Return when both are held. Most keys are read as held, and repeat pacing
	/// is left to Update; the configured cancel key goes through GameHelper.GetKeyDown instead.
	/// </summary>
	void TranslateKeyInput(ref InputEventType type, ref KeyCode keyCode) {
		// Keyboard input
		if (enableKeyboardEvent) {
			if (Input.GetKey((KeyCode)Global.config.keyMenu)) {
				type = InputEventType.Menu;
				keyCode = (KeyCode)Global.config.keyMenu;
				return;
			}
			if (Input.GetKey(KeyCode.Return)) {
				type = InputEventType.Submit;
				keyCode = KeyCode.Return;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.keySelect)) {
				type = InputEventType.Submit;
				keyCode = (KeyCode)Global.config.keySelect;
				return;
			}
			if (Input.GetKey(KeyCode.Escape)) {
				type = InputEventType.Cancel;
				keyCode = KeyCode.Escape;
				return;
			}
			if (GameHelper.GetKeyDown(Global.config.keyCancel)) {
				type = InputEventType.Cancel;
				keyCode = (KeyCode)Global.config.keyCancel;
				return;
			}
			if (sendNavigationEvents) {
				if (GameHelper.GetKey(Global.config.keyForward)) {
					type = InputEventType.Up;
					keyCode = (KeyCode)Global.config.keyForward;
					return;
				}
				if (GameHelper.GetKey(Global.config.keyBackward)) {
					type = InputEventType.Down;
					keyCode = (KeyCode)Global.config.keyBackward;
					return;
				}
				if (GameHelper.GetKey(Global.config.keyLeft)) {
					type = InputEventType.Left;
					keyCode = (KeyCode)Global.config.keyLeft;
					return;
				}
				if (GameHelper.GetKey(Global.config.keyRight)) {
					type = InputEventType.Right;
					keyCode = (KeyCode)Global.config.keyRight;
					return;
				}
			}
		}
		
		// Joypad input
		if (enableJoypadEvent) {
			if (Input.GetKey((KeyCode)Global.config.joypadSelect)) {
				type = InputEventType.Submit;
				keyCode = (KeyCode)Global.config.joypadSelect;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.joypadCancel)) {
				type = InputEventType.Cancel;
				keyCode = (KeyCode)Global.config.joypadCancel;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.joypadMenu)) {
				type = InputEventType.Menu;
				keyCode = (KeyCode)Global.config.joypadMenu;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.joypadMenu2)) {
				type = InputEventType.Menu;
				keyCode = (KeyCode)Global.config.joypadMenu;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.joypadRun)) {
				type = InputEventType.ShoulderL1;
				keyCode = (KeyCode)Global.config.joypadRun;
				return;
			}
			if (Input.GetKey((KeyCode)Global.config.joypadLighter)) {
				type = InputEventType.ShoulderR1;
				keyCode = (KeyCode)Global.config.joypadLighter;
				return;
			}
			if (sendNavigationEvents) {
				// An empty axis name reads as 0, so axes that are not set never reach
				// Input.GetAxis.
				float cx = !string.IsNullOrEmpty(Global.config.joypadCrossHorizontal) ? Input.GetAxis(Global.config.joypadCrossHorizontal) : 0;
				float cy = !string.IsNullOrEmpty(Global.config.joypadCrossVertical) ? Input.GetAxis(Global.config.joypadCrossVertical) : 0;
				float ax = !string.IsNullOrEmpty(Global.config.joypadHorizontal) ? Input.GetAxis(Global.config.joypadHorizontal) : 0;
				// The stick's vertical value is negated: a raw reading of -0.8 becomes 0.8 and
				// yields AxisUp.
				float ay = !string.IsNullOrEmpty(Global.config.joypadVertical) ? -Input.GetAxis(Global.config.joypadVertical) : 0;
				// 0.5 is the dead zone. The d-pad is tested before the stick and vertical before
				// horizontal, so a diagonal reports only its vertical part.
				if (cy > 0.5f) {
					type = InputEventType.CrossUp;
					keyCode = 0;
					return;
				}
				if (cy < -0.5f) {
					type = InputEventType.CrossDown;
					keyCode = 0;
					return;
				}
				if (cx < -0.5f) {
					type = InputEventType.CrossLeft;
					keyCode = 0;
					return;
				}
				if (cx > 0.5f) {
					type = InputEventType.CrossRight;
					keyCode = 0;
					return;
				}
				if (ay > 0.5f) {
					type = InputEventType.AxisUp;
					keyCode = 0;
					return;
				}
				if (ay < -0.5f) {
					type = InputEventType.AxisDown;
					keyCode = 0;
					return;
				}
				if (ax < -0.5f) {
					type = InputEventType.AxisLeft;
					keyCode = 0;
					return;
				}
				if (ax > 0.5f) {
					type = InputEventType.AxisRight;
					keyCode = 0;
					return;
				}
			}
		}
	}


	/// <summary>
	/// Does nothing unless the current selection exists and has a Selectable. SendMessage then
	/// reaches every component on that GameObject with a method of that name, and a missing
	/// receiver is not an error.
	/// </summary>
	void SendEventToCurrentSelctedObject(string methodName) {
		if (EventSystem.current == null || EventSystem.current.currentSelectedGameObject == null) return;

		Selectable selectable = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
		if (selectable == null) return;
        selectable.SendMessage(methodName, new BaseEventData(EventSystem.current) ,SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Defines what counts as movement for the repeat rates. The shoulder actions are included, so
	/// holding them in UI mode repeats at runRepeatDelay.
	/// </summary>
	bool CheckMoveInputKey(InputEventType type) {
		bool result = false;
		switch (type) {
		case InputEventType.Up:
		case InputEventType.Down:
		case InputEventType.Left:
		case InputEventType.Right:
		case InputEventType.CrossUp:
		case InputEventType.CrossDown:
		case InputEventType.CrossLeft:
		case InputEventType.CrossRight:
		case InputEventType.AxisUp:
		case InputEventType.AxisDown:
		case InputEventType.AxisLeft:
		case InputEventType.AxisRight:
        case InputEventType.ShoulderL1:
        case InputEventType.ShoulderR1:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// The actions that fire only once per press in UI mode.
	/// </summary>
	bool CheckSubmitCancelKey(InputEventType type) {
		bool result = false;
		switch (type) {
		case InputEventType.Submit:
		case InputEventType.Cancel:
			result = true;
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Keeps casters ordered from highest to lowest sortingOrder. The new caster goes before the
	/// first listed caster whose sortingOrder is lower, so casters with equal values keep the order
	/// they were added in. Example: with orders 10 and 5 listed, adding 7 inserts at index 1, while
	/// adding 5 appends. Duplicates are not checked.
	/// </summary>
	public void AddCaster( StandaloneGameInputCaster caster, int sortingOrder ) {
		bool isSetted = false;
		for ( int i = 0; i < casters.Count; i++ ) {
			if ( sortingOrder > casters[i].sortingOrder ) {
				casters.Insert( i, caster );
				isSetted = true;
				break;
			}
		}

		sendNavigationEvents = true;

		if ( !isSetted ) {
			casters.Add( caster );
		}
	}

	/// <summary>
	/// Removes only the first matching entry; a caster that is not in the list is ignored.
	/// </summary>
	public void RemoveCaster( StandaloneGameInputCaster caster ) {
		for ( int i = 0; i < casters.Count; i++ ) {
			if ( casters[i] == caster ) {
				casters.RemoveAt( i );
				break;
			}
		}
	}

	/// <summary>
	/// Name of the method that every caster receives through SendMessage.
	/// </summary>
	static readonly string eventMethodName = "OnSendEvent";
	
	List<StandaloneGameInputCaster> casters = new List<StandaloneGameInputCaster>();
	InputEventMessage message = new InputEventMessage();
}
