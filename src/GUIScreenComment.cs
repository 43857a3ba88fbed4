/*
 * Runs a profile comment screen in two modes, chosen by m_ePage: comments on the player's own
 * profile and comments on another user's profile. Awake finds child objects by name and loads two
 * clip objects. ShowGUI sets up the clips for the current page, rebuilds the comment view and
 * turns trash mode off. Each Update polls the on-screen keyboard, shows a wrapped preview and
 * raises a barrier while the keyboard is open; once a keyboard opened by Button_InputComment
 * closes, it asks to send the text. Fetching, sending and deleting comments go through APIAgent
 * with handlers named as strings, success handlers call ShowGUI again, and the profile data,
 * displayed user name and instance handle are static and shared.
 */
using UnityEngine;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////////
public class GUIScreenComment : GUIScreenMultiView
{
	//////////////////////////////////////////////////////////////////////
	//公開変数
	public static GUIScreenComment instance;

	/// <summary>
	/// Two DrawClip objects are loaded from the same prefab in Awake; ShowPage configures one as
	/// the upper clip and the other as the lower clip.
	/// </summary>
	private GameObject goUPClip = null;
	private DrawClip csUPClip = null;

	private GameObject goDWClip = null;
	private DrawClip csDWClip = null;

	/// <summary>
	/// Rebuilt by SetCommonUI on each show; the trash buttons and comment deletion call
	/// GetSelectPanel on it without a null check, so it must exist before they run.
	/// </summary>
	public GUIViewProfileComment pViewComment;

	//クラス定数
	public enum ePAGE
	{
		MY_COMMENT,
		OTHER_COMMENT
	}

	//現在のページ
	public ePAGE m_ePage = ePAGE.MY_COMMENT;

	// ゲームオブジェクト取得用
	private	GameObject	m_pFrame		= null;
	private	GameObject	m_pButtonTrashOn	= null;
	private	GameObject	m_pButtonTrashOff	= null;
	private GameStringsFont	V_COMMENT	= null;
	private	GameObject	m_pNoComment	= null;
	private	GameObject	m_pBarrier		= null;
	private GameStringsFont V_USERNAME = null;
	/// <summary>
	/// Set when Button_InputComment opens the keyboard and cleared by Update once the keyboard is
	/// inactive, so each opening leads to at most one send attempt.
	/// </summary>
	private bool m_bOpenKeyboard = false;
	private List<GameObject> partTabs = new List<GameObject>();
	/// <summary>
	/// When true, Update replaces the comment text every frame with fixed multi-line text, and the
	/// P key sends it without the on-screen keyboard.
	/// </summary>
	public bool CHEATDEBUG_SENDCOMMENT = false;

	//////////////////////////////////////////////////////////////////////
	//非公開変数
	string m_pCommentText = string.Empty;
	/// <summary>
	/// Name shown on the other user's page; copied from m_pCacheName when a comment list request
	/// succeeds.
	/// </summary>
	static public string s_USERNAME = string.Empty;
	/// <summary>
	/// Shared by all instances; SetCommonUI swaps in masterDataManager's profile data, and Update,
	/// the trash button and the send targets read its comment lists and user IDs.
	/// </summary>
	static private ProfileData s_ProfileData = new ProfileData();
	static private bool IsProfileready = false;
	/// <summary>
	/// Holds the name passed to RequestScreenComment until commentMY or commentOTHER copies it into
	/// s_USERNAME.
	/// </summary>
	string m_pCacheName = string.Empty;

