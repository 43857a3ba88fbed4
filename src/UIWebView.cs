/*
 * Shows a native web view over the screen area of this widget through NpWebViewController. Open
 * sets it up once and sizes it from the widget's corners, Close tears it down, and SetHeight
 * resizes it; isInitialized keeps these calls in step.
 */
using UnityEngine;

[System.Serializable]
public class UIWebView : UIWidget
{
	/// <summary>
	/// Converts two opposite widget corners to a top-left origin rectangle: corners at (100, 200)
	/// and (500, 900) with pixelHeight 1000 give x 100, y 100, width 400, height 700.
	/// </summary>
	private Vector4 rectScreenForNeptune
	{
		get
		{
			Vector4 v = new Vector4();
			var ltPoint = Cam.WorldToScreenPoint( worldCorners[ 0 ] );
			var rbPoint = Cam.WorldToScreenPoint( worldCorners[ 2 ] );
			v.x = ltPoint.x;
			v.y = Cam.pixelHeight - rbPoint.y;
			v.z = rbPoint.x - ltPoint.x;
			v.w = rbPoint.y - ltPoint.y;
			
			return v;
		}
	}
	
	private Camera cam;
	private Camera Cam
	{
		get
		{
			// A camera among the parents is preferred, and any camera in the scene is used only if
			// none is found.
			if ( cam == null )
			{
				cam = GetComponentInParent<Camera>();
			}
			if ( cam == null )
			{
				cam = FindObjectOfType<Camera>();
			}
			return cam;
		}
	}
	
	private void WebEventCallback( string webEvent )
	{
		Debug.Log( "WebEvent:" + webEvent );
	}
	
	public bool isInitialized;
	
	private bool isHidden;
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	public void Open( string url, NpWebViewController.WebViewDelegate act = null )
	{
		// Only the first Open creates the view and loads the URL; later calls just reapply the
		// bounce and scroll settings.
		if ( !isInitialized )
		{
			NpWebViewController.WebViewInit();

			Vector4 rect = rectScreenForNeptune;
			NpWebViewController.WebViewRectSize( rect.x, rect.y, rect.z, rect.w );
			Debug.Log( rect.x + ", " + rect.y + ", " + rect.z + ", " + rect.w );
			NpWebViewController.OpenWebView( url, act ?? WebEventCallback );

			isInitialized = true;
		}
		NpWebViewController.IsBoundWebView( false );
		NpWebViewController.IsScrollWebView( true );
	}
	
	public void Close()
	{
		if ( isInitialized )
		{
			// The flag is cleared first, and the view is made visible again before it is closed
			// and destroyed.
			isInitialized = false;
			NpWebViewController.IsHiddenWebView( false );
			NpWebViewController.CloseWebView();
			NpWebViewController.WebViewDestory();
		}
	}

	public void SetHidden( bool _hidden )
	{
		if ( isInitialized )
		{
			NpWebViewController.IsHiddenWebView( _hidden );
			isHidden = _hidden;
		}
	}

	public void SetHeight( int _h )
	{
		height = _h;

		// The rectangle is read after the height changes, so the native view follows the widget's
		// new corners.
		Vector4 rect = rectScreenForNeptune;
		NpWebViewController.WebViewRectSize( rect.x, rect.y, rect.z, rect.w );
	}
}
