/*
 * Holds the user settings as public fields: camera and joypad speeds and inversion, key and joypad
 * bindings, language and voice, graphics options and audio. The constructor applies SetDefault, so
 * every instance starts from the same defaults. Load copies each field of a ConfigSaveData read
 * from config.dat under Application.persistentDataPath, and Save fills a new ConfigSaveData from
 * the fields and writes it there. Nothing copies fields automatically, so a new setting needs its
 * field, a line in SetDefault, a ConfigSaveData field, and lines in both LoadConfigData and
 * SaveConfigData.
 */
using UnityEngine;
using System.IO;


public class Config 
{
	/// <summary>
	/// The constructor always calls SetDefault, so where a field initializer and SetDefault differ,
	/// SetDefault's value is in effect after construction.
	/// </summary>
	public bool JoyPadVertivalReversal = false;
	// Y軸反転
	public bool JoyPadHorizontalReversal = false;
	// X軸反転
	public const float VirtualMouseSpeedmin = 5.0f;
	// 最小速度
	public const float VirtualMouseSpeedmax = 10.0f;
	// 最大速度
	public const float JoypadSpeedMax = 5.0f;
	/// <summary>
	/// With JoypadSpeedMax these bound the joypad camera speeds, whose 2.0 default lies inside
	/// them; VirtualMouseSpeedmin and VirtualMouseSpeedmax bound VirtualMouseSpeed, whose 7.5
	/// default is their midpoint.
	/// </summary>
	public const float JoypadSpeedMin = 1.0f;
	public float VirtualMouseSpeed = 7.5f;
	public float JoypadVertivalSpeed = 2.0f;
	public float JoypadHorizontalSpeed = 2.0f;
	/// <summary>
	/// Vibration defaults to on both here and in ConfigSaveData, so saving and loading keeps it on
	/// unless the player turned it off.
	/// </summary>
	public bool JoyPadVibrationEnable = true;
	// JoyPad振動有効,無効


	public int language;
	// language.enum
	public int voice;
	// voice.enum
	public float controlSensitivity = 1.0f;
	// マウス操作感度
	public int resolution = 3;
	// 解像度の配列
	public int resolutionIndex = int.MaxValue;
	// 解像度の配列index(default)
	public int Display = 0;
	// ディスプレイ番号

	public int frameRates = 60;
	// フレームレートの制御値
	public int textureQuality = 0;
	// Texture品質
	public bool antiAliasing = true;
	// アンチエイリアス
	public int anisotropicFiltering = 0;
	// 異方性フィルタの設定
	public int blendWeights = 4;
	// 頂点スキニングアルゴリズムによるボーン線形ブレンドの品質
	public bool screenEffect = true;
	// スクリーンエフェクト
	public float gamma = 0.5f;
	// スクリーンエフェクトカラーガンマ
	public bool dynamicLights = true;
	// ダイナミックライト
	public bool shadow = true;
	// 影
	public bool charShadow = false;
	// キャラの影を描かないオプション(デフォルトのシャドウには影響無し)
	public bool bloomEffect = true;
	// ブルームエフェクト
	public bool depthOfField = true;
	// 被写界深度
	public bool ssao = true;
	/// <summary>
	/// Master, SE and BGM each have an enable switch and a separate volume; both default to on and
	/// 1.0.
	/// </summary>
	public bool enableMaster = true;
	// マスター有効,無効
	public bool enableEffect = true;
	// SE
	public bool enableBGM = true;
	// BGM有効,無効
	public float masterVolume = 1.0f;
	// マスター音量
	public float effectVolume = 1.0f;
	// SE音量
	public float bgmVolume = 1.0f;
	// BGM音量
	public bool disableTutorial = false;
	// チュートリアル表示

