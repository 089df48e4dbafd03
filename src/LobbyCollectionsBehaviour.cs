/*
 * Prepares this page's list on enable and, on cancel, fades it out and restores the main menu; the
 * shared CurrentPage tells which page came before.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyCollectionsBehaviour : MonoBehaviour
{
    public LobbyBehaviour lobby;
    public MenuListGroup menuListGroup;
    public WCanvasGroupCrossFader fader;

    private void OnEnable()
    {
        InitMenuList();
        // Set after InitMenuList, which must still see the previous page.
        LobbyBehaviour.CurrentPage = this;
    }

    private void InitMenuList()
    {
        // Only arriving from the lobby resets selection to the first entry.
        if (LobbyBehaviour.CurrentPage.GetType() == typeof(LobbyBehaviour))
        {
            menuListGroup.currentSelectIndex = 0;
            menuListGroup.Init();
        }
        else
        {
            menuListGroup.Init();
        }

        menuListGroup.SetInteractive(true);
    }

    private void OnInputEvent(InputEventMessage msg)
    {
        switch (msg.type)
        {
            case InputEventType.Cancel:
                {
                    WGUI.PlaySound("button_click2");
                    OnBack();
                    msg.proceed = true;
                    break;
                }
        }
    }

    public void OnBack()
    {
        // Back requests during a running fade are ignored.
        if (fader != null && fader.isBusy) return;
        if (fader != null)
        {
            fader.FadeOut();
        }

        lobby.FadeInMainMenu();
    }
}
