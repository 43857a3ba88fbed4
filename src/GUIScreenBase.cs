/*
 * A plain screen whose Awake, ShowGUI and HideGUI only forward to GUIScreen. SetCommonUI builds a
 * "Next" button, once, at this object's local position. The button reports touches to
 * JobButtonTouched, which does nothing.
 */
using UnityEngine;

public class GUIScreenBase : GUIScreen
{
	private GameObject goNextButton = null;
	private GUIUtilButton csNextButton = null;
	
	//=========================================================================================
	protected override void Awake()
	{
		base.Awake();
	}
	
	//=========================================================================================
	private void SetCommonUI()
	{
		// The button is built only while goNextButton is null, so repeat calls reuse it.
		if(goNextButton == null)
		{
			goNextButton = GUIManager.LoadCommonGUI("Util/Button", gameObject);
			csNextButton = goNextButton.GetComponent<GUIUtilButton>() as GUIUtilButton;
			
			csNextButton.ChangeSpriteAndBoxCollider("Button1");
			// The callback is bound by method name on this GameObject, so renaming
			// JobButtonTouched breaks the link.
			csNextButton.SetTouchCallBack(gameObject, "JobButtonTouched");
			csNextButton.SetPos(gameObject.transform.localPosition);
			csNextButton.SetText("Next", -30f, -12f);
		}
	}

	//=========================================================================================
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	//=========================================================================================
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	//=========================================================================================
	private void Update()
	{
	}
	
	//=========================================================================================
	public void JobButtonTouched()
	{
		
	}
}
