/*
 * Fades a menu pop-up in each time its object is enabled, announces opening and closing through
 * EventDispatcher, plays interface sounds, and sets its drawing order and click handling. Awake
 * caches the child Canvas, GraphicRaycaster and own CanvasGroup before subclasses run Init.
 * OnEnable zeroes the alpha, and Update raises it each frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class UIPopup : MonoBehaviour {
    
    protected Canvas mCanvas;
	protected CanvasGroup mCanvasGroup;
    protected GraphicRaycaster mGraphicRaycaster;
	private void Awake () {
        mGraphicRaycaster = GetComponentInChildren<GraphicRaycaster>();
        mCanvas = GetComponentInChildren<Canvas>();
        mCanvas.GetComponentInChildren<RectTransform>().localPosition = Vector3.zero;
        mCanvasGroup = GetComponent<CanvasGroup>();
        // Init runs last, so subclass overrides can use the cached components.
        Init();
	}

    public virtual void Init(){}

	public void SetSortingOrder(int sortingOrder){
		mCanvas.sortingOrder = sortingOrder;
	}

    public virtual void ClosePopup()
    {
        EventDispatcher.Dispatch(new EventObject("POPUP_CLOSE", this));
    }

    public virtual void ClosePopupForBackButton()
    {
        EventDispatcher.Dispatch(new EventObject("POPUP_CLOSE", this));
    }

    public void EnableRayCaster(bool enable)
    {
        if (!mGraphicRaycaster)
        {
            // Looks the raycaster up again when the cached reference is missing or destroyed.
            mGraphicRaycaster = GetComponentInChildren<GraphicRaycaster>();
        }
        mGraphicRaycaster.enabled = enable;
    }

    //override show behaviour
    public virtual void Show()
    {
        gameObject.SetActive(true);
        EventDispatcher.Dispatch(new EventObject("POPUP_OPEN", this));
        WGUI.PlaySound("SFX_UI_Selection_Up");
	}

	public virtual void OnEnable(){
		if (mCanvasGroup != null)
        {
            mCanvasGroup.alpha = 0f;
		}
	}

	private void OnInputEvent(InputEventMessage msg){
		if (msg.type == InputEventType.Cancel){
            WGUI.PlaySound("button_click2");
            ClosePopupForBackButton();
			msg.proceed = true;
        }
	}

	private void Update(){
		if (mCanvasGroup != null)
        {
			// Unscaled time keeps the fade running while the game is paused; at 5 per second,
			// alpha goes from 0 to 1 in 0.2 s, and Min caps it at 1.
			mCanvasGroup.alpha = Mathf.Min(mCanvasGroup.alpha + Time.unscaledDeltaTime * 5f,1f);
		}
	}
}
