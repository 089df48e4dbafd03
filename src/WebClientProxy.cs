/*
 * Wraps school-server calls for the dressroom, the shop, prepurchase, end-of-purchase and restore
 * in a fixed pattern. Each public method first checks the network; when it is unusable, it shows
 * an alert and returns without ever calling the callback. Otherwise it starts a coroutine on this
 * singleton. Every coroutine except restore shows a notice popup, waits one frame, makes a
 * synchronous WebClient.Request, then closes the popup. Each coroutine finally passes the outcome
 * to the callback. Successful fetches overwrite lists in AccountManager, and a nonzero server
 * result code turns a completed request into false after alerting the server's message.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using HTTP;
using UnityEngine;
using UnityEngine.SceneManagement;

//서버연결을 대행하여 처리하는 등, 어떤 특정한 경우에 특화된 기능을 제공하기 위한 목적으로 사용함.
public class WebClientProxy : Singleton<WebClientProxy>
{
    /// <summary>
    /// Callers must not rely on the callback firing, because the offline branch returns before any
    /// coroutine starts.
    /// </summary>
    public void RequestSchoolDressroom(Action<bool> callback)
    {
        if (!CommonUtil.CheckNetworkUseable())
        {
            CommonUtil.ShowNetworkAlertPopup();
            return;
        }

        StartCoroutine(RequestSchoolDressroomCoroutine(callback));
    }

    private IEnumerator RequestSchoolDressroomCoroutine(Action<bool> callback)
    {
        UIPopupServerConnectNotice popup = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>().SetMessage(Global.stringManager.GetString("CHECK_SERVER_COSTUME"));
        popup.Show();
        // Waiting one frame lets the popup render before the synchronous request holds up the
        // frame; without it, the notice would never be drawn.
        yield return null;

        bool result = RequestSchoolDressroom();

        popup.ClosePopup();

        // The callback is invoked without a null check, so a null callback throws here, after the
        // popup has already closed.
        callback.Invoke(result);
    }

    private bool RequestSchoolDressroom()
    {
        WDResponseSchoolDressroom responseData;
        bool res = WebClient.Request(
            new WDRequestSchoolDressroom(WebClient.SCHOOR_URL)
            {
                StudentID = Singleton<AccountManager>.Instance.StudentID,
                SchoolYear = WebClient.SCHOOR_YEAR
            },
            out responseData,
            null
        );

        // The costume and dressable lists are replaced only on success; after a failed request,
        // AccountManager keeps whatever lists it held before.
        if (res)
        {
            Singleton<AccountManager>.Instance.SetCostumeList(responseData.Costumes);
            Singleton<AccountManager>.Instance.SetDressableList(responseData.Dressables);
        }
        return res;
    }

    public void RequestSchoolShop(Action<bool> callback)
    {
        if (!CommonUtil.CheckNetworkUseable())
        {
            CommonUtil.ShowNetworkAlertPopup();
            return;
        }

        StartCoroutine(RequestSchoolShopCoroutine(callback));
    }

    private IEnumerator RequestSchoolShopCoroutine(Action<bool> callback)
    {
        UIPopupServerConnectNotice popup = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>().SetMessage(Global.stringManager.GetString("CHECK_SERVER_MARKET"));
        popup.Show();
        yield return null;

        bool result = RequestSchoolShop();

        popup.ClosePopup();

        callback.Invoke(result);
    }

    private bool RequestSchoolShop()
    {
        WDResponseSchoolShop responseData;
        bool res = WebClient.Request(
            new WDRequestSchoolShop(WebClient.SCHOOR_URL)
            {
                StudentID = Singleton<AccountManager>.Instance.StudentID,
                SchoolYear = WebClient.SCHOOR_YEAR
            },
            out responseData,
            null
        );

        if (res)
        {
            // The shop list is overwritten only when the request succeeds, as with the dressroom
            // lists.
            Singleton<AccountManager>.Instance.SetShopDataList(responseData.ShopProducts);
        }
        return res;
    }

    public void RequestSchoolPrepurchase(Product product, Action<bool, Prepurchase> callback)
    {
        if (!CommonUtil.CheckNetworkUseable())
        {
            CommonUtil.ShowNetworkAlertPopup();
            return;
        }

        StartCoroutine(RequestSchoolPrepurchaseCoroutine(product, callback));
    }

    private IEnumerator RequestSchoolPrepurchaseCoroutine(Product product, Action<bool, Prepurchase> callback)
    {
        UIPopupServerConnectNotice popup = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>().SetMessage(Global.stringManager.GetString("MARKET_NOTICE_SERVER"));
        popup.Show();
        yield return null;

        // resultData always arrives assigned, because the helper fills it before any request is
        // made.
        Prepurchase resultData;
        bool result = RequestSchoolPrepurchase(product, out resultData);

        popup.ClosePopup();

        callback.Invoke(result, resultData);
    }

    private bool RequestSchoolPrepurchase(Product product, out Prepurchase prepurchase)
    {
        // The product's ID, in-app ID and price are copied straight into the request, so the
        // product must not be null.
        WDRequestSchoolPrepurchase requestData = new WDRequestSchoolPrepurchase(WebClient.SCHOOR_URL);
        requestData.StudentID = Singleton<AccountManager>.Instance.StudentID;
        requestData.SchoolYear = WebClient.SCHOOR_YEAR;
        requestData.ProductID = product.productID;
        requestData.InAppID = product.inappID;
        requestData.Price = product.price;

        WDResponseSchoolPrepurchase responseData;

        // The out parameter is set to an empty Prepurchase before the request, so it is assigned
        // on every path. After a transport failure or a server rejection, the callback gets this
        // empty object rather than null.
        prepurchase = new Prepurchase();

        bool res = WebClient.Request(requestData, out responseData, null);
        if (res)
        {
            // A nonzero res inside the Prepurchase means the server refused even though the
            // transport worked. The server's resMsg is shown, false is returned, and prepurchase
            // stays empty.
            if (responseData.Prepurchase.res != 0)
            {
                Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
                    .SetTitle(null)
                    .SetMessage(responseData.Prepurchase.resMsg)
                    .SetPositiveListener(
                        DefaultStringManager.Instance.GetString("CONFIRM"),
                        () => {}
                    )
                    .Show();
                return false;
            }
            prepurchase = responseData.Prepurchase;
        }

        // Reaching here with res false means the transport failed, and the caller still gets the
        // empty Prepurchase.
        return res;
    }

    /// <summary>
    /// purchaseResult is forwarded to the server unchanged as PurchaseResult.
    /// </summary>
    public void RequestSchoolEndPurchase(string productID, string purchaseResult, Action<bool> callback)
    {
        if (!CommonUtil.CheckNetworkUseable())
        {
            CommonUtil.ShowNetworkAlertPopup();
            return;
        }

        StartCoroutine(RequestSchoolEndPurchaseCoroutine(productID, purchaseResult, callback));
    }

    private IEnumerator RequestSchoolEndPurchaseCoroutine(string productID, string purchaseResult, Action<bool> callback)
    {
        UIPopupServerConnectNotice popup = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>().SetMessage(Global.stringManager.GetString("MARKET_NOTICE_COMPLETE"));
        popup.Show();
        yield return null;

        bool result = RequestSchoolEndPurchase(productID, purchaseResult);

        popup.ClosePopup();

        callback.Invoke(result);
    }

    private bool RequestSchoolEndPurchase(string productID, string purchaseResult)
    {
        WDResponseSchoolEndPurchase responseData;

        bool res = WebClient.Request(
            new WDRequestSchoolEndPurchase(WebClient.SCHOOR_URL)
            {
                StudentID = Singleton<AccountManager>.Instance.StudentID,
                SchoolYear = WebClient.SCHOOR_YEAR,
                ProductID = productID,
                PurchaseResult = purchaseResult
            },
            out responseData,
            null
        );

        // The && short-circuits so responseData.Res is only read when the request succeeded. A
        // success with a nonzero Res is shown to the user and reported as false.
        if (res && responseData.Res != 0)
        {
            Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
                .SetTitle(null)
                .SetMessage(responseData.ResMsg)
                .SetPositiveListener(
                    DefaultStringManager.Instance.GetString("CONFIRM"),
                    () => {}
                )
                .Show();
            return false;
        }

        return res;
    }

    public void RequestSchoolRestorePurchase(string receipt, Action<bool> callback)
    {
        if (!CommonUtil.CheckNetworkUseable())
        {
            CommonUtil.ShowNetworkAlertPopup();
            return;
        }

        StartCoroutine(RequestSchoolRestorePurchaseCoroutine(receipt, callback));
    }

    /// <summary>
    /// Unlike the other coroutines, no notice popup is shown; the one-frame wait still defers the
    /// request past the frame of the call.
    /// </summary>
    private IEnumerator RequestSchoolRestorePurchaseCoroutine(string receipt, Action<bool> callback)
    {
        yield return null;

        bool result = RequestSchoolRestorePurchase(receipt);

        callback.Invoke(result);
    }

    private bool RequestSchoolRestorePurchase(string receipt)
    {
        WDResponseSchoolRestorePurchase responseData;

        bool res = WebClient.Request(
            new WDRequestSchoolRestorePurchase(WebClient.SCHOOR_URL)
            {
                StudentID = Singleton<AccountManager>.Instance.StudentID,
                SchoolYear = WebClient.SCHOOR_YEAR,
                Receipt = receipt
            },
            out responseData,
            null
        );

        // Same rule as end-purchase: only a completed request with a nonzero Res raises the alert
        // and returns false, and a transport failure returns false silently.
        if (res && responseData.Res != 0)
        {
            Singleton<PopupManager>.Instance.Generate<UIPopupAlert>()
                .SetTitle(null)
                .SetMessage(responseData.ResMsg)
                .SetPositiveListener(
                    DefaultStringManager.Instance.GetString("CONFIRM"),
                    () => {}
                )
                .Show();
            return false;
        }

        return res;
    }
}
