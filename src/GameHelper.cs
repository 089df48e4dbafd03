/*
 * Static helpers shared across the game. They create prefabs, search the scene hierarchy for
 * children, and convert strings to values without throwing. They flatten vectors onto the
 * horizontal plane and map between MapType, scene names, cinema scenes, sprite names and localized
 * labels from Global.stringManager. Input bindings live in Global.config as integers or axis
 * names: SetJoyPadConfig writes them, and GetKey, GetJoypad and GetAxisMouseAndAnalogR read them.
 * CommandParser splits "name=value;" text into Command items, whose values are converted by
 * ToBool, ToInt and ToFloat.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;

/// <summary>
/// いろんな関数集
/// </summary>
public static class GameHelper {
	/// <summary>
	/// プレファブからゲームオブジェクトを生成して返す
	/// </summary>
	/// <param name="prefabName">プレファブ名</param>
	/// <param name="position">生成位置</param>
	/// <param name="rotation">生成向き</param>
	public static GameObject CreateObjectFromPrefab(string prefabName, Vector3 position, Quaternion rotation) {
		// The path is relative to a Resources folder; a missing asset, or one that is not a
		// GameObject, gives null and nothing is instantiated.
		GameObject origin = Resources.Load(prefabName) as GameObject;
		if (origin == null) return null;

		GameObject createdObject = UnityEngine.Object.Instantiate<GameObject>(origin, position, rotation);

		return createdObject;
	}

//-------------------------------------------
// @brief : 指定ゲームオブジェクトの子オブジェクトを再帰的に探索し名前が一致すれば返す。見つからなければ null を返す。見つかった場合は最初に見つけたものを返す。
// @param GameObject gameobject : 子オブジェクトを探索するゲームオブジェクト
// @param string name : 探索対象のオブジェクト名
// @param bool : findInChildren : 再帰的に探索するかどうか
// @return GameObject : 探索したオブジェクトを返す。見つからない場合は null を返す
//-------------------------------------------

	public static GameObject HardFindGameObject(string parent, string name, bool findInChildren) {
		// GameObject.Find only returns active objects, so an inactive parent makes the search fail
		// at once. The parent itself is never compared, only its descendants.
		GameObject gameobject = GameObject.Find(parent);
		if (gameobject == null) return null;

		foreach (Transform childTransform in gameobject.transform) {
			if (childTransform.gameObject.name == name) {
				return childTransform.gameObject;
			} else if (findInChildren == true) {
				// Depth-first: each child's whole subtree is searched before its next sibling, so
				// the first match in that order wins.
				GameObject go = HardFindGameObject(childTransform.gameObject, name, findInChildren);
				if (go != null) return go;
			}
		}

		//探索できなかった
		return null;
	}

	/// <summary>
	/// Same walk as above, starting from an object reference instead of a name lookup; iterating a
	/// Transform also visits inactive children.
	/// </summary>
	public static GameObject HardFindGameObject(GameObject parent, string name, bool findInChildren = true) {
		if (parent == null) return null;

		foreach (Transform childTransform in parent.transform) {
			if (childTransform.gameObject.name == name) {
				return childTransform.gameObject;
			} else if (findInChildren == true) {
				GameObject go = HardFindGameObject(childTransform.gameObject, name, findInChildren);
				if (go != null) return go;
			}
		}

		//探索できなかった
		return null;
	}

//-------------------------------------------
// 汎用的な変換部分
//-------------------------------------------
	public static bool ToBool(string value) {
		// Convert.ToBoolean accepts "true" or "false" in any letter case and turns null into
		// false; text such as "1" or "yes" raises FormatException, which is caught, so the result
		// stays false.
		bool res = false;
		try {
			res = System.Convert.ToBoolean(value);
		} catch (System.FormatException) {
		} catch (System.OverflowException) {
		}
		return res;
	}

	public static int ToInt(string value) {
		int res = 0;
		try {
			// Parses with the current culture; "3.5" fails format and "9999999999" overflows, and
			// both leave the result at 0.
			res = System.Convert.ToInt32(value);
		} catch (System.FormatException) {
		} catch (System.OverflowException) {
		}
		return res;
	}

	public static float ToFloat(string value) {
		float res = 0f;
		try {
			// The invariant culture makes "0.5" parse the same on every system locale; text that
			// does not parse leaves 0.
			res = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		} catch (System.FormatException) {
		} catch (System.OverflowException) {
		}
		return res;
	}

	/// <summary>
	/// Scratch vector used only by NormalizeToPlaneXZ; Vector3 is a struct, so callers receive a
	/// copy, not this field.
	/// </summary>
	private static Vector3 vectorBuffer;
//--------------------------------------------
// @brief : Vector3のY成分をゼロにする
// @param Vector3 vec : 3次元ベクトル
//--------------------------------------------
	public static Vector3 ProjectPlaneXZ(Vector3 vec) {
		vec.y = 0f;
		return vec;
	}

	/// <summary>
	/// Y is dropped before normalizing, so the result is a horizontal unit direction: (3,5,4)
	/// becomes (0.6,0,0.8). A purely vertical vector becomes zero, because Normalize sets a
	/// near-zero vector to zero.
	/// </summary>
	public static Vector3 NormalizeToPlaneXZ(Vector3 vec) {
		vectorBuffer = vec;
		vectorBuffer.y = 0.0f;
		vectorBuffer.Normalize();
		return vectorBuffer;
	}

	/// <summary>
	/// Squared horizontal length with no square root, for cheap distance comparisons: (3,5,4) gives
	/// 25.
	/// </summary>
	public static float SqrMagnitudePlaneXZ(Vector3 vec) {
		return vec.x * vec.x + vec.z * vec.z;
	}

	/// <summary>
	/// Wraps eventAction in a new Entry and appends it; existing entries stay, so calling this
	/// twice for the same event makes it fire twice.
	/// </summary>
	public static void AddEventTriggerListener(UnityEngine.EventSystems.EventTrigger eventTrigger, UnityEngine.EventSystems.EventTriggerType eventTriggerType, UnityEngine.Events.UnityAction<BaseEventData> eventAction) {
		UnityEngine.EventSystems.EventTrigger.TriggerEvent triggerEvent = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
		triggerEvent.AddListener ((eventData) => {eventAction.Invoke(eventData); });

		UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry() {
			callback = (UnityEngine.EventSystems.EventTrigger.TriggerEvent)triggerEvent,
			eventID = eventTriggerType
		};

		eventTrigger.triggers.Add(entry);
	}

	/// <summary>
	/// マップの文字列名を返す(メニュー画面などに使う)
	/// </summary>
	/// <returns>The map type string.</returns>
	/// <param name="mapType">Map type.</param>
	public static string GetMapTypeString(MapType mapType) {
		// Maps with no case here, such as None, Openning and Intro, get an empty string.
		string resString;
		switch (mapType) {
		case MapType.MainBuilding1:
			resString = Global.stringManager.GetString("MAP_MAINBUILDING1");
			break;
		case MapType.MainBuilding2:
			resString = Global.stringManager.GetString("MAP_MAINBUILDING2");
			break;
		case MapType.NewBuilding:
			resString = Global.stringManager.GetString("MAP_NEWBUILDING");
			break;
		case MapType.Hall:
			resString = Global.stringManager.GetString("MAP_HALL");
			break;
		case MapType.Maze:
			resString = Global.stringManager.GetString("MAP_MAZE");
			break;
		case MapType.Ceramic:
			resString = Global.stringManager.GetString("MAP_CERAMIC");
			break;
		case MapType.Ending:
			resString = Global.stringManager.GetString("UI_CHECKPOINT_ENDING");
			break;
		default:
			resString = string.Empty;
			break;
		}
		return resString;
	}

    /// <summary>
    /// 現在のマップタイプをゲームオブジェクトから判断して返す
    /// </summary>
    /// <returns>The current map I.</returns>
    public static MapType GetCurrentMapID() {
        // Checks root objects in this order; a leading "/" makes Find match only root objects, so
        // if several exist, the earliest in the chain decides.
        if (GameObject.Find("/MainBuilding1") != null) {
            return MapType.MainBuilding1;
        } else if (GameObject.Find("/MainBuilding2") != null) {
            return MapType.MainBuilding2;
        } else if (GameObject.Find("/NewBuilding") != null) {
            return MapType.NewBuilding;
        } else if (GameObject.Find("/Hall") != null) {
            return MapType.Hall;
        } else if (GameObject.Find("/Maze") != null) {
            return MapType.Maze;
        } else if (GameObject.Find("/Ceramic") != null) {
            return MapType.Ceramic;
        } else if (GameObject.Find("/Openning") != null) {
            // These three cases store the map in Global.playerInfo.mapID rather than returning it,
            // and the method then returns MapType.None.
            Global.playerInfo.mapID = MapType.Openning;
        } else if (GameObject.Find("/Intro") != null) {
            Global.playerInfo.mapID = MapType.Intro;
        } else if (GameObject.Find("/Ending") != null) {
            Global.playerInfo.mapID = MapType.Ending;
        }

        return MapType.None;
    }

    /// <summary>
    /// マップタイプからシーン名を取得する
    /// </summary>
    /// <returns>シーン名</returns>
    /// <param name="mapType">Map type.</param>
    public static string GetMapSceneName(MapType mapType) {
		// Inverse of GetMapSceneID; the two tables must list the same pairs. Unlisted maps give an
		// empty string.
		switch (mapType) {
		case MapType.MainBuilding1:
			return "SceneMainBuilding1";
		case MapType.MainBuilding2:
			return "SceneMainBuilding2";
		case MapType.NewBuilding:
			return "SceneNewBuilding";
		case MapType.Hall:
			return "SceneHall";
		case MapType.Maze:
			return "SceneMaze";
		case MapType.Ceramic:
			return "SceneCeramic";
		case MapType.Ending:
			return "WhiteDayEndingScene";
		}

		return string.Empty;
	}

    /// <summary>
    /// シーン名からマップタイプを取得
    /// </summary>
    /// <returns>The map type.</returns>
    /// <param name="name">Name.</param>
    public static MapType GetMapSceneID(string mapName) {
		// Exact, case-sensitive match against the names from GetMapSceneName; anything else gives
		// MapType.None.
		if (mapName == "SceneMainBuilding1") {
			return MapType.MainBuilding1;
		} else if (mapName == "SceneMainBuilding2") {
			return MapType.MainBuilding2;
		} else if (mapName == "SceneNewBuilding") {
			return MapType.NewBuilding;
		} else if (mapName == "SceneHall") {
			return MapType.Hall;
		} else if (mapName == "SceneMaze") {
			return MapType.Maze;
		} else if (mapName == "SceneCeramic") {
			return MapType.Ceramic;
		} else if (mapName == "WhiteDayEndingScene") {
			return MapType.Ending;
		}
		return MapType.None;
    }

    /// <summary>
    /// シネマシーン名を取得する
    /// </summary>
    /// <returns>The cinema scene.</returns>
    /// <param name="mapType">Map type.</param>
    public static string GetCinemaSceneName(MapType mapType) {
		// Unlike GetMapSceneName, unlisted maps give null, not an empty string.
		switch (mapType) {
		case MapType.MainBuilding1:
			return "CinemaMainBuilding1";
		case MapType.MainBuilding2:
			return "CinemaMainBuilding2";
		case MapType.NewBuilding:
			return "CinemaNewBuilding";
		case MapType.Hall:
			return "CinemaHall";
		case MapType.Maze:
			return "CinemaMaze";
		case MapType.Ceramic:
			return "CinemaSchoolBack";
		case MapType.Ending:
			return "CinemaSchoolNight";
		}

		return null;
	}

    /// <summary>
    /// ゴーストの種類を GhostType から取得する
    /// </summary>
    /// <returns>GhostType.None = 存在しない /  上記以外 = 見つかった種類</returns>
    /// <param name="ghostName">Ghost name.</param>
    public static GhostType GetGhostIndex(string ghostName) {
        // Compares the name of each GhostType value from 0 to 20, case-sensitively, so values
        // outside that range are never found.
        for (int i = 0; i < 21; ++i) {
            if (ghostName == Enum.GetName(typeof(GhostType), i)) {
                return (GhostType)i;
            }
        }

        return GhostType.None;
    }

    /// <summary>
    /// 現在のフロアを返す
    /// </summary>
    /// <param name="position">プレイヤーのポジション</param>
    public static int GetCurrentFloor(Vector3 position) {
        // Floors are 3 units apart with a 0.1 margin: y above 8.9 gives 4, above 5.9 gives 3,
        // above 2.9 gives 2, above -10 gives 1, and anything lower gives 0. For example, y = 6.0
        // gives 3, and y = 8.9 exactly still gives 3 because the tests are strict.
        if (position.y > (3f * 3f - 0.1f)) {
            //現在4階
            return 4;
        } else if (position.y > (2f * 3f - 0.1f)) {
            //現在3階
            return 3;
        } else if (position.y > (1f * 3f - 0.1f)) {
            //現在2階
            return 2;
        } else if (position.y > -10f) {
            //現在1階
            return 1;
        } else {   
            //現在0階
            return 0;
        }
    }

    public static float Pow2(float val) {
        return val * val;
    }

    /// <summary>
    /// Squares the value but keeps its sign: -0.5 gives -0.25.
    /// </summary>
    public static float Pow2Sign(float val) {
        return val * val * Mathf.Sign(val);
    }

    public static float Pow3(float val) {
        return val * val * val;
    }

    /// <summary>
    /// すべてのRootゲームオブジェクトを返す
    /// </summary>
    /// <returns>The root objects.</returns>
    public static GameObject[] GetRootObjects() {
		// FindObjectsOfType returns only active objects, so inactive roots are left out; the order
		// of the result is not fixed.
		List<GameObject> goList = new List<GameObject>();
		foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			if (transform.parent == null) goList.Add(transform.gameObject);
		}
		return goList.ToArray();
	}

	/// <summary>
	/// Gets the scenario sprite string.
	/// </summary>
	/// <returns>The scenario sprite string.</returns>
	/// <param name="mapType">Map type.</param>
	public static string GetScenarioSpriteString(MapType mapType) {
		// The sprite index runs one ahead of the map order, with None as Map1. Other maps return a
		// localized "unknown" text, not a sprite name.
		switch (mapType) {
		case MapType.None:
			return "ImgSaveSlotMap1";
		case MapType.MainBuilding1:
			return "ImgSaveSlotMap2";
		case MapType.MainBuilding2:
			return "ImgSaveSlotMap3";
		case MapType.NewBuilding:
			return "ImgSaveSlotMap4";
		default:
			return Global.stringManager.GetString("unknown");
		}
	}

	/// <summary>
	/// 難易度を文字列に変換して返す
	/// </summary>
	/// <returns>The level string.</returns>
	/// <param name="level">Level.</param>
	public static string GetLevelString(LevelofDifficulty level) {
		// Each difficulty maps to its own localized key; any other value gives the localized
		// "unknown" text.
		switch (level) {
		case LevelofDifficulty.VeryEasy:
			return Global.stringManager.GetString("VERY_EASY");
		case LevelofDifficulty.Easy:
			return Global.stringManager.GetString("EASY");
		case LevelofDifficulty.Normal:
			return Global.stringManager.GetString("NORMAL");
		case LevelofDifficulty.Hard:
			return Global.stringManager.GetString("HARD");
		case LevelofDifficulty.VeryHard:
			return Global.stringManager.GetString("VERY_HARD");
		default:
			return Global.stringManager.GetString("unknown");
		}
	}

	/// <summary>
	/// ゲームの stomeConfigLoad 用
	/// キーボードの入力を取得
	/// </summary>
	/// <returns>The key down.</returns>
	/// <param name="num">Number.</param>
	public static bool GetKey(int num) {
		// A binding of 0 means unbound. Values of 323 or more read mouse button num-323, so 323 is
		// button 0 and 324 is button 1; lower values are KeyCodes.
		if(num == 0) return false;

		KeyCode nums = (KeyCode)num;
		if (num >= 323) {
			return Input.GetMouseButton(num-323);
		} else {
			return Input.GetKey(nums );
		}
	}

	/// <summary>
	/// Same mapping as GetKey, but true only on the frame the key or button goes down.
	/// </summary>
	public static bool GetKeyDown(int num) {
		if(num == 0) return false;

		KeyCode nums = (KeyCode)num;
		
		if (num >= 323) {
			return Input.GetMouseButtonDown(num-323);
		} else {
			return Input.GetKeyDown(nums );
		}
	}

	/// <summary>
	/// Same mapping as GetKey, but true only on the frame of release.
	/// </summary>
	public static bool GetKeyUp(int num) {
		if(num == 0) return false;

		KeyCode nums = (KeyCode)num;
		if (num >= 323) {
			return Input.GetMouseButtonUp(num-323);
		} else {
			return Input.GetKeyUp(nums );
		}
	}

	/// <summary>
	/// 左スティック限定
	/// </summary>
	/// <returns><c>true</c>, if joypad was gotten, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public static bool GetJoypad(int num) {
		// 330 and above are joystick button KeyCodes. A positive value below 330 names an axis
		// that must pass 0.9, and a negative one names the same axis below -0.9: 2 reads
		// "JoystickAxis2" above 0.9, and -2 reads it below -0.9.
		if (num == 0) {
			return false;
		} else if (num >= 330) {
			return Input.GetKey((KeyCode)num);
		} else if (num > 0) {
			return Input.GetAxis("JoystickAxis" + num) > 0.9f;
		} else {
			return Input.GetAxis("JoystickAxis" + -num) < -0.9f;
		}
	}

	public static bool GetJoypadDown(int num) {
		// Only button bindings have a press edge; unbound and axis bindings always give false
		// here.
		if (num < 330) {
			return false;
		}
		return Input.GetKeyDown((KeyCode)num);
	}



	//+++++++++++++++++++++++++++++++++++++++++
	// @brief : コマンドパレーサー(仮)
	// @param string command : ”ダメージ＝9;動いちゃダメ＝true;”
	// @return Command (Struct) : Commandクラス、対象項目を上記で参照すると
	//	"ダメージ"に"9"、”動いちゃダメ”に "true"が格納されているので
	//　各値を取得する GetValueBool などを使い bool で取得
	//+++++++++++++++++++++++++++++++++++++++++
	public static Command[] CommandParser(string command) {
		// Null or empty input returns null, not an empty array.
		if (string.IsNullOrEmpty(command)) return null;
		List<Command> commandList = new List<Command>();

		//命令用
		string commandStart = string.Empty;
		string commandMop = string.Empty;
		int preCommand = 0;
		int currentCommand = 0;
		while (true) {
			// Each pass finds the next '=' and then the next ';', trimming the text before and
			// between them. "a=1; b = true;" gives ("a","1") and ("b","true"). A last pair with no
			// ';' is dropped, so "a=1;b=2" yields only a.
			if (preCommand >= command.Length) break;

			//イコールを探す
			currentCommand = command.IndexOf("=", preCommand);
			//無かったら終了
			if(currentCommand < 0) break;

			//Start取得
			commandStart = command.Substring(preCommand, currentCommand - preCommand).Trim();
			//探し位置移動
			preCommand = currentCommand+1;

			//セミコロンを探す
			currentCommand = command.IndexOf(";", preCommand);
			//無かったら終了
			if(currentCommand < 0) break;
			//Mop取得
			commandMop =  command.Substring(preCommand, currentCommand - preCommand).Trim();
			//探し位置移動
			preCommand = currentCommand+1;
			
			commandList.Add(new Command(commandStart, commandMop));
		}

		// Input with no complete pair also returns null.
		if (commandList.Count == 0) return null;
		return commandList.ToArray();
	}

	/// <summary>
	/// 指定カメラがシーンビューのカメラかどうか
	/// </summary>
	/// <returns><c>true</c> : シーンビュー  <c>false</c> : ゲームビュー.</returns>
	/// <param name="camera">カメラ</param>
	public static bool IsSceneViewCamera(Camera camera) {
		// Always false, so every camera is treated as a game-view camera.
		return false;
	}

	/// <summary>
	/// ゲームパッド設定情報をセットする
	/// </summary>
	/// <param name="_ivalue">Ivalue.</param>
	public static void SetJoyPadConfig(int _ivalue) {
		// Option 2 clears every button binding to 0, which GetJoypad and the key readers treat as
		// unbound, and sets each axis name to "Empty"; any other value loads the default layout.
		if (_ivalue == 2) {
			Global.config.joypadSelect = 0;
			Global.config.joypadCancel = 0;

			Global.config.joypadLetter = 0;
			Global.config.joypadMenu = 0;
			Global.config.joypadLighter = 0;
			Global.config.joypadRun = 0;
			Global.config.joypadMenu2 = 0;

			//クロスボタン
			Global.config.joypadHorizontal = "Empty";
			Global.config.joypadVertical = "Empty";
			Global.config.joypadCrossHorizontal = "Empty";
			Global.config.joypadCrossVertical = "Empty";
			Global.config.JoystickAxisTrigger = "Empty";
			Global.config.joypadRightHorizontal = "Empty";
			Global.config.joypadRightVertical = "Empty";
		} else {
			// 330 is JoystickButton0 in KeyCode, so these bind buttons 0 through 7.
			Global.config.joypadSelect = 330;
			Global.config.joypadCancel = 331;

			Global.config.joypadLetter = 332;
			Global.config.joypadMenu = 337;
			Global.config.joypadLighter = 335;
			Global.config.joypadRun = 334;
			Global.config.joypadMenu2 = 336; 

			//クロスボタン
			Global.config.joypadHorizontal = "JoystickAxis1";
			Global.config.joypadVertical = "JoystickAxis2";
			Global.config.joypadCrossHorizontal = "JoystickAxis6";
			Global.config.joypadCrossVertical = "JoystickAxis7";
			Global.config.JoystickAxisTrigger = "JoystickAxis3";
			Global.config.joypadRightHorizontal = "JoystickAxis4";
			Global.config.joypadRightVertical = "JoystickAxis5";
		}
	}	

	/// <summary>
	/// 右アナログスティックとマウスの移動量を取得
	/// </summary>
	/// <returns>移動量</returns>
	public static Vector2 GetAxisMouseAndAnalogR() {
		// ゲーム固有の設定
		float JoysticHuriX = 0.0f;
		float JoysticHuriY = 0.0f;
		
		// The horizontal value is negated unless reversal is on, while the vertical value is
		// negated only when reversal is on.
		JoysticHuriX = Global.config.JoyPadHorizontalReversal ? Input.GetAxis(Global.config.joypadRightHorizontal) : -Input.GetAxis(Global.config.joypadRightHorizontal);
		JoysticHuriY = Global.config.JoyPadVertivalReversal ? -Input.GetAxis(Global.config.joypadRightVertical) : Input.GetAxis(Global.config.joypadRightVertical);
		
		// 右アナログスティックの入力がなければマウスの入力を代わりにとる
		if (JoysticHuriX == 0.0f && JoysticHuriY == 0.0f) {
			float inputMx = Mathf.Clamp(Input.GetAxis("Mouse X"), -1f, 1);
			float inputMy = Mathf.Clamp(Input.GetAxis("Mouse Y"), -1f, 1);
			
			JoysticHuriX = Global.config.JoyPadHorizontalReversal ? inputMx : -inputMx;
			JoysticHuriY = Global.config.JoyPadVertivalReversal ? inputMy : -inputMy;
		}

		// カスタマイズ可能な移動スピード（xyのスピードの違いを実装）
		JoysticHuriX *= Global.config.JoypadHorizontalSpeed;
		JoysticHuriY *= Global.config.JoypadVertivalSpeed;

		return new Vector2(JoysticHuriX, JoysticHuriY);
	}	
}
