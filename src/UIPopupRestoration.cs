/*
 * Runs a purchase-restore popup. Show locks the back button, disables the confirm button and shows
 * a progress message. Purchase history then arrives as text chunks through
 * OnPurchaseHistoryReseult and is parsed as JSON once complete. A nonzero "res" opens an alert and
 * closes this popup; otherwise "purchasedRes" goes to the server, where a true reply unlocks the
 * popup with a completion message and false simply closes it. isLock and mPurchaseData are the
 * state these callbacks share.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class UIPopupRestoration : UIPopup
{
	//---------------------------------------------------
	// define & enum

	//---------------------------------------------------
	// public & protected

	public Button uiButtonConfirm;
    public Text uiTextConfirm;
    public Text uiTextMessage;

	//---------------------------------------------------
	// private

	//---------------------------------------------------
	// override

	public override void Init()
	{
		// Confirm only closes the popup; Show leaves it unusable until OnRestorationComplete turns
		// its CanvasGroup back on.
		UIEventListenerUtil.SetButtonListener(uiButtonConfirm , (button)=>
		{
			ClosePopup();
		});
	}

    /// <summary>
    /// True from Show until the server accepts the restore; while it is set, the back button cannot
    /// close the popup.
    /// </summary>
    private bool isLock;

	public override void Show()
	{
		base.Show();

        isLock = true;
        uiTextMessage.text = Global.stringManager.GetString("UI_PURCHASE_RESTORE_PROGRESS");
        uiTextConfirm.text = Global.stringManager.GetString("UI_PURCHASE_RESTORE_BUTTON");
        uiButtonConfirm.GetComponent<CanvasGroup>().interactable = false;
        uiButtonConfirm.GetComponent<CanvasGroup>().blocksRaycasts = false;

        StartCoroutine("RequestRestore");
	}



    private IEnumerator RequestRestore()
    {
        yield return null;
    }

    void OnRestorationComplete()
    {
        isLock = false;
        uiButtonConfirm.gameObject.SetActive(true);

        uiButtonConfirm.GetComponent<CanvasGroup>().interactable = true;
        uiButtonConfirm.GetComponent<CanvasGroup>().blocksRaycasts = true;

        uiTextMessage.text = Global.stringManager.GetString("UI_PURCHASE_RESTORE_COMPLETE");
        uiTextConfirm.text = Global.stringManager.GetString("COMFIRM");
    }

    private string mPurchaseData;

    /// <summary>
    /// Chunks are joined between a "start" and an "end" marker, e.g. "start", "{\"res\":0,",
    /// "...}", "end" parses the joined text once and clears the buffer for the next transfer.
    /// </summary>
    public void OnPurchaseHistoryReseult(string chunk)
    {
        if (chunk == "start")
        {
            mPurchaseData = string.Empty;
            return;
        }
        else if (chunk == "end")
        {
            OnPurchaseHistoryResultComplete(mPurchaseData);
            mPurchaseData = string.Empty;
        }
        else
        {
            mPurchaseData += chunk;
        }
    }

    public void OnPurchaseHistoryResultException(string json)
    {
        JSONObject jsonObject = new JSONObject(json);

        int res = jsonObject.GetInt("res");
        int errCode = jsonObject.GetInt("errCode");

        // A zero res here does nothing, so the popup stays locked and waits for the normal
        // completion path.
        if (res != 0)
        {
            ShowPurchaseErrorPopup(res, errCode);
        }
    }

    public void OnPurchaseHistoryResultComplete(string json)
    {
        JSONObject jsonObject = new JSONObject(json);

        int res = jsonObject.GetInt("res");
        int errCode = jsonObject.GetInt("errCode");

        if (res != 0)
        {
            ShowPurchaseErrorPopup(res, errCode);
            return;
        }

        Singleton<WebClientProxy>.Instance.RequestSchoolRestorePurchase(jsonObject.GetString("purchasedRes"), new Action<bool>((bool result) =>
        {
            if (result)
            {
                OnRestorationComplete();
            }
            else
            {
                ClosePopup();
            }
        }));
    }

    /// <summary>
    /// The text is looked up by res and the code is appended, e.g. res 3 and errorCode 7 read the
    /// "IABHELPER_3" string followed by "(7)". This popup then closes, so a failed restore does not
    /// leave it waiting.
    /// </summary>
    void ShowPurchaseErrorPopup(int res, int errorCode)
    {
        string message = Global.stringManager.GetString(string.Format("IABHELPER_{0}", res));
        message = string.Format(message + "({0})", errorCode);

        UIPopupAlert popup = Singleton<PopupManager>.Instance.Generate<UIPopupAlert>();
        popup.SetTitle(null).SetMessage(message).SetNegativeListener(Global.stringManager.GetString("COMFIRM"), () =>
       {
                });
        popup.Show();

        ClosePopup();
    }

    public override void ClosePopupForBackButton()
    {
        // Ignoring back while locked keeps the popup up until a result callback arrives.
        if (isLock) return;

        base.ClosePopupForBackButton();
    }

	public override void ClosePopup()
	{
		base.ClosePopup();

	}

	void OnDisable()
	{
	}
}
