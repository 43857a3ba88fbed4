/*
 * Runs the startup sequence as a state machine. Update calls the handler for the current seq on
 * every frame. Each handler starts one step, and steps that wait on a network call park seq in
 * CONNECTING until a callback moves it on. The order is logo, OAuth, local init, login, master
 * data, user start, a further check call, and finally the tutorial check, which requests the next
 * screen. OAuth and login failures retry at once. Master data and start failures go to error
 * states, and a tap on the screen returns from an error state to its connect state.
 */
using System;
using UnityEngine;

public class GUIScreenFennedorLogo : GUIScreen
{

	protected override void Awake()
	{
		base.Awake();
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.FENNEDOR_LOGO;
		this.seq0 = GUIScreenFennedorLogo.SEQ_LOGO.INVALID;
		this.bEndAnim = false;
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		// Turns the indicator setting back off when the screen is destroyed, undoing the true set
		// in ShowGUI.
		APIAgent.Instance.SetIndicatorOff(false);
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		APIAgent.Instance.SetIndicatorOff(true);
	}

	public void OnClickedScreen()
	{
		switch (this.seq)
		{
		case GUIScreenFennedorLogo.SEQ_LOGO.OAUTH_ERROR:
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.OAUTH_CONNECT;
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.MASTER_ERROR:
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.MASTER_CONNECT;
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.LOGIN_ERROR:
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.LOGIN_CONNECT;
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.USER_ERROR:
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT;
			break;
		}
	}

	private void Update()
	{
		if (this.seq0 != this.seq)
		{
			this.seq0 = this.seq;
		}
		// CONNECTING and the error states have no case here, so Update does nothing while a call
		// is pending or an error is waiting for a tap.
		switch (this.seq)
		{
		case GUIScreenFennedorLogo.SEQ_LOGO.FENNEDOR_LOGO:
			this.OnLogoEnd();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.OAUTH_CONNECT:
			this.OAuthConnect();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.LOCAL_INIT:
			this.LocalInit();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.LOGIN_CONNECT:
			this.LoginConnect();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.MASTER_CONNECT:
			this.MasterDataConnect();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT:
			this.UserDataConnect();
			break;
		case GUIScreenFennedorLogo.SEQ_LOGO.TUTORIAL_CHECK:
			this.TutorialCheck();
			break;
		}
	}

	private void OnLogoEnd()
	{
		this.OnCautionComplete();
	}

	private void OnLogoComplete()
	{
	}

	/// <summary>
	/// Sets bEndAnim, which TutorialCheck requires before it leaves this screen.
	/// </summary>
	private void OnCautionComplete()
	{
		this.bEndAnim = true;
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.OAUTH_CONNECT;
	}

	private void OAuthConnect()
	{
		// Indicator Y is −280 / (480 + VerticalSpaceSize); with no extra vertical space this is
		// −280/480 ≈ −0.583.
		float y = 280f / (480f + GUIMain.VerticalSpaceSize) * -1f;
		NpIndicatorViewController.AddIndicator(1, y);
		APIAgent.Instance.AccessOAuth(this, "cbSuccessForOAuth", "cbErrorForOAuth");
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
	}

	private void cbSuccessForOAuth(UnityEngine.Object arg)
	{
		// Native tracking, push and purchase setup run only when the agent reports being online,
		// but local init follows in both cases.
		if (APIAgent.Instance.IsOnline)
		{
			GUIScreenFennedorLogo.nativeInitializeStart();
		}
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.LOCAL_INIT;
	}

	private void cbErrorForOAuth(UnityEngine.Object arg)
	{
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.OAUTH_CONNECT;
	}

