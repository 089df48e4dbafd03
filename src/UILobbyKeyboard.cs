/*
 * Rebinds keyboard and mouse actions in the same way as the joypad panel. OnClickButton caches the
 * current bindings, zeroes them in Global.config and turns off EventSystem navigation. Update
 * blinks the label, then scans key codes up to Mouse6 for the first new press, stores it in the
 * cache after clearing the same code from every other slot, restores the cache into the config and
 * saves. Disabling the panel, losing button selection or a Cancel input event restores the old
 * bindings.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UILobbyKeyboard : MonoBehaviour
{
	/// <summary>
	/// Values below None index the keys and cachedKeys arrays and the buttons array, so the order
	/// must match.
	/// </summary>
	public enum ControlKey
	{
		None = -1, // Reset

		Forward,

		Backward,

		Left,

		Right,

		Run,

		Hide,

		Lighter,

		Cancel,

		Max,
	}

	public enum MouseKey
	{
		None,

		LeftButton,

		RrightButton,

		MiddleButton,

		Max,
	}

	public UnityEngine.UI.Button[] buttons;

	private ControlKey inputKey = ControlKey.None;
	private int[] cachedKeys;

	private void OnEnable()
	{
		UpdateButtonTexts();
	}

	private void OnDisable()
	{
		// Safe to call when idle, because RestoreKeyCodes returns when nothing is cached.
		Cancel();
	}

	private void UpdateButtonTexts()
	{
		int[] keys = new int[]
		{
			Global.config.keyForward,
			Global.config.keyBackward,
			Global.config.keyLeft,
			Global.config.keyRight,
			Global.config.keyRun,
			Global.config.keyHide,
			Global.config.keyLighter,
			Global.config.keyCancel
		};

		for (int i = 0; i < buttons.Length; ++i)
		{
			var trans = buttons[i].transform.Find("Text");
			if (trans != null)
			{
				var text = trans.GetComponent<UnityEngine.UI.Text>();
				if (text != null)
				{
					// 0 means unbound; the three main mouse buttons get fixed names, and any other
					// code shows its KeyCode name.
					if (keys[i] == 0)
					{
						text.text = string.Empty;
					}
					else if (keys[i] == (int)KeyCode.Mouse0)
					{
						text.text = "LeftButton";
					}
					else if (keys[i] == (int)KeyCode.Mouse1)
					{
						text.text = "RightButton";
					}
					else if (keys[i] == (int)KeyCode.Mouse2)
					{
						text.text = "MiddleButton";
					}
					else
					{
						text.text = ((KeyCode)keys[i]).ToString();
					}

					text.color = Color.gray;
				}
			}
		}
	}

	private void StoreKeyCodes()
	{
		cachedKeys = new int[]
		{
			Global.config.keyForward,
			Global.config.keyBackward,
			Global.config.keyLeft,
			Global.config.keyRight,
			Global.config.keyRun,
			Global.config.keyHide,
			Global.config.keyLighter,
			Global.config.keyCancel
		};

		Global.config.keyForward = 0;
		Global.config.keyBackward = 0;
		Global.config.keyLeft = 0;
		Global.config.keyRight = 0;
		Global.config.keyRun = 0;
		Global.config.keyHide = 0;
		Global.config.keyLighter = 0;
		Global.config.keyCancel = 0;

		if (EventSystem.current != null) {
			EventSystem.current.sendNavigationEvents = false;
		}

	}

	private void RestoreKeyCodes()
	{
		if (cachedKeys == null)
		{
			return;
		}

		Global.config.keyForward = cachedKeys[0];
		Global.config.keyBackward = cachedKeys[1];
		Global.config.keyLeft = cachedKeys[2];
		Global.config.keyRight = cachedKeys[3];
		Global.config.keyRun = cachedKeys[4];
		Global.config.keyHide = cachedKeys[5];
		Global.config.keyLighter = cachedKeys[6];
		Global.config.keyCancel = cachedKeys[7];
		cachedKeys = null;

		if (EventSystem.current != null) {
			EventSystem.current.sendNavigationEvents = true;
		}
	}

	public void OnClickButton (int key)
	{
		// Restores first so the new snapshot holds real bindings and not the zeroes from the
		// previous capture.
		if (inputKey != ControlKey.None)
		{
			RestoreKeyCodes();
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
				text.text = (((int)(Time.unscaledTime * 3)) & 1) > 0 ? "???" : string.Empty;
				text.color = Color.red;
			}
		}

		if (Input.anyKeyDown)
		{
			// Escape and the left mouse button are skipped, so neither can be bound.
			for (KeyCode key = 0; key <= KeyCode.Mouse6; ++key)
			{
				if (key == KeyCode.Escape || (int)key == (int)KeyCode.Mouse0)
				{
					continue;
				}

				bool bKeyDown = false;
				if ((int)key < (int)KeyCode.Mouse0)
				{
					if (Input.GetKeyDown(key))
					{
						bKeyDown = true;
					}
				}
				else
				{
					// Mouse codes are turned into button numbers, e.g. Mouse1 minus Mouse0 gives
					// button 1.
					if (Input.GetMouseButtonDown((int)key - (int)KeyCode.Mouse0))
					{
						bKeyDown = true;
					}
				}

				if (bKeyDown == true)
				{
					if (cachedKeys != null)
					{
						// Unlike the joypad panel, a key is cleared from every slot, so each key
						// binds to at most one action.
						for (int i = 0; i < cachedKeys.Length; ++i)
						{
							if (cachedKeys[i] == (int)key)
								cachedKeys[i] = 0;
						}
						cachedKeys[keyIndex] = (int)key;
					}
					Cancel();
					Global.config.Save();
					break;

				}
			}
		}

		if (EventSystem.current != null)
		{
			// Moving focus off the button abandons capture and restores the old bindings.
			if (EventSystem.current.currentSelectedGameObject != buttons[keyIndex].gameObject)
			{
				Cancel();
				return;
			}
		}
	}

	private void OnInputEvent (InputEventMessage msg)
	{
		// Cancel input aborts an active capture and marks the message; when idle it is ignored.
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
}
