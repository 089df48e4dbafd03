/*
 * A download popup that shows a start message, a progress bar 3 units high that widens as progress
 * grows, and a completion message. Show resets the buttons so only the negative one is visible,
 * and a successful end swaps to only the positive one. Callers set callbacks and texts through
 * chained setters before showing it. Either button runs its callback and then closes the popup,
 * and the back button runs the negative callback before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupDownLoad : UIPopup
{
    public delegate void Negative();
    public delegate void Positive();

    Positive positiveFunc;
    Negative negativeFunc;

    private UIPopupDownLoadVariable m_variable;

    public override void Init()
    {
        m_variable = GetComponent<UIPopupDownLoadVariable>();

        UIEventListenerUtil.SetButtonListener(m_variable.V_negative, OnClickButton);
        UIEventListenerUtil.SetButtonListener(m_variable.V_Positive, OnClickButton);
    }

    public void OnStartDownload()
    {
        m_variable.V_message.text = Global.stringManager.GetString("UI_POPUP_DOWNLOAD_START");
        m_variable.V_Image_front.sizeDelta = new Vector2(0.0f, 3.0f);
    }

    public void OnDownLoadProgress(string bundleName, int currentCount, int totalCount, float progress)
    {
        // Width is 1280 times progress, so progress 0.5 gives a bar 640 wide; the bundle name and
        // counts are not used.
        m_variable.V_Image_front.sizeDelta = new Vector2((1280.0f * progress), 3.0f);
    }

    public void OnEndDownload(bool success)
    {
        m_variable.V_Image_front.sizeDelta = new Vector2(1280.0f, 3.0f);

        // On failure the bar stays full and the negative button remains the only one shown.
        if (success)
        {
            m_variable.V_message.text = Global.stringManager.GetString("UI_POPUP_DOWNLOAD_COMPLETE");

            m_variable.V_Positive.gameObject.SetActive(true);
            m_variable.V_negative.gameObject.SetActive(false);
        }
    }

    public override void Show()
    {
        m_variable.V_Positive.gameObject.SetActive(false);
        m_variable.V_negative.gameObject.SetActive(true);

        base.Show();

        StartDownLoad();
    }

    private string mBundleName;
    public UIPopupDownLoad SetBundleName(string bundleName)
    {
        mBundleName = bundleName;

        return this;
    }

    private void StartDownLoad()
    {
    }
    private void StopDownLoad()
    {
    }

    public UIPopupDownLoad SetPositiveListener(Positive callback)
    {
        positiveFunc = callback;
        return this;
    }

    public UIPopupDownLoad SetNegativeListener(Negative callback)
    {
        negativeFunc = callback;
        return this;
    }

    public UIPopupDownLoad SetTitle(string text)
    {
        m_variable.V_title.text = text;
        return this;
    }

    public UIPopupDownLoad SetMessage(string text)
    {
        m_variable.V_message.text = text;
        return this;
    }


    public void OnClickButton(Button button)
    {
        // Any button other than the positive one is treated as negative.
        if (button == m_variable.V_Positive)
        {
            if (positiveFunc != null)
                positiveFunc();
        }
        else
        {
            if (negativeFunc != null)
                negativeFunc();
        }

        StopDownLoad();
        ClosePopup();
    }

    public override void ClosePopupForBackButton()
    {
        // Back acts like the negative button, then closes through the base popup.
        if (negativeFunc != null)
            negativeFunc();

        StopDownLoad();

        base.ClosePopupForBackButton();
    }
}
