/*
 * Tells whether the player is playing with a game pad or with the keyboard and mouse, so that
 * tutorials, control guides and prompts show the matching buttons. Each frame it looks at the
 * input: a joystick button press, or a stick, cross key or trigger axis pushed past the dead zone,
 * means the pad; a key or mouse button press or a mouse move means the keyboard and mouse.
 * IsJoyPadState keeps the device of the last such input, and starts with the keyboard and mouse.
 */
using UnityEngine;

public class WDStandaloneInputCheckup : Singleton<WDStandaloneInputCheckup>
{
	const float AXIS_DEAD_ZONE = 0.5f;
	const float MOUSE_MOVE_THRESHOLD = 2f;

	/// <summary> The joystick axes the pad settings bind (Config.joypad*, GameHelper.GetJoypad). </summary>
	static readonly string[] JOYSTICK_AXES = {
		"JoystickAxis1",
		"JoystickAxis2",
		"JoystickAxis3",
		"JoystickAxis4",
		"JoystickAxis5",
		"JoystickAxis6",
		"JoystickAxis7" };

	Vector3 mLastMousePosition;

	/// <summary> True while the last input came from a game pad. </summary>
	public bool IsJoyPadState { get; private set; }

	void Start()
	{
		mLastMousePosition = Input.mousePosition;
	}

	void Update()
	{
		bool joyPadButton = IsJoystickButtonDown();

		// anyKeyDown also counts joystick buttons, so a press is keyboard or mouse input only when
		// no joystick button went down.
		bool keyboardMouse = Input.anyKeyDown && !joyPadButton;
		keyboardMouse |= Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2);

		Vector3 mousePosition = Input.mousePosition;
		if ((mousePosition - mLastMousePosition).sqrMagnitude > MOUSE_MOVE_THRESHOLD * MOUSE_MOVE_THRESHOLD)
		{
			keyboardMouse = true;
		}
		mLastMousePosition = mousePosition;

		if (keyboardMouse)
		{
			IsJoyPadState = false;
		}
		else if (joyPadButton || IsJoystickAxisMoved())
		{
			IsJoyPadState = true;
		}
	}

	bool IsJoystickButtonDown()
	{
		for (KeyCode key = KeyCode.JoystickButton0; key <= KeyCode.JoystickButton19; ++key)
		{
			if (Input.GetKeyDown(key))
				return true;
		}
		return false;
	}

	bool IsJoystickAxisMoved()
	{
		for (int i = 0; i < JOYSTICK_AXES.Length; ++i)
		{
			if (Mathf.Abs(Input.GetAxis(JOYSTICK_AXES[i])) > AXIS_DEAD_ZONE)
				return true;
		}
		return false;
	}
}
