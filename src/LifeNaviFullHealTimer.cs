/*
 * Shows the recovery time message each frame, shrinking the object to zero scale when Stamina has
 * reached StaminaMax or gUIScreen is UIGachaWeb_New; LifeNaviButton opens the LifeNavi dialog.
 */
using UnityEngine;

public class LifeNaviFullHealTimer : MonoBehaviour {
	[SerializeField]
	GameStringsFont LIFENAVI_TEXT;

	// Update is called once per frame
	void Update () {
		UpdateText();
	}
	
	void UpdateText()
	{
		if( masterDataManager.Instance.userDataInfo.Stamina >= 
			masterDataManager.Instance.userDataInfo.StaminaMax
			||
			GUIMain.gUIScreen == "UIGachaWeb_New" 
           )
		{
			gameObject.transform.localScale = Vector3.zero;
		}
		else
		{
			LIFENAVI_TEXT.text = 
				masterDataManager.Instance.userDataInfo.TimeForRecoveryRestMessage;
			
			gameObject.transform.localScale = Vector3.one;
		}
	}
	
	public void LifeNaviButton()
	{
		// On the UIMultiPlay screen the dialog goes through RsGUIManager.ReqDialog instead of the
		// common dialog.
		if( GUIMain.GetGUIScreenName() != "UIMultiPlay" )
		{
			GUIMain.ShowCommonDialog(null, "LifeNaviDialog", true);
		}
		else
		{
			RsGUIManager.ReqDialog("UILifeNaviDialog", false, null);
		}
	}
}
