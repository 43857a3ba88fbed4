/*
 * Shows one profile comment as a list row, with two parallel sets of widgets: a normal set and an
 * "_S" set under an orange self panel. InitChild caches child objects by name. Assigning
 * commentData runs ShowGUI, which fills both sets from the same data and uses m_eType to decide
 * which panel is visible. The touch delegates are attached only on the first ShowGUI call. They
 * read _commentData when the touch ends, so they always act on the most recently assigned comment.
 * AutoLineFeed wraps the comment text before it is shown.
 */
using UnityEngine;


public class GUIListPartsProfile : GUIListPart
{
	ProfileCommentListItem _commentData;
	/// <summary>
	/// Assigning this property redraws the row at once through ShowGUI. SetProfileType must
	/// therefore run before the assignment for the chosen panel to appear.
	/// </summary>
	public ProfileCommentListItem commentData
	{
		get
		{
			return _commentData;
		}
		set
		{
			_commentData = value;
			ShowGUI();
		}
	}
	
	
	
	// 通常のSprite/表示用
	protected GameObject 	monsterIcon 	= null;
	/// <summary>
	/// These are filled by InitChild from children of the same name. ShowGUI skips any that stay
	/// null.
	/// </summary>
	GameStringsFont 		V_DATE 			= null;
	GameStringsFont 		V_TIME 			= null;
	GameStringsFont 		V_USERDESC 		= null;
	GameStringsFont 		V_USERNAME 		= null;
	GameObject				panelNormal		= null;
	// 若チーム部分をオレンジにするためのSprite/表示用
	protected GameObject 	monsterIcon_S 	= null;
	/// <summary>
	/// These mirror the normal set. They receive identical text, so switching the panel shows the
	/// same content.
	/// </summary>
	GameStringsFont 		V_DATE_S 		= null;
	GameStringsFont 		V_TIME_S 		= null;
	GameStringsFont 		V_USERDESC_S 	= null;
	GameStringsFont 		V_USERNAME_S 	= null;
	GameObject				panelSelf		= null;

	/// <summary>
	/// ShowGUI uses deleteButton, spriteNew and spriteNew_S without a null check. The row's
	/// hierarchy needs children named "Delete", "_new" and "_new_S".
	/// </summary>
	GameObject				deleteButton	= null;
	GameObject				spriteNew		= null;
	GameObject				spriteNew_S		= null;
	ePROFILETYPE			m_eType 		= ePROFILETYPE.NORMAL;
	/// <summary>
	/// This becomes true at the end of the first ShowGUI. Later redraws then add no second
	/// onTouchEnded delegate to the same collider.
	/// </summary>
	bool					m_isHandlerSet	= false;
	
	/// <summary>
	/// OnTouchBegan stores the start point here. OnTouchEnded measures the tap distance from it.
	/// </summary>
	protected Vector2		nowPostion;
	protected Vector2		beganPostion;
	
	
	
