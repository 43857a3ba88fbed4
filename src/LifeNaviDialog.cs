/*
 * Offers to fully restore LIFE with a star piece, or sends the user to the shop if they have none.
 * Show picks the Yes label and the message by the star piece count. Yes either calls the recover
 * API, naming success and error callbacks, or closes and opens the shop screen. Update greys out
 * and disables Yes whenever the recovery time is zero or less.
 */
using UnityEngine;
using System;

public class LifeNaviDialog : CommonDialog
{
	[SerializeField]
	private GameObject YesButton;

	[SerializeField]
	private GameStringsFont TEXT1_1;
	
	[SerializeField]
	private GameStringsFont TEXT1_2;

	[SerializeField]
	private GameStringsFont TEXT1_3;
	
	[SerializeField]
	private GameStringsFont TEXT2;

	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Update()
	{
		// This runs each frame before the base update, so the button locks as soon as the recovery
		// time drops to zero or below, even while the dialog stays open.
		if(masterDataManager.Instance.userDataInfo.TimeForRecovery <= 0 && null != YesButton)
		{
			GUICollider guiCollider = YesButton.GetComponent<GUICollider>();
			guiCollider.activeCollider = false;
			
			exSprite spt = YesButton.GetComponent<exSprite>();
			spt.color = Color.gray;
			
			GameStringsFont font = YesButton.GetComponentInChildren<GameStringsFont>();
			font.color = Color.gray;
		}
		
		base.Update();
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		
		if(1 <= masterDataManager.Instance.userDataInfo.StarPiece)
		{
			// The labels say "Yes", "star piece", "1", "use" and "fully restore LIFE?".
			YesButton.GetComponentInChildren<GameStringsFont>().text = "はい";
			
			TEXT1_1.text = "スターピースを";
			TEXT1_2.text = "1個";
			TEXT1_3.text = "使用して";
			
			TEXT2.text = "LIFEを全回復しますか？";

		}
		else
		{
			YesButton.GetComponentInChildren<GameStringsFont>().text = "ショップへ";
			
			TEXT1_1.text = "スターピースを所持していません";
			// The labels say "you have no star pieces" and "buy at the shop?". Only one line is
			// needed, so the first label is moved to x 0 and the other two are emptied.
			Util.SetX( TEXT1_1.gameObject.transform, 0.0f );
			TEXT1_2.text = string.Empty;
			TEXT1_3.text = string.Empty;
			
			TEXT2.text = "ショップで購入しますか？";
		}
	}

	private void OnBtnYes()
	{
		// The threshold matches Show, so the action matches the label the user saw.
		if(1 <= masterDataManager.Instance.userDataInfo.StarPiece)
		{
			APIAgent.Instance.Access(APIAccessId.SYSTEM_RECOVER_STAMINA_ALL,  this, "RecoverStaminaAllSuccess", "RecoverStaminaAllError");
		}
		else
		{
			ClosePanel();
			// The dialog closes before the shop screen is requested.
			GUIMain.ConnectReqScreen("UIShop", 1700, null, false);
		}
	}

	private void OnBtnNo()
	{
		ClosePanel();
	}

	private void RecoverStaminaAllSuccess()
	{
		// The recover view is loaded under this dialog's parent before the dialog closes.
		GUIManager.LoadCommonGUI("RecoverStamina/GUIViewRecoverStamina", gameObject.transform.parent.gameObject);
		ClosePanel();
	}
	
	private void RecoverStaminaAllError()
	{
	}
}
