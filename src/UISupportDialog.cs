/*
 * Works as a help menu. Its buttons open the web window with a title and URL, open the transfer
 * dialog, or request data from the server and show a dialog or a URL when it arrives. The
 * callbacks whose results are zero or above call ShowInBarrier, whose body is empty.
 */
using UnityEngine;

/// <summary>
/// ヘルプ画面
/// </summary>
public class UISupportDialog : CommonDialog
{
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	protected override void Update()
	{
		base.Update();
	}


	public void ShowDialog(string pTitle, string pURL = "")
	{
		// The web window's static URL and title are set before it is shown, so it opens with these
		// values. A missing URL defaults to an empty string.
		CMDWebWindow.url = pURL;
		CMDWebWindow.title = pTitle;

		GUIMain.ShowCommonDialog(delegate(int x)
		{
			// Negative results skip the call.
			if(x >= 0)
			{
				ShowInBarrier(true);
			}
		}, "CMDWebWindow", true);
	}


	//--------------------
	// イベント
	//--------------------
	public void Button_FAQ()
	{
		Debug.Log("Pressed :  FAQ!!!");
		
		// The FAQ URL is not known up front. The server call fills it, and SupportUrlSuccess opens
		// it.
		APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_COMPASS_SUPPORT_URL, this, "SupportUrlSuccess", "SupportUrlFail", null, false, false);
	}
	public void Button_Contract()
	{
		Debug.Log("Pressed :  Contract!!!");

		string url = APIAgent.Instance.GetUrlForSupportAgreement();
		ShowDialog("利用規約/権利表記", url);

		ShowInBarrier(false);
	}
	
	public void Button_Monetize()
	{
		Debug.Log("Pressed :  Monetize!!!");
		string url = APIAgent.Instance.GetUrlForSupportPayment();
		ShowDialog("資金決済法に基づく表示", url);

		ShowInBarrier(false);
	}
	
	public void Button_Law()
	{
		Debug.Log("Pressed :  LAW!!!");
		string url = APIAgent.Instance.GetUrlForSupportSpecificTrade();
		ShowDialog("特商法に基づく表示", url);

		ShowInBarrier(false);
	}

	public void Button_Transfer()
	{
		Debug.Log("Pressed :  TRANSFER!!!");
		ShowInBarrier(false);

		GUIMain.ShowCommonDialog(delegate(int x)
			{
				if(x >= 0)
				{
					ShowInBarrier(true);
				}
			}, "TransferPrintDialog", true);
	}

	public void Button_History()
	{
		Debug.Log("Pressed :  HISTORY!!!");
		
		ShowInBarrier(false);

		//! Starpiece: ここでスターピースを取得
		APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_STAR_PIECE_INFO, this, "StarpieceOK", "StarpieceFAIL", null, false, false);
	}


	//! スターピースの取得が完了した場合
	public void StarpieceOK()
	{
		// 正しくスターピースを取得出来た場合
		Debug.Log("STARPIECE HISTORY OK!!");
		
		GUIMain.ShowCommonDialog(delegate(int x)
			{
				if(x >= 0)
				{
					ShowInBarrier(true);
				}
			}, "BuyHistoryDialog", true);

	}
	//! スターピースの取得に失敗した場合
	public void StarpieceFAIL()
	{
		// 正しくスターピースを取得出来なかった場合
		ShowInBarrier(true);

		Debug.Log("STARPIECE HISTORY FAIL!!");
	}


	public void SupportUrlSuccess()
	{
		Debug.Log("SUPPORT URL SUCCESS!!!");

		// Reads the URL from temporary user data after the request succeeds, then opens it through
		// the URL controller.
		string url = masterDataManager.Instance.userTemporary.m_oStrCompassSupoortUrl;
		NpURLController.OpenUrl(url);
	}

	public void SupportUrlFail()
	{
		Debug.Log("SUPPORT URL FAILED!!!");
	}


	public void ShowInBarrier(bool bShow)
	{
	}
}
