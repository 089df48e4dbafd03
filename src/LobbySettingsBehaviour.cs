/*
 * Runs the settings menu. Choosing an entry shows one detail panel over a faded-in background.
 * Cancel closes that panel when its content has reported itself active, and otherwise returns to
 * the main menu. The active flag arrives through the setting_content_active event, which is
 * subscribed only while the object is enabled.
 */
using UnityEngine;

public class LobbySettingsBehaviour : MonoBehaviour
{
    public LobbyBehaviour lobby;
    public MenuListGroup menuListGroup;
    public GameObject[] lobbySettingDetails;
    public WCanvasGroupCrossFader fader;

    bool mActiveContent;

    void OnEnable()
    {
        CloseDetail();

        mActiveContent = false;

        // OnDisable removes this listener again, so each enable registers exactly one handler.
        EventDispatcher.AddEventListener("setting_content_active", OnEventSettingContentActive);
    }
    void OnDisable()
    {
        if(lobby)
        {
            if(lobby.panelBackgroundFader != null)
                lobby.panelBackgroundFader.FadeOut();

            lobby.FadeInMainMenu();
        }

        EventDispatcher.RemoveEventListener("setting_content_active", OnEventSettingContentActive);
    }

    void InitMenuList()
    {
        menuListGroup.SetInteractive(true);    
    }

    public void OnSelectSetting(int index)
    {
        for(int i = 0; i < lobbySettingDetails.Length; ++i)
        {
            lobbySettingDetails[i].gameObject.SetActive(false);
        }

        // index must be within lobbySettingDetails. All panels are hidden first, so only one is
        // ever shown.
        lobbySettingDetails[index].gameObject.SetActive(true);  

        lobby.panelBackgroundFader.FadeIn();
    }

    void OnInputEvent(InputEventMessage msg)
    {
        InputEventType type = msg.type;

        switch (type)
        {
        case InputEventType.Cancel:
            
            WGUI.PlaySound("button_click2");

            if(mActiveContent)
            {
                CloseDetail();
            }
            else
            {
                OnBack();
                msg.proceed = true;
            }

        break;
        }
    }

    public void OnBack()
    {
        if(fader != null && fader.isBusy)
        {
            return;
        }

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

    public void CloseDetail()
    {
        for(int i = 0; i < lobbySettingDetails.Length; ++i)
        {
            lobbySettingDetails[i].gameObject.SetActive(false);
        }   

        lobby.panelBackgroundFader.FadeOut();

        InitMenuList();    

        menuListGroup.Init();
    }

    public void OnEventSettingContentActive(EventObject eventObject)
    {
        // Data must be a bool, or the cast throws. A value of true makes the next cancel close the
        // detail instead of the screen.
        mActiveContent = (bool)eventObject.Data;
    }
}