	public bool disableDialog = true;
	// ゲーム本編でのデバッグ表示無効化
	public bool prologue = true;
	// シナリオ有効,無効
	public int keyLeft = (int)KeyCode.A;
	// 左
	public int keyRight = (int)KeyCode.D;
	// 右
	public int keyForward = (int)KeyCode.W;
	// 前
	public int keyBackward = (int)KeyCode.S;
	// 後
	public int keyRun = (int)KeyCode.LeftShift;
	// 走り
	public int keySelect = (int)KeyCode.Space;
	// 会話
	public int keyHide = (int)KeyCode.LeftControl;
	// 匂い
	public int keyLighter = (int)KeyCode.R;
	// ライター
	public int keyCancel = (int)KeyCode.Mouse1;
	// キャンセル
	public int keyMenu = (int)KeyCode.Tab;
	// メニュー
	public int joypadHor2 = 4;
	// 視点操作用の右スティック（水平）
	public int joypadVer2 = 5;
	// 視点操作用の右スティック（垂直）
	public int joypadSelect = 330;
	// 会話,選択,静音歩行
	public int joypadCancel = 331;
	// キャンセル
	public int joypadLetter = 332;
	// メニュー
	public int joypadMenu = 337;
	// ライター
	public int joypadLighter = 335;
	// 走り
	public int joypadRun = 334;
	// 匂い
	public int joypadHide;
	// 視点ロック
	public int joypadMenu2 = 336;
	/// <summary>
	/// Bindings above are ints, so they go through the binary save unchanged and need a cast back
	/// to KeyCode where they are read.
	/// </summary>
	public bool FullScreen = true;
	// フルスクリーン


	public string joypadHorizontal= "JoystickAxis1";
	// 歩き
	public string joypadVertical= "JoystickAxis2";
	// 歩き
	public string joypadCrossHorizontal= "JoystickAxis6";
	// 十字キー
	public string joypadCrossVertical= "JoystickAxis7";
	// 十字キー
	public string JoystickAxisTrigger= "JoystickAxis3";
	// トリガー
	public string joypadRightHorizontal= "JoystickAxis4";
		// 視点操作用の右スティック（水平）
	public string joypadRightVertical= "JoystickAxis5";
	// 視点操作用の右スティック（垂直）

	public Config()
	{
		// Defaults come first, so Load only has to overwrite them when a saved file exists.
		SetDefault();
	}
	
