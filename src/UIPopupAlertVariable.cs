/*
 * Holds the Text, button and image references set in the inspector that UIPopupAlert reads and
 * writes. It has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

// 알림 팝업
public class UIPopupAlertVariable : MonoBehaviour, UIVariable
{
	public Text V_Text_Text_Positive;
	public Text V_Text_Text_Content;
	public Text V_Text_Text_Negative;
	
	public Selectable	V_Button_Button_Positive;
	public Selectable	V_Button_Button_Negative;
	public Text V_Text_Text_title;
	public Image V_Image_IMGItem00;
	public Image v_Image_panel;
	public ScrollRect v_ScrollRect;
}
