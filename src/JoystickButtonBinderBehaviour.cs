/*
 * Rebinds one gamepad input per instance. A click starts binding; Update then blinks a question
 * mark and polls for a strong axis push or a held joystick button, and the first hit is stored in
 * Global.config. Starting a bind copies all eight bindings into a static array and blanks them in
 * config. Every way out of binding (a second click, lost focus, disable or a successful press)
 * restores that copy first, and only a successful press then overwrites its one slot. Because the
 * backup is static, all binder instances share it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class JoystickButtonBinderBehaviour : MonoBehaviour
{
	public enum InputType {
		Horizontal2,	// Axis
		Vertical2,		// Axis
		Run,			// KeyCode
		Hide,			// KeyCode
		Lighter,		// KeyCode
		Select,			// KeyCode
		Cancel,			// KeyCode
		Inventory,		// KeyCode

		MAX
	};

	/// <summary>
	/// MAX is the default and matches no case, so an unset binder never polls input and GetKeyCode
	/// returns -1 for its label.
	/// </summary>
	public InputType inputType = InputType.MAX;
	
	Button button;
	Text text;

	bool isBinding = false;

	private static int[] keyCodes = null;
	
	void Awake()
	{
		button = GetComponentInChildren<Button>();

		if (button != null) {
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);
			
			text = button.GetComponentInChildren<Text>();
		}
	}
	
	void OnEnable()
	{
		isBinding = false;
		
		UpdateText();
	}
	
	void OnDisable()
	{
		// UI 비활성시 현재 선택된 KeyCode로 세팅
		RestoreKeyCodes();
		isBinding = false;
	}
	
	public void OnClick ()
	{
		// 선택 (버튼 클릭 또는 조이스틱으로 실행 시)
		// 아무 키(키패드 포함)나 눌리면 바뀜
		
		if (isBinding) {
			// 선택 해제
			RestoreKeyCodes();
			UpdateText();
			
			isBinding = false;
		}
		else {
			// Input axes are reset before polling begins, so the values read in Update start from
			// zero instead of whatever was held at the click.
			Input.ResetInputAxes();
			
			BackupKeyCodes();
			
			if (text != null) {
				text.text = string.Empty;
			}
			
			isBinding = true;
		}
	}
	
	void Update()
	{
		if (!isBinding) return;
		
		if (text != null) {
			// The unscaled time is doubled and truncated, and its low bit picks the text, so the
			// label flips every half second: at 1.3 s the value is 2, which is even, so the label
			// is empty; at 1.6 s it is 3, which is odd, so it shows the question mark.
			text.text = ((int)(Time.unscaledTime * 2.0f) & 1) == 1 ? "?" : string.Empty;
		}
		
		if (EventSystem.current != null) {
			// Binding ends without any change as soon as this button stops being the selected UI
			// object, so moving focus away cancels it.
			if (EventSystem.current.currentSelectedGameObject == null || EventSystem.current.currentSelectedGameObject != button.gameObject) {
				RestoreKeyCodes();
				UpdateText();
				
				isBinding = false;
				
				return;
			}
		}
		
		switch (inputType) {
		case InputType.Horizontal2:
		case InputType.Vertical2:
			{
				// Axes 3 to 19 are polled by name. A magnitude above 0.9 counts as a deliberate
				// push, and the first axis found wins.
				for (int i = 3; i < 20; ++i) {
					float axis = Input.GetAxis("JoystickAxis" + i);
					if (Mathf.Abs(axis) > 0.9f) {
						// Restore has to run before SetKeyCode; in the other order the restored
						// backup would overwrite the new binding.
						RestoreKeyCodes();
						SetKeyCode(inputType, i);
						
						UpdateText();
						
						isBinding = false;
						
						// This break leaves only the for loop; the switch case ends at the break
						// after it.
						break;
					}
				}
			}
			break;
		
		case InputType.Run:
		case InputType.Hide:
		case InputType.Lighter:
		case InputType.Select:
		case InputType.Cancel:
		case InputType.Inventory:
			{
				// KeyCode.JoystickButton0 - KeyCode.JoystickButton19 (330 ~ 349)
				for (int i = 330; i <= 349; ++i) {
					if (Input.GetKey((KeyCode)i)) {
						RestoreKeyCodes();
						SetKeyCode(inputType, i);
						
						UpdateText();
						
						isBinding = false;
						
						break;
					}
				}
			}
			break;
		}
	}
	
	void UpdateText()
	{
		if (text == null) return;
		
		switch (inputType) {
		case InputType.Horizontal2:
		case InputType.Vertical2:
			// For the two axis types GetKeyCode returns the bound axis number from config, so the
			// label reads Axis followed by that number.
			text.text = "Axis " + GetKeyCode(inputType);
			break;
				
		default:
			text.text = ((KeyCode)GetKeyCode(inputType)).ToString();
			break;
		}
	}
	
	int GetKeyCode(InputType btnType)
	{
		switch (btnType) {
		case InputType.Horizontal2:
			return Global.config.joypadHor2;
		case InputType.Vertical2:
			return Global.config.joypadVer2;
		case InputType.Run:
			return Global.config.joypadRun;
		case InputType.Hide:
			return Global.config.joypadHide;
		case InputType.Lighter:
			return Global.config.joypadLighter;
		case InputType.Select:
			return Global.config.joypadSelect;
		case InputType.Cancel:
			return Global.config.joypadCancel;
		case InputType.Inventory:
			return Global.config.joypadMenu;
		}
			
		return -1;
	}
	
	void SetKeyCode (InputType btnType, int keyCode)
	{
		switch (btnType) {
		case InputType.Horizontal2:
			Global.config.joypadHor2 = keyCode;
			break;
		case InputType.Vertical2:
			Global.config.joypadVer2 = keyCode;
			break;
		case InputType.Run:
			Global.config.joypadRun = keyCode;
			break;
		case InputType.Hide:
			Global.config.joypadHide = keyCode;
			break;
		case InputType.Lighter:
			Global.config.joypadLighter = keyCode;
			break;
		case InputType.Select:
			Global.config.joypadSelect = keyCode;
			break;
		case InputType.Cancel:
			Global.config.joypadCancel = keyCode;
			break;
		case InputType.Inventory:
			Global.config.joypadMenu = keyCode;
			break;
		}
	}

	void BackupKeyCodes ()
	{
		// The order of this array must match the indices RestoreKeyCodes reads back, from Hor2 at
		// 0 to Menu at 7.
		if (keyCodes == null) {
			// 중복 백업 방지
			keyCodes = new int[] {
				Global.config.joypadHor2,
				Global.config.joypadVer2,
				Global.config.joypadRun,
				Global.config.joypadHide,
				Global.config.joypadLighter,
				Global.config.joypadSelect,
				Global.config.joypadCancel,
				Global.config.joypadMenu
			};
			
			Global.config.joypadHor2 = -1;
			Global.config.joypadVer2 = -1;
			Global.config.joypadRun = 0;
			Global.config.joypadHide = 0;
			Global.config.joypadLighter = 0;
			Global.config.joypadSelect = 0;
			Global.config.joypadCancel = 0;
			Global.config.joypadMenu = 0;
		}
	}
	
	void RestoreKeyCodes ()
	{
		if (keyCodes != null) {
			Global.config.joypadHor2 = keyCodes[0];
			Global.config.joypadVer2 = keyCodes[1];
			Global.config.joypadRun = keyCodes[2];
			Global.config.joypadHide = keyCodes[3];
			Global.config.joypadLighter = keyCodes[4];
			Global.config.joypadSelect = keyCodes[5];
			Global.config.joypadCancel = keyCodes[6];
			Global.config.joypadMenu = keyCodes[7];
			
			// Clearing the array lets the next BackupKeyCodes take a fresh copy and makes any
			// further restore do nothing.
			keyCodes = null;
		}
	}
}
