/*
 * Backs the support screen, where each button either opens an in-app web dialog with a title and
 * URL or starts an API request whose success and failure handlers are passed by method name. Awake
 * stores this object in the static instance field before the base setup runs.
 */
using UnityEngine;

public class GUIScreenSupport : GUIScreen
{	
	public static GUIScreenSupport instance;
	
	protected override void Awake()
	{
		instance = this;
		base.Awake();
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

	public void ShowDialog(string pTitle, string pURL = "")
	{
		// The URL and title are set as static fields on CMDWebWindow before the dialog is opened.
		CMDWebWindow.url = pURL;
		CMDWebWindow.title = pTitle;
		GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);
	}

	public void Button_FAQ()
	{
		Debug.Log("Pressed :  FAQ!!!");
		// The success and failure handlers are passed as method-name strings, so they must match
		// SupportUrlSuccess and SupportUrlFail exactly.
		APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_COMPASS_SUPPORT_URL, this, "SupportUrlSuccess", "SupportUrlFail", null, false, false);
	}

	public void Button_Contract()
	{
		Debug.Log("Pressed :  Contract!!!");
		string link = APIAgent.Instance.GetUrlForSupportAgreement();
		ShowDialog("利用規約",link);	
	}

	public void Button_Monetize()
	{
		Debug.Log("Pressed :  Monetize!!!");
		string link = APIAgent.Instance.GetUrlForSupportPayment();
		ShowDialog("賞金決済法に基づく表記",link);	
	}

	public void Button_Law()
	{
		Debug.Log("Pressed :  LAW!!!");
		string link = APIAgent.Instance.GetUrlForSupportSpecificTrade();
		ShowDialog("特商法に基づく表記",link);	
	}

	public void Button_Transfer()
	{
		Debug.Log("Pressed :  TRANSFER!!!");
		// The close callback is an empty delegate, so closing this dialog triggers nothing here.
		GUIMain.ShowCommonDialog(delegate(int x ){},"TransferPrintDialog", true);
	}

	public void Button_History()
	{
		Debug.Log("Pressed :  HISTORY!!!");
		APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_STAR_PIECE_INFO, this, "StarpieceOK", "StarpieceFAIL", null, false, false);
	}

	public void StarpieceOK()
	{
		Debug.Log("STARPIECE HISTORY OK!!");
		GUIMain.ShowCommonDialog(null, "BuyHistoryDialog", true);
	}

	public void StarpieceFAIL()
	{
		Debug.Log("STARPIECE HISTORY FAIL!!");
	}

	public void SupportUrlSuccess()
	{
		Debug.Log("SUPPORT URL SUCCESS!!!");
		// The URL comes from user temporary master data, not from a value passed to this handler.
		string url = masterDataManager.Instance.userTemporary.m_oStrCompassSupoortUrl;
		NpURLController.OpenUrl(url);
	}

	public void SupportUrlFail()
	{
		Debug.Log("SUPPORT URL FAILED!!!");
	}	
}
