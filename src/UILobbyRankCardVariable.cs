/*
 * Holds the inspector references that UILobbyRankCard colours, toggles and rescales; GetComponent
 * in its Awake finds this on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class UILobbyRankCardVariable : MonoBehaviour, UIVariable
{
    //=============================================
    // UIVariable
    //=============================================

    public Animator V_Animator_Card;
    public Image V_Image_Rank;
    public Image V_Image_Plus;
    public Image V_Image_PTCard1;
    public UIConstumeLinkButton V_UIConstumeLinkButton;

    public RectTransform V_RectTransform_Effect;
    public RectTransform V_RectTransform_Card;

}
