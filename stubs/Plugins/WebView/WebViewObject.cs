// Stand-in of the unity-webview plug-in: WebViewObject, a device web view that shows nothing, so no page loads, sends a message or fails.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	// cb would get the messages the page sends, err its load errors
	public void Init(Action<string> cb = null, Action<string> err = null)
	{
	}

	public void LoadURL(string url)
	{
	}

	public void SetVisibility(bool v)
	{
	}

	// the view's place on the screen, in pixels from the top-left corner
	public void SetRect(int x, int y, int width, int height)
	{
	}

	public void EvaluateJS(string js)
	{
	}
}
