/*
 * Shows a web view panel fitted between two corner markers and loads the stored URL each time the
 * component is enabled.
 */
using UnityEngine;
using System.Collections;

public class UIWebView : MonoBehaviour
{
	private WebViewObject webviewObject;

	public RectTransform positionLT;
	public RectTransform positionRB;

	private string mURL;

	private void Awake()
	{
		webviewObject = GetComponent<WebViewObject>();
		webviewObject.Init(null);
	}

	private IEnumerator Resize()
	{
		yield return null; // HACK : Immediately change again. Somehow resize does not work properly in Android when calling within the same frame.
		// CommonUtil.GetWebviewSize turns the main camera and the two markers' positions into the
		// margins.
		Rect size = CommonUtil.GetWebviewSize(Camera.main, positionLT.position, positionRB.position);
		webviewObject.SetMargins((int)(size.x), (int)(size.y), (int)(size.width), (int)(size.height));
		webviewObject.LoadURL(mURL);
		webviewObject.SetVisibility(true);
	}

	private void OnEnable()
	{
		StartCoroutine("Resize");
	}

	/// <summary>
	/// Only stores the URL. Resize loads it one frame after enabling, so it can be set up to that
	/// frame.
	/// </summary>
	public void LoadURL(string URL)
	{
		mURL = URL;
	}

	private void OnDisable()
	{
		StopCoroutine("Resize");
		webviewObject.SetVisibility(false);
	}
}