	protected override void			Awake()
	{
		instance = this;
		base.Awake();

		// Both clips come from the same prefab; the upper and lower roles are assigned only later,
		// in ShowPage.
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();

		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();

		GameObject pViewCommentUP = null;

		// プレハブからロードしてきたため、直接InspectorからGameObjectを取得出来ない

		foreach(Transform obj in transform)
		{
			if(obj.name == "ListFrame")
			{
				m_pFrame = obj.gameObject;

				// FindChild returns null when the child is missing, and reading gameObject from
				// null throws, so a ListFrame child must contain both delete buttons.
				m_pButtonTrashOn = obj.FindChild("But_delete").gameObject;
				m_pButtonTrashOff = obj.FindChild("But_delete2").gameObject;
			}
			if(obj.name == "UpperPanel")
			{
				pViewCommentUP = obj.gameObject;	
			}
			if(obj.name == "NoComment")
			{
				m_pNoComment = obj.gameObject;
			}
			if(obj.name == "_BARRIER")
			{
				m_pBarrier = obj.gameObject;
			}
			if(obj.name == "_plate_title")
			{
				Transform wk = obj.FindChild("V_USERNAME");
				if(wk != null)
				{
					V_USERNAME = wk.GetComponent<GameStringsFont>();
				}
			}
		}
		// 入力コメントの表示先
		if( pViewCommentUP != null )
		{
			GameObject wk = pViewCommentUP.transform.FindChild("V_COMMENT").gameObject;
			V_COMMENT = wk.GetComponent<GameStringsFont>();
		}
	}
	
