/*
 * Shows an FAQ page in a web view inside a popup: set the address with SetURL, then show it. Each
 * enable waits one frame, fits the web view between two corner markers using the popup camera,
 * loads the address and makes the view visible. Disabling stops a pending fit and hides the view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[Info(description = "FAQ 웹뷰 팝업\nUIPopupFAQ faq = PopupManager.Instance.Generate<UIPopupFAQ>()\nfaq.SetURL(url).Show()")]

public class UIPopupFAQ : UIPopup
{
    public WebViewObject webviewObject;
    public Button uiButtonClose;

    //  웹뷰 영역 위치 할당.
    public RectTransform positionLT;
    public RectTransform positionRB;

    string mURL;

    public override void Init()
    {
        UIEventListenerUtil.SetButtonListener(uiButtonClose, button =>
        {
            ClosePopup();
        });
        
        if (webviewObject == null)
            webviewObject = GetComponent<WebViewObject>();

        //  Start에 넣으면 중복 생성 이슈가 생겨 Init()에 넣음.
        webviewObject.Init();   
    }

    public override void OnEnable()
    {
        //  para. Visibile정보를 받아오기 위해 한틱 딜레이.
        StartCoroutine("Resize");
    }
    void OnDisable()
    {
        StopCoroutine("Resize");
        webviewObject.SetVisibility(false);
    }

    IEnumerator Resize()
    {
        // wait for 1frame.
        yield return null;

        Rect size = CommonUtil.GetWebviewSize(Singleton<PopupManager>.Instance.PopupCamera, positionLT.position, positionRB.position);
        webviewObject.SetMargins((int)size.x, (int)size.y, (int)size.width, (int)size.height);
        webviewObject.LoadURL(mURL);
        webviewObject.SetVisibility(true);
    }
    
    public UIPopupFAQ SetURL(string url)
    {
        // mURL is read only after the one-frame wait in Resize, so it must be set by then.
        mURL = url;
        return this;
    }
}
