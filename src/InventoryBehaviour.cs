/*
 * The in-game inventory: the shell on the UI canvas that holds the main menu bar and the pages
 * (backpack, mail or diary, tutorials, system). It pauses the game while open. Opened from the
 * menu it shows the main menu bar, whose Submit (menuSubmitCallback) opens the chosen page; a page
 * closes back to the menu bar on Cancel. Opened directly on a page (DirectInventoryOpened, when a
 * new item or document is shown), the page leaves Cancel unhandled. A Menu input, or a Cancel no
 * page or popup took, closes the inventory. The system page asks it for the quit popup, whose OK
 * returns to the lobby.
 */
using UnityEngine;

public class InventoryBehaviour : MonoBehaviour
{
	public InventoryMenu mainMenu;

	/// <summary>
	/// The page behaviours in menu order; each sits on a container object that opens and closes
	/// with it.
	/// </summary>
	public MonoBehaviour[] pages;

	public InventoryQuitPopup quitPopup;

	/// <summary> True while the inventory was opened on a page rather than from the menu. </summary>
	[HideInInspector]
	public bool DirectInventoryOpened;

	float timeScale = 1.0f;

	void Awake()
	{
		if (mainMenu != null)
			mainMenu.menuSubmitCallback.AddListener(OpenPage);
		if (quitPopup != null)
			quitPopup.settingCallback.AddListener(OnQuitPopup);
		foreach (MonoBehaviour page in pages)
		{
			InventoryMenuBehaviour menuPage = page as InventoryMenuBehaviour;
			if (menuPage != null)
			{
				menuPage.inventory = this;
				menuPage.OnInitialize();
			}
		}
	}

	void OnEnable()
	{
		timeScale = Time.timeScale;
		Time.timeScale = 0.0f;

		if (!DirectInventoryOpened)
		{
			ClosePages();
			ActiveMainMenu(true);
		}
	}

	void OnDisable()
	{
		Time.timeScale = timeScale;
		DirectInventoryOpened = false;
		if (quitPopup != null)
			quitPopup.gameObject.SetActive(false);
	}

	/// <summary> Shows or hides the main menu bar. </summary>
	public void ActiveMainMenu(bool active)
	{
		if (mainMenu != null)
			mainMenu.gameObject.SetActive(active);
	}

	/// <summary> menuSubmitCallback: opens page index in place of the main menu bar. </summary>
	void OpenPage(int index)
	{
		if (index < 0 || index >= pages.Length || pages[index] == null)
			return;
		ActiveMainMenu(false);
		pages[index].transform.parent.gameObject.SetActive(true);
		pages[index].gameObject.SetActive(true);
	}

	void ClosePages()
	{
		foreach (MonoBehaviour page in pages)
		{
			if (page == null)
				continue;
			page.gameObject.SetActive(false);
			page.transform.parent.gameObject.SetActive(false);
		}
	}

	public void OpenQuitPopup()
	{
		quitPopup.gameObject.SetActive(true);
	}

	/// <summary> The quit popup's answer: OK leaves the game for the lobby. </summary>
	void OnQuitPopup(bool ok)
	{
		if (!ok)
			return;
		gameObject.SetActive(false);
		ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneLobbyLoader", false));
	}

	/// <summary> Called after the language changed (the event is unused and may be null). </summary>
	public void LanguageChange(EventObject e)
	{
		foreach (WText text in GetComponentsInChildren<WText>(true))
			text.StringTranslation();
		foreach (WButton button in GetComponentsInChildren<WButton>(true))
			button.WButtonTranslation();
		EventDispatcher.Dispatch(new EventObject(EventDispatchType.LANGUAGE_CHANGE));
	}

	void OnInputEvent(InputEventMessage msg)
	{
		switch (msg.type)
		{
		case InputEventType.Menu:
		case InputEventType.Cancel:
			msg.proceed = true;
			gameObject.SetActive(false);
			break;
		}
	}
}