	//////////////////////////////////////////////////////////////////////
	protected override void	Start()
	{
		base.Start();

		// Starts the keyboard helper with empty text.
		InputAssist.InitKeyBoard( string.Empty );
	}

	
	//////////////////////////////////////////////////////////////////////
	protected override void	Update()
	{
		base.Update();

		// Keyboard state is updated first, so the barrier, preview and close checks below read
		// this frame's state.
		InputAssist.UpdateKeyBoard();
		if(m_pBarrier != null)
		{
			if(InputAssist.IsKeyBoardActive())
			{
				// キーボードが有効の時はバリアを張る
				m_pBarrier.SetActive(true);
			}
			else
			{
				// キーボードが無効の時はバリアを外す
				m_pBarrier.SetActive(false);
			}
		}

		if( V_COMMENT != null )
		{
			// The raw text set here is replaced at the end of this block by the wrapped version.
			V_COMMENT.text = InputAssist.GetKeyBoardText();

			m_pCommentText = InputAssist.GetKeyBoardText();
			// 文の整形
			int nSetLength = 18;
			int nCount = 0;
			string str = string.Empty;
			for ( int i = 0 ; i < m_pCommentText.Length ; i++ )
			{
				if( m_pCommentText[i] == '\n' )
				{
					nCount = 0;
				}
				else
				{
					nCount++;

					if( nCount >= nSetLength )
					{
						nCount = 0;
						str += "\n";
					}
				}
				
				str += m_pCommentText[i];
			}

			V_COMMENT.text = str;
		}

		// Acts only on the change from an opened keyboard to an inactive one; the flag is cleared
		// first so the send runs once, and the page decides whether it targets the other user.
		if(m_bOpenKeyboard && !InputAssist.IsKeyBoardActive())
		{
			m_bOpenKeyboard = false;
			// キーボードクローズ
			bool bToOther = false;
			if(m_ePage == GUIScreenComment.ePAGE.OTHER_COMMENT)
			{
				// 他人へのコメント送信
				bToOther = true;
			}
			Request_SendComment(bToOther);
		}

		// The NoComment child is hidden every frame and shown again below only when the active
		// page's list is empty; this line needs that child to exist.
		m_pNoComment.SetActive(false);
		// 自分のプロフィール
		if( m_ePage == ePAGE.MY_COMMENT)
		{
			// On the own page the trash button is re-enabled each frame, then greyed to 0.4 with
			// its collider disabled while there are no comments; the other page leaves the button
			// untouched here.
			if(m_pButtonTrashOn != null)
			{
				m_pButtonTrashOn.GetComponent<exSprite>().color = Color.white;
				m_pButtonTrashOn.GetComponent<GUICollider>().activeCollider = true;
			}
			if(s_ProfileData.commentListItems.Length <= 0)
			{
				// 自分へのコメントが無い
				m_pNoComment.SetActive(true);
				if(m_pButtonTrashOn != null)
				{
					m_pButtonTrashOn.GetComponent<exSprite>().color = new Color (0.4f,0.4f,0.4f);
					m_pButtonTrashOn.GetComponent<GUICollider>().activeCollider = false;
				}
			}
		}
		// 他人のプロフィール
		else if( m_ePage == ePAGE.OTHER_COMMENT )
		{
			if(s_ProfileData.commentListItemsForOther.Length <= 0)
			{
				// 他人へのコメントがない
				m_pNoComment.SetActive(true);
			}
		}

		// ＤＥＢＵＧ　キーボードを使わないデバッグ
		if(CHEATDEBUG_SENDCOMMENT)
		{
			// This fixed text is written every frame, so it replaces the keyboard text in
			// m_pCommentText for as long as the flag is on.
			m_pCommentText = "a\nb\nc\nd\ne\nf";
			if(Input.GetKeyDown(KeyCode.P))
			{				
				// キーボードクローズ
				bool bToOther = false;
				if(m_ePage == GUIScreenComment.ePAGE.OTHER_COMMENT)
				{
					// 他人へのコメント送信
					bToOther = true;
				}
				Request_SendComment(bToOther);
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////
	private void ActionTab( GameObject go )
	{

	}

	//////////////////////////////////////////////////////////////////////
	//sceneを作成
	void SetCommonUI()
	{
		// Profile data is refreshed on every call; the view is destroyed and reloaded only while
		// the UIComment or UICommentOther screen is loaded, otherwise pViewComment stays as it
		// was.
		s_ProfileData = masterDataManager.Instance.profileData;

		if(GUIManager.IsLoadedGUI("UIComment") || GUIManager.IsLoadedGUI("UICommentOther"))
		{
			Debug.Log("UIComment Created!!");

			// 現在のグループ(プロフィールの顔)
			if(pViewComment != null)
			{
				// Destroy takes effect at the end of the frame, so the old view and the new one
				// loaded below briefly exist together.
				Destroy( pViewComment.gameObject );
			}

			GameObject wkObj = GUIManager.LoadCommonGUI("Profile/ViewComment", this.gameObject);
			pViewComment = wkObj.GetComponent<GUIViewProfileComment>();
			// タブ選択の初期位置
			if( m_ePage == ePAGE.MY_COMMENT )
			{
				pViewComment.SetFlag_IsProfileOther(false);
			}
			else if( m_ePage == ePAGE.OTHER_COMMENT )
			{
				pViewComment.SetFlag_IsProfileOther(true);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	//GUIを表示
	public override void ShowGUI()
	{
		// 戻るボタン表示
		GUIFaceIndicator.ShowReturnButton();

		// The return button is shown before the base show, and the page setup runs last;
		// commentSuccess, commentMY, commentOTHER and CommentDeleteSuccess call this method to
		// refresh the screen.
		base.ShowGUI();

		// ロケーターを非アクティブにする
		GUIFaceIndicator.instance.HideLocator(false);

		// ページにより、表示を分ける
		ShowPage();
	}

	// 非表示にする
	public override void HideGUI()
	{
		base.HideGUI();
	}

	/// <summary>
	/// Both pages set the two clips and then rebuild the view through SetCommonUI; they differ only
	/// in the clip Y values and in the other page also showing s_USERNAME, and trash mode is
	/// switched off at the end in either case.
	/// </summary>
	private void ShowPage()
	{
		// 自分のプロフィールから
		if( m_ePage == ePAGE.MY_COMMENT )
		{
			// Each clip Y value is a fixed base shifted by GUIMain.VerticalSpaceSize; the other
			// page uses 365.26 and -322.4 instead.
			csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 375.7f + GUIMain.VerticalSpaceSize, -4, 20);
			csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -442.9f + GUIMain.VerticalSpaceSize, -4, 20);

			Vector3 vScale = new Vector3(1.0f, 2.0f, 1.0f);
			csUPClip.transform.localScale = vScale;
			csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
			csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);

			SetCommonUI();

		}
		else if( m_ePage == ePAGE.OTHER_COMMENT )
		{
			csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 365.26f + GUIMain.VerticalSpaceSize, -4, 20);
			csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -322.4f + GUIMain.VerticalSpaceSize, -4, 20);

			Vector3 vScale = new Vector3(1.0f, 2.0f, 1.0f);
			csUPClip.transform.localScale = vScale;
			csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
			csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);

			SetCommonUI();

			// 他人名前
			if(V_USERNAME != null)
			{
				V_USERNAME.text = s_USERNAME;
			}
		}

		// ゴミ箱非表示状態
		Button_TrashOff();
	}

