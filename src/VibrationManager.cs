/*
 * Drives the game pad's rumble motors through XInput. A vibration follows a VibrationData pattern:
 * the left and right motors run at their strengths (0-255) for vibrationTime seconds, rest for
 * intervalTime seconds, and repeat until totalTime seconds have passed. StartVibrationByID plays
 * one of the patterns the game names by number (hit, death, earthquake ...). Patterns run on
 * unscaled time, so pausing the game does not stretch them, and nothing is played while the pad
 * vibration option is off. It also keeps the pad light bar colour (blue in the menus, from blue to
 * red with the player's health in game); an XInput pad has no light bar, so the colour is only kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

public class VibrationManager : Singleton<VibrationManager>
{
	/// <summary>
	/// One vibration pattern. Strengths run from 0 (off) to 255 (full). A vibrationTime or
	/// intervalTime of 0 gives one unbroken vibration; a totalTime of 0 gives a single pulse.
	/// </summary>
	public class VibrationData
	{
		public int		defaultVibrationL = 0;	///< Left (low-frequency) motor strength.
		public int		defaultVibrationR = 0;	///< Right (high-frequency) motor strength.
		public float	totalTime = 0f;			///< Length of the whole pattern, in seconds.
		public float	vibrationTime = 0f;		///< Length of each pulse, in seconds.
		public float	intervalTime = 0f;		///< Rest between pulses, in seconds.
	}

	const float MAX_VIBRATION = 255f;
	const int PAD_COUNT = 4;

	static readonly Color32 LIGHT_BAR_FULL_HP = new Color32(0, 0, 255, 255);
	static readonly Color32 LIGHT_BAR_NO_HP = new Color32(255, 0, 0, 255);

	/// <summary> The patterns the game plays by ID. </summary>
	static readonly Dictionary<int, VibrationData> vibrationTable = new Dictionary<int, VibrationData>()
	{
		// The player dies.
		{ 1, new VibrationData { defaultVibrationL = 255, defaultVibrationR = 255, totalTime = 1.0f, vibrationTime = 1.0f, intervalTime = 0f } },
		// The player is hit and survives.
		{ 2, new VibrationData { defaultVibrationL = 200, defaultVibrationR = 160, totalTime = 0.3f, vibrationTime = 0.3f, intervalTime = 0f } },
		// An earthquake shakes the building.
		{ 50, new VibrationData { defaultVibrationL = 160, defaultVibrationR = 80, totalTime = 2.4f, vibrationTime = 0.5f, intervalTime = 0.1f } },
		// A ghost slaps the wall.
		{ 51, new VibrationData { defaultVibrationL = 255, defaultVibrationR = 200, totalTime = 0.25f, vibrationTime = 0.25f, intervalTime = 0f } },
		// The game over panel opens.
		{ 57, new VibrationData { defaultVibrationL = 120, defaultVibrationR = 120, totalTime = 0.9f, vibrationTime = 0.2f, intervalTime = 0.15f } },
	};

	/// <summary> True while a pattern is playing. </summary>
	public bool isPlay { get; private set; }

	Coroutine mVibrationCoroutine = null;
	float mMotorL = -1f;
	float mMotorR = -1f;
	Color32 mLightBarColor = LIGHT_BAR_FULL_HP;

	/// <summary>
	/// Plays a pattern, replacing any pattern still playing. The pack index and vibration ID name
	/// an authored waveform for pads that play one; an XInput pad plays the pattern's own pulses,
	/// so they do not change what is played here. The modifiers are added to the left and right
	/// strengths, the sums clamped to 0-255 as the strengths are.
	/// </summary>
	public void StartVibration( VibrationData data, int packIndex, int vibrationID, int modifierL = 0, int modifierR = 0 )
	{
		if (data == null)
			return;

		StopVibration();

		if (IsVibrationEnabled() == false)
			return;

		float totalTime = data.totalTime > 0f ? data.totalTime : data.vibrationTime;
		if (totalTime <= 0f)
			return;

		isPlay = true;
		mVibrationCoroutine = StartCoroutine(CoroutineVibration(data, totalTime, modifierL, modifierR));
	}

	/// <summary> Plays the pattern with this ID from the game's table. </summary>
	public void StartVibrationByID( int id )
	{
		VibrationData data;
		if (vibrationTable.TryGetValue(id, out data) == false)
		{
			Utils.WDLogger.LogWarning("Unknown vibration ID : " + id);
			return;
		}

		StartVibration(data, 0, id);
	}

	/// <summary> Stops the playing pattern and both motors. </summary>
	public void StopVibration()
	{
		if (mVibrationCoroutine != null)
		{
			StopCoroutine(mVibrationCoroutine);
			mVibrationCoroutine = null;
		}

		SetMotors(0f, 0f);
		isPlay = false;
	}

	/// <summary> Sets the light bar colour, each part from 0 to 255. </summary>
	public void SetColorLightBar( int r, int g, int b )
	{
		mLightBarColor = new Color32((byte)Mathf.Clamp(r, 0, 255), (byte)Mathf.Clamp(g, 0, 255), (byte)Mathf.Clamp(b, 0, 255), 255);
	}

	/// <summary> Sets the light bar colour from the player's health: blue when full, red at none. </summary>
	public void SetLightBar()
	{
		if (Global.playerInfo == null)
			return;

		float rate = Global.playerInfo.maxHP > 0f ? Mathf.Clamp01(Global.playerInfo.curHP / Global.playerInfo.maxHP) : 0f;
		Color32 color = Color32.Lerp(LIGHT_BAR_NO_HP, LIGHT_BAR_FULL_HP, rate);
		SetColorLightBar(color.r, color.g, color.b);
	}

	IEnumerator CoroutineVibration( VibrationData data, float totalTime, int modifierL, int modifierR )
	{
		float left = Mathf.Clamp(data.defaultVibrationL + modifierL, 0, (int)MAX_VIBRATION) / MAX_VIBRATION;
		float right = Mathf.Clamp(data.defaultVibrationR + modifierR, 0, (int)MAX_VIBRATION) / MAX_VIBRATION;
		bool pulsed = data.vibrationTime > 0f && data.intervalTime > 0f;
		float cycleTime = data.vibrationTime + data.intervalTime;

		float elapsed = 0f;
		float cycleElapsed = 0f;
		while (elapsed < totalTime)
		{
			// Turning the option off stops a pattern that is already playing.
			if (IsVibrationEnabled() == false)
				break;

			bool on = !pulsed || cycleElapsed < data.vibrationTime;
			SetMotors(on ? left : 0f, on ? right : 0f);

			yield return null;

			elapsed += Time.unscaledDeltaTime;
			cycleElapsed += Time.unscaledDeltaTime;
			if (pulsed)
			{
				while (cycleElapsed >= cycleTime)
					cycleElapsed -= cycleTime;
			}
		}

		SetMotors(0f, 0f);
		isPlay = false;
		mVibrationCoroutine = null;
	}

	bool IsVibrationEnabled()
	{
		return Global.config == null || Global.config.JoyPadVibrationEnable;
	}

	/// <summary>
	/// Sends the motor speeds (0 to 1) to every connected pad; a stop also reaches pads that are
	/// no longer connected. Unchanged speeds are not sent again.
	/// </summary>
	void SetMotors( float left, float right )
	{
		if (left == mMotorL && right == mMotorR)
			return;

		mMotorL = left;
		mMotorR = right;

		bool stop = left <= 0f && right <= 0f;
		for (int i = 0; i < PAD_COUNT; ++i)
		{
			PlayerIndex playerIndex = (PlayerIndex)i;
			if (stop || GamePad.GetState(playerIndex).IsConnected)
			{
				GamePad.SetVibration(playerIndex, left, right);
			}
		}
	}

	void OnDisable()
	{
		// A disabled or destroyed manager must not leave the motors running.
		StopVibration();
	}

	void OnApplicationQuit()
	{
		StopVibration();
	}
}
