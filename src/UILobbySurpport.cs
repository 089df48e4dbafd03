/*
 * Fills the support page with the player's id and the client and asset version in yellow. On every
 * enable it picks the id font size according to whether the text fits its container.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbySurpport : MonoBehaviour
{
    //=============================================
    // UIVariable
    //=============================================

    private UILobbySurpportVariable variable;

	//=============================================
	// UnityCallback
	//=============================================

    private void Awake()
    {
        variable = GetComponent<UILobbySurpportVariable>();

        UIEventListenerUtil.SetButtonListener(variable.V_Button_inquire, button => 
        {
        });

        variable.V_Text_userid.text = CommonUtil.StringColor(Singleton<AccountManager>.Instance.StudentID.ToString(),"#ffff00ff");
        // The shown version is the client version, a dot, then the asset version.
        variable.V_Text_clientVersion.text = CommonUtil.StringColor(WDVersion.CLIENT_VERSION + "." + WebClient.ASSET_VERSION, "#ffff00ff");
    }

    private void OnEnable()
    {
        RectTransform parent = variable.V_Text_userid.transform.parent.GetComponent<RectTransform>();

        // If the id is wider than its parent at size 32, the font drops to 26; otherwise
        // it is 32.
        variable.V_Text_userid.fontSize = 32;
        if (variable.V_Text_userid.preferredWidth > parent.rect.width)
        {
            variable.V_Text_userid.fontSize = 26;
        }
        else
        {
            variable.V_Text_userid.fontSize = 32;
        }
    }
}