	/// <summary>
	/// Each else-if chain lets one transform match at most one name. The null checks keep the first
	/// match when names repeat. monsterIcon, Delete and monsterIcon_S are tested outside the
	/// chains.
	/// </summary>
	protected override void InitChild( Transform tran )
	{
		base.InitChild( tran );
		
		if( null == this.monsterIcon && tran.name == "monsterIcon" )
		{
			this.monsterIcon = tran.gameObject;
		}
		if( null == V_DATE && tran.name == "V_DATE" )
		{
			V_DATE = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_TIME && tran.name == "V_TIME" )
		{
			V_TIME = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_USERDESC && tran.name == "V_USERDESC" )
		{
			V_USERDESC = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_USERNAME && tran.name == "V_USERNAME" )
		{
			V_USERNAME = tran.GetComponent<GameStringsFont>();
		}
		else if( null == panelNormal && tran.name == "PanelNormal" )
		{
			panelNormal = tran.gameObject;
		}
		else if( null == spriteNew && tran.name == "_new" )
		{
			spriteNew = tran.gameObject;
		}
		
		if ( null == deleteButton && tran.name == "Delete" )
		{
			deleteButton = tran.gameObject;
		}
		
		if( null == this.monsterIcon_S && tran.name == "monsterIcon_S" )
		{
			this.monsterIcon_S = tran.gameObject;
		}
		if( null == V_DATE_S && tran.name == "V_DATE_S" )
		{
			V_DATE_S = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_TIME_S && tran.name == "V_TIME_S" )
		{
			V_TIME_S = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_USERDESC_S && tran.name == "V_USERDESC_S" )
		{
			V_USERDESC_S = tran.GetComponent<GameStringsFont>();
		}
		else if( null == V_USERNAME_S && tran.name == "V_USERNAME_S" )
		{
			V_USERNAME_S = tran.GetComponent<GameStringsFont>();
		}
		else if( null == panelSelf && tran.name == "PanelSelf" )
		{
			panelSelf = tran.gameObject;
		}
		else if( null == spriteNew_S && tran.name == "_new_S" )
		{
			spriteNew_S = tran.gameObject;
		}
	}
	
	
    /// <summary>
    /// Both widget sets are filled on every call. Only panel visibility depends on m_eType.
    /// </summary>
    public virtual void ShowGUI()
	{
		base.ShowGUI();
		// 通常モード
		if( GUIListPartsProfile.ePROFILETYPE.NORMAL == m_eType )
		{
			panelNormal.SetActive( true );
			panelSelf.SetActive( false );
		}
		// オレンジの自分モード
		else if( GUIListPartsProfile.ePROFILETYPE.SELF_ORANGE == m_eType )
		{
			panelNormal.SetActive( false );
			panelSelf.SetActive( true );
		}
		
		
		if ( null != this.monsterIcon )
		{
			// The icon texture is chosen from the comment author's leader monster id.
			MonsterManager.SetMonsterIconTexture( this.monsterIcon.renderer.material, this._commentData.LeaderMonsterMasterId );

			GUICollider iconCollider = monsterIcon.GetComponent<GUICollider>();
			if ( null != iconCollider && !m_isHandlerSet )
			{
				// A tap first pushes the profile-detail stack with FROM_COMMENT_LIST. It then uses
				// the first target that applies: other-profile mode, then the profile screen, then
				// the comment screen. If none applies, it only logs.
				iconCollider.onTouchEnded += delegate( Touch touch, Vector2 pos, bool flag )
				{
					masterDataManager.Instance.profileData.PushProfileDetail( ProfileData.STACK_PUSH_TYPE.FROM_COMMENT_LIST );
					
					if ( GUIScreenProfile.s_isInOtherProfile )
					{
						GUIScreenProfile.instance.RequestOtherProfile( this._commentData.UserId );
					}
					else if ( null != GUIScreenProfile.instance )
					{
						GUIScreenProfile.instance.RequestOtherProfileData_GUIFaceCopy( this._commentData.UserId, false );
					}
					else if ( null != GUIScreenComment.instance )
					{
						GUIScreenComment.instance.RequestOtherProfileData_GUIFaceCopy( this._commentData.UserId, false );
					}
					else
					{
						Debug.Log( "--[TORTADOR] Request Other Profile Data FAILED!!!" );
					}
				};
			}
		}
		
		// TIME
		if ( null != this.V_DATE )
		{
            int year = CalcTimeString.GetYear( _commentData.RecieveTime );
            int month = CalcTimeString.GetMonth( _commentData.RecieveTime );
            int day = CalcTimeString.GetDay( _commentData.RecieveTime );
			int hour = CalcTimeString.GetHour( _commentData.RecieveTime );
			int minute = CalcTimeString.GetMinute( _commentData.RecieveTime );
			// The "00" format pads to at least two digits and never truncates. Hour 9 and minute 5
			// become "09:05", and a four-digit year stays four digits.
			string citiString = year.ToString("00") + "/" + month.ToString("00") + "/" + day.ToString("00") + " " + hour.ToString("00") + ":" + minute.ToString("00");
			this.V_DATE.text = citiString;
		}
		if ( null != V_TIME )
		{
			// The date line already carries hour and minute, so this field is set to a single
			// space.
			this.V_TIME.text = " ";
		}
		
		
		// USER Description
		if ( null != this.V_USERDESC )
		{
			string	outString	= string.Empty;
			// Lines wrap at width 20 in AutoLineFeed's units, and at most 60 input characters are
			// kept.
			this.AutoLineFeed( this._commentData.Comment, out outString, 20, 60 );
			this.V_USERDESC.text = outString;
		}
		
		// USER NAME
		if ( null != this.V_USERNAME )
		{
			this.V_USERNAME.text = _commentData.Name;
		}
		
		// NEW FLG
		if( 0 < _commentData.NewFlg )
		{
			spriteNew.SetActive( true );
		}
		else
		{
			spriteNew.SetActive( false );
		}
		
		// DELETE BUTTON
		GUICollider deleteCollider = deleteButton.GetComponent<GUICollider>();
		// The delete handler passes this row's GameObject and data to the comment screen.
		// GUIScreenComment.instance must exist when the touch ends.
		if ( null != deleteCollider && !m_isHandlerSet )
		{
			deleteCollider.onTouchEnded += delegate( Touch touch, Vector2 pos, bool flag )
			{
				GUIScreenComment.instance.Request_DelComment( gameObject, _commentData );
			};
		}
		
		
		// 若名前専用のモンスターアイコン表示
		if ( null != this.monsterIcon_S )
		{
			MonsterManager.SetMonsterIconTexture( this.monsterIcon_S.renderer.material, this._commentData.LeaderMonsterMasterId );

			GUICollider iconCollider = monsterIcon_S.GetComponent<GUICollider>();
			if ( null != iconCollider && !m_isHandlerSet )
			{
				// This is the same routing as the normal icon, except the profile-detail stack is
				// not pushed.
				iconCollider.onTouchEnded += delegate( Touch touch, Vector2 pos, bool flag )
				{
					if ( GUIScreenProfile.s_isInOtherProfile )
					{
						GUIScreenProfile.instance.RequestOtherProfile( this._commentData.UserId );
					}
					else if ( null != GUIScreenProfile.instance )
					{
						GUIScreenProfile.instance.RequestOtherProfileData_GUIFaceCopy( this._commentData.UserId, false );
					}
					else if ( null != GUIScreenComment.instance )
					{
						GUIScreenComment.instance.RequestOtherProfileData_GUIFaceCopy( this._commentData.UserId, false );
					}
					else
					{
						Debug.Log( "--[TORTADOR] Request Other Profile Data FAILED!!!" );
					}
				};
			}
		}
		// TIME
		if ( null != this.V_DATE_S )
		{
            int year = CalcTimeString.GetYear( _commentData.RecieveTime );
            int month = CalcTimeString.GetMonth( _commentData.RecieveTime );
            int day = CalcTimeString.GetDay( _commentData.RecieveTime );
			int hour = CalcTimeString.GetHour( _commentData.RecieveTime );
			int minute = CalcTimeString.GetMinute( _commentData.RecieveTime );
			string citiString = year.ToString("00") + "/" + month.ToString("00") + "/" + day.ToString("00") + " " + hour.ToString("00") + ":" + minute.ToString("00");
			this.V_DATE_S.text = citiString;
		}
		if ( null != V_TIME_S )
		{
			this.V_TIME_S.text = " ";
		}
		
		
		// USER Description
		if ( null != this.V_USERDESC_S )
		{
			string	outString	= string.Empty;
			this.AutoLineFeed( this._commentData.Comment, out outString, 20, 60 );
			this.V_USERDESC_S.text = outString;
		}
		
		// USER NAME
		if ( null != this.V_USERNAME_S )
		{
			this.V_USERNAME_S.text = _commentData.Name;
		}
		
		// NEW FLG
		if( 0 < _commentData.NewFlg )
		{
			spriteNew_S.SetActive( true );
		}
		else
		{
			spriteNew_S.SetActive( false );
		}
		// The flag is set only after all three hookups. A collider missing on the first call never
		// gets its delegate on later calls.
		m_isHandlerSet = true;
	}
	