	//////////////////////////////////////////////////////////////////////
	// キーボード起動(本文入力ボタン)
	public void Button_InputComment()
	{
		Debug.Log("OpenKeyboard!!");
		// The flag set below makes Update send the comment once this keyboard closes;
		// Request_SendComment still skips blank or cancelled input.
		InputAssist.OpenKeyBoard(true, string.Empty);
		
		m_bOpenKeyboard = true;
	}

	//////////////////////////////////////////////////////////////////////
	public void Button_TrashOn()
	{
		// Counts the comments of the current page, where any page other than MY_COMMENT uses the
		// list for the other user; with no comments, nothing changes.
		int nCommentNum = 0;
		if( m_ePage == ePAGE.MY_COMMENT )
		{
			nCommentNum = s_ProfileData.commentListItems.Length;
		}
		else
		{
			nCommentNum = s_ProfileData.commentListItemsForOther.Length;
		}

		if(nCommentNum <= 0)
		{
			// 現在表示しているコメントが0件なので何もしない
			return;
		}
		
		//ゴミ箱On
		if(m_pButtonTrashOn)
		{
			m_pButtonTrashOn.SetActive(false);
		}
		if(m_pButtonTrashOff)
		{
			m_pButtonTrashOff.SetActive(true);
		}
		
		//現在のリスト(ClipView)のゴミ箱On
		if(pViewComment.GetSelectPanel() != null)
		{
			pViewComment.GetSelectPanel().ModeTrashOn();
		}
	}
	
	//////////////////////////////////////////////////////////////////////
	public void Button_TrashOff()
	{
		//ゴミ箱Off
		if(m_pButtonTrashOn)
		{
			// Unlike Button_TrashOn, switching off needs no comment count and can be repeated.
			m_pButtonTrashOn.SetActive(true);
		}
		if(m_pButtonTrashOff)
		{
			m_pButtonTrashOff.SetActive(false);
		}
		
		//現在のリスト(ClipView)のゴミ箱Off
		if( pViewComment.GetSelectPanel() != null )
		{
			pViewComment.GetSelectPanel().ModeTrashOff();
		}
	}

	//////////////////////////////////////////////////////////////////////
	/// <summary>
	/// コメントを他人に送信
	/// </summary>
	public void Request_SendCommentToOther()
	{
		Request_SendComment( true );
	}

	//////////////////////////////////////////////////////////////////////
	/// <summary>
	/// コメントを自分に送信
	/// </summary>
	public void Request_SendCommentToSelf()
	{
		Request_SendComment( false );
	}

	/// <summary>
	/// コメントを送信
	/// </summary>
	/// <param name="bToOther">貼る対象が他人か（true：他人／ false：自分）</param>
	public void Request_SendComment( bool bToOther = true )
	{
		// bDecisionButton true means do not send. The loop clears it at the first character that
		// is not a half-width space, so "   " is skipped, while " \n" or a full-width space counts
		// as content. The empty-string check gives the same result the loop already gives.
		bool bDecisionButton = false;
		bDecisionButton = true;
		for(int i = 0; i < m_pCommentText.Length; i++)
		{
			if(m_pCommentText[i] != ' ')
			{
				bDecisionButton = false;
				break;
			}
		}
		if(m_pCommentText == string.Empty)
		{
			bDecisionButton = true;
		}
		
		if(bDecisionButton || InputAssist.WasCanceled)
		{
			//半角スペースのみ, 未入力, キーボードからキャンセル　の場合コメント送信せず終了
			return;
		}
		
		// Only a dialog result of 1 sends; 0 and other values close without a request. The lambda
		// reads m_pCommentText when the answer arrives, so it sends whatever the field holds at
		// that moment.
		GUIMain.ShowCommonDialog(
			(int result) => {
				if(result == 1)
				{
					// 「はい」が押されたとき
					APIAccessParameter param = new APIAccessParameter();
					param.m_oStrProfileComment = m_pCommentText;
					if( bToOther == true )
					{
						// The target is the other user's ID or the own user's ID from
						// s_ProfileData, chosen by bToOther rather than by m_ePage.
						param.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
					}
					else
					{
						param.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
					}
					// The success and error handlers are named as strings that match
					// commentSuccess and commentError below, so these strings must follow any
					// rename of those methods.
					APIAgent.Instance.Access(APIAccessId.PROFILE_SEND_COMMENT, this, "commentSuccess", "commentError", param, false/*Not Debug Status*/, false /*except Priority */);
				}
				else if (result == 0)
				{
					// 「いいえ」が押されたとき
				}
				else
				{
					// デバイスの戻るボタンが押されたとき
				}
				
			}, "CommentSendDialog", true);
	}
	
