using Sony.PS4.SavedGame;
using Sony.PS4.SavedGame.Messages;

#if UNITY_PS4
using Users = UnityEngine.PS4.Users;
#endif

/// <summary>
/// PS4 저장 데이터 플러그인 메시지에 대한 콜백을 정의한 인터페이스
/// </summary>
internal interface IPS4SaveLoadCallback
{
    #region PS4 SDK 함수에 대한 콜백 분배를 담당하는 인터페이스 메소드 정의

    void OnSavedGameSaved(PluginMessage msg);
    void OnSavedGameLoaded(PluginMessage msg);
    void OnSavedGameDeleted(PluginMessage msg);
    void OnSavedGameCanceled(PluginMessage msg);
    void OnSaveError(PluginMessage msg);
    void OnLoadError(PluginMessage msg);
    void OnLoadNoData(PluginMessage msg);
    #endregion

}
