/*
 * Title screen run by a TITLE_SEQ state machine in Update. Awake starts at INIT, loads sound
 * effects and caches named objects from the whole hierarchy. ShowGUI hides the buttons at zero
 * scale and opens FakeDialog. Once the master data connection is flagged, INIT grows the buttons,
 * closes FakeDialog and moves to IDLE, where start and transfer clicks are accepted. Starting can
 * show the agreement dialog first, then ToNext fades the screen out. NextScreen then enters the
 * tutorial or goes to LOAD_WAIT, which sends one album request leading to world select.
 */
using UnityEngine;
using System;
using System.Collections;

public class GUIScreenTopTitle : GUIScreen {
	[SerializeField]
	private float timeForDownload = 10.0f;
	private TITLE_SEQ seq;
	GameObject goClickedScale;
	GameObject goBtnTransfer;
	GameObject goBtnDeleteCaches;
	GameObject goStart;
	GameObject goFooter;
	GameObject goEarth;
	GameObject goFadeScreen;

	BoxCollider colliderTransfer;
	BoxCollider colliderInvite;

	GameStringsFont versionText;

	private float startTimestamp;

	/// <summary>
	/// Update only does work in INIT and LOAD_WAIT. The other states idle, and WAIT has no case.
	/// </summary>
	public enum TITLE_SEQ
	{
		INIT,
		START,
		IDLE,
		NEXT,
		END,
		LOAD_WAIT,
		WAIT
	}

	protected override void Awake() {
		base.Awake();
		seq = TITLE_SEQ.INIT;

		GameSoundManager.Instance.loadSeAll();

		// Runs after seq is set, so the cached references exist before the first Update or
		// ShowGUI.
		InitChild(gameObject.transform);
	}

