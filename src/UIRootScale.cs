/*
 * Keeps the UIRoot's manual height large enough for a manualWidth by manualHeight design to fit
 * the screen. A screen taller than the design grows the height by the ratio: a 640x960 design on a
 * 640x1136 screen gives aspect 1.18 and height 1136.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRootScale : MonoBehaviour
{
	UIRoot uiRoot_;

	public int manualWidth = 640;
	
	public int manualHeight = 960;


	public float ratio {
		get {
			if(! uiRoot_)
				return 1.0f;

			return (float)Screen.height / (float)uiRoot_.manualHeight;
		}
	}
	
	void Awake()
	{
		uiRoot_  = GetComponent<UIRoot>();
	}

	void Update()
	{
		if(! uiRoot_ || manualWidth <= 0 || manualHeight <= 0)
			return;

		int height = manualHeight;

		float aspect = (Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		
		if(aspect > 1.0f)
			height = (int)((float)height * aspect);
		
		if(uiRoot_.manualHeight != height)
			uiRoot_.manualHeight = height;
		
		// The minimum and maximum heights are opened up so UIRoot does not clamp the computed
		// height.
		if(uiRoot_.minimumHeight > 1)
			uiRoot_.minimumHeight = 1;

		if(uiRoot_.maximumHeight < System.Int32.MaxValue)
			uiRoot_.maximumHeight = System.Int32.MaxValue;
	}
}
