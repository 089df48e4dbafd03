/*
 * Extra-content lobby page that resets its menu each time it is shown, returns to the main menu on
 * Cancel or OnBack, and opens the platform store.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyAddContentsBehaviour : MonoBehaviour {

    public LobbyBehaviour lobby;
    public MenuListGroup menuListGroup;
    public WCanvasGroupCrossFader fader;

    // Use this for initialization
    void Awake()
    {
        // The second menu entry, index 1, is hidden when the page is first created.
        menuListGroup.GetSelectable(1).gameObject.SetActive(false);
    }

    void OnEnable()
    {
        InitMenuList();
    }


    void InitMenuList()
    {
        menuListGroup.SetInteractive(true);
        menuListGroup.Init();
    }

    void OnInputEvent(InputEventMessage msg)
    {
        switch (msg.type)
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
        // Returns early while the fader is still transitioning, so repeated Back presses do not
        // start overlapping fades.
        if (fader != null && fader.isBusy ) return;
        
        if (fader != null)
        {
            fader.FadeOut();
        }

        lobby.FadeInMainMenu();
    }

    public void OnOpenStore()
    {
        Plugins.GameCenter.OpenStore();
        // Re-initializes the menu by method name half a second after the store opens.
        Invoke("InitMenuList", 0.5f );
    }
}