	/// <summary>
	/// Depth-first: it recurses before testing the name, so descendants are visited before their
	/// parent's siblings. A later match with the same name overwrites an earlier one.
	/// </summary>
	void InitChild(Transform transform) {
		foreach(Transform objTransform in transform)
		{
			// 子のInit
			InitChild(objTransform);

			if(objTransform.name == "BtnScreen_Invisible")
			{
				goFadeScreen = objTransform.gameObject;
			}
			else if (objTransform.name == "BTN_TRANSFER")
			{
				goBtnTransfer = objTransform.gameObject;
				colliderTransfer = goBtnTransfer.GetComponent<BoxCollider>();
				// Only logs; the button reference is still kept and the collider field stays null.
				if (null == colliderTransfer)
				{
					Debug.LogError("BTN_TRANSFER has no BoxCollider!!");
				}
			}
			else if(objTransform.name == "BTN_DELETECACHES")
			{
				goBtnDeleteCaches = objTransform.gameObject;
				colliderInvite = goBtnDeleteCaches.GetComponent<BoxCollider>();
				if (null == colliderInvite)
				{
					Debug.LogError("BTN_DELETECACHES has no BoxCollider!!");
				}
			}
			else if(objTransform.name == "BTN_START")
			{
				goStart = objTransform.gameObject;
			}
			else if(objTransform.name == "SPR_FOOTER")
			{
				goFooter = objTransform.gameObject;
			}
			else if(objTransform.name == "ClickedScale")
			{
				goClickedScale = objTransform.gameObject;
			}
			else if(objTransform.name == "Earth")
			{
				goEarth = objTransform.gameObject;
			}
			else if(objTransform.name == "VERSION_INFO_FOOTER")
			{
				versionText = objTransform.GetComponent<GameStringsFont>();
			}
			else if(objTransform.name == "main_logo_fx")
			{
				objTransform.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Depends on InitChild having found the three buttons; any one missing would fail here.
	/// </summary>
	public override void ShowGUI () {
		base.ShowGUI ();
		//掛け合わせ対応の文字表示（一度消さないとスケールがおかしくなる文字、変更する文字）
		goBtnTransfer.transform.localScale = new Vector3(0f, 0f, 1f);
		goBtnDeleteCaches.transform.localScale = new Vector3(0f, 0f, 1f);
		goStart.transform.localScale = new Vector3(0f, 0f, 1f);

		if (versionText != null) {
			versionText.text = "Version" + NpDeviceInfoController.GetAppVersion ();
		}

		// FakeDialog stays open until INIT closes it after the master data connects.
		GUIMain.ShowCommonDialog(null, "FakeDialog", true);

		GUIManager.HideGUI ("CommonDialogBarrier");
	}

	/// <summary>
	/// Tweens the local x and y scale to the given value; z is left as is. A scale of 0 hides the
	/// object and 1 shows it at full size. The action, if given, runs when the tween completes.
	/// </summary>
	void AdventObject(GameObject obj, float time, float  scale, iTween.EaseType easeType, Action<object> action = null)
	{
		Hashtable table = new Hashtable();
		table.Add("islocal", true);
		table.Add("x", scale);
		table.Add("y", scale);
		table.Add("time", time);
		table.Add("easeType", easeType);
		if(null != action)
		{
			table.Add("oncomplete", action);
		}
		iTween.ScaleTo(obj, table);
	}

	public override void HideGUI () {
		base.HideGUI();
	}

	protected override void Update() {
		switch (seq) {
		case TITLE_SEQ.INIT:
			// Polled every frame. Because seq moves to IDLE, this runs only once.
			if(APIAgent.Instance.masterDataConnect == true)
			{

				AdventObject(goStart, 0.25f, 1.0f, iTween.EaseType.spring);
				AdventObject(goBtnTransfer, 0.25f, 1.0f, iTween.EaseType.spring);
				AdventObject(goBtnDeleteCaches, 0.25f, 1.0f, iTween.EaseType.spring);
				if(FakeDialog.s_Instance != null)
				{
					FakeDialog.s_Instance.ClosePanel(true);
				}
				seq = TITLE_SEQ.IDLE;
			}
			break;
		case TITLE_SEQ.START:
			break;
		case TITLE_SEQ.IDLE:
			break;
		case TITLE_SEQ.NEXT:
			break;
		case TITLE_SEQ.END:
			break;
		case TITLE_SEQ.LOAD_WAIT:
			checkMasterDataLoad ();
			break;
		}
	}

	/// <summary>
	/// The web window's callback clears se before calling OnClickedScreen, so the agreement dialog
	/// reopens without the OK sound. The agreement callback sets se back to true on exit.
	/// </summary>
	bool se = true;
	public void OnClickedStart()
	{
		// Clicks in any other state are ignored, so nothing happens before the buttons appear or
		// after the screen starts leaving.
		if(seq == TITLE_SEQ.IDLE)
		{
			// 利用規約同意フラグが立っていないときのみ出す
			if(!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.SYSTEM_AGREEMENT))
			{
				if(se)
				{
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
				}
				GUIMain.ShowCommonDialog(_y=>{
					switch(_y)
					{
					// 利用規約を開く
					case 0:
						CMDWebWindow.title = "利用規約";
						CMDWebWindow.url = APIAgent.Instance.GetUrlForSupportAgreement();
						GUIMain.ShowCommonDialog(_x=>{
							se = false;
							OnClickedScreen();
						}, "CMDWebWindow", true);
						break;
					// Result 1 does nothing, and seq stays IDLE so the player can press start
					// again.
					case 1:
						break;
					// 同意する
					case 2:
						// Saved before moving on, so later starts skip this dialog.
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.SYSTEM_AGREEMENT, true);
						ClientDataMgr.SaveAll();
						StartCoroutine(ToNext());
						break;
					}
					se = true;
				}, "CMDAgreement", true);
			}
			else
			{
				StartCoroutine(ToNext());
			}
		}
	}

	public void OnClickedScreen()
	{
		OnClickedStart();
	}

	public void OnClickedTransfer()
	{
		if(seq == TITLE_SEQ.IDLE)
		{
			// The callback is empty, so closing the transfer dialog leaves the title screen
			// unchanged.
			GUIMain.ShowCommonDialog(_x =>
			                         {
				},
				"TransferInputDialog",
				true);
		}
	}

	private void btnDeleteCaches()
	{
		GUIMain.ShowCommonDialog(null, "DeleteCachesConfirmDialog", true);
	}

	IEnumerator ToNext() {
		// All four colliders are switched off first, so no further clicks reach this screen during
		// the fade.
		goBtnTransfer.GetComponent<GUICollider>().activeCollider = false;
		goBtnDeleteCaches.GetComponent<GUICollider>().activeCollider = false;
		goStart.GetComponent<GUICollider>().activeCollider = false;
		
		goFadeScreen.GetComponent<GUICollider>().activeCollider = false;
		
		GameSoundManager.Instance.playSE(
			GameSoundManager._SOUND_SE._SOUND_SE_WORLD_TITLE,
			false,
			false,
			3
			);

		// Transfer and delete-cache shrink to zero over 0.25 s, while the start button fades
		// instead.
		AdventObject(goBtnTransfer, 0.25f, 0.0f, iTween.EaseType.linear);
		AdventObject(goBtnDeleteCaches, 0.25f, 0.0f, iTween.EaseType.linear);

		bool clickAnimeEnd = true;
		
		while(clickAnimeEnd == false)
		{
			yield return null;
		}
		
		// Fades the start button's alpha from 1 to 0 over 0.1 s.
		iTween.ValueTo(goStart, iTween.Hash("from", 1, "to", 0, 
		                                    "islocal", true, 
		                                    "time", 0.1f ,
		                                    "easeType", "linear", 
		                                    "onupdate", ((Action<object>)((object a) => {
			Util.ChangeAlpha( goStart, (float)a );
		}))));
		
		// Fades the cover from transparent to opaque over 0.5 s. NextScreen runs only when this
		// tween completes, after the coroutine has already ended.
		iTween.ValueTo(goFadeScreen, iTween.Hash("from", 0, "to", 1, 
		                                         "islocal", true, 
		                                         "time", 0.5f,
		                                         "easeType", "linear", 
		                                         "onupdate", ((Action<object>)((object a) => {
			Util.ChangeAlpha( goFadeScreen, (float)a );
		})),"oncomplete", ((Action<object>)((object x) => {
			NextScreen();
		}))));
		
	}

	void NextScreen ()
	{
		// Tutorial path: step 1 is advanced to 2 before the tutorial screen opens, and other steps
		// are left as they are. END keeps Update idle.
		if (masterDataManager.Instance.tutorialData.IsTutorial) {
			GUIMain.CreateTutorialObject();
			if (masterDataManager.Instance.tutorialData.Step == 1) {
				masterDataManager.Instance.tutorialData.Step ++;
			}
			GUIMain.NextTutorialScreen ();
			
			seq = TITLE_SEQ.END;
		} else {
			// The next Update calls checkMasterDataLoad.
			seq = TITLE_SEQ.LOAD_WAIT;
		}
	}

	void checkMasterDataLoad(){
		//お知らせ外部APIのメンテ判定用にRetryのリトライカウントをデフォルトに戻す
		APIAgent.Instance.RetryTransactionStartUp ();
		// Success and error are looked up by method name on this object, so renaming them breaks
		// the callbacks.
		APIAgent.Instance.Access(APIAccessId.MONSTER_GET_ALBUM, this, "ConnectReqSuccess", "ConnectError");
		
		// Set immediately, so only one request is sent. The result arrives through
		// ConnectReqSuccess or ConnectError.
		seq = TITLE_SEQ.END;
	}

	void ConnectReqSuccess()
	{
		GUIMain.ConnectReqScreenWorldSelect();
		
	}

	void ConnectError()
	{
		// Sends the same request again with the same callbacks, so each error starts another
		// attempt.
		APIAgent.Instance.Access(APIAccessId.MONSTER_GET_ALBUM, this, "ConnectReqSuccess", "ConnectError");
		
	}

}
