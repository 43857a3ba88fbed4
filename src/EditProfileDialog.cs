/*
 * Lets the player edit the profile name and message with the on-screen keyboard and send both to
 * the server. Awake reads the stored profile, keeps the original name and message, and binds child
 * widgets by name. PushEditNameButton or PushEditCommentButton then opens the keyboard for one
 * field, and each Update copies the keyboard text into that field's cache and display. The edit
 * flags worked out in Update switch the edit button's sprite and gate Button_SendProfile, which
 * asks for confirmation before the API call whose result arrives in SendProfileOK or
 * SendProfileFAIL.
 */
using UnityEngine;
using System;

public class EditProfileDialog : CommonDialog
{
	public static EditProfileDialog instance;

	enum TEXT_TYPE
	{
		NONE ,
		NAME_TEXT ,
		COMMENT_TEXT ,
	};

	/// <summary>
	/// Selects which cache and text area Update feeds from the keyboard; it is NONE until an edit
	/// button is pressed, so Update writes no text before then.
	/// </summary>
	TEXT_TYPE m_eEditType ; 

	/// <summary>
	/// Working values being edited; they start as the stored profile values and are what gets sent
	/// and what the cache getters return.
	/// </summary>
	string				m_pNameTextCache ;
	string				m_pMessageTextCache ;

	bool				m_bKeyboardOpened ;
	bool 				m_isNameChange ;
	bool 				m_isNameNo ;
	bool 				m_isMessageChange ;
	bool 				m_isMessageNo ;
	
	// 送信中のフラグ(250513)
	bool 				m_bIsChangingProfile ;

	/// <summary>
	/// True while at least one field counts as edited; Update uses it to swap the edit button
	/// sprite only when the state changes, and Button_SendProfile does nothing while it is false.
	/// </summary>
	bool				m_bIsEditProfile ;
	/// <summary>
	/// Recomputed in Update only for the field currently being edited, so the other field's flag
	/// keeps its last value when the player switches fields.
	/// </summary>
	bool				m_bIsEditName ;
	bool				m_bIsEditMessage ;

	ProfileDetailData profileDetailData;

	string		originalName;
	string		originalMessage;

	//==========================
	// メンバ変数:UI変数
	//==========================
	GameStringsFont		nameTextArea;
	GameStringsFont		messageTextArea;
	exSprite			exspEditBtn ;
	GameObject			monstericon ;

	GameObject			m_pBarrier ;



