/*
 * LicenseChecker stores a callback through DoCheck and reacts to four outcomes, each given a
 * response string or error code. Allow stores the response in WebClient.license and runs the
 * callback. Retry shows a popup whose confirm button registers the same callback again. DontAllow
 * and ApplicationError show a popup whose confirm button quits the game. The error code is
 * formatted into a localized message, and each popup has no title.
 */
using static Plugins;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LicenseChecker : Singleton<LicenseChecker>
{
    private static readonly string s_UnityPlayerClassName = "com.unity3d.player.UnityPlayer";
    private static readonly string s_UnityPlayerActivityName = "currentActivity";

    private System.Action mCallback;

    public void Allow(string responseData)
    {
        WebClient.license = responseData;

        // If DoCheck was never called, or OnDestroy has cleared it, mCallback is null and invoking
        // it throws NullReferenceException.
        mCallback();
    }

    public void Retry(string errorCode)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(string.Format(DefaultStringManager.Instance.GetString("LICENSE_CHECK_RETRY"), errorCode))
            .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
            {
                // Passes the stored callback back in, so a later Allow still reaches the original
                // caller.
                DoCheck(mCallback);
            })
            .Show();
    }

    public void DontAllow(string errorCode)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(string.Format(DefaultStringManager.Instance.GetString("LICENSE_CHECK_DONT_ALLOW"), errorCode))
            .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
            {
                CommonUtil.QuitGame();
            })
            .Show();
    }

    public void ApplicationError(string errorCode)
    {
        Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
            .SetTitle(null)
            .SetMessage(string.Format(DefaultStringManager.Instance.GetString("LICENSE_CHECK_APPLICATION_ERROR"), errorCode))
            .SetPositiveListener(DefaultStringManager.Instance.GetString("CONFIRM"), () =>
            {
                CommonUtil.QuitGame();
            })
            .Show();
    }

    public void DoCheck(System.Action callback)
    {
        // The callback stored here is what Allow later invokes.
        mCallback = callback;
    }

    private void OnDestroy()
    {
        // Dropping the reference means a call to Allow after destruction finds no callback.
        mCallback = null;
    }
}
