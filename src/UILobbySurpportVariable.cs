/*
 * Inspector references for the support page's player id text, inquiry button and version text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbySurpportVariable : MonoBehaviour, UIVariable 
{
	//=============================================
	// UIVariable
	//=============================================

    public Text V_Text_userid;
    public Button V_Button_inquire;
    public Text V_Text_clientVersion;
}
