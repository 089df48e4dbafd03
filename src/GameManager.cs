/*
 * Controls the game scene, on the root object "GameManager". It holds the scene's player, interface,
 * cameras and characters for the rest of the game code (GameManager.instance), marks the end of
 * loading (isLoadingComplete, set when LevelLoader calls OnLoadingCompleted), and keeps the active
 * view in currentCamera. It changes the player's breath and the guards' aggro, adds and removes
 * items, mails and documents (opening the inventory on the new entry when asked), starts QTEs,
 * switches to the cinema cameras, plays cinema takes and reloads the autosave after a death. Once
 * loading is complete, each frame adds to the player's play time.
 */
using UnityEngine;

public class GameManager : SceneManager
{
	/// <summary>
	/// Scripted QTEs; each starts the QTE panel prompt of the same number.
	/// </summary>
	public enum QTE
	{
		None,
		PressLeft,
		PressRight,
		PressForward,
		PressBackward,
		Pounding,
	}

	public static GameManager instance;
	public static bool isLoadingComplete;
	/// <summary>
	/// The camera the player looks through: the main, point or cinema camera.
	/// </summary>
	public static Camera currentCamera;

	public PlayerBehaviour player;
	public GameInterface UI;
	public MainCameraBehaviour mainCamera;
	public PointCameraBehaviour pointCamera;
	public ItemRendererBehaviour itemRenderer;
	public MouseIcon mouse;

	public Camera cinemaCamera;
	public Camera cinemaCamera1;
	public Camera cinemaCamera2;
	public GameObject cinemaAssets;

	public SecurityGuardBehaviour dalSu;
	public SecurityGuardBehaviour bonGu;
	public CharacterBehaviour soYoung;
	public SungABehaviour sungA;
	public CharacterBehaviour jiHyeon;
	public CharacterBehaviour minJi;
	public CharacterBehaviour heeMin;
	public WomanHeadBehaviour womanHead;

	[HideInInspector]
	public bool isCinemaState;
	[HideInInspector]
	public bool isCinemaPlaying;
	[HideInInspector]
	public bool isSaveEnable = true;
	/// <summary>
	/// While set, the input module passes no input on; InputPressCheck clears it once every key
	/// and button is released, so a key held through a load does nothing afterwards.
	/// </summary>
	[HideInInspector]
	public bool inputPress;
	[HideInInspector]
	public QTE currentQTE;

	/// <summary>
	/// QTE time limit in seconds and presses needed for Pounding.
	/// </summary>
	public float qteTime = 3.0f;
	public int qtePounding = 10;

	EventTriggerMessage currentTake;

