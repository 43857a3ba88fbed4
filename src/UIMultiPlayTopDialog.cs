/*
 * Drives the multiplayer top menu. Start closes the matching socket and plays the menu music. Show
 * starts a coroutine that downloads three banner bundles, then sets the textures through the
 * FinishDownload callback. If the last download was recent, it sets the textures directly. The
 * static DLTime holds that time across dialog instances. The buttons lead to room creation as
 * host, room search as guest, number input, trade, help and the way back.
 */
using System.Collections;
using UnityEngine;

public class UIMultiPlayTopDialog : UIDialog
{
	/// <summary>
	/// Seconds, compared against Time.time.
	/// </summary>
	private const float RE_DL_TIME_SPAN = 300f;

	[SerializeField] private UITexture TopBG;
	[SerializeField] private UITexture TopLogo;
	[SerializeField] private UITexture BtnTrade;
	[SerializeField] private GameObject New;

	/// <summary>
	/// -1 means no download has finished yet.
	/// </summary>
	public static float DLTime = -1f;

	private void Start()
	{
		StageLoadDialog.DestroyIfPresent();
		APISocketMatching.Instance.CloseConnectiongIndicator();
		APISocketMatching.Instance.Close();
		GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
	}

	public override void Show(bool _anim = false)
	{
		base.Show(_anim);
		StartCoroutine(DownLoadAssetBundle());
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The help page opens on the first visit only; the flag is saved at once so it stays set.
		if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FIRST_MULTI_PLAY))
		{
			ButtonHelp();
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FIRST_MULTI_PLAY, true);
			ClientDataMgr.SaveAll();
		}
	}

	public override bool OnForcus(bool _isFocusIn)
	{
		if (_isFocusIn)
		{
			RsGUIManager.ReqBarrierHide(false, UIBarrier.BARRIER_TYPE.Screen);
		}
		return base.OnForcus(_isFocusIn);
	}

	protected override void OnHidden()
	{
		base.OnHidden();
		StopCoroutine(DownLoadAssetBundle());
	}

	private IEnumerator DownLoadAssetBundle()
	{
		// With DLTime 100 and Time.time 350, the gap of 250 is not above 300, so the textures load
		// at once; at 401 it downloads again. The -1 case forces the first download.
		if (Time.time - DLTime > RE_DL_TIME_SPAN || -1f >= DLTime)
		{
			yield return null;
			System.Collections.Generic.List<string> AssetBundleFileName = new System.Collections.Generic.List<string>();
			AssetBundleFileName.Add("Images/MultiPlay/MultiPlayTop_Logo.unity3d");
			AssetBundleFileName.Add("Images/MultiPlay/MultiPlayTop_BG.unity3d");
			AssetBundleFileName.Add("Images/MultiPlay/MultiPlayTradeBanner.unity3d");
			// The callback is named by string, so renaming FinishDownload would break it.
			masterDataManager.Instance.AssetBundleDownloadForSeparete(AssetBundleFileName, base.gameObject, "FinishDownload");
		}
		else
		{
			SetTexture();
		}
	}

	private void FinishDownload()
	{
		// The time is recorded only when a download finishes, which starts a new 300-second
		// window.
		DLTime = Time.time;
		SetTexture();
	}

	private void SetTexture()
	{
		TopBG.mainTexture = AssetManager.LoadTexture("Images/MultiPlay/MultiPlayTop_BG", 1, 1, TextureFormat.RGBA4444, false, false);
		TopLogo.mainTexture = AssetManager.LoadTexture("Images/MultiPlay/MultiPlayTop_Logo", 1, 1, TextureFormat.RGBA4444, false, false);
		BtnTrade.mainTexture = AssetManager.LoadTexture("Images/MultiPlay/MultiPlayTradeBanner", 1, 1, TextureFormat.RGBA4444, false, false);
		// The "New" marker shows only when there are new exchange ids.
		if (masterDataManager.Instance.worldQuestData.multiInfo.newExchangeIds.Length > 0)
		{
			New.SetActive(true);
		}
		else
		{
			New.SetActive(false);
		}
	}

	private void ButtonRoomCreate()
	{
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		aPIAccessParameter.m_bUpdateUserInfo = false;
		// Callbacks are named by string; on error, errorMultiCB sends the same request again.
		APIAgent.Instance.Access(APIAccessId.WORLD_GET_MULTI_INFO, this, "successMultiCB", "errorMultiCB", aPIAccessParameter);
	}

	private void successMultiCB()
	{
		RsGUIManager.RemoveDialog(GetComponent<UIDialog>());
		RsGUIManager.ReqDialog("UIMultiPlayStageSelectDialog");
		// Being host here sets the stamina cost and the stamina check on the stage panels.
		UIMultiPlayScreen.instance.IsHost = true;
		UIMultiPlayScreen.instance.HideTop();
	}

	private void errorMultiCB()
	{
		ButtonRoomCreate();
	}

	private void ButtonRoomSearch()
	{
		RsGUIManager.RemoveDialog(GetComponent<UIDialog>());
		UIMultiPlayRoomSelectDialog uIMultiPlayRoomSelectDialog = RsGUIManager.ReqDialog<UIMultiPlayRoomSelectDialog>("UIMultiPlayRoomSelectDialog");
		// Joining by search makes the player a guest, so stage panels show a stamina cost of 0.
		UIMultiPlayScreen.instance.IsHost = false;
		UIMultiPlayScreen.instance.HideTop();
	}

	private void ButtonNumberInput()
	{
		RsGUIManager.ReqDialog("UIMultiPlayNumberInputDialog");
	}

	private void ButtonTrade()
	{
		APIAgent.Instance.Access(APIAccessId.MULTI_GET_ITEM_INFO, this, "resultGetItemInfoSuccess", "resultGetItemInfoError");
	}

	private void resultGetItemInfoSuccess()
	{
		RsGUIManager.ReqDialog("UIMultiPlayTradeTopDialog");
	}

	private void resultGetItemInfoError()
	{
		// On error the same item-info request is sent again.
		APIAgent.Instance.Access(APIAccessId.MULTI_GET_ITEM_INFO, this, "resultGetItemInfoSuccess", "resultGetItemInfoError");
	}

	private void ButtonHelp()
	{
		UIDialogWebView.ShowDialog("共闘クエストとは", APIAgent.Instance.GetUrlForMultiQuestHowToPlay(), delegate (int x)
		{
			Debug.Log(x);
		});
	}

	private void ButtonWorldTop()
	{
		OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		// Going back drops the socket, removes all dialogs and returns to world select.
		APISocket.Instance.DisConnect();
		RsGUIManager.RemoveDialogAll();
		RsGUIManager.ReqScreen("UIScreen", false);
		GUIMain.ConnectReqScreenWorldSelect();
	}
}