	public void SetDefault()
	{
		VirtualMouseSpeed = 7.5f;
		JoypadVertivalSpeed = 2.0f;
		JoypadHorizontalSpeed = 2.0f;
		JoyPadVertivalReversal = false;
		JoyPadHorizontalReversal = false;
		JoyPadVibrationEnable = true;
		// language must be set before voice, which is derived from it; a reset takes both from the
		// OS language, not from what was saved.
		language = (int)Config.GetLanguage();
		voice = (int)GetVoice((Language)language);
		controlSensitivity = 1.0f;
		// Here 2, while the field initializer is 3; since the constructor calls SetDefault, 2 is
		// the default actually in effect.
		resolution = 2;
		resolutionIndex = int.MaxValue;
		Display = 0;
		frameRates = 60;
		textureQuality = 0;
		antiAliasing = true;
		anisotropicFiltering = 0;
		blendWeights = 4;
		screenEffect = true;
		gamma = 0.5f;
		dynamicLights = true;
		shadow = true;
		charShadow = false;
		bloomEffect = true;
		depthOfField = true;
		ssao = true;
		enableMaster = true;
		enableEffect = true;
		enableBGM = true;
		masterVolume = 1.0f;
		effectVolume = 1.0f;
		bgmVolume = 1.0f;
		disableTutorial = false;
		disableDialog = true;
		prologue = true;
		// Keyboard bindings are KeyCode values cast to int.
		keyLeft = (int)KeyCode.A;
		keyRight =  (int)KeyCode.D;
		keyForward = (int)KeyCode.W;
		keyBackward = (int)KeyCode.S;
		keyRun = (int)KeyCode.LeftShift;
		keySelect = (int)KeyCode.Space;
		keyHide = (int)KeyCode.LeftControl;
		keyLighter = (int)KeyCode.R;
		keyCancel = (int)KeyCode.Mouse1;
		keyMenu = (int)KeyCode.Tab;
		joypadHor2 = 4;
		joypadVer2 = 5;

		// Joypad buttons are raw ints; joypadHide gets 338 only here, because its field has no
		// initializer.
		joypadSelect = 330;
		joypadCancel = 331;
		joypadLetter = 332;
		joypadMenu = 337;
		joypadLighter = 335;
		joypadRun = 334;
		joypadHide = 338;
		joypadMenu2 = 336;
		FullScreen = true;

		// These seven axis names are also the initializers of the fields and of ConfigSaveData, so
		// a reset and a fresh save record agree.
		joypadHorizontal = "JoystickAxis1";
		joypadVertical = "JoystickAxis2";
		joypadCrossHorizontal = "JoystickAxis6";
		joypadCrossVertical = "JoystickAxis7";
		JoystickAxisTrigger = "JoystickAxis3";
		joypadRightHorizontal = "JoystickAxis4";
		joypadRightVertical = "JoystickAxis5";
	}
	
	
	public static Language GetLanguage()
	{
		// Seven system languages map to their own entry; any other, English included, falls
		// through to English.
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Korean:
			return Language.Korean;

		case SystemLanguage.Japanese:
			return Language.Japanese;

		case SystemLanguage.French:
			return Language.French;

		case SystemLanguage.German:
			return Language.German;

		case SystemLanguage.Spanish:
			return Language.Spanish;

		case SystemLanguage.Italian:
			return Language.Italian;

		case SystemLanguage.Russian:
			return Language.Russian;
		}
		return Language.English;
	}
	
	public static Voice GetVoice(Language language)
	{
		// Only Korean and Japanese have their own voice. English breaks to the final return, and
		// German and every unlisted language also get English; e.g. French yields Voice.English.
		switch(language)
		{
			case Language.Korean:
			return Voice.Korean;
			case Language.Japanese:
			return Voice.Japanese;
			case Language.English:
			break;
		case Language.German:
			return Voice.English;

		}

		return Voice.English;
	}
	
	/*
	 * 設定情報を読み込む.
	 */
	public void Load()
	{
		LoadConfigData();//filestorage
	}
	
	
	/*
	 * 設定情報を保存する.
	 */
	public void Save()
	{
		// Assigning a field writes nothing to disk; Save must be called for a change to persist.
		SaveConfigData();//filestorage		
	}
	
	
	
	private void LoadConfigData()
	{
		ConfigSaveData save_data = null;

		// Built the same way as in SaveConfigData; the two paths must stay identical, or saved
		// settings are never read back.
		string save_data_file = Application.persistentDataPath + "/config.dat";
		if (File.Exists(save_data_file)) {
			save_data = CommonUtil.BinaryDeserialize<ConfigSaveData>(save_data_file);
		} else {
			// Returns before touching any field, so the constructor's defaults stay in place.
			return;
		}

		// A null result is handled like a missing file.
		if (save_data == null) {
			return;
		}
		// Copies each saved field over the current one, including language and voice, which
		// replace the OS-derived defaults.
		VirtualMouseSpeed = save_data.VirtualMouseSpeed;
		JoypadVertivalSpeed = save_data.JoypadVertivalSpeed;
		JoypadHorizontalSpeed = save_data.JoypadHorizontalSpeed;
		JoyPadVertivalReversal = save_data.JoyPadVertivalReversal;
		JoyPadHorizontalReversal = save_data.JoyPadHorizontalReversal;
		JoyPadVibrationEnable = save_data.JoyPadVibrationEnable;
		language = save_data.language;
		voice = save_data.voice;
		controlSensitivity = save_data.controlSensitivity;
		resolution = save_data.resolution;
		resolutionIndex =save_data. resolutionIndex;
		Display = save_data.Display;
		frameRates  =  save_data.frameRates;
		textureQuality =  save_data.textureQuality;
		antiAliasing = save_data.antiAliasing;
		anisotropicFiltering = save_data.anisotropicFiltering;
		blendWeights = save_data.blendWeights;
		screenEffect = save_data.screenEffect;
		gamma = save_data.gamma;
		dynamicLights = save_data.dynamicLights ;
		shadow = save_data.shadow ;
		charShadow = save_data.charShadow ;
		bloomEffect = save_data.bloomEffect;
		depthOfField = save_data.depthOfField;
		ssao = save_data.ssao ;
		enableMaster = save_data.enableMaster;
		enableEffect = save_data.enableEffect;
		enableBGM = save_data.enableBGM;
		masterVolume = save_data.masterVolume;
		effectVolume = save_data.effectVolume;
		bgmVolume = save_data.bgmVolume;
		disableTutorial = save_data.disableTutorial ;
		disableDialog = save_data.disableDialog;
		prologue = save_data.prologue;
		keyLeft = save_data.keyLeft;
		keyRight = save_data.keyRight;
		 keyForward = save_data.keyForward;
		 keyBackward  = save_data.keyBackward;
		 keyRun = save_data.keyRun;
		 keySelect = save_data.keySelect;
		 keyHide = save_data.keyHide;
		 keyLighter = save_data.keyLighter;
		 keyCancel = save_data.keyCancel;
		 keyMenu = save_data.keyMenu;
		 joypadHor2 = save_data.joypadHor2;
		 joypadVer2 = save_data.joypadVer2;
		 joypadSelect = save_data.joypadSelect;
		 joypadCancel = save_data.joypadCancel;
		 joypadLetter = save_data.joypadLetter;
		 joypadMenu = save_data.joypadMenu;
		 joypadLighter = save_data.joypadLighter;
		 joypadRun = save_data.joypadRun;
		 joypadHide = save_data.joypadHide;
		 joypadMenu2 = save_data.joypadMenu2;
		 FullScreen = save_data.FullScreen;
		
		 // The axis names are restored as saved strings; nothing here checks them against the
		 // defaults.
		 joypadHorizontal = save_data.joypadHorizontal;
		 joypadVertical  = save_data.joypadVertical;
		joypadCrossHorizontal = save_data.joypadCrossHorizontal;
		joypadCrossVertical = save_data.joypadCrossVertical;
		 JoystickAxisTrigger = save_data.JoystickAxisTrigger;
		joypadRightHorizontal = save_data.joypadRightHorizontal;
		joypadRightVertical = save_data.joypadRightVertical;
	}
	
	private void SaveConfigData()
	{
		// A fresh record each call; each of its fields is assigned below, so its own initializers
		// do not reach the file.
		var save_data = new ConfigSaveData();
		save_data.VirtualMouseSpeed = VirtualMouseSpeed;
		save_data.JoypadVertivalSpeed = JoypadVertivalSpeed;
		save_data.JoypadHorizontalSpeed = JoypadHorizontalSpeed;
		save_data.JoyPadVertivalReversal = JoyPadVertivalReversal;
		save_data.JoyPadHorizontalReversal = JoyPadHorizontalReversal;
		save_data.JoyPadVibrationEnable = JoyPadVibrationEnable;
		save_data.language = language;
		save_data.voice = voice;
		save_data.controlSensitivity = controlSensitivity;
		save_data.resolution = resolution;
		save_data.resolutionIndex = resolutionIndex;
		save_data.Display = Display;
		save_data.frameRates  =   frameRates;
		save_data.textureQuality =  textureQuality;
		 save_data.antiAliasing = antiAliasing;
		 save_data.anisotropicFiltering = anisotropicFiltering;
		 save_data.blendWeights = blendWeights;
		 save_data.screenEffect = screenEffect;
		 save_data.gamma = gamma;
		 save_data.dynamicLights = dynamicLights ;
		 save_data.shadow = shadow ;
		 save_data.charShadow  = charShadow ;
		 save_data.bloomEffect = bloomEffect;
		 save_data.depthOfField = depthOfField;
		 save_data.ssao = ssao ;
		 save_data.enableMaster = enableMaster;
		 save_data.enableEffect = enableEffect;
		 save_data.enableBGM = enableBGM;
		 save_data.masterVolume = masterVolume;
		 save_data.effectVolume = effectVolume;
		 save_data.bgmVolume = bgmVolume;
		 save_data.disableTutorial = disableTutorial ;
		 save_data.disableDialog = disableDialog;
		 save_data.prologue = prologue;
		 save_data.keyLeft = keyLeft;
		 save_data.keyRight = keyRight;
		 save_data.keyForward = keyForward;
		 save_data.keyBackward  = keyBackward;
		 save_data.keyRun = keyRun;
		 save_data.keySelect = keySelect;
		 save_data.keyHide = keyHide;
		 save_data.keyLighter = keyLighter;
		 save_data.keyCancel = keyCancel;
		 save_data.keyMenu = keyMenu;
		 save_data.joypadHor2 = joypadHor2;
		 save_data.joypadVer2 = joypadVer2;
		 save_data.joypadSelect = joypadSelect;
		 save_data.joypadCancel = joypadCancel;
		 save_data.joypadLetter = joypadLetter;
		 save_data.joypadMenu = joypadMenu;
		 save_data.joypadLighter = joypadLighter;
		 save_data.joypadRun = joypadRun;
		 save_data.joypadHide = joypadHide;
		 save_data.joypadMenu2 = joypadMenu2;
		 save_data.FullScreen = FullScreen;
		
		 save_data.joypadHorizontal = joypadHorizontal;
		 save_data.joypadVertical  = joypadVertical;
		 save_data.joypadCrossHorizontal = joypadCrossHorizontal;
		 save_data.joypadCrossVertical = joypadCrossVertical;
		 save_data.JoystickAxisTrigger = JoystickAxisTrigger;
		 save_data.joypadRightHorizontal = joypadRightHorizontal;
		 save_data.joypadRightVertical = joypadRightVertical;

		string save_data_file = Application.persistentDataPath + "/config.dat";
		// Written to the same path LoadConfigData reads.
		CommonUtil.BinarySerialize(save_data, save_data_file);

	}
}