	private void LocalInit()
	{
		SqlMgr.InitDataBase();
		VersionDataMgr.InitTable();
		GBResume.InitTable();
		CacheProductMgr.InitTable();
		CacheBattleMgr.InitTable();
		ClientDataMgr.LoadAll();
		VersionDataMgr.LoadAll();
		AlbumDataMgr.LoadAll();
		NewDataMgr.LoadAll();
		// A stored value of 1 turns BGM off; any other value turns it on. SE follows the same rule
		// below.
		int clientData = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_BGM);
		if (clientData == 1)
		{
			GameSoundManager.Instance.settingBGM(false, 1f);
		}
		else
		{
			GameSoundManager.Instance.settingBGM(true, 1f);
		}
		int clientData2 = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_SE);
		if (clientData2 == 1)
		{
			GameSoundManager.Instance.settingSE(false, 1f);
		}
		else
		{
			GameSoundManager.Instance.settingSE(true, 1f);
		}
		APIAgent.Instance.ConstructMasterDataForCommon();
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.LOGIN_CONNECT;
	}

	private void LoginConnect()
	{
		APIAgent.Instance.Access(APIAccessId.SYSTEM_LOGIN, this, "cbSuccessForLogin", "cbErrorForLogin", null, false, false);
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
	}

	private void cbSuccessForLogin(UnityEngine.Object arg)
	{
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.MASTER_CONNECT;
	}

	private void cbErrorForLogin(UnityEngine.Object arg)
	{
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.LOGIN_CONNECT;
	}

	private void MasterDataConnect()
	{
		// When asset bundles are in use and the version info is invalid, master and user data
		// loading are skipped. TutorialCheck runs directly and moves seq away from MASTER_CONNECT.
		if (APIAgent.Instance.IsUseAssetBundle && !VersionDataMgr.IsAssetBundleVersionInfoValid())
		{
			APIAgent.Instance.SetMasterDataConnect(true);
			this.TutorialCheck();
			return;
		}
		if (VersionDataMgr.IsMasterDataUpdateNeeded())
		{
			if (APIAgent.Instance.IsOnline)
			{
				// Access stays fixed while master data is read; every success or error path resets
				// it to false.
				APIAgent.Instance.SetAccessFixed(true);
				VersionDataMgr.ReadMasterDataStartForClient(this, "cbSuccessForMaster", "cbErrorForMaster");
				this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
			}
			else
			{
				APIAgent.Instance.ConstructMasterDataForLocal();
				this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT;
			}
		}
		else
		{
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT;
		}
	}

	private void cbSuccessForMaster(UnityEngine.Object obj)
	{
		if (masterDataManager.Instance.tutorialData.IsTutorial)
		{
			// During the tutorial, master data arrives over repeated callbacks. A false result
			// leaves seq at CONNECTING until the next callback arrives with the same handlers.
			if (VersionDataMgr.ReadMasterDataLoopForClient(obj, this, "cbSuccessForMaster", "cbErrorForMaster"))
			{
				APIAgent.Instance.SetAccessFixed(false);
				this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT;
			}
		}
		else
		{
			APIAgent.Instance.SetAccessFixed(false);
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_CONNECT;
		}
	}

	private void cbErrorForMaster()
	{
		APIAgent.Instance.SetAccessFixed(false);
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.MASTER_ERROR;
	}

	private void UserDataConnect()
	{
		APIAgent.Instance.Access(APIAccessId.SYSTEM_START, this, "cbSuccessForStart", "cbErrorForStart", null, false, false);
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
	}

	private void cbSuccessForStart()
	{
		GameManager.instance.GameLoad = true;
		// The tutorial path skips the extra check call and goes straight to TutorialCheck.
		// Otherwise the indicator is removed, a further access runs, and its failure is handled as
		// a start failure.
		if (masterDataManager.Instance.tutorialData.IsTutorial)
		{
			Singleton<MonsterManager>.Instance.setMonsterManagerData();
			APIAgent.Instance.SetMasterDataConnect(true);
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.TUTORIAL_CHECK;
		}
		else
		{
			NpIndicatorViewController.RemoveIndicator();
			APIAgent.Instance.Access(526, this, "cbSuccessForCheck", "cbErrorForCheck", null, false, false);
			this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
		}
	}

	private void cbSuccessForCheck()
	{
		APIAgent.Instance.SetMasterDataConnect(false);
		APIAgent.Instance.MasterDataCoroutineLoadStart();
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.TUTORIAL_CHECK;
	}

	private void cbErrorForCheck()
	{
		this.cbErrorForStart();
	}

	private void cbErrorForStart()
	{
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.USER_ERROR;
	}

	private void TutorialCheck()
	{
		if (!this.bEndAnim)
		{
			return;
		}
		// Setting CONNECTING first stops Update from calling this again while the next screen is
		// requested. A tutorial at step 0 goes to the tutorial screen; anything else goes to the
		// title screen.
		this.seq = GUIScreenFennedorLogo.SEQ_LOGO.CONNECTING;
		NpIndicatorViewController.RemoveIndicator();
		if (masterDataManager.Instance.tutorialData.IsTutorial && masterDataManager.Instance.tutorialData.Step == 0)
		{
			GUIMain.NextTutorialScreen();
		}
		else
		{
			GUIMain.ReqScreen("UITopTitle", true);
		}
	}

	private static void nativeInitializeStart()
	{
		Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
		Partytrack.disableAdvertisementOptimize();
		Debug.Log("partytrack start");
		NpPushController.InitPush("YOUR_PUSH_SENDER_ID", "http://game.example/app/ActiveController", "000201", new NpPushController.GetPushCallback(GUIScreenFennedorLogo.pushResponse));
		NpPushController.SignUpPushNotification(new NpPushController.ServerSendSuccess(GUIScreenFennedorLogo.sendServerSuccess), new NpPushController.ServerSendError(GUIScreenFennedorLogo.sendServerError));
		string key = "YOUR_STORE_LICENSE_PUBLIC_KEY";
		NpPurchaseController.PurchaseInit(key, "http://game.example/app/ActiveController", "060103");
	}

	private static void sendServerSuccess()
	{
		Debug.Log("deviceToken send server success!!!!!!!!!");
	}

	private static void sendServerError()
	{
		Debug.Log("deviceToken send server error!!!!!!!!!");
	}

	private static void pushResponse(string responseSt)
	{
		Debug.Log("pushResponse responseSt: " + responseSt);
	}

	[SerializeField]
	private GameObject goLogo;

	[SerializeField]
	private GameObject goCaution;

	private GUIScreenFennedorLogo.SEQ_LOGO seq;

	/// <summary>
	/// Copied from seq on each Update whenever the two differ.
	/// </summary>
	private GUIScreenFennedorLogo.SEQ_LOGO seq0;

	private bool bEndAnim;

	private enum SEQ_LOGO
	{
		INVALID = -1,
		/// <summary>
		/// Parking state while an asynchronous call is pending; a callback moves seq out of it.
		/// </summary>
		CONNECTING,
		FENNEDOR_LOGO,
		OAUTH_CONNECT,
		OAUTH_ERROR,
		LOCAL_INIT,
		LOGIN_CONNECT,
		LOGIN_ERROR,
		MASTER_CONNECT,
		MASTER_ERROR,
		USER_CONNECT,
		USER_ERROR,
		TUTORIAL_CHECK
	}
}
