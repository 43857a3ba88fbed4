/*
 * Dialog to create or update a multiplayer room: the user picks a join stance, a recruitment mode
 * and a short comment. OnShown restores the last saved choices. The option buttons rebuild the
 * policy bits and toggle overlays. Confirming saves the choices, then either opens the room dialog
 * (PushOkButton) or passes them to the callback from SetButtonAction (PushUpdate). Comment editing
 * goes through a keyboard polled in Update and a caution dialog that writes the accepted text
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class UIMultiPlayCreateRoomDialog : UIDialog {

	// ボタンアクション
	private System.Action<string,MatchingRoomPolicyBit,MatchingRecruitmentPolicyBit> m_OkCallback;
	/// <summary>
	/// This runs from OnClick_BackButton, so it fires on every close through that method, including
	/// after PushOkButton and PushUpdate.
	/// </summary>
	private System.Action							 m_CancelCallback;

	// ロビーポリシー
	private MatchingRoomPolicyBit		m_roomPolicy;
	private MatchingRecruitmentPolicyBit m_recruitmentPolicy;

	public enum MODE {
		CREATE,
		UPDATE,
	}
	private MODE					m_mode;

	// スタンス変換テーブル
	private static Dictionary<MatchingRoomPolicyBit,STANCE> m_dictRoomPolicy = 
		new Dictionary<MatchingRoomPolicyBit,STANCE>(){
		{MatchingRoomPolicyBit.ANYONE,STANCE.ANYONE},
		{MatchingRoomPolicyBit.HARD,STANCE.HARD},
	};

	/// <summary>
	/// LoadConfig maps saved policy bits to a stance through m_dictRoomPolicy, and EnableStance
	/// maps the stance back to bits.
	/// </summary>
	private enum STANCE {
		ANYONE,
		HARD,
	}

	// スタンスオフ群
	[System.Serializable]
	private class StanceOff {
		/// <summary>
		/// The overlays are inverted: an active object marks an unselected option. The recruitment
		/// overlays below work the same way.
		/// </summary>
		public GameObject anyone;
		public GameObject hard;
	}

	[SerializeField]
	private StanceOff stanceOff;

	// 募集テーブル
	private static Dictionary<MatchingRecruitmentPolicyBit,RECRUITMENT> m_dictRecruitmentPolicy = 
		new Dictionary<MatchingRecruitmentPolicyBit,RECRUITMENT>(){
		{MatchingRecruitmentPolicyBit.AUTO,RECRUITMENT.AUTO},
		{MatchingRecruitmentPolicyBit.AGREEMENT,RECRUITMENT.PERMIT},
		{MatchingRecruitmentPolicyBit.HIDDEN,RECRUITMENT.HIDDEN},
	};

	/// <summary>
	/// PERMIT corresponds to the AGREEMENT policy bit.
	/// </summary>
	private enum RECRUITMENT {
		AUTO,
		PERMIT,
		HIDDEN,
	}

	// 募集オフ群
	[System.Serializable]
	private class RecruitmentOff {
		public GameObject auto;
		public GameObject permit;
		public GameObject hidden;
	}

	[SerializeField]
	private RecruitmentOff recruitmentOff;

	// ボタン群
	[System.Serializable]
	private class Button {
		/// <summary>
		/// CREATE mode shows okCreate and noClose together, and UPDATE mode shows okUpdate alone.
		/// </summary>
		public GameObject okCreate;
		public GameObject noClose;
		public GameObject okUpdate;
	}

	[SerializeField]
	private Button button;

	// メッセージ
	private string m_roomMessage = "よろしくお願いします";

	// キーボードの表示した状態.
	private bool	m_bKeyboardOpened = false;

	/// <summary>
	/// LoadConfig and the caution dialog's delegate keep this label equal to m_roomMessage.
	/// </summary>
	[SerializeField]
	private UILabel comment;

	public UIMultiPlayCreateRoomDialog () {
	}

	protected override void OnShown() {

		base.OnShown();

		// 設定内容の読込
		this.LoadConfig();
	}

	/// <summary>
	///  スイッチを設定します。
	/// </summary>
	public void SetMode( MODE mode ) {

		// オフ
		button.okCreate.SetActive( false );
		// All three buttons are hidden first, so switching modes never leaves an earlier mode's
		// button visible.
		button.noClose.SetActive( false );
		button.okUpdate.SetActive( false );

		// オン
		switch( mode ) {
		case MODE.CREATE:
			button.okCreate.SetActive( true );
			button.noClose.SetActive( true );
			break;
		case MODE.UPDATE:
			button.okUpdate.SetActive( true );
			break;
		}
	}

	/// <summary>
	/// OKが押された場合の挙動.
	/// </summary>
	public void PushOkButton() {

		// 保存する
		this.SaveConfig();

		// ダイアログを閉じて
		this.OnClick_BackButton();

		// ルームダイアログに行く
		UIDialog dlg = RsGUIManager.ReqDialog( "UIMultiPlayRoomDialog" );
		// The room dialog is set up with the values SaveConfig just stored.
		dlg.GetComponent<UIMultiRoomDialog>().SetupCreateRoom( m_roomMessage, m_roomPolicy, m_recruitmentPolicy );
	}

	/// <summary>
	/// CANCELが押された場合の挙動.
	/// </summary>
	public void PushCancelButton() {

		this.OnClick_BackButton();
	}

	/// <summary>
	///  OKボタンが圧された。ボタンアクションを呼ぶ.
	/// </summary>
	public void PushUpdate() {

		// 保存する
		this.SaveConfig();

		// コールバックに渡す
		if( m_OkCallback != null ) {
			// The values reach this callback before the close, and the close then also runs the
			// cancel callback if one is set.
			m_OkCallback( this.m_roomMessage, m_roomPolicy, m_recruitmentPolicy );
		}

		// 閉じる
		this.OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();

		// なにもせずに閉じた場合もコールバックを読んであげる
		if( m_CancelCallback != null ) {
			m_CancelCallback();
		}
	}

	/// <summary>
	/// 設定を保存します.
	/// </summary>
	private void SaveConfig() {
		// The message and both policies, stored as integers, are written together by SaveAll.
		// LoadConfig casts the integers back.
		ClientDataMgr.SetMultiCreateRoomMessage( m_roomMessage );

		ClientDataMgr.SetClientData( ClientDataMgr.DATA_ID.MULTI_CREATE_ROOM_STANCE, (int)m_roomPolicy );
		ClientDataMgr.SetClientData( ClientDataMgr.DATA_ID.MULTI_CREATE_ROOM_REQUITMENT, (int)m_recruitmentPolicy );

		ClientDataMgr.SaveAll();
	}

	/// <summary>
	/// 設定を読み込みます。
	/// </summary>
	private void LoadConfig() {

		// メッセージ
		string str = ClientDataMgr.GetMultiCreateRoomMessage();
		// An empty saved message keeps the default greeting, and the label keeps the text it
		// already had.
		if(str != string.Empty){
			// 更新内容
			m_roomMessage = str;
			comment.text = str;
		}

		// ルームポリシー
		MatchingRoomPolicyBit rp = (MatchingRoomPolicyBit)ClientDataMgr.GetClientData( ClientDataMgr.DATA_ID.MULTI_CREATE_ROOM_STANCE );
		// NONE means nothing was saved and falls back to ANYONE. An unmapped saved value is also
		// replaced by ANYONE, so the dictionary lookup below always finds its key.
		if(rp != MatchingRoomPolicyBit.NONE){
			if(!m_dictRoomPolicy.ContainsKey(rp)){
				// セーブデータが不正
				rp = MatchingRoomPolicyBit.ANYONE;
			}
			// 更新内容
			STANCE stance = m_dictRoomPolicy[rp];
			this.EnableStance(stance);
		}else{
			// 無いなら誰でもで.
			this.EnableStance(STANCE.ANYONE);
		}

		// 募集ポリシー
		MatchingRecruitmentPolicyBit rc = (MatchingRecruitmentPolicyBit)ClientDataMgr.GetClientData( ClientDataMgr.DATA_ID.MULTI_CREATE_ROOM_REQUITMENT );
		// Same as the stance: NONE or an unmapped value ends up as AUTO.
		if(rc != MatchingRecruitmentPolicyBit.NONE){
			if(!m_dictRecruitmentPolicy.ContainsKey(rc)){
				// セーブデータが不正
				rc = MatchingRecruitmentPolicyBit.AUTO;
			}

			// 更新内容
			RECRUITMENT recruitment = m_dictRecruitmentPolicy[rc];
			this.EnableRecruitment(recruitment);
		}else{
			// 無いなら自動承認
			this.EnableRecruitment(RECRUITMENT.AUTO);
		}
	}

	/// <summary>
	/// OK,CANCELのアクションを登録.
	/// これ自体はOKで押しても開いた側のダイアログが閉じないようにするため.
	/// </summary>
	public void SetButtonAction(
		System.Action<string,MatchingRoomPolicyBit,MatchingRecruitmentPolicyBit> OkCallback,
		System.Action CancelCallback)
	{
		m_OkCallback = OkCallback;
		m_CancelCallback = CancelCallback;
	}

	/// <summary>
	/// 全スタンスオフに.
	/// </summary>
	private void AllDisableStance() {
		// Resetting to NONE lets the OR in EnableStance leave exactly one bit. Choosing HARD after
		// ANYONE gives HARD alone, not ANYONE|HARD.
		m_roomPolicy = MatchingRoomPolicyBit.NONE;

		stanceOff.anyone.SetActive( true );
		stanceOff.hard.SetActive( true );
	}

	/// <summary>
	/// スタンス指定でオンにする.
	/// オフ群はアクティブ/非アクティブ制御なので注意
	/// </summary>
	/// <param name="stance">Stance.</param>
	private void EnableStance( STANCE stance ) {

		// 一旦すべてを無効にする.
		this.AllDisableStance();

		// 指定されたスタンスのテーブルをONにする
		switch( stance ) {
		case STANCE.ANYONE:
			m_roomPolicy = m_roomPolicy | MatchingRoomPolicyBit.ANYONE;

			stanceOff.anyone.SetActive(false);
			break;
		case STANCE.HARD:
			m_roomPolicy = m_roomPolicy | MatchingRoomPolicyBit.HARD;

			stanceOff.hard.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// 全募集オフに.
	/// </summary>
	private void AllDisableRecruitment() {
		m_recruitmentPolicy = MatchingRecruitmentPolicyBit.NONE;

		recruitmentOff.auto.SetActive( true );
		recruitmentOff.permit.SetActive( true );
		recruitmentOff.hidden.SetActive( true );
	}

	/// <summary>
	/// 募集指定でオンにする.
	/// オフ群はアクティブ/非アクティブ制御なので注意
	/// </summary>
	private void EnableRecruitment( RECRUITMENT recruitment ) {

		// 一旦すべて無効
		this.AllDisableRecruitment();

		switch( recruitment ) {
		case RECRUITMENT.AUTO:
			m_recruitmentPolicy = m_recruitmentPolicy | MatchingRecruitmentPolicyBit.AUTO;

			recruitmentOff.auto.SetActive(false);
			break;
		case RECRUITMENT.PERMIT:
			m_recruitmentPolicy = m_recruitmentPolicy | MatchingRecruitmentPolicyBit.AGREEMENT;

			recruitmentOff.permit.SetActive(false);
			break;
		case RECRUITMENT.HIDDEN:
			m_recruitmentPolicy = m_recruitmentPolicy | MatchingRecruitmentPolicyBit.HIDDEN;

			recruitmentOff.hidden.SetActive(false);
			break;
		}
	}


	// 参加スタンス1
	private void PushStanceAnyone() {
		// These handlers only change the selection. Nothing is saved until PushOkButton or
		// PushUpdate.
		this.EnableStance( STANCE.ANYONE );
	}
	// 参加スタンス2
	private void PushStanceHard() {
		this.EnableStance( STANCE.HARD );
	}
	// 募集形態1
	private void PushRecruitmentAuto() {
		this.EnableRecruitment( RECRUITMENT.AUTO );
	}
	// 募集形態2
	private void PushRecruitmentPermit() {
		this.EnableRecruitment( RECRUITMENT.PERMIT );
	}
	// 募集形態3
	private void PushRecruitmentHidden() {
		this.EnableRecruitment( RECRUITMENT.HIDDEN );
	}

	/// <summary>
	/// ルームコメント
	/// </summary>
	public string RoomMessage {
		get{ return m_roomMessage; }
	}
	public void PushEditCommentButton() {
		// コメント編集ボタンを押して設定画面を開く.
		InputAssist.InitKeyBoard( m_roomMessage );
		InputAssist.OpenKeyBoard( true );
		// While this flag is set, Update polls the keyboard each frame.
		this.m_bKeyboardOpened = true;
	}

	/// <summary>
	/// Update処理.
	/// </summary>
	private void Update() {
		//文字の入力した時
		if(this.m_bKeyboardOpened)
		{
			//文字入力Dialogの反映
			InputAssist.UpdateKeyBoard();
			//UILabelに移す
			if(null != comment)
			{
				// Each frame the text is cut to 30 characters and written back to the keyboard, so
				// 35 typed characters become the first 30.
				string text = InputAssist.GetKeyBoardText();
			    //30文字に絞る(文字数分割数怪しいから一旦文字数で絞っておく)
			    if(text.Length > 30)
			    {
				    text = text.Substring(0,30);
				}
				InputAssist.InitKeyBoard(text);
			}

			//文字入力が終了した時
			if( !InputAssist.IsKeyBoardActive() )
			{
				// Clearing the flag first means the finishing steps below run once per keyboard
				// session.
				this.m_bKeyboardOpened = false;
				
				if( !InputAssist.WasCanceled )
				{
					// Accepted text is reformatted to at most 3 lines of 15 characters before the
					// caution dialog shows it.
					InputAssist.InitKeyBoard(this.CommentFormat(InputAssist.GetKeyBoardText(),3,15));

					//確認ダイアログを開く
					GameObject goDialog = GUIMain.ShowCommonDialog( null , "UIMultiPlayCaution", true );

					//文字入力を受け取ったことをセット
					GameObject goMessage = GameObject.Find("COM_MESSAGE");
					// GameObject.Find only returns an active object with this exact name.
					goMessage.GetComponent<UILabel>().text = InputAssist.GetKeyBoardText();

					//OK時のアクションをセット
					GUIMultiCaution caution = goDialog.GetComponent<GUIMultiCaution>();
					// The message and label change only when the caution dialog invokes this
					// delegate, and they take whatever text it passes.
					caution.OnTextChanged = delegate(string text){
						this.m_roomMessage = text;
						this.comment.text = text;
					};
				}
			}
		}
	}

	/// <summary>
	/// 入力文のフォーマット処理を行う.
	/// </summary>
	private string CommentFormat(string orgText , int maxLine , int maxCharsInLine ) {
		
		// 不要文字（改行,スペース）除去
		orgText = orgText.Trim();
		
		// 行数制限.
		StringBuilder newTex = new StringBuilder(orgText); 
		// One pass counts characters per line. A newline resets the count, and once maxLine
		// newlines have been seen, everything from that newline on is removed.
		int line = 0;
		int maxChars = 0;
		int i = 0;
		while( i < newTex.Length )
		{
			// 行改行.
			if( newTex[i] == '\n' )
			{
				++line;
				// With maxLine 3, the third newline would start a fourth line, so the text is cut
				// there.
				if( line >= maxLine )
				{
					// maxLinge行以上を削る.
					newTex.Remove( i , newTex.Length - i );
					break;
				}
				else
				{
					// 行改行したら最大数も戻す.
					maxChars = 0;
				}
			}
			// 最大文字数を超えた.
			else if( maxChars >= maxCharsInLine )
			{
				// 文字改行.
				newTex.Insert( i ,'\n' );
				// continue skips ++i, so the inserted newline is examined next and counted like a
				// typed one. With a limit of 15, 18 characters become 15 characters, a newline and
				// 3 characters.
				continue;
			}
			else	// 改行がないなら文字数を増やす.
			{
				++maxChars;
			}
			++i;
		}
		
		return newTex.ToString() ;
	}
}
