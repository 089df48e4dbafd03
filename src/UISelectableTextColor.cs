/*
 * Tints a Text by pointer state and by a selected flag. While the text is selected or not
 * interactable, pointer events leave the colour alone. Selecting shows the highlighted colour and
 * deselecting shows the normal one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISelectableTextColor : MonoBehaviour  ,
									 IPointerExitHandler,
									 IPointerDownHandler,
									 IPointerUpHandler
{
	public Text uiText;

	public bool isSelected = false;
	
	//=============================================
	// Public
	//=============================================
	
	public Color normal = Color.gray;
	public Color highLighted = Color.white;
	public Color pressed = Color.white;
	public Color disabled = Color.gray;
	public bool interactable = true;

    //=============================================
    // UnityCallback
    //=============================================
	
	private void Awake()
	{
		// Falls back to the first Text on this object or its children, so uiText may be left unset
		// in the inspector.
		if(uiText == null)
			uiText = GetComponentInChildren<Text>();
	}
	
	// Use this for initialization
	void Start () 
	{		
	}

	public UISelectableTextColor SetNormalColor(Color normal)
	{
		this.normal = normal;
		return this;
	}
	
	public UISelectableTextColor SetHighLightedColor(Color highLighted)
	{
		this.highLighted = highLighted;
		return this;
	}
	
	public UISelectableTextColor SetPressedlColor(Color pressed)
	{
		this.pressed = pressed;
		return this;
	}
	
	public UISelectableTextColor SetDisabledColor(Color disabled)
	{
		this.disabled = disabled;
		return this;
	}

    public void OnPointerDown(PointerEventData eventData)
    {
		if(!isSelected && interactable)
			uiText.color = pressed;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
		// Exit and up both return to normal, so the pressed colour lasts only while the pointer is
		// held down on the text.
		if(!isSelected && interactable)
			uiText.color = normal;
    }
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if(!isSelected && interactable)
			uiText.color = normal;
	}
	
	//! 텍스트 색 조절
	public void SetSelect(bool state)
	{
		isSelected = state;

		// isSelected is stored even when not interactable, but the colour is then left unchanged.
		if(interactable)
		{
			if(isSelected)
			{
				uiText.color = highLighted;
			}
			else
			{
				uiText.color = normal;
			}
		}
	}
}
