/*
 * Inspector references for the download popup: title and message texts, positive and negative
 * buttons, and the front and back rects of the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupDownLoadVariable : MonoBehaviour, UIVariable
{
    //=============================================
    // UIVariable
    //=============================================

    public Text V_title;
    public Button V_Positive;
    public Text V_message;
    public Button V_negative;
    public RectTransform V_Image_front;
    public RectTransform V_Image_back;
    public Text V_Text_negative;
    public Text V_Text_downLoadState;
}