	protected override void Awake()
	{
		instance = this;
		base.Awake();
		Debug.Log("Awake");

		m_eEditType = TEXT_TYPE.NONE ;

		InputAssist.InitKeyBoard( string.Empty ) ;

		m_pNameTextCache = string.Empty ;
		m_pMessageTextCache = string.Empty ;

		m_bKeyboardOpened = false ;

		m_isNameChange = false ;
		m_isNameNo = false ;
		m_isMessageChange = false ;
		m_isMessageNo = false ;


		m_bIsChangingProfile = false ;


		m_bIsEditProfile = false ;
		m_bIsEditName = false ;
		m_bIsEditMessage = false ;


		ProfileData profileData = masterDataManager.Instance.profileData;
		profileDetailData = profileData.detailData;

		originalName = profileDetailData.Name;
		originalMessage = profileDetailData.Message;

		Debug.Log("originalName : " + originalName);
		Debug.Log("originalMessage : " + originalMessage);

		m_pNameTextCache = originalName ;
		m_pMessageTextCache = originalMessage ;


		// Only direct children are scanned, matched by exact object name, so a renamed child
		// leaves its field null.
		foreach( Transform trans in transform )
		{
			if (trans.name == "TextName") {
				nameTextArea = trans.gameObject.GetComponent<GameStringsFont>();
				nameTextArea.text = originalName;
			}
			else if (trans.name == "TextMessage") {
				messageTextArea = trans.gameObject.GetComponent<GameStringsFont>();
				string strjikkou = string.Empty ;
				// The message is wrapped for display only; the cache keeps the unwrapped text.
				AutoLineFeed( originalMessage, out strjikkou, 20 );
				messageTextArea.text = strjikkou;
			}
			else if (trans.name == "EditButton") {
				exspEditBtn = trans.gameObject.GetComponent<exSprite>();
				if( exspEditBtn != null )
				{
					Ex2DUtil.ChangeSpriteExSprite( exspEditBtn , "CommonUI01_Btn_s_03" );
				}

			}
			else if( trans.name == "MonsterIcon" )
			{
				// Only the first child named MonsterIcon receives the leader monster's icon.
				if( monstericon == null )
				{
					monstericon = trans.gameObject ;
						MonsterManager.SetMonsterIconTexture( monstericon.renderer.material, masterDataManager.Instance.profileData.detailData.LeaderMonsterMasterId );
				}
			}
			else if( trans.name == "_BARRIER" )
			{
				m_pBarrier = trans.gameObject ;
			}
		}


		InputAssist.InitKeyBoard( string.Empty ) ;
	}


	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}

	protected override void Update()
	{
		base.Update();

		InputAssist.UpdateKeyBoard() ;

		// The barrier object is visible exactly while the keyboard is active.
		if( m_pBarrier != null )
		{
			if( InputAssist.IsKeyBoardActive() )
			{
				m_pBarrier.SetActive( true ) ;
			}
			else
			{
				m_pBarrier.SetActive( false ) ;
			}
		}

		if( m_eEditType == TEXT_TYPE.NAME_TEXT )
		{
			if( nameTextArea != null )
			{
				nameTextArea.text = InputAssist.GetKeyBoardText() ;

				m_pNameTextCache = InputAssist.GetKeyBoardText() ;

				// Names are capped at 10 characters: longer keyboard text is cut and written back
				// into the keyboard, so an eleventh typed character is removed from the input.
				if( 10 < m_pNameTextCache.Length )
				{
					m_pNameTextCache = m_pNameTextCache.Substring(0,10) ;
					InputAssist.InitKeyBoard( m_pNameTextCache ) ;
				}

				m_bIsEditName = false ;
				// An edit counts only if the text differs from the original and is not empty, so
				// clearing a field reads as no edit.
				if( m_pNameTextCache != originalName && 0 < m_pNameTextCache.Length )
				{
					m_bIsEditName = true ;
				}
			}
		}
		else if( m_eEditType == TEXT_TYPE.COMMENT_TEXT )
		{
			if( messageTextArea != null )
			{
				messageTextArea.text = InputAssist.GetKeyBoardText() ;

				m_pMessageTextCache = InputAssist.GetKeyBoardText() ;
				string strjikkou = string.Empty ;
				// The displayed text is replaced by the wrapped version, overwriting the raw text
				// set just above.
				AutoLineFeed( m_pMessageTextCache, out strjikkou, 20 );
				messageTextArea.text = strjikkou;

				m_bIsEditMessage = false ;
				if( m_pMessageTextCache != originalMessage && 0 < m_pMessageTextCache.Length )
				{
					m_bIsEditMessage = true ;
				}
			}
		}


		if( null != exspEditBtn && null != nameTextArea && null != messageTextArea )
		{
			if( !m_bIsEditProfile )
			{
				if( m_bIsEditName || m_bIsEditMessage )
				{
					m_bIsEditProfile = true ;
					Ex2DUtil.ChangeSpriteExSprite( exspEditBtn , "CommonUI01_Btn_s_01" );
				}
				else
				{
				}
			}
			else
			{
				if( !m_bIsEditName && !m_bIsEditMessage )
				{
					m_bIsEditProfile = false ;
					Ex2DUtil.ChangeSpriteExSprite( exspEditBtn , "CommonUI01_Btn_s_03" );
				}
				else
				{
				}
			}
		}


		// Clears the opened flag once InputAssist reports the keyboard inactive.
		if( m_bKeyboardOpened )
		{
			if( !InputAssist.IsKeyBoardActive() )
			{
				m_bKeyboardOpened = false ;
			}
		}
	}



	public void PushEditNameButton()
	{
		Debug.Log( "OpenKeyboard!!" ) ;
		// Seeds the keyboard with the cached name so editing resumes from the last value rather
		// than from blank.
		InputAssist.InitKeyBoard( m_pNameTextCache ) ;
		InputAssist.OpenKeyBoard( true, string.Empty ) ;

		m_bKeyboardOpened = true ;

		m_eEditType = TEXT_TYPE.NAME_TEXT ;
	}

	public void PushEditCommentButton()
	{
		Debug.Log( "OpenKeyboard!!" ) ;
		InputAssist.InitKeyBoard( m_pMessageTextCache ) ;
		InputAssist.OpenKeyBoard( true, string.Empty ) ;

		m_bKeyboardOpened = true ;

		m_eEditType = TEXT_TYPE.COMMENT_TEXT ;
	}





	public void Button_SendProfile()
	{
		if( !m_bIsEditProfile ) return ;

		bool isNull = false ;
		bool isNullMessage = false;

		// 文字がnullのとき
		isNull = true;
		// A name made only of space characters counts as empty; other whitespace such as tabs does
		// not.
		for( int i = 0; i < m_pNameTextCache.Length; i++ )
		{
			if( m_pNameTextCache[ i ] != ' ' )
			{
				isNull = false;
				break;
			}
		}
		if( m_pNameTextCache == String.Empty ) isNull = true;


		isNullMessage = true;
		
		for( int i = 0; i < m_pMessageTextCache.Length; i++ )
		{
			if( m_pMessageTextCache[ i ] != ' ' )
			{
				isNullMessage = false;
				break;
			}
		}
		if( m_pMessageTextCache == String.Empty ) isNullMessage = true;
		
		Debug.Log("AAAA : " + isNull + " - " + m_pNameTextCache);
		Debug.Log("AAAA : " + isNullMessage + " - " + m_pMessageTextCache);
		Debug.Log("AAAA : " + InputAssist.WasCanceled);
		// 空欄かキャンセルならreturn
		if( isNull || isNullMessage || InputAssist.WasCanceled )
		{
			// Both fields must be non-blank even if only one was edited, and a cancelled keyboard
			// also stops the send; in each case the method returns without showing anything.
			m_bIsChangingProfile = false ;
			return;
		}

		Debug.Log("BBBB");

		// Asks for confirmation with the ChangeProfileDialog; only a result of 1 sends both cached
		// values, and the success and failure handlers are named to the API call as strings.
		GUIMain.ShowCommonDialog(
			(int i) => {
				if (i == 1) {

					APIAccessParameter apiParam = new APIAccessParameter();

					Debug.Log(" - m_pNameTextCache : " + m_pNameTextCache);
					Debug.Log(" - m_pMessageTextCache : " + m_pMessageTextCache);

					apiParam.m_oStrNewPlayerName = m_pNameTextCache;
					apiParam.m_oStrProfileMessage = m_pMessageTextCache;
					APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_USER_NAME_AND_MESSAGE, this, "SendProfileOK", "SendProfileFAIL", apiParam, false , false ) ;
				} else 
				{
					m_bIsChangingProfile = false ;
				}
			}, "ChangeProfileDialog"
		, true);
	}


	/// <summary>
	/// On success clears the profile screen's edit state and closes this dialog.
	/// </summary>
	public void SendProfileOK()
	{

		m_bIsChangingProfile = false ;

		GUIScreenProfile.instance.IsEditProfile = false ;

		ClosePanel( true );
	}


	/// <summary>
	/// On failure the dialog stays open: both text areas are redrawn from the caches and the
	/// keyboard text is reset to empty.
	/// </summary>
	public void SendProfileFAIL()
	{
		m_bIsChangingProfile = false ;

		nameTextArea.text = m_pNameTextCache ;

		string strjikkou = string.Empty ;
		AutoLineFeed( m_pMessageTextCache, out strjikkou, 20 );
		messageTextArea.text = strjikkou;

		InputAssist.InitKeyBoard( string.Empty ) ;
	}


	/// <summary>
	/// Returns the working value, which may differ from the stored profile name.
	/// </summary>
	public string GetProfileNameCache()
	{
		return m_pNameTextCache ;
	}

	public string GetProfileCommentCache()
	{
		return m_pMessageTextCache ;
	}

	/// <summary>
	/// 自動改行処理
	/// </summary>
	/// <param name="pIn">整形前の文字列</param>
	/// <param name="pOut">整形後の文字列</param>
	/// <param name="sCHECKLINE">改行タイミング</param>
	public void AutoLineFeed( string pIn, out string pOut, int sCHECKLINE )
	{
		// Width is counted in units where a character whose UTF-8 form takes two or more bytes
		// costs 2 and any other costs 1.5, and a newline goes in before a character once the count
		// reaches twice sCHECKLINE. With sCHECKLINE 20 the limit is 40: ASCII text breaks after 27
		// characters (27 × 1.5 = 40.5) and two-byte-or-wider text after 20.
		float totalLenge = 0;
		string outString = string.Empty;;

		for (int i = 0; i < pIn.Length; i++) {
			// Only the first 50 input characters are processed; any further characters are dropped
			// from the output.
			if (i >= 50) {
				Debug.Log ("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}

			// A newline in the input resets the width count but is not copied to the output.
			if (pIn [i] == '\n') {
				totalLenge = 0;
			} else {
				if (totalLenge >= sCHECKLINE * 2) {
					totalLenge = 0;
					outString += "\n";
				}

				System.Text.Encoding encoding = System.Text.Encoding.GetEncoding ("utf-8");
				string onectarar = string.Empty + pIn [i];
				if (encoding.GetByteCount (onectarar) >= 2) {
					totalLenge += 2;
				} else {
					totalLenge += 1.5f;
				}
				outString += pIn[i];
			}
		}
		pOut = outString;
	}
}
