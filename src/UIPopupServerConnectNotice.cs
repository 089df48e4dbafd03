/*
 * A popup showing a single server connection notice: Init clears the text, and SetMessage fills it
 * and returns the popup for chaining. The back-button handler is overridden with an empty body, so
 * the back button does not close it.
 */
using UnityEngine;
using UnityEngine.UI;



[InfoAttribute(description=
	"서버 통신알림 팝업\n" +
	"PopupManager.Instance.Generate<UIPopupServerConnectNotice>()\n" + 
	".SetMessage(알림글)\n"+
	".Show()")]
public class UIPopupServerConnectNotice : UIPopup
{
    public Text uiTextNotice;

    public override void Init()
    {
        uiTextNotice.text = string.Empty;
    }

    /// <summary>
    /// 알림글 설정
    /// </summary>
    /// <param name="text">알림글</param>
    /// <returns>팝업</returns>
    public UIPopupServerConnectNotice SetMessage(string text)
    {
        uiTextNotice.text = text;

        return this;
    }

    public override void ClosePopupForBackButton()
    {
    }
}
