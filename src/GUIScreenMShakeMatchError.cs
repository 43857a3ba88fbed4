/*
 * Shows the failed-match screen, naming the partner taken from the shake user list at
 * ShakeMonsterSelectUser. Both the back button and btnBack simply return.
 */
using UnityEngine;

public class GUIScreenMShakeMatchError : GUIScreen
{
	private GameStringsFont PartnerNameText;

	protected override void Awake()
	{
		base.Awake();
		// Finds the text object by scene name "TEXT1". The index is used without a range check, so
		// it relies on the selection the confirm screen left.
		PartnerNameText = GameObject.Find("TEXT1").gameObject.GetComponent<GameStringsFont>();
		string PartnerName = masterDataManager.Instance.shakeData.shakeMonsterUserListItems[masterDataManager.Instance.shakeData.ShakeMonsterSelectUser].UserName+"さんとの";
		Debug.Log(PartnerName);
		PartnerNameText.text = PartnerName;
    }



	private void SetCommonUI()
	{
 		if(GUIManager.IsLoadedGUI("UIMShakeConnect") == true){
		}
	}

	public override void ShowGUI()
    {
		base.ShowGUI();
	}

	public override void HideGUI()
    {
		base.HideGUI();
	}

	protected override void Update()
    {
		base.Update();
	}

	// screen button control

	private void btnBack()
	{
		GUIMain.BackScreen();	
	}

	// Base UI Control

	private void UIReturn()
	{
		GUIMain.BackScreen();
	}

	private void UIHelp(){
		if(GUITitle.instance.checkTitleHelp()){
			GUITitle.instance.ButtonHelp();
		}
	}


}