	/// <summary>
	/// The start point is recorded before base handling so OnTouchEnded can compare against it.
	/// </summary>
	public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		if ( !activeCollider ) return;
		
		nowPostion = pos;
		beganPostion = pos;
		
		Debug.Log ( "touchStart" );
		
		// タッチ開始時の情報を記録
		base.OnTouchBegan( touch, pos );
		
		Debug.Log ( "touchEnd" );
	}
	
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if ( !activeCollider ) return;
		
		nowPostion = pos;
		
		// Call Base
		base.OnTouchEnded( touch, pos, flag );
		
		// タップしたかどうかを判定するための、タッチ開始位置と終了位置の距離を計算する
		Vector2 kyori	= beganPostion - pos;
		float distance	= kyori.magnitude;
		
		// A release within 20 units of the start only logs. The row's real actions come from the
		// GUICollider delegates attached in ShowGUI.
		if ( 20.0f > distance )
		{
			Debug.Log( "GUILIstPartsProfile::OnTouchEnded()" );
		}
	}
	
	protected void Update()
	{
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	
	/// <summary>
	/// 削除ボタンの表示を制御します
	/// </summary>
	/// <param name='bON'>
	/// TRUE:表示 FALSE:非表示
	/// </param>
	public void ShowDeleteButton( bool bON )
	{
		// The Unity object test makes this a no-op when no "Delete" child was found.
		if ( deleteButton )
		{
			deleteButton.SetActive( bON );
		}
	}
	
	
	/// <summary>
	/// プロフィールのタイプを指定します
	/// </summary>
	/// <param name='eType'>
	/// ePROFILETYPE 型
	/// </param>
	public void SetProfileType( ePROFILETYPE eType )
	{
		// This only stores the type. It takes effect on the next ShowGUI, for example the next
		// commentData assignment.
		m_eType = eType;
	}
	
	
	public void ButtonGoToComment()
	{
		if ( GUIScreenComment.instance != null )
		{
			GUIScreenComment.instance.RequestScreenComment( _commentData.UserId, _commentData.Name );
		}
	}
	
	
	/// <summary>
	/// あらかじめ送られてきた文字列が長すぎる場合には指定の感覚で自動改行をかけ、
	/// スクリプト側でのBOX表示の際にあらかじめ正しい改行を得られるようにする
	/// </summary>
	public void AutoLineFeed( string pIn, out string pOut, int sCHECKLINE, int sLIMIT = 50 )
	{
		// Each character adds 2 if it takes two or more UTF-8 bytes, and 1.5 otherwise. A '\n'
		// resets the count. A break is inserted before a character once count reaches
		// sCHECKLINE*2. With sCHECKLINE 20 the threshold is 40. Twenty wide characters reach 40,
		// so the 21st starts a new line. ASCII gives 26 × 1.5 = 39, then 40.5 after the 27th, so
		// the 28th starts a new line.
		float	count	= 0;
		string	tmp		= string.Empty;
		
		for ( int i=0; i < pIn.Length; ++i )
		{
			// 表示限界文字数
			if( i >= sLIMIT )
			{
				Debug.Log( "--[TORTADOR] Max Character 50 is reached!!!" );
				break;
			}
			
			// 改行文字
			if( '\n' == pIn[ i ] )
			{
				count = 0;
			}
			else
			{
				// 自動改行
				if ( count >= (sCHECKLINE*2) )
				{
					count = 0;
					tmp += "\n";
				}
				
				// UTF-8のエンコードでバイト数を数え、正しく半角・全角の区別・計算をする(簡易的o)
				System.Text.Encoding encS	= System.Text.Encoding.GetEncoding( "utf-8" );
				string 				work	= string.Empty + pIn[ i ];
				if( encS.GetByteCount( work ) >= 2 )
				{
					count += 2.0f;
				}
				else
				{
					count += 1.5f;	// 半角カウントをあげる
				}
				
				tmp += pIn[ i ];
			}
		}
		
		pOut = tmp;
	}
	
	
	/// <summary>
	/// Values are explicit, so 0 is NORMAL and 1 is SELF_ORANGE.
	/// </summary>
	public enum ePROFILETYPE
	{
		NORMAL 		= 0,	/// 通常のプロフィール
		SELF_ORANGE	= 1,	///オレンジ色の自分のプロフィール
	}
}