	//////////////////////////////////////////////////////////////////////
	/// <summary>
	/// コメントの送信完了コールバック
	/// </summary>
	public void	commentSuccess()
	{
		// Reloads the screen through ShowGUI so the view is rebuilt from the current profile data.
		Debug.Log("Comment SUCCESS!!");
		ShowGUI();
	}
	
	//////////////////////////////////////////////////////////////////////
	/// <summary>
	/// コメントの送信エラーコールバック
	/// </summary>
	public void	commentError()
	{
	}

	//-----------------------
	// 画面遷移関係
	//-----------------------
	/// <summary>
	/// 指定ユーザのコメントを取得し、コメント画面を開く
	/// </summary>
	/// <param name="sUserId">コメントを取得するユーザのID</param>
	/// <param name="pName">表示するユーザ名</param>
	public void RequestScreenComment(int sUserId, string pName = "")
	{
		// The name is cached for the callback, and the target ID decides which handler runs: the
		// logged-in user's ID leads to commentMY and any other ID to commentOTHER, with the same
		// API call in both branches. The debug log dereferences instance, so Awake must have run
		// first.
		APIAccessParameter param = new APIAccessParameter();
		m_pCacheName = pName;
		Debug.Log(instance.ToString( ));
		if(sUserId == APIAgent.Instance.userId)
		{
			// コメントコール
			param.m_nProfileTargetUserId = sUserId;
			APIAgent.Instance.Access(
				APIAccessId.PROFILE_GET_COMMENT_LIST,
				this,
				"commentMY",
				"commentERROR",
				param,
				false/*Not Debug Status*/,
				false /*except Priority */);
		}
		else
		{
			// コメントコール
			param.m_nProfileTargetUserId = sUserId;
			APIAgent.Instance.Access(
				APIAccessId.PROFILE_GET_COMMENT_LIST,
				this,
				"commentOTHER",
				"commentERROR",
				param,
				false/*Not Debug Status*/,
				false /*except Priority */);
		}
	}

	// 自分のプロフィールの配信画面コールバック
	public void	commentMY()
	{
		// Decides by the page of instance, not of this object: if it is already on the own page it
		// refreshes in place, otherwise it requests the UIComment screen.
		s_USERNAME = m_pCacheName;
		if(instance.m_ePage == ePAGE.MY_COMMENT)
		{
			ShowGUI();
		}
		else
		{
			GUIMain.ReqScreen("UIComment", true);
		}
	}
	
	// 他人のプロフィールの配信画面コールバック
	public void	commentOTHER()
	{
		// Mirror of commentMY for the other user's page, switching to UICommentOther when needed.
		s_USERNAME = m_pCacheName;
		if(instance.m_ePage == ePAGE.OTHER_COMMENT)
		{
			ShowGUI();
		}
		else
		{
			GUIMain.ReqScreen("UICommentOther", true);
		}
	}
	
	public void	commentERROR()
	{
	}

	/// <summary>
	/// FaceProfileからプロフイールを参照するが、FaceCopy経由でプレゼント送信する画面
	/// </summary>
	/// <param name="sProfileId">プロフィールを見たいユーザのID</param>
	public void RequestOtherProfileData_GUIFaceCopy(int sProfileId,bool bIsFromUserFave = false)
	{
		// The own profile requests PROFILE_GET_TOP with no parameter, while another user's profile
		// requests PROFILE_GET_DETAIL with the target ID. Both share one error handler, and the
		// user-fave flag is stored on GUIScreenProfile before either request.
		APIAccessParameter param = new APIAccessParameter();
		param.m_nProfileTargetUserId = sProfileId;
		GUIScreenProfile.s_isScreenFromUserfave = bIsFromUserFave;
		// 自分のプロフィール
		if( APIAgent.Instance.userId == sProfileId )
		{
			APIAgent.Instance.Access(
				APIAccessId.PROFILE_GET_TOP,
				this,
				"myProfileSuccessCOPY",
				"otherProfileErrorCOPY",
				null,
				false/*Not Debug Status*/,
				false /*except Priority */);
		}
		// 他人のプロフィール
		else
		{
			APIAgent.Instance.Access(
				APIAccessId.PROFILE_GET_DETAIL,
				this,
				"otherProfileSuccessCOPY",
				"otherProfileErrorCOPY",
				param,
				false/*Not Debug Status*/,
				false /*except Priority */);
		}
	}
	
