#if (UNITY_PS4 && !UNITY_EDITOR) || PS4GOLD
using UnityEngine;
using Sony.PS4.SavedGame.Messages;

public class SaveLoadCallback : MonoBehaviour
{
    static volatile int selectedSlot;

    static volatile bool isCall = false;
    public void OnSavedGameSaved(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnSavedGameLoaded(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnSavedGameDeleted(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnSavedGameCanceled(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnSaveError(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnLoadError(PluginMessage msg)
    {
        isCall = true;
    }
    public void OnLoadNoData(PluginMessage msg)
    {
        isCall = true;
    }
}
#endif
