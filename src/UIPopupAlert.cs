/*
 * Shows a message with up to two buttons, and the labels given to the buttons decide the layout.
 * Init must run before the chained setters, because it caches the UIPopupAlertVariable they write
 * through, records each button's anchored x and clears both labels. Show and Start call UpdateUI,
 * which shows a button only when its label is non-empty and places the buttons. Clicking a button,
 * pressing Cancel or pressing back runs the matching callback and then closes the popup. OnDisable
 * clears the labels and callbacks, so every reuse must set them again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// 메시지, 버튼 1~2개 인 알림 팝업
/// PopupManager.Instance.Generate<UIPopupAlert>()
/// .SetPositiveListener(버튼명, () =>{할일})
/// .SetNegativeListener(버튼명, () =>{할일})
/// .SetMessage(메시지)
/// </summary>
[Info(description = "메시지, 버튼 1~2개 인 알림 팝업\n" +
"PopupManager.Instance.Generate<UIPopupAlert>()\n" +
            ".SetPositiveListener(버튼명, () =>{할일})\n" +
            ".SetNegativeListener(버튼명, () =>{할일})\n" +
            ".SetMessage(메시지)"

        )]
public class UIPopupAlert : UIPopup
{
	public delegate void Positive();

	public delegate void Negative();

	private UIPopupAlertVariable m_variable;

	/// <summary>
	/// Anchored x of the positive button as placed in the scene, recorded in Init so the two-button
	/// layout can put it back after a one-button layout moved it to 0.
	/// </summary>
	private float mOriginButtonXpos0;

	private float mOriginButtonXpos1;

	private Positive positiveFunc;

	private Negative negativeFunc;

	/// <summary>
	/// Runs after each ClosePopup, whichever button closed the popup; OnDisable does not clear it.
	/// </summary>
	private System.Action closeFunc;

	public SelectableGroup selectableGroup;

	public UIPopupAlertVariable Variable
	{
		get
		{
			return m_variable;
		}
	}

	public override void Init()
	{
		m_variable = this.GetComponent<UIPopupAlertVariable>();
		RectTransform rt_positive = m_variable.V_Button_Button_Positive.GetComponent<RectTransform>();
		RectTransform rt_negative = m_variable.V_Button_Button_Negative.GetComponent<RectTransform>();
		mOriginButtonXpos0 = rt_positive.anchoredPosition.x;
		mOriginButtonXpos1 = rt_negative.anchoredPosition.x;
		m_variable.V_Text_Text_Positive.text = null;
		m_variable.V_Text_Text_Negative.text = null;
		// Selects the positive button 0.3 seconds later, so the pad has a focused button once the
		// popup has settled.
		StartCoroutine("ButtonSelect");
	}

	/// <summary>
	/// Label-only overload: the button is shown, but clicking it only closes the popup because the
	/// callback is cleared.
	/// </summary>
	public UIPopupAlert SetPositiveListener(string text)
	{
		m_variable.V_Text_Text_Positive.text = text;
		this.positiveFunc = null;
		return this;
	}

	public UIPopupAlert SetNegativeListener(string text)
	{
		m_variable.V_Text_Text_Negative.text = text;
		this.negativeFunc = null;
		return this;
	}

	public UIPopupAlert SetPositiveListener(string text, Positive callback)
	{
		m_variable.V_Text_Text_Positive.text = text;
		this.positiveFunc = callback;
		return this;
	}

	public UIPopupAlert SetCloseListener(System.Action callback)
	{
		this.closeFunc = callback;
		return this;
	}

	public UIPopupAlert SetNegativeListener(string text, Negative callback)
	{
		m_variable.V_Text_Text_Negative.text = text;
		this.negativeFunc = callback;
		return this;
	}

	public UIPopupAlert SetTitle(string text)
	{
		if (m_variable.V_Text_Text_title == null)
		{
			return this;
		}
		m_variable.V_Text_Text_title.text = text;
		return this;
	}

	public UIPopupAlert SetMessage(string text)
	{
		// Turns each "<br>" into a newline, so "Save?<br>Slot 1" shows on two lines.
		string strNewString = text.Replace("<br>", "\n");
		m_variable.V_Text_Text_Content.text = strNewString;
		return this;
	}
	
	public override void Show()
	{
		base.Show ();
		UpdateUI();
	}
	
	void Start()
	{
		UpdateUI();
	}
	
	/// <summary>
	/// Counts the non-empty labels. With one, that button is moved to x = 0 to centre it. With two,
	/// both go back to the x values recorded in Init. With none, both stay hidden.
	/// </summary>
	void UpdateUI()
	{
		m_variable.V_Button_Button_Positive.gameObject.SetActive(false);
		m_variable.V_Button_Button_Negative.gameObject.SetActive(false);
		
		m_variable.V_Button_Button_Positive.Select();
		int buttonNumber = 0;
		if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Positive.text))
		{
			buttonNumber++;
		}

		if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Negative.text))
		{
			buttonNumber++;
		}

		RectTransform rt_positive = m_variable.V_Button_Button_Positive.GetComponent<RectTransform>();
		RectTransform rt_negative = m_variable.V_Button_Button_Negative.GetComponent<RectTransform>();
		if (buttonNumber == 1)
		{
			if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Positive.text))
			{
				m_variable.V_Button_Button_Positive.gameObject.SetActive(true);
				Vector2 pos1 = rt_positive.anchoredPosition;
				pos1.x = 0;
				rt_positive.anchoredPosition = pos1;
			}

			if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Negative.text))
			{
				m_variable.V_Button_Button_Negative.gameObject.SetActive(true);
				Vector2 pos2 = rt_negative.anchoredPosition;
				pos2.x = 0;
				rt_negative.anchoredPosition = pos2;
			}
		}
		else if (buttonNumber == 2)
		{
			m_variable.V_Button_Button_Positive.gameObject.SetActive(true);
			m_variable.V_Button_Button_Negative.gameObject.SetActive(true);
			rt_positive.anchoredPosition = new Vector2(mOriginButtonXpos0, rt_positive.anchoredPosition.y);
			rt_negative.anchoredPosition = new Vector2(mOriginButtonXpos1, rt_negative.anchoredPosition.y);
		}

		// With an empty title, the image V_Image_IMGItem00 is shown in its place. Popups that have
		// no title Text skip this step.
		if (m_variable.V_Text_Text_title != null)
		{
			if (string.IsNullOrEmpty(m_variable.V_Text_Text_title.text))
			{
				m_variable.V_Image_IMGItem00.gameObject.SetActive(true);
				m_variable.V_Text_Text_title.gameObject.SetActive(false);
			}
			else
			{
				m_variable.V_Text_Text_title.gameObject.SetActive(true);
				m_variable.V_Image_IMGItem00.gameObject.SetActive(false);
			}
		}
	}
	
	public void OnClickPositive()
	{
		if (positiveFunc != null)
		{
			positiveFunc();			
		}
		// The callback runs before the close, and ClosePopup then runs closeFunc after it.
		ClosePopup();
	}
	
	public void OnClickNegative()
	{
		if (negativeFunc != null)
		{
			negativeFunc();			
		}
		ClosePopup();
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
		// closeFunc 는 base.ClosePopup 가 떨어질때 호출해 줌
		if (closeFunc!=null) closeFunc();
	}

	/// <summary>
	/// Back prefers the negative action when the negative button has a label, and otherwise uses
	/// the positive one. A callback runs only if its button has a label.
	/// </summary>
	public override void ClosePopupForBackButton()
	{
		if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Negative.text))
		{
			if (negativeFunc != null)
			{
				negativeFunc();			
			}
		}
		else if (!string.IsNullOrEmpty(m_variable.V_Text_Text_Positive.text))
		{
			if (positiveFunc != null)
			{
				positiveFunc();			
			}
		}
		base.ClosePopupForBackButton();
	}
	
	/// <summary>
	/// Clearing the labels here hides both buttons on the next UpdateUI unless the setters are
	/// called again.
	/// </summary>
	void OnDisable()
	{
		m_variable.V_Text_Text_Positive.text = null;
		m_variable.V_Text_Text_Negative.text = null;
		
		positiveFunc = null;
		negativeFunc = null;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		selectableGroup.SetInteractive(true);
	}

	private IEnumerator ButtonSelect()
	{
		yield return new WaitForSeconds(0.3f);
		m_variable.V_Button_Button_Positive.Select();
	}

	/// <summary>
	/// Sets proceed to true on every message. Cancel acts like the negative button.
	/// </summary>
	private void OnInputEvent(InputEventMessage msg)
	{
		msg.proceed = true;
		
		switch (msg.type)
		{			
			case InputEventType.Cancel:
				{					
					OnClickNegative();					
				}
				break;
		}
	}
}
