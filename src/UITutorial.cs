/*
 * Shows a tutorial popup by id, pauses the game, and closes it on a cancel key, restoring time and
 * input. ShowTutorial looks up the entry and fills the title and image, then starts
 * CoroutineViewText, which fills the description one frame later. HideTutorial reverses the pause,
 * cursor, input and navigation changes and frees assets. Update watches for cancel keys only while
 * the panel is active. Awake, OnDisable, ShowTutorial and HideTutorial share the control guide
 * events.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class UITutorial : MonoBehaviour
{
	public GameObject panel;
	public Text               title;
	public Text               description;
	public Image              image;
	public Button             uiButtonClose;
	public Button             buttonShortCut;
	public GameObject 	      BackPanel;

	/// <summary>
	/// Frame counter for setKey: it rises by 0.02 per frame until it reaches 0.5, about 25 frames,
	/// and is then reset to zero.
	/// </summary>
	private float	inerTiem = 0.0f;

	public float visibleTime = 5.0f;
	
	void Awake()
	{
		uiButtonClose.gameObject.SetActive(false);
		panel.SetActive(false);

		// The shortcut button is optional, so no listener is added when it is unassigned.
		if(buttonShortCut!=null)
		{
			UIEventListenerUtil.SetButtonListener(buttonShortCut, (Button button) =>
			{
				OnGamePadShorsut();
			});
		}
	}

	/// <summary>
	/// Turns the control guide off whenever this object is disabled, even if HideTutorial was never
	/// called.
	/// </summary>
	void OnDisable()
	{
		EventDispatcher.Dispatch(new EventObject("control_guide_enable", false));
	}

	/// <summary>
	/// Opens the inventory and hides the panel, but leaves the time scale and input lock untouched.
	/// </summary>
	void OnGamePadShorsut()
	{
		GameManager.instance.UI.inventory.gameObject.SetActive(true);		
		panel.SetActive(false);	
	}


	public void ShowTutorial(int id, bool isPanelBlack = false)
	{
		// Returns before any cursor, input or time change when tutorials are turned off in config.
		if (Global.config.disableTutorial == true)
			return;

		if (gameObject.activeSelf == false)
		{
			gameObject.SetActive(true);
		}

		// A tutorial that can't show now changes neither the cursor nor the input lock.
		if (GameManager.isLoadingComplete == false || GameManager.instance.isCinemaState == true || GameManager.instance.player.isDead == true)
			return;

		Global.cursorManager.SetVisible (true);
		GameManager.instance.mouse.SetVisible (false);
		GameManager.instance.player.ignoreInput = true;


		// Sets the control guide to a centred cancel prompt while the popup is open.
		ControlGuideString guideString = new ControlGuideString ();
		guideString.alignment = TextAnchor.MiddleCenter;
		guideString.argIcon1 = "JoypadB";
		guideString.argText1 = "UI_CONTROLMENU_CANCEL";
		EventDispatcher.Dispatch (new EventObject ("control_guide_string", guideString));
	
		// Cancels a CoroutineViewText still pending from an earlier call, so an older id cannot
		// overwrite this description.
		StopAllCoroutines();
		StartCoroutine ("setKey");

		BackPanel.SetActive (isPanelBlack);

		panel.SetActive(false);	
		// Keyboard text is stored under id + 100. For id 3 on keyboard, entry 103 is tried, and
		// entry 3 is used if 103 does not exist.
		TutorialInfo info = Global.tutorialManager.GetTutorialInfo(id);
		if (WDStandaloneInputCheckup.Instance.IsJoyPadState == false)
			info = Global.tutorialManager.GetTutorialInfo (id + 100);

		if(info == null)
			info = Global.tutorialManager.GetTutorialInfo(id);

		if(info != null)
		{
			title.text = info.title;
			description.text = string.Empty;

			// Cleared first so that a failed texture load shows no picture from the previous
			// tutorial.
			image.sprite = null;

			Texture texture = ResourceLoader.Instance.Load<Texture>("tutorial.unity3d", info.image);
			if(texture)
			{
				// The sprite covers the whole texture with a centred pivot, and the cast requires
				// the loaded texture to be a Texture2D.
				Sprite sprite = Sprite.Create((Texture2D)texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f));
				image.sprite = sprite;
			}

			panel.SetActive(true);	
			

			WGUI.PlaySound("SFX_UI_Selection_Up");

			// The description is filled one frame later by the coroutine.
			StartCoroutine (CoroutineViewText(id));

			// Freezes scaled time. Update and coroutines that yield null still run each frame, so
			// closing and text filling keep working.
			Time.timeScale = 0;

			if (StandaloneGameInputModule.current != null)
				StandaloneGameInputModule.current.sendNavigationEvents = true;
		}
		else
		{
			// Used when no entry exists under either id, so the id still appears on screen.
			title.text = "추가예정 데이터 " + id;
			description.text = "test message";
			image.sprite = null;
			panel.SetActive(true);
							
			WGUI.PlaySound("SFX_UI_Selection_Up");

			Time.timeScale = 0;

			if (StandaloneGameInputModule.current != null)
				StandaloneGameInputModule.current.sendNavigationEvents = true;
		}
	}

	IEnumerator CoroutineViewText(int id)
	{
		yield return null;

		// Repeats the same lookup as ShowTutorial, with id + 100 for keyboard and a fallback to
		// id.
		TutorialInfo info = Global.tutorialManager.GetTutorialInfo(id);
		if (WDStandaloneInputCheckup.Instance.IsJoyPadState == false)
			info = Global.tutorialManager.GetTutorialInfo (id + 100);

		if(info == null)
			info = Global.tutorialManager.GetTutorialInfo(id);

		if (info != null)
		{
			// Gamepad text keeps its tokens and only has <br> turned into line breaks.
			description.text = info.desc.Replace("<br>", "\n");

			if (!WDStandaloneInputCheckup.Instance.IsJoyPadState)
			{
				string desc = info.desc.Replace("<br>", "\n");
				// Replaces each token with the KeyCode name of the configured binding. If keyRun
				// holds KeyCode.LeftShift, the text shows LeftShift.
				desc = desc.Replace("##keyRun##", ((KeyCode)Global.config.keyRun).ToString());
				desc = desc.Replace("##keyHide##", ((KeyCode)Global.config.keyHide).ToString());
				desc = desc.Replace("##keyLighter##", ((KeyCode)Global.config.keyLighter).ToString());

				description.text = desc;
			}
		}
	}

	/// <summary>
	/// Undoes everything ShowTutorial set: navigation, control guide, cursor, input lock, time
	/// scale and the panel.
	/// </summary>
	public void HideTutorial()
	{
		if (StandaloneGameInputModule.current != null)
			StandaloneGameInputModule.current.sendNavigationEvents = false;

		EventDispatcher.Dispatch(new EventObject("control_guide_enable", false));

		Global.cursorManager.SetVisible (false);

		GameManager.instance.mouse.SetVisible (false);
		GameManager.instance.player.ignoreInput = false;
		// Dropping the image's sprite reference before the asset unload below means this image no
		// longer holds the sprite made at runtime.
		image.sprite = null;

		// The screen fade runs only when the tutorial was opened with the black back panel.
		if (BackPanel.active == true){
			ScreenFaderBehaviour screen_fade = GameObject.Find ("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
			
			if (screen_fade != null)
				screen_fade.FadeOut ();
		}

		panel.SetActive(false);

		// Resumes normal time, which ShowTutorial had set to zero.
		Time.timeScale = 1;

		WGUI.PlaySound("button_click1");
		
		Resources.UnloadUnusedAssets();
		
		GC.Collect();

	}


	public bool IsShowTutorial()
	{
		return panel.activeSelf;
	}


	/// <summary>
	/// Counts about 25 frames and then resets the counter. It is restarted on each ShowTutorial
	/// after StopAllCoroutines.
	/// </summary>
	IEnumerator setKey()
	{
		while (inerTiem < 0.5f)
		{
			yield return null;
			inerTiem += 0.02f;
		}

		inerTiem = 0.0f;
	}


	void Update()
	{
		// Input is read here even while time is frozen, so Escape or either configured cancel key
		// closes the popup.
		if (panel.activeSelf == true) {
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown ((KeyCode)Global.config.joypadCancel) || Input.GetKeyDown ((KeyCode)Global.config.keyCancel)) {

				HideTutorial ();
			}
		}
	}


	/// <summary>
	/// Lets an event trigger open a tutorial, using the message's int parameter as the id with no
	/// black panel.
	/// </summary>
	public void TRG_ShowTutorial(EventTriggerMessage message)
	{
		ShowTutorial (message.intParam);
	}
}
