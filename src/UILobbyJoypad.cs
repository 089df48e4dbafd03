/*
 * Rebinds joypad actions and mirrors the joypad speed sliders and axis reversal selectors into
 * Global.config. OnClickButton moves the current bindings into cachedKeys, zeroes them in the
 * config and turns off EventSystem navigation. Update then blinks the waiting label and polls
 * joystick axes 3–19 and buttons 0–19. A captured input is written into cachedKeys, the same code
 * is cleared from other slots, and Cancel copies the cache back into the config before it is
 * saved. Losing button selection, a Cancel input event or disabling the panel ends capture and
 * restores the old bindings.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UILobbyJoypad : MonoBehaviour
{
	/// <summary>
	/// Each value below None is an index into the keys and cachedKeys arrays and the buttons array,
	/// so the three must keep this order.
	/// </summary>
	public enum ControlKey
	{
		None = -1, // Reset

		Horizontal2, // Joy axis 2

		Vertical2, // Joy axis 2

		Select, // space

		Cancel, // escape

		Run,

		Hide,

		Lighter,

		Menu,

		MAX
	}

	public UnityEngine.UI.Button[] buttons;
    public WSlider wVertualSpeedSlider;

	public WSlider wJoypadVertivalslider;
	public WSlider wJoypadHorizontalslider;
	public WSelectButton V_VertivalReversal;
	public WSelectButton V_HorizontalReversal;

    /// <summary>
    /// The action whose binding is being captured, or None when the panel is idle.
    /// </summary>
    private ControlKey inputKey = ControlKey.None;
	/// <summary>
	/// Bindings saved while a capture runs; it is null when no capture is active.
	/// </summary>
	private int[] cachedKeys;

	private void Awake()
	{
		V_VertivalReversal.onValueChanged.AddListener((int sel) =>
		{
			this.OnValueChangedVertivalReversal(sel);
		});
		V_HorizontalReversal.onValueChanged.AddListener((int sel) =>
		{
			this.OnValueChangedHorizontalReversal(sel);
		});
	}

	private void OnEnable()
	{
		UpdateButtonTexts();
	}

	private void OnDisable()
	{
		// Ends any unfinished capture first, so the saved config holds restored bindings instead
		// of zeroes.
		if (inputKey != ControlKey.None)
		{
			Cancel();
		}
		Global.config.Save();
	}

	private void UpdateButtonTexts()
	{
		int[] keys = new int[]
		{
			Global.config.joypadHor2,
			Global.config.joypadVer2,
			Global.config.joypadSelect,
			Global.config.joypadCancel,
			Global.config.joypadRun,
			Global.config.joypadHide,
			Global.config.joypadLighter,
			Global.config.joypadMenu
		};

		// buttons[i] is matched to keys[i], so no more than eight buttons can be assigned.
		for (int i = 0; i < buttons.Length; ++i)
		{
			var trans = buttons[i].transform.Find("Text");
			if (trans != null)
			{
				var text = trans.GetComponent<UnityEngine.UI.Text>();
				if (text != null)
				{
					switch ((ControlKey)i)
					{
					case ControlKey.Horizontal2:
					case ControlKey.Vertical2:
						// joy axis
						text.text = (keys[i] > 0 ? "Axis " + keys[i] : string.Empty);
						break;
					default:
						// 0 means unbound; codes from JoystickButton0 up are button KeyCodes;
						// anything else is a signed axis number, e.g. -5 shows "Trigger5
						// Negative".
						if (keys[i] == 0)
						{
							text.text = string.Empty;
						}
						else if (keys[i] >= (int)KeyCode.JoystickButton0)
						{
							// joy button
							text.text = ((KeyCode)keys[i]).ToString();
						}
						else
						{
							// joy axis
							text.text = "Trigger" + Mathf.Abs(keys[i]) + (keys[i] > 0 ? " Positive" : " Negative");
						}
						break;
					}

					text.color = Color.gray;
				}
			}
		}

        // Range limits are set before each value so the config value is not clamped by old limits.
        wVertualSpeedSlider.maxValue = 10;

        wVertualSpeedSlider.minValue = 5;

        wVertualSpeedSlider.value = Global.config.VirtualMouseSpeed;

		wJoypadVertivalslider.maxValue = 5;
		wJoypadVertivalslider.minValue = 1;
		wJoypadVertivalslider.value = Global.config.JoypadVertivalSpeed;

		wJoypadHorizontalslider.maxValue = 5;
		wJoypadHorizontalslider.minValue = 1;
		wJoypadHorizontalslider.value = Global.config.JoypadHorizontalSpeed;

		V_HorizontalReversal.selected = (Global.config.JoyPadHorizontalReversal ? 1 : 0);
		V_VertivalReversal.selected = (Global.config.JoyPadVertivalReversal ? 1 : 0);
	}

	private void StoreKeyCodes()
	{
		cachedKeys = new int[]
		{
			Global.config.joypadHor2,
			Global.config.joypadVer2,
			Global.config.joypadSelect,
			Global.config.joypadCancel,
			Global.config.joypadRun,
			Global.config.joypadHide,
			Global.config.joypadLighter,
			Global.config.joypadMenu
		};

		// Every binding is zeroed while capturing; RestoreKeyCodes puts the cached values back.
		Global.config.joypadHor2 = 0;
		Global.config.joypadVer2 = 0;
		Global.config.joypadSelect = 0;
		Global.config.joypadCancel = 0;
		Global.config.joypadRun = 0;
		Global.config.joypadHide = 0;
		Global.config.joypadLighter = 0;
		Global.config.joypadMenu = 0;

		if(UnityEngine.EventSystems.EventSystem.current != null)
		{
			UnityEngine.EventSystems.EventSystem.current.sendNavigationEvents = false;
		}


	}

	private void RestoreKeyCodes()
	{
		// Returns when no capture is active, so Cancel can run more than once without effect.
		if (cachedKeys == null)
		{
			return;
		}

		Global.config.joypadHor2 = cachedKeys[0];
		Global.config.joypadVer2 = cachedKeys[1];
		Global.config.joypadSelect = cachedKeys[2];
		Global.config.joypadCancel = cachedKeys[3];
		Global.config.joypadRun = cachedKeys[4];
		Global.config.joypadHide = cachedKeys[5];
		Global.config.joypadLighter = cachedKeys[6];
		Global.config.joypadMenu = cachedKeys[7];
		cachedKeys = null;

		if(UnityEngine.EventSystems.EventSystem.current != null)
		{
			UnityEngine.EventSystems.EventSystem.current.sendNavigationEvents = true;
		}


	}

	public void OnClickButton (int key)
	{
		// Clicking another button mid-capture restores first; otherwise StoreKeyCodes would cache
		// the zeroed bindings and lose every old binding.
		if (inputKey != ControlKey.None) {
			RestoreKeyCodes ();
			UpdateButtonTexts();
		}

		StoreKeyCodes();

		inputKey = (ControlKey)key;
	}

	public void Cancel ()
	{
		RestoreKeyCodes();
		UpdateButtonTexts();

		inputKey = ControlKey.None;
	}

	private void Update ()
    {
        // Slider values are copied to the config every frame, truncated to int.
        Global.config.VirtualMouseSpeed = (int)wVertualSpeedSlider.value;

		Global.config.JoypadVertivalSpeed = (int)wJoypadVertivalslider.value;
		Global.config.JoypadHorizontalSpeed = (int)wJoypadHorizontalslider.value;


		if (inputKey == ControlKey.None)
        {
            return;
        }

        int keyIndex = (int)inputKey;

		var trans = buttons[keyIndex].transform.Find("Text");
		if (trans != null)
		{
			var text = trans.GetComponent<UnityEngine.UI.Text>();
			if (text != null)
			{
				// Toggles every third of a second: at 0.5 s, (int)1.5 = 1 is odd and shows "???";
				// at 0.7 s, 2 is even and shows nothing.
				text.text = (((int)(Time.unscaledTime * 3)) & 1) > 0 ? "???" : string.Empty;
				text.color = Color.red;
			}
		}

		switch(inputKey)
		{
		case ControlKey.Vertical2:
		case ControlKey.Horizontal2:
			{
				// Axes 3–19 are read through input axes named "JoystickAxis" plus the number, and
				// they count only when pushed past 0.9.
				for (int i = 3; i < 20; ++i)
				{
					float value = Input.GetAxis("JoystickAxis" + i);
					if (Mathf.Abs(value) > 0.9f)
					{
						if (cachedKeys != null) cachedKeys[keyIndex] = i;

						if (cachedKeys != null)
						{
							// Clears the other stick slot (index 0 or 1) if it holds the same
							// axis, so one axis is not bound to both directions.
							for (int j = 0; j < 2; ++j)	// restore axis codes
							{
								if (cachedKeys[j] == i)
									cachedKeys[j] = 0;
							}
							cachedKeys[keyIndex] = i;
						}

						// Cancel writes the edited cache into the config and clears inputKey; the
						// selection check below may call Cancel again, which does nothing because
						// cachedKeys is now null.
						Cancel();
						Global.config.Save();
						break;
					}
				}
			}
			break;
		default:
			{
				// joystick buttons
				if (Input.anyKeyDown)
				{
					// Only JoystickButton0–19 are scanned; duplicates are cleared from the Select
					// slot onward, so the stick slots are left alone.
					for (KeyCode key = (KeyCode)((int)KeyCode.JoystickButton0); key <= (KeyCode)((int)KeyCode.JoystickButton19); ++key)
					{
						if (Input.GetKeyDown(key))
						{
							if (cachedKeys != null)
							{
								for (int i = (int)UILobbyJoypad.ControlKey.Select; i < cachedKeys.Length; ++i)
								{
									if (cachedKeys[i] == (int)key)
										cachedKeys[i] = 0;
								}
								cachedKeys[keyIndex] = (int)key;
							}

							Cancel();
							Global.config.Save();
							// Returns rather than breaks, so the selection check below is skipped
							// after a button is bound.
							return;
						}
					}
				}

				// joy button
				for (int i = 3; i < 20; ++i) 
				{
					float value = Input.GetAxis("JoystickAxis" + i);
					if (Mathf.Abs (value) > 0.9f) 
					{
						if (cachedKeys != null) 
							cachedKeys [keyIndex] = i;

						// The sign records the direction, e.g. axis 5 at -0.95 is stored as -5 and
						// shown as "Trigger5 Negative".
						int sign = (value > 0f ? i : -i);
						if (cachedKeys != null) 
						{
							for (int j = 0; j < 2; ++j)	// restore axis codes
							{
								if (cachedKeys[j] == i)
									cachedKeys[j] = 0;
							}

							// restore button codes
							for(int j = (int)UILobbyJoypad.ControlKey.Select; j < cachedKeys.Length; j ++)
							{
								if(cachedKeys[j] == sign)
								{
									cachedKeys[j] = 0;
								}
							}

							// current set button codes
							cachedKeys [keyIndex] = sign;
						}

						Cancel ();
						Global.config.Save ();
						break;
					}
				}
			}
			break;

		}

		// If focus moves off the button being rebound, capture is abandoned and the old bindings
		// come back.
		if(UnityEngine.EventSystems.EventSystem.current != null)
		{
			if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != buttons[keyIndex].gameObject)
			{
				Cancel();
				return;
			}
		}
	}

	private void OnInputEvent (InputEventMessage msg)
	{
		// Cancel input aborts an active capture and marks the message; when idle, the message is
		// left untouched.
		if (msg.type == InputEventType.Cancel)
		{
			if (inputKey == ControlKey.None)
			{
				return;
			}

			Cancel();
			msg.proceed = true;
		}
	}

	protected void OnValueChangedHorizontalReversal(int sel)
	{
		// Index above 0 turns reversal on.
		Global.config.JoyPadHorizontalReversal = (sel > 0 ? true : false);
	}

	protected void OnValueChangedVertivalReversal(int sel)
	{
		Global.config.JoyPadVertivalReversal = (sel > 0 ? true : false);
	}

	public void JoypadTranslation()
	{
		wVertualSpeedSlider.WSliderTranslation();
		wJoypadVertivalslider.WSliderTranslation();
		wJoypadHorizontalslider.WSliderTranslation();
		V_VertivalReversal.WSelectButtonTranslation();
		V_HorizontalReversal.WSelectButtonTranslation();
	}
}