/// <summary>
/// Serializable mirror of the saved Config fields; a field renamed or added here must also be
/// handled in LoadConfigData and SaveConfigData.
/// </summary>
[System.Serializable]
public class ConfigSaveData
{
	/// <summary>
	/// Fields without an initializer, such as this one, controlSensitivity and resolution, start at
	/// zero here rather than at Config's defaults.
	/// </summary>
	public float VirtualMouseSpeed;						// カメラ移動速度
	public float JoypadVertivalSpeed;						// ジョイパッドのカメラ移動速度
	public float JoypadHorizontalSpeed;					// ジョイパッドのカメラ移動速度
	public bool JoyPadVertivalReversal;					// ジョイパッドの縦の方向を反転させる
	public bool JoyPadHorizontalReversal;					// ジョイパッドの横の方向を反転させる
	public bool JoyPadVibrationEnable = true;				// ジョイパッド振動
	public int language;
	public int voice;
	public float controlSensitivity;
	public int resolution;
	/// <summary>
	/// Matches the int.MaxValue used by Config and SetDefault.
	/// </summary>
	public int resolutionIndex = int.MaxValue;
	public int Display = 0;
	public int frameRates = 60;
	public int textureQuality;
	public bool antiAliasing = true;
	public int anisotropicFiltering;
	public int blendWeights = 4;
	public bool screenEffect = true;
	public float gamma = 0.5f;
	public bool dynamicLights = true;
	public bool shadow = true;
	public bool charShadow;
	public bool bloomEffect = true;
	public bool depthOfField = true;
	public bool ssao = true;
	public bool enableMaster = true;
	public bool enableEffect = true;
	public bool enableBGM = true;
	public float masterVolume = 1.0f;
	public float effectVolume = 1.0f;
	public float bgmVolume = 1.0f;
	public bool disableTutorial;
	public bool disableDialog = true;
	public bool prologue = true;
	public  int keyLeft = (int)KeyCode.A;
	public  int keyRight = (int)KeyCode.D;
	public  int keyForward = (int)KeyCode.W;
	public int keyBackward = (int)KeyCode.S;
	public int keyRun = (int)KeyCode.LeftShift;
	public int keySelect = (int)KeyCode.Space;
	public int keyHide = (int)KeyCode.LeftControl;
	public int keyLighter = (int)KeyCode.R;
	public int keyCancel = (int)KeyCode.Mouse1;
	public int keyMenu = (int)KeyCode.Tab;
	public int joypadHor2 = 4;
	public int joypadVer2 = 5;
	public int joypadSelect = 330;
	public int joypadCancel = 331;
	public int joypadLetter = 332;
	public int joypadMenu = 337;
	public int joypadLighter = 335;
	public int joypadRun = 334;
	/// <summary>
	/// Gives joypadHide the same 338 that SetDefault assigns.
	/// </summary>
	public int joypadHide = 338;
	public int joypadMenu2 = 336;
	public bool FullScreen = true;
	/// <summary>
	/// Same axis-name defaults as Config and SetDefault.
	/// </summary>
	public string joypadHorizontal = "JoystickAxis1";
	public string joypadVertical= "JoystickAxis2";
	public string joypadCrossHorizontal = "JoystickAxis6";
	public string joypadCrossVertical = "JoystickAxis7";
	public string JoystickAxisTrigger= "JoystickAxis3";
	public string joypadRightHorizontal = "JoystickAxis4";
	public string joypadRightVertical = "JoystickAxis5";

}