	void Awake()
	{
		Global.Create();
		instance = this;
		isLoadingComplete = false;
		if (mainCamera != null)
			currentCamera = mainCamera.camera;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
			isLoadingComplete = false;
			currentCamera = null;
		}
	}

	void Update()
	{
		if (isLoadingComplete)
			Global.playerInfo.playTime += Time.deltaTime;
	}

	public override void OnLoadingCompleted()
	{
		isLoadingComplete = true;
		inputPress = true;
	}

	public void UpdateBreath(float amount)
	{
		PlayerInfo info = Global.playerInfo;
		info.breath = Mathf.Clamp(info.breath + amount, 0.0f, 100.0f);
		// Out of breath at empty, and only breathing again when full.
		if (info.breath <= 0.0f)
			info.breathless = true;
		else if (info.breath >= 100.0f)
			info.breathless = false;
	}

	public void UpdateAggroSpawnPoint(float amount)
	{
		Global.playerInfo.aggroSpawnPoint = Mathf.Max(Global.playerInfo.aggroSpawnPoint + amount, 0.0f);
	}

	public void AddItem(int itemID, int quantity, bool show, bool silence)
	{
		Global.playerInfo.AddItem(itemID, quantity);
		if (!silence)
			Global.soundManager.PlayAudioUI("get_item", string.Empty);
		if (show)
		{
			InventoryBackpackBehaviour backpack = UI.inventory.GetComponentInChildren<InventoryBackpackBehaviour>(true);
			backpack.ShowLastItem(itemID);
			OpenInventory(backpack);
		}
	}

	public void RemoveItem(int itemID, int quantity)
	{
		Global.playerInfo.RemoveItem(itemID, quantity);
	}

	public void AddMail(int id)
	{
		Global.playerInfo.AddMail(id);
		UI.inventory.GetComponentInChildren<InventoryMailBehaviour>(true).ShowLastItem();
	}

	/// <summary>
	/// Documents are read on the mail page.
	/// </summary>
	public void AddDocument(int id, bool show)
	{
		Global.playerInfo.AddDocument(id);
		if (show)
		{
			InventoryMailBehaviour mail = UI.inventory.GetComponentInChildren<InventoryMailBehaviour>(true);
			mail.ShowLastItem();
			OpenInventory(mail);
		}
	}

	void OpenInventory(MonoBehaviour page)
	{
		UI.inventory.DirectInventoryOpened = true;
		UI.inventory.gameObject.SetActive(true);
		UI.inventory.ActiveMainMenu(false);
		page.transform.parent.gameObject.SetActive(true);
		page.gameObject.SetActive(true);
	}

	public void StartQTE(QTE qte)
	{
		currentQTE = qte;
		UI.qtePanel.gameObject.SetActive(true);
		UI.qtePanel.OnStartQTE((QteEventBehaviour.Type)qte, qteTime, qtePounding, OnQTEResult);
	}

	void OnQTEResult(bool success)
	{
		Utils.WDLogger.Log("QTE " + currentQTE + (success ? " succeeded" : " failed"));
	}

	/// <summary>
	/// Ends the running QTE as failed.
	/// </summary>
	public void FailJiMinQTE()
	{
		UI.qtePanel.OnStartQTE(QteEventBehaviour.Type.None, 0.0f, 0, null);
	}

	/// <summary>
	/// After a death: loads the last autosave and loads the game scene again.
	/// </summary>
	public void ReloadAutoSave()
	{
		SaveAndLoadManager.Load(int.MaxValue, ReloadAutoSaveCallback);
	}

	void ReloadAutoSaveCallback(bool isSuccess, params object[] list)
	{
		isLoadingComplete = false;
		ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneGame"));
	}

	public void InputPressCheck()
	{
		if (!Input.anyKey)
			inputPress = false;
	}

	/// <summary>
	/// A cut scene's set-up: each command names an object of the loaded scenes, hidden or not, and
	/// whether it is shown.
	/// </summary>
	public void ParseCommand(Command[] commands)
	{
		if (commands == null)
			return;
		foreach (Command command in commands)
		{
			GameObject target = GameObject.Find(command.command) ?? FindInactive(command.command);
			if (target == null)
			{
				Utils.WDLogger.LogWarning("Command target not found : " + command.command);
				continue;
			}
			target.SetActive(command.GetValueBool());
		}
	}

	/// <summary>
	/// GameObject.Find sees only active objects; this walks every loaded scene, inactive ones included.
	/// </summary>
	static GameObject FindInactive(string name)
	{
		for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
		{
			UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(i);
			if (!scene.isLoaded)
				continue;
			foreach (GameObject root in scene.GetRootGameObjects())
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
					if (t.name == name)
						return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Switches between the cinema cameras and the main camera; leaving ends the cinema state.
	/// </summary>
	public void CinemaCameraEnableMessage(bool enable)
	{
		foreach (Camera camera in new Camera[] { cinemaCamera, cinemaCamera1, cinemaCamera2 })
		{
			if (camera != null)
				camera.enabled = enable;
		}
		mainCamera.camera.enabled = !enable;
		currentCamera = enable && cinemaCamera != null ? cinemaCamera : mainCamera.camera;
		if (!enable)
			isCinemaState = false;
	}

	/// <summary>
	/// Plays the take named by msg.strParam; msg.result stays ResultNone until the take ends.
	/// </summary>
	public void PlayCinemaTake(EventTriggerMessage msg)
	{
		currentTake = msg;
		isCinemaPlaying = true;
		GOCinemaTimeline.Play(msg.strParam, false);
	}

	/// <summary>
	/// Called when the playing take ends, with the branch the trigger goes on with.
	/// </summary>
	public void EndCinemaTake(int result)
	{
		isCinemaPlaying = false;
		if (currentTake != null)
			currentTake.result = result;
		currentTake = null;
	}

	public void SkipCurrentCinemaTake()
	{
		if (isCinemaPlaying)
		{
			GOCinemaTimeline.Stop();
			EndCinemaTake(EventTriggerMessage.ResultOK);
		}
	}
}
