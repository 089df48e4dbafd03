/*
 * Stand-in for WebViewObject, the in-game browser plug-in's component (unity-webview API shape).
 * There is no browser: Init keeps the callbacks, LoadURL records the URL, SetMargins the margins and
 * SetVisibility the visibility, for tests to read back (Url, IsInitialized, GetVisibility, margins).
 * No page is loaded, so the callbacks are never called.
 */
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback onJS, onError, onLoaded;
	bool visibility;

	public bool IsInitialized { get; private set; }
	public string Url { get; private set; }
	public int MarginLeft { get; private set; }
	public int MarginTop { get; private set; }
	public int MarginRight { get; private set; }
	public int MarginBottom { get; private set; }

	public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback ld = null, bool enableWKWebView = false)
	{
		onJS = cb;
		onError = err;
		onLoaded = ld;
		IsInitialized = true;
	}

	public void LoadURL(string url)
	{
		if (!string.IsNullOrEmpty(url))
			Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		MarginLeft = left;
		MarginTop = top;
		MarginRight = right;
		MarginBottom = bottom;
	}

	public void SetVisibility(bool v) { visibility = v; }
	public bool GetVisibility() { return visibility; }
}
