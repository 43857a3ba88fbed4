// Stand-in of the unity-webview plug-in: WebViewObject, a device web view that keeps what is set on it and shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> onJS;
	Action<string> onError;
	string url;
	bool visibility;
	Rect rect;
	List<string> scripts = new List<string>();

	// cb gets the messages the page sends, err its load errors
	public void Init(Action<string> cb = null, Action<string> err = null)
	{
		onJS = cb;
		onError = err;
	}

	public void LoadURL(string url)
	{
		this.url = url;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}

	// the view's place on the screen, in pixels from the top-left corner
	public void SetRect(int x, int y, int width, int height)
	{
		rect = new Rect(x, y, width, height);
	}

	public void EvaluateJS(string js)
	{
		scripts.Add(js);
	}
}