	/// <summary>
	/// FaceProfileからプロフィール参照画面を開くが、FaceCopy経由でプレゼントを送信する画面の
	/// 他人のプロフィールコールバック
	/// </summary>
	public void	otherProfileSuccessCOPY()
	{
		// The follow-on flag is set only when the request came from the user-fave screen; it is
		// not cleared here.
		if(GUIScreenProfile.s_isScreenFromUserfave)
		{
			GUIScreenProfile.s_isScreenFromUserfaveToProfile = true;
		}
		GUIMain.ReqScreen("UIProfileOther", true);
	}
	
	/// <summary>
	/// FaceProfileからプロフィール参照画面を開くが、FaceCopy経由でプレゼントを送信する画面の
	/// 自分のプロフィールコールバック
	/// </summary>
	public void	myProfileSuccessCOPY()
	{
		// Same as the other-profile callback, but it opens UIProfile.
		if(GUIScreenProfile.s_isScreenFromUserfave)
		{
			GUIScreenProfile.s_isScreenFromUserfaveToProfile = true;
		}
		GUIMain.ReqScreen("UIProfile", true);
	}

	public void	otherProfileErrorCOPY()
	{
	}

	//--------------------
	// 入力文字
	//--------------------
	public string GetCommentToSend()
	{
		// Returns the raw text, without the line breaks inserted for the preview.
		return m_pCommentText;
	}

	//--------------------
	// コメント削除
	//--------------------	
	public void Request_DelComment(GameObject obj, ProfileCommentListItem commentListItem)
	{
		// Here a result of 0 means delete, unlike the send dialog where 1 confirms, and the remove
		// request starts only after CloseDialog has finished. The dialog is given obj and the
		// currently selected comment panel.
		instance.InListViewDialog(
			(int result) => {
				Debug.Log ("CloseDialog:" + result);
				instance.CloseDialog(()=>
				                           {
					if(result == 0)
					{
						// DELETEを押した場合
						APIAccessParameter param = new APIAccessParameter();
						param.m_nProfileCommentId = commentListItem.CommentId;
						APIAgent.Instance.Access(APIAccessId.PROFILE_REMOVE_COMMENT, this, "CommentDeleteSuccess", "CommentDeleteError", param, false/*Not Debug Status*/, false /*except Priority */);
					}
					else
					{
						// CANCELを押した場合
					}
				});
			},
			obj,
			"Profile/CommentDeleteDialog",
			pViewComment.GetSelectPanel(),
			true
		);

		// ダイアログが開いた後に処理を行う
		GUICommentCommonDialog scCommentDialog = instance.uiPartSelectObj.GetComponent<GUICommentCommonDialog>();
		// InListViewDialog is expected to have set uiPartSelectObj to the dialog it opened; when
		// that object has a GUICommentCommonDialog, it shows the comment being deleted.
		if( null != scCommentDialog ) {
			scCommentDialog.commentFont.text = commentListItem.Comment;
			// Zをモーダルの位置に引き上げ
			Util.SetLocalZ(scCommentDialog.transform, -200f);
		}
	}
	
	/// <summary>
	/// コメント削除の完了コールバック
	/// </summary>
	void CommentDeleteSuccess()
	{
		// Rebuilds the screen through ShowGUI after the removal succeeds.
		Debug.Log("Comment DELETE Success!!");
		ShowGUI();
	}
	
	/// <summary>
	/// コメント削除のエラーコールバック
	/// </summary>
	void CommentDeleteError()
	{
		Debug.Log("DeleteComment : Error");
	}
	
	//--------------------
	// 戻る
	//--------------------
	public void	ButtonBack()
	{
		// Leaves through GUIMain.BackScreen without resetting anything on this screen first.
		GUIMain.BackScreen(true);
	}
}
