/*
 * Creates and keeps the popups (UIPopup subclasses). Generate<T> gives the one instance of T: the
 * first call instantiates the Resources prefab "Prefabs/Popup/<T's name>" under this manager, so
 * it survives scene loads, and lets its Awake and Init run; later calls give the same instance
 * again, to be set up anew and shown. A prefab without a T component (a blank placeholder) is
 * completed in code with the parts T reads. Popups announce themselves through POPUP_OPEN and
 * POPUP_CLOSE: an opened popup is drawn above the ones already open, a closed one is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : Singleton<PopupManager>
{
	private const string PREFAB_PATH = "Prefabs/Popup/";
	private const int SORTING_ORDER_BASE = 100;

	private Camera mPopupCamera;
	private Dictionary<Type, UIPopup> mPopups = new Dictionary<Type, UIPopup>();
	private List<UIPopup> mOpened = new List<UIPopup>();

	/// <summary> The camera the popup canvases are drawn with (UIPopupFAQ maps its web view through it). </summary>
	public Camera PopupCamera
	{
		get { return mPopupCamera; }
	}

	private void Awake()
	{
		GameObject cameraObject = new GameObject("PopupCamera");
		cameraObject.transform.SetParent(transform, false);
		mPopupCamera = cameraObject.AddComponent<Camera>();
		mPopupCamera.clearFlags = CameraClearFlags.Depth;
		mPopupCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
		mPopupCamera.orthographic = true;
		mPopupCamera.depth = SORTING_ORDER_BASE;
		// Above the pages' casters, so an open popup hears the input (Cancel) before the page beneath.
		gameObject.AddComponent<StandaloneGameInputCaster>().sortingOrder = SORTING_ORDER_BASE;

		EventDispatcher.AddEventListener("POPUP_OPEN", OnPopupOpen);
		EventDispatcher.AddEventListener("POPUP_CLOSE", OnPopupClose);
	}

	private void OnDestroy()
	{
		EventDispatcher.RemoveEventListener("POPUP_OPEN", OnPopupOpen);
		EventDispatcher.RemoveEventListener("POPUP_CLOSE", OnPopupClose);
	}

	/// <summary>
	/// A new popup comes back hidden, after its Awake and Init; Show opens it. A popup that is
	/// already open comes back as it is. Null (and an error) when the prefab is missing.
	/// </summary>
	public T Generate<T>() where T : UIPopup
	{
		UIPopup cached;
		if (mPopups.TryGetValue(typeof(T), out cached) && cached)
		{
			return (T)cached;
		}

		GameObject prefab = Resources.Load(PREFAB_PATH + typeof(T).Name, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Utils.WDLogger.LogError("PopupManager: no popup prefab " + PREFAB_PATH + typeof(T).Name);
			return null;
		}

		GameObject go = Instantiate(prefab, transform, false) as GameObject;
		go.name = typeof(T).Name;

		T popup = go.GetComponent<T>();
		if (popup == null)
		{
			// Awake waits while the object is inactive, so T finds its parts in place.
			go.SetActive(false);
			popup = Assemble<T>(go);
			go.SetActive(true);
		}

		foreach (Canvas canvas in go.GetComponentsInChildren<Canvas>(true))
		{
			if (canvas.worldCamera == null) canvas.worldCamera = mPopupCamera;
		}

		go.SetActive(false);
		mPopups[typeof(T)] = popup;
		return popup;
	}

	private void OnPopupOpen(EventObject e)
	{
		UIPopup popup = e.Data as UIPopup;
		if (popup == null) return;

		mOpened.Remove(popup);
		mOpened.Add(popup);
		popup.SetSortingOrder(SORTING_ORDER_BASE + mOpened.Count);

		// The input caster walks children from the last one, so the newest popup hears first.
		if (popup.transform.parent == transform) popup.transform.SetAsLastSibling();
	}

	private void OnPopupClose(EventObject e)
	{
		UIPopup popup = e.Data as UIPopup;
		if (popup == null) return;

		mOpened.Remove(popup);
		popup.gameObject.SetActive(false);
	}

	//=============================================
	// The parts a blank prefab lacks
	//=============================================

	/// <summary>
	/// Gives an inactive blank popup object what UIPopup.Awake reads (a Canvas with its
	/// GraphicRaycaster and a CanvasGroup on the root) and what T's Init and handlers read, then T.
	/// </summary>
	private T Assemble<T>(GameObject go) where T : UIPopup
	{
		go.AddComponent<RectTransform>();
		Canvas canvas = GetOrAdd<Canvas>(go);
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		GetOrAdd<GraphicRaycaster>(go);
		GetOrAdd<CanvasGroup>(go);

		UIPopupAlertVariable variable = null;
		if (typeof(UIPopupAlert).IsAssignableFrom(typeof(T)))
		{
			variable = AssembleAlertVariable(go);
		}

		T popup = go.AddComponent<T>();

		UIPopupAlert alert = popup as UIPopupAlert;
		if (alert != null)
		{
			SelectableEx positive = (SelectableEx)variable.V_Button_Button_Positive;
			SelectableEx negative = (SelectableEx)variable.V_Button_Button_Negative;
			positive.submitCallback.AddListener(data => alert.OnClickPositive());
			negative.submitCallback.AddListener(data => alert.OnClickNegative());

			alert.selectableGroup = go.AddComponent<SelectableGroup>();
			alert.selectableGroup.selectAbles = new List<SelectableEx> { positive, negative };
		}

		UIPopupServerConnectNotice notice = popup as UIPopupServerConnectNotice;
		if (notice != null)
		{
			notice.uiTextNotice = AddChild<Text>(go.transform, "Text_Notice", Vector2.zero);
		}

		UIPopupRestoration restoration = popup as UIPopupRestoration;
		if (restoration != null)
		{
			restoration.uiTextMessage = AddChild<Text>(go.transform, "Text_Message", Vector2.zero);
			restoration.uiButtonConfirm = AddChild<Button>(go.transform, "Button_Confirm", new Vector2(0f, -120f));
			restoration.uiButtonConfirm.gameObject.AddComponent<CanvasGroup>();
			restoration.uiTextConfirm = AddChild<Text>(restoration.uiButtonConfirm.transform, "Text_Confirm", Vector2.zero);
		}

		UIPopupFAQ faq = popup as UIPopupFAQ;
		if (faq != null)
		{
			faq.webviewObject = go.AddComponent<WebViewObject>();
			faq.uiButtonClose = AddChild<Button>(go.transform, "Button_Close", new Vector2(0f, -300f));
			faq.positionLT = AddChild<RectTransform>(go.transform, "Position_LT", new Vector2(-400f, 260f));
			faq.positionRB = AddChild<RectTransform>(go.transform, "Position_RB", new Vector2(400f, -260f));
		}

		if (popup is UIPopupDownLoad)
		{
			UIPopupDownLoadVariable download = go.AddComponent<UIPopupDownLoadVariable>();
			download.V_title = AddChild<Text>(go.transform, "Text_title", new Vector2(0f, 120f));
			download.V_message = AddChild<Text>(go.transform, "Text_message", Vector2.zero);
			download.V_Image_front = AddChild<Image>(go.transform, "Image_front", new Vector2(0f, -60f)).rectTransform;
			download.V_Positive = AddChild<Button>(go.transform, "Button_Positive", new Vector2(0f, -120f));
			download.V_negative = AddChild<Button>(go.transform, "Button_negative", new Vector2(0f, -120f));
		}

		return popup;
	}

	/// <summary> Title or its image, the message, and a positive and a negative button with labels. </summary>
	private static UIPopupAlertVariable AssembleAlertVariable(GameObject go)
	{
		UIPopupAlertVariable variable = go.AddComponent<UIPopupAlertVariable>();
		variable.v_Image_panel = AddChild<Image>(go.transform, "panel", Vector2.zero);
		variable.V_Image_IMGItem00 = AddChild<Image>(go.transform, "IMGItem00", new Vector2(0f, 120f));
		variable.V_Text_Text_title = AddChild<Text>(go.transform, "Text_title", new Vector2(0f, 120f));
		variable.V_Text_Text_Content = AddChild<Text>(go.transform, "Text_Content", Vector2.zero);

		SelectableEx positive = AddChild<SelectableEx>(go.transform, "Button_Positive", new Vector2(-150f, -120f));
		positive.targetGraphic = positive.gameObject.AddComponent<Image>();
		variable.V_Button_Button_Positive = positive;
		variable.V_Text_Text_Positive = AddChild<Text>(positive.transform, "Text_Positive", Vector2.zero);

		SelectableEx negative = AddChild<SelectableEx>(go.transform, "Button_Negative", new Vector2(150f, -120f));
		negative.targetGraphic = negative.gameObject.AddComponent<Image>();
		variable.V_Button_Button_Negative = negative;
		variable.V_Text_Text_Negative = AddChild<Text>(negative.transform, "Text_Negative", Vector2.zero);
		return variable;
	}

	private static C AddChild<C>(Transform parent, string name, Vector2 anchoredPosition) where C : Component
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		RectTransform rt = child.GetComponent<RectTransform>();
		rt.SetParent(parent, false);
		rt.anchoredPosition = anchoredPosition;
		child.layer = parent.gameObject.layer;
		return child.AddComponent<C>();
	}

	private static C GetOrAdd<C>(GameObject go) where C : Component
	{
		C component = go.GetComponent<C>();
		return (component != null) ? component : go.AddComponent<C>();
	}
}
