/*
 * Shows a one-line list of controller prompts at the bottom of the lobby UI, driven by
 * EventDispatcher events registered in OnEnable and removed in OnDisable. A caller either names a
 * preset through control_guide_type, which SetGuideType maps to one of the Get...Guide builders,
 * or sends a ready ControlGuideString through control_guide_string. Either path cancels any
 * pending update and starts DelayUpdateGuide, which waits one frame, places the RectTransform for
 * cinema or normal play, and writes the text built by ControlGuideString.ToString. Separately,
 * while mCheckStandaloneInput is set, Update keeps the text visible only when the input checkup
 * reports a joypad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class LobbyControlGuide : MonoBehaviour
{
	/// <summary>
	/// Each value names, in order, the prompts its preset shows; SetGuideType maps each to one
	/// builder, and a value outside this list falls back to MoveSelectBack.
	/// </summary>
	public enum ControlGuideType
	{
		MoveSelectBack,
		MoveViewWearBack,
		MoveViewBack,
		MoveViewPurchaseBack,
		MoveViewGetBack,
		ReadSelectBack,
		MoveSelectBackQuit,
		MoveViewSelectBackTab,
		MoveViewSelectBack,
		MoveViewBackTab,
		MoveBack,
		MoveReadBackTab,
		MoveSelectBackTab,
		MoveSelectTab,
		Rotation,
		Skip,
	}
	
	/// <summary>
	/// Last preset passed to SetGuideType, kept so OnLanguageChange can rebuild the same prompts
	/// with new strings; it is not updated when a raw ControlGuideString arrives, so a language
	/// change then replaces that custom text with the last preset.
	/// </summary>
	ControlGuideType mCurrentControlGuideType;
	
	/// <summary>
	/// Icon tokens placed before each localized label in the guide text; the trailing comments give
	/// the button each stands for.
	/// </summary>
	public const string ICON_PAD_FACE_BUTTON_TOP = "JoypadY"; //"[Y]";
	public const string ICON_PAD_FACE_BUTTON_RIGHT = "JoypadB"; //"[B]";
	public const string ICON_PAD_FACE_BUTTON_DOWN = "JoypadA"; //"[A]";
	public const string ICON_PAD_THUMBSTICK_L = "JoypadMove"; //"[Left stick]";
	public const string ICON_PAD_THUMBSTICK_R = "JoypadRotation"; //"[Right stick]";
	public const string ICON_PAD_SHOULDER_L = "JoypadLB"; //"[LB]";
	public const string ICON_PAD_SHOULDER_R = "JoypadRB"; //"[RB]";
	public const string ICON_KEYBOARD_ENTER = "key_enter"; //"[Enter]";
		
	/// <summary>
	/// Text component that shows the guide; Start, Update and OnGuideEnable read or switch its
	/// GameObject's active state.
	/// </summary>
	public Text textGuide;
	
	/// <summary>
	/// When true, Update makes textGuide's visibility follow the joypad state each frame; when
	/// false the text is left as it is.
	/// </summary>
	bool mCheckStandaloneInput;
	/// <summary>
	/// Anchored offset and scale for normal play versus cinema playback, applied by
	/// DelayUpdateGuide.
	/// </summary>
	Vector2 mDefaultPosition = new Vector2(0 , 80f);
	Vector2 mCinemaPosition = new Vector2(0 , 18f);
	Vector3 mDefaultScale = new Vector3(1, 1, 1);
	Vector3 mCinemaScale = new Vector3(0.8f, 0.8f, 1f);
		
	/// <summary>
	/// Handler for default_control_guide_string; it resets to the MoveSelectBack preset, but only
	/// once Global reports initialized, otherwise the event is ignored. The parameter is unused and
	/// only makes the method fit the listener signature.
	/// </summary>
	void DefaultText(EventObject eventObject = null)
	{
		if (Global.IsInitialized)
		{
			SetGuideType(ControlGuideType.MoveSelectBack);
		}
	}
	
	/// <summary>
	/// Seeds the tracking flag from the text's scene state: a guide that starts inactive stays
	/// hidden until an enable event or a guide update sets the flag.
	/// </summary>
	void Start()
	{
		mCheckStandaloneInput = textGuide.gameObject.activeSelf;
	}

	/// <summary>
	/// Listeners exist only while the component is enabled, so a disabled guide ignores all five
	/// events; OnDisable must remove exactly the same handlers.
	/// </summary>
	public void OnEnable()
	{
		EventDispatcher.AddEventListener("control_guide_enable", OnGuideEnable);
		EventDispatcher.AddEventListener("control_guide_type", OnGuideType);
		EventDispatcher.AddEventListener("control_guide_string", OnGuideDescription);
		EventDispatcher.AddEventListener("default_control_guide_string", DefaultText);			
		EventDispatcher.AddEventListener("language_change", OnLanguageChange);
	}
	
	public void OnDisable()
	{		
		EventDispatcher.RemoveEventListener("control_guide_enable", OnGuideEnable);
		EventDispatcher.RemoveEventListener("control_guide_type", OnGuideType);
		EventDispatcher.RemoveEventListener("control_guide_string", OnGuideDescription);
		EventDispatcher.RemoveEventListener("default_control_guide_string", DefaultText);		
		EventDispatcher.RemoveEventListener("language_change", OnLanguageChange);
	}
	
	/// <summary>
	/// Rebuilds the stored preset so its labels are looked up again through the string manager.
	/// </summary>
	public void OnLanguageChange(EventObject eventObject = null)
	{
		SetGuideType(mCurrentControlGuideType);
	}
	
	/// <summary>
	/// Data must be a boxed bool or the cast throws. Hiding is immediate and also clears the flag
	/// so Update won't show the text again; enabling only sets the flag, so the text appears on a
	/// later Update if a joypad is active. The pending delayed update is cancelled either way, so a
	/// guide queued just before a disable cannot set the flag back to true.
	/// </summary>
	public void OnGuideEnable(EventObject eventObject)
	{		
		StopCoroutine("DelayUpdateGuide");
		
		bool active = (bool)eventObject.Data;
		
		if (!active)
			textGuide.gameObject.SetActive(active);
		
		mCheckStandaloneInput = active;
	}
	
	/// <summary>
	/// Accepts a caller-built ControlGuideString; if Data is some other type, the as cast gives
	/// null, which still cancels the pending update but then changes nothing.
	/// </summary>
	public void OnGuideDescription(EventObject eventObject)
	{
		StopCoroutine("DelayUpdateGuide");
				
		ControlGuideString controlGuideString = eventObject.Data as ControlGuideString;
		StartCoroutine("DelayUpdateGuide", controlGuideString);
	}
	
	/// <summary>
	/// Applies a guide one frame after it was requested; because every request first stops this
	/// coroutine by name, several requests in the same frame end with only the last one shown.
	/// </summary>
	IEnumerator DelayUpdateGuide(ControlGuideString controlGuideString)
	{
		yield return null;
		
		if (controlGuideString != null)
		{
			RectTransform rtf = gameObject.GetComponent<RectTransform>();
			
			// Without a GameManager, only position and scale are reset, and the anchors and pivot
			// keep whatever they last had.
			if (GameManager.instance)
			{
				if (GameManager.instance.isCinemaState || GameManager.instance.isCinemaPlaying) //시네마신에서 재생 중일 경우
				{
					// In cinema mode the guide is anchored and pivoted at the bottom-right corner,
					// 18 units up and scaled to 0.8.
					rtf.anchoredPosition = mCinemaPosition;
					rtf.localScale = mCinemaScale;
					
					rtf.anchorMin = new Vector2(1, 0);
					rtf.anchorMax = new Vector2(1, 0);
					rtf.pivot = new Vector2(1, 0);
				}
				else
				{
					// Otherwise it hangs from the bottom-centre anchor by its top edge, 80 units
					// up, at full scale.
					rtf.anchoredPosition = mDefaultPosition;
					rtf.localScale = mDefaultScale;
					
					rtf.anchorMin = new Vector2(0.5f, 0);
					rtf.anchorMax = new Vector2(0.5f, 0);
					rtf.pivot = new Vector2(0.5f, 1);
				}				
			}
			else
			{
				rtf.anchoredPosition = mDefaultPosition;
				rtf.localScale = mDefaultScale;
			}			
				
			// Alignment is taken from the guide object, so a raw guide from control_guide_string
			// overrides what SetGuideType set earlier.
			textGuide.alignment = controlGuideString.alignment;
			textGuide.text = controlGuideString.ToString();	
		
			// Applying a guide turns visibility tracking back on, so Update shows the text on the
			// next frame if a joypad is active.
			mCheckStandaloneInput = true;
		}		
	}
	
	/// <summary>
	/// Data must hold a ControlGuideType or its underlying int, or the unboxing cast throws.
	/// </summary>
	public void OnGuideType(EventObject eventObject)
	{
		ControlGuideType guideType = (ControlGuideType)eventObject.Data;
		SetGuideType(guideType);
	}
		
	void Update()
	{
		// SetActive is called only when the state differs, so the GameObject is not toggled every
		// frame; when IsJoyPadState turns true the text appears on the next frame.
		if (mCheckStandaloneInput && textGuide.gameObject.activeSelf != WDStandaloneInputCheckup.Instance.IsJoyPadState)
 			textGuide.gameObject.SetActive(WDStandaloneInputCheckup.Instance.IsJoyPadState);
	}
	
	/// <summary>
	/// Records the preset, cancels any pending update, builds the preset's ControlGuideString, sets
	/// the alignment at once and queues DelayUpdateGuide to write the text a frame later.
	/// </summary>
	public void SetGuideType(ControlGuideType guideType)
	{
		mCurrentControlGuideType = guideType;
		
		StopCoroutine("DelayUpdateGuide");
		
		ControlGuideString controlGuideString = GetMoveSelectBackGuide();
		
		switch(guideType)
		{
			case ControlGuideType.MoveSelectBack:
				controlGuideString = GetMoveSelectBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewWearBack:
				controlGuideString = GetMoveViewWearBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewBack:
				controlGuideString = GetMoveViewBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewPurchaseBack:
				controlGuideString = GetMoveViewPurchaseBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewGetBack:
				controlGuideString = GetMoveViewGetBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.ReadSelectBack:
				controlGuideString = GetReadSelectBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveSelectBackQuit:
				controlGuideString = GetMoveSelectBackQuitGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewSelectBackTab:
				controlGuideString = GetMoveViewSelectBackTab();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewBackTab:
				controlGuideString = GetMoveViewBackTab();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveViewSelectBack:
				controlGuideString = GetMoveViewSelectBack();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveBack:
				controlGuideString = GetMoveBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveReadBackTab:
				controlGuideString = GetMoveReadBackTabGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveSelectBackTab:
				controlGuideString = GetMoveSelectBackTabGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.MoveSelectTab:
				controlGuideString = GetMoveSelectTabGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.Rotation:
				controlGuideString = GetRotationGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			case ControlGuideType.Skip:
				controlGuideString = GetSkipGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
			// Reached only for an enum value outside the declared list, such as a cast integer,
			// and shows the MoveSelectBack prompts.
			default:
				controlGuideString = GetMoveSelectBackGuide();
				textGuide.alignment = controlGuideString.alignment;
				break;
		}
		
		// The string overload of StartCoroutine is needed so the StopCoroutine calls by name can
		// cancel it.
		StartCoroutine("DelayUpdateGuide", controlGuideString);
	}
	
	/// <summary>
	/// Pairs both shoulder icons, slash-separated, with a single rotation label, so ToString emits
	/// one entry: both icons, then the label.
	/// </summary>
	ControlGuideString GetRotationGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " / " + LobbyControlGuide.ICON_PAD_SHOULDER_R;
		controlGuideString.argText1 = "UI_CONTROLMENU_ROTATION";	
		return controlGuideString;
	}
	
	ControlGuideString GetSkipGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CINEMA_BUTTON_SKIP";
		
		return controlGuideString;
	}
	
	/// <summary>
	/// Three entries; the third pairs both shoulder icons, space-separated, with one label.
	/// </summary>
	ControlGuideString GetMoveSelectTabGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();		
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " " + LobbyControlGuide.ICON_PAD_SHOULDER_R;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText3 = "UI_CONTROLMENU_CHOICE";		
		return controlGuideString;
	}
	
	/// <summary>
	/// Centred four-entry preset whose last entry uses both shoulder icons for tab switching.
	/// </summary>
	ControlGuideString GetMoveSelectBackTabGuide()
	{	
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleCenter;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " " + LobbyControlGuide.ICON_PAD_SHOULDER_R;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";
		controlGuideString.argText4 = "UI_CONTROLMENU_MOVETAB";
		return controlGuideString;
	}
	
	/// <summary>
	/// Same layout as the tab preset above, but the second entry is the right stick with a read
	/// label instead of the bottom face button.
	/// </summary>
	ControlGuideString GetMoveReadBackTabGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleCenter;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " " + LobbyControlGuide.ICON_PAD_SHOULDER_R;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_COLLECTION_GHOST_DOC_READ";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";		
		controlGuideString.argText4 = "UI_CONTROLMENU_MOVETAB";
		return controlGuideString;
	}
	
	ControlGuideString GetMoveBackGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleCenter;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_CONTROLMENU_CANCEL";
		return controlGuideString;
	}
	
	ControlGuideString GetMoveViewSelectBack()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText4 = "UI_CONTROLMENU_CANCEL";
		return controlGuideString;
	}
	
	ControlGuideString GetMoveViewBackTab()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleCenter;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " " + LobbyControlGuide.ICON_PAD_SHOULDER_R;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";
		controlGuideString.argText4 = "UI_CONTROLMENU_MOVETAB";
		return controlGuideString;
	}
	
	/// <summary>
	/// The only preset that fills all five slots, which is why ControlGuideString needs a fifth
	/// pair.
	/// </summary>
	ControlGuideString GetMoveViewSelectBackTab()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argIcon5 = LobbyControlGuide.ICON_PAD_SHOULDER_L + " " + LobbyControlGuide.ICON_PAD_SHOULDER_R;		
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText4 = "UI_CONTROLMENU_CANCEL";
		controlGuideString.argText5 = "UI_CONTROLMENU_MOVETAB";
		return controlGuideString;
	}
	
	/// <summary>
	/// The only preset using the top face button, paired with the escape label.
	/// </summary>
	ControlGuideString GetMoveSelectBackQuitGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleCenter;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_TOP;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";
		controlGuideString.argText4 = "LOBBY_ESCAPE";		
		return controlGuideString;
	}
	
	/// <summary>
	/// Also the fallback preset for SetGuideType's default branch and for DefaultText.
	/// </summary>
	ControlGuideString GetMoveSelectBackGuide()
	{		
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";
		return controlGuideString;
	}
	
	/// <summary>
	/// Like MoveSelectBack, except the left-stick entry carries a read label instead of movement.
	/// </summary>
	ControlGuideString GetReadSelectBackGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_COLLECTION_GHOST_DOC_READ";
		controlGuideString.argText2 = "UI_CONTROLMENU_SELECT";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";
		return controlGuideString;
	}
	
	ControlGuideString GetMoveViewBackGuide()
	{		
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_CONTROLMENU_CANCEL";		
		return controlGuideString;
	}
	
	/// <summary>
	/// This preset and the two below differ only in the label paired with the bottom face button.
	/// </summary>
	ControlGuideString GetMoveViewWearBackGuide()
	{		
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_COSTUME_CONFIRM_WEAR";
		controlGuideString.argText4 = "UI_CONTROLMENU_CANCEL";	
		return controlGuideString;
	}
	
	ControlGuideString GetMoveViewPurchaseBackGuide()
	{		
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_COSTUME_CONFIRM_BUY";
		controlGuideString.argText4 = "UI_CONTROLMENU_CANCEL";		
		return controlGuideString;
	}
	
	ControlGuideString GetMoveViewGetBackGuide()
	{
		ControlGuideString controlGuideString = new ControlGuideString();
		controlGuideString.alignment = TextAnchor.MiddleRight;
		controlGuideString.argIcon1 = LobbyControlGuide.ICON_PAD_THUMBSTICK_L;
		controlGuideString.argIcon2 = LobbyControlGuide.ICON_PAD_THUMBSTICK_R;
		controlGuideString.argIcon3 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_DOWN;
		controlGuideString.argIcon4 = LobbyControlGuide.ICON_PAD_FACE_BUTTON_RIGHT;
		controlGuideString.argText1 = "UI_CONTROLMENU_MOVEMENT";
		controlGuideString.argText2 = "UI_FIGURE_DETAIL_TITLE";
		controlGuideString.argText3 = "UI_COSTUME_CONFIRM_GET";
		controlGuideString.argText4 = "UI_CONTROLMENU_CANCEL";		
		return controlGuideString;
	}	
}

/// <summary>
/// Data holder for up to five icon and label pairs, where each argTextN is a string-manager key and
/// argIconN the token shown before it; pairs are matched by number, so an unused slot may sit
/// between used ones.
/// </summary>
public class ControlGuideString
{
	public string argIcon1;
	public string argIcon2;
	public string argIcon3;
	public string argIcon4;
	public string argIcon5;
	public string argText1;
	public string argText2;
	public string argText3;
	public string argText4;
	public string argText5;
	/// <summary>
	/// Centred text unless the builder sets another alignment.
	/// </summary>
	public TextAnchor alignment = TextAnchor.MiddleCenter;
	
	/// <summary>
	/// Builds the line slot by slot: a slot is emitted only when its text key is non-empty, as
	/// icon, one space, then the localized label, and slots 2 to 5 are each preceded by three
	/// spaces. For MoveBack this gives JoypadMove, a space, label one, three spaces, JoypadB, a
	/// space, label two. An empty slot 1 with a filled slot 2 makes the result start with three
	/// spaces.
	/// </summary>
	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder();
		
		if (!string.IsNullOrEmpty(argText1))
		{
			sb.Append(argIcon1);
			sb.Append(" ");
			// Keys are resolved each time ToString runs, which is why a language change only needs
			// the guide rebuilt.
			sb.Append(Global.stringManager.GetString(argText1));
		}		
		if (!string.IsNullOrEmpty(argText2)) 
		{
			sb.Append("   ");
			sb.Append(argIcon2);
			sb.Append(" ");
			sb.Append(Global.stringManager.GetString(argText2));
		}
		if (!string.IsNullOrEmpty(argText3)) 
		{
			sb.Append("   ");
			sb.Append(argIcon3);
			sb.Append(" ");
			sb.Append(Global.stringManager.GetString(argText3));
		}
		if (!string.IsNullOrEmpty(argText4)) 
		{
			sb.Append("   ");
			sb.Append(argIcon4);
			sb.Append(" ");
			sb.Append(Global.stringManager.GetString(argText4));
		}		
		if (!string.IsNullOrEmpty(argText5))
		{
			sb.Append("   ");
			sb.Append(argIcon5);
			sb.Append(" ");
			sb.Append(Global.stringManager.GetString(argText5));
		}
		
		return sb.ToString();
	}
}
