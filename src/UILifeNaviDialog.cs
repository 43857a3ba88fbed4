/*
 * Asks whether to spend one star piece to refill life, or, with no star pieces, offers the shop.
 * OnShown and OnBtnYes both branch on StarPiece of at least 1: with a piece, Yes sends the
 * full-recovery API request and, on success, opens the recovery dialog and closes this one;
 * without, it requests the shop screen and closes every dialog. Update greys out and disables Yes
 * once TimeForRecovery reaches zero.
 */
using UnityEngine;

public class UILifeNaviDialog : UIDialog {

	[SerializeField] GameObject YesButton;
	[SerializeField] UILabel TEXT1_1;
	[SerializeField] UILabel TEXT1_2;
	[SerializeField] UILabel TEXT1_3;

	[SerializeField] UILabel TEXT2;

	void Update(){

		//ダイアログを開いてても、タイムが0になったらここが動きます。
		if( masterDataManager.Instance.userDataInfo.TimeForRecovery <= 0 && null != YesButton ) {
			YesButton.collider2D.enabled = false;
			UISprite tex = YesButton.GetComponent<UISprite>();
			tex.color = Color.gray;
			UILabel te = YesButton.GetComponentInChildren<UILabel>();
			te.color = Color.gray;
		}

	}
	protected override void OnShown()
	{
		base.OnShown();

		var user = masterDataManager.Instance.userDataInfo;

		if(user.StarPiece >= 1){
			YesButton.GetComponentInChildren<UILabel>().text = "はい";
			TEXT1_1.text = "スターピースを";
			TEXT1_2.text = "1個";
			TEXT1_3.text = "使用して";
			TEXT2.text = "LIFEを全回復しますか？";
		} else {
			YesButton.GetComponentInChildren<UILabel>().text = "ショップへ";
			TEXT1_1.text = "スターピースを所持していません";
			Util.SetX(TEXT1_1.gameObject.transform,0.0f);
			TEXT1_2.text = string.Empty;
			TEXT1_3.text = string.Empty;
			TEXT2.text = "ショップで購入しますか？";
		}
	}
	
	private void OnBtnYes()
	{
		var user = masterDataManager.Instance.userDataInfo;

		if(user.StarPiece >= 1){
			// The success and error handlers are passed as strings naming the two methods below.
			APIAgent.Instance.Access( APIAccessId.SYSTEM_RECOVER_STAMINA_ALL, this, "RecoverStaminaAllSuccess" , "RecoverStaminaAllError" );
		} else {
			GUIMain.ConnectReqScreen( "UIShop", 1700 , null , false);
			RsGUIManager.ReqScreen( "UIScreen" , false , true , true );
			RsGUIManager.RemoveDialogAll(true);
		}
	}
	
	private void OnBtnNo()
	{
		OnClick_BackButton();
	}
	
	//まるごと回復した結果、回復しましたダイアログへ遷移い。
	private void RecoverStaminaAllSuccess()
	{
		RsGUIManager.ReqDialog("UIRecoverStaminaDialog");
		RsGUIManager.RemoveDialog( this , true );
	}
	private void RecoverStaminaAllError() {
	}
}
