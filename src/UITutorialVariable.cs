/*
 * Holds Inspector references to a tutorial popup's image, title text, description text and
 * top-menu button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialVariable : MonoBehaviour, UIVariable
{
	public Image              V_Image_Image_info;

	public Text               V_Text_Text_title;
	public Text               V_Text_Text_description;
	public Button             V_Button_TopMenu;
}
