/*
 * Drives the new-game difficulty menu. On enable it hides the detail panel and rebuilds the list,
 * locking the very hard entry until the account has cleared hard. Selecting an entry fills the
 * name and description from the string table, shows or hides the autosave notice, and fades in the
 * detail panel. Submitting starts a game at list index plus one. Cancel first closes the detail
 * panel and rebuilds the list; a second cancel leaves for the main menu, which OnDisable also
 * restores.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyNewGameBehaviour : MonoBehaviour
{
    public LobbyBehaviour lobby;
    public WCanvasGroupCrossFader fader;
    public MenuListGroup menuListGroup;
    public WCanvasGroupCrossFader difficultySelectPanel;
    public Text difficultyNameText;
    public Text difficultyDescText;
    public Text ContinueDeleteDesc;

    public GameObject enterTheGame;
    public GameObject Locker;

    /// <summary>
    /// Holds the lock on the very hard entry so OnEnterGame can refuse that level on its own, apart
    /// from the list's interactivity.
    /// </summary>
    bool mLockVeryHard;

    void OnEnable()
    {
        if (difficultySelectPanel != null)
        {
            difficultySelectPanel.gameObject.SetActive(false);
        }

        InitMenuList();
    }
    void OnDisable()
    {
        if (lobby)
        {
            if (lobby.panelBackgroundFader != null)
                lobby.panelBackgroundFader.FadeOut();

            lobby.FadeInMainMenu();
        }
    }

    void InitMenuList()
    {
        menuListGroup.SetInteractive(true);

        bool isAvailable = Singleton<AccountManager>.Instance.IsHardLevelClear();

        Locker.SetActive(!isAvailable);

        mLockVeryHard = !isAvailable;
        
        // Init must run before the line below so selectAbles is filled. Its count picks the gated
        // entry as the second-to-last one: with six entries, index 4 is gated, the same index
        // OnEnterGame blocks as level 5.
        menuListGroup.Init();

        menuListGroup.SetInteractive(menuListGroup.selectAbles.Count- 2, isAvailable);
    }

    public void OnSelectLevel(int level)
    {
        UpdateDetail(level);
    }

    /// <summary>
    /// level is a zero-based index into both key arrays, so it must be 0 to 4; any other value
    /// throws.
    /// </summary>
    void UpdateDetail(int level)
    {
        string[] levelNames = {
            "LEVEL_VERY_EASY",
            "LEVEL_EASY",
            "LEVEL_NORMAL",
            "LEVEL_HARD",
            "LEVEL_VERY_HARD"
        };

        string[] descs = {
            "LEVEL_VERY_EASY_DESC", 
            "LEVEL_EASY_DESC", 
            "LEVEL_NORMAL_DESC", 
            "LEVEL_HARD_DESC", 
            "LEVEL_VERY_HARD_DESC"
        };

        // update ui
        if (difficultyNameText != null)
        {
            difficultyNameText.text = Global.stringManager.GetString(levelNames[level]);
        }

        if (difficultyDescText != null)
        {
            difficultyDescText.text = Global.stringManager.GetString(descs[level]);
        }

        // Any autosave status other than NotExist shows the UI_LOBBY_CONTINUE_DELETE_DESC notice;
        // otherwise the notice is hidden.
        SaveAndLoadManager.SaveFileStatus saveFileStatus = SaveAndLoadManager.ExistAutoSaveFile();
        if (saveFileStatus != SaveAndLoadManager.SaveFileStatus.NotExist)
        {
            ContinueDeleteDesc.text = Global.stringManager.GetString("UI_LOBBY_CONTINUE_DELETE_DESC");
            ContinueDeleteDesc.gameObject.SetActive(true);
        }
        else
        {
            ContinueDeleteDesc.gameObject.SetActive(false);
        }

        if (difficultySelectPanel != null)
        {
            // Switching an already visible panel off and on fires its OnDisable and OnEnable
            // again, so a new selection replays its appearance.
            if (difficultySelectPanel.gameObject.activeInHierarchy)
            {
                // 재활성화.
                difficultySelectPanel.gameObject.SetActive(false);
                difficultySelectPanel.gameObject.SetActive(true);
            }
            else
            {
                difficultySelectPanel.FadeIn();
            }
        }

        if (lobby.panelBackgroundFader != null)
        {
            lobby.panelBackgroundFader.FadeIn();
        }
    }

    public void OnEnterGame()
    {
        // SubmitIndex is zero-based while the difficulty value starts at one, so index 4 is level
        // 5, the locked level. A blocked submit does nothing.
        if (mLockVeryHard && menuListGroup.SubmitIndex + 1 == 5)
        {
            return;
        }

        if (lobby != null)
        {
			var level = (LevelofDifficulty)(menuListGroup.SubmitIndex + 1);
			lobby.StartNewGame(level);
        }
    }

    void OnInputEvent(InputEventMessage msg)
    {
        InputEventType type = msg.type;

        switch (type)
        {
        case InputEventType.Cancel:
            
            WGUI.PlaySound("button_click2");

            OnBack();
            msg.proceed = true;

            break;
        }
    }

    public void OnBack()
    {
        if (fader != null && fader.isBusy)
        {
            return;
        }

        // When the detail panel is hidden, cancel leaves the whole screen. When it is visible,
        // only the panel closes and the list becomes interactive again.
        if (!difficultySelectPanel.gameObject.activeInHierarchy)
        {
            if (fader != null)
            {
                fader.FadeOut();
            }

            if (lobby.panelBackgroundFader != null)
            {
                lobby.panelBackgroundFader.FadeOut();
            }

            lobby.FadeInMainMenu();
        }
        else
        {
            if (difficultySelectPanel != null)
            {
                difficultySelectPanel.FadeOut();
            }

            if (lobby.panelBackgroundFader != null)
            {
                lobby.panelBackgroundFader.FadeOut();
            }

            InitMenuList();
        }
    }
}
