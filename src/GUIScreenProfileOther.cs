using UnityEngine;
using System.Collections.Generic;

/**
 * @biref プロフィール(他人)画面
 */
public class GUIScreenProfileOther : GUIScreen
{
	#region PUBLIC_VARIABLE
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened screen of this type.
	/// RequestOtherProfile sends its API callbacks to that screen, and playdataOK parents the
	/// play-data panel under it, not necessarily under the screen making the call.
	/// </summary>
	public static GUIScreenProfileOther instance;
	#endregion
	#region PRIVATE_VARIABLE
	/// <summary>
	/// The upper and lower DrawClip objects are loaded once in Awake and reconfigured on every
	/// ShowGUI call.
	/// </summary>
	private GameObject goUPClip = null;
	private DrawClip csUPClip = null;
	private GameObject goDWClip = null;
	private DrawClip csDWClip = null;
	/// <summary>
	/// pViewComment is destroyed and reloaded by SetCommonUI on each ShowGUI call, so any reference
	/// held elsewhere can become stale.
	/// </summary>
	public GUISelectPanelProfile pSelectPanel;
	public GUIViewProfileComment pViewComment;
	#endregion

	/// <summary>
	/// The page value decides which data set is read (detailData or detailDataForOther), which
	/// upper panel is moved on screen, and which send action runs when the keyboard closes.
	/// </summary>
	public enum ePAGE
	{
		MY_PROFILE,
		OTHER_PROFILE
	}
	/// <summary>
	/// Awake reads this value before GetParamComponent, so it must already be set on the object
	/// before Awake runs; setting it later leaves the friend wait, fin and seal buttons unresolved.
	/// </summary>
	public ePAGE	m_ePage;
	/// <summary>
	/// ShowParamComponent keeps exactly one of these two panels at x = 160 and moves the other to x
	/// = 1000.
	/// </summary>
	private GameObject m_pPanelUpper=null;
	private GameObject m_pPanelUpper2=null;
	private GameStringsFont	V_USERNAME_SELF;
	private GameStringsFont	V_DESC_SELF;
	private GameStringsFont	V_ID_SELF;
	private GameStringsFont	V_LEVEL_SELF;
	private GameStringsFont	V_LOGIN_SELF;
	private GameStringsFont	V_STAGE_SELF;
	private GameStringsFont	V_RANK_SELF;
	private GameObject pLeague_Self;
	private GameObject pLeaguePlat_Self;
	private GameObject m_pMonster_Self;
	private GameStringsFont	V_USERNAME_OTHER;
	private GameStringsFont	V_DESC_OTHER;
	private GameStringsFont	V_ID_OTHER;
	private GameStringsFont	V_LEVEL_OTHER;
	private GameStringsFont	V_LOGIN_OTHER;
	private GameStringsFont	V_STAGE_OTHER;
	private GameStringsFont	V_RANK_OTHER;
	private GameObject pLeague_Other;
	private GameObject pLeaguePlat_Other;
	private GameObject m_pMonster_Other;
	private GameObject m_pButtonProf;
	private GameObject m_pButtonProfSend;
	/// <summary>
	/// Set by Button_ChangeProfile and cleared by every send, cancel and result path. ShowGUI reads
	/// it to show either the edit button or the send button.
	/// </summary>
	private bool m_bIsChangingProfile=false;
	private GameObject m_pButtonFaveOn;
	private GameObject m_pButtonFaveOff;
	/// <summary>
	/// Both stars are switched together with the favorite buttons in ShowGUI.
	/// </summary>
	private GameObject[] m_pStarFave=new GameObject[2];

	/// <summary>
	/// Overwritten with the keyboard text on every Update, so a value written here from elsewhere
	/// lasts at most until the next frame.
	/// </summary>
	private	string	m_pProfileTextCache;

	/// <summary>
	/// Remembers that the keyboard was seen open, so that the frame in which it closes triggers
	/// exactly one send.
	/// </summary>
	private	bool	m_bKeyboardOpened = false;
	private GameObject m_pNoComment;
	private GameObject m_pButGrey;
	private GameObject m_pButtonFriend;
	private GameObject m_pButtonFriend2;
	private GameObject m_pButtonFriend3;
	private GameObject m_pButtonFriendSeal;
	private GameStringsFont m_pFriendSealText;
	private GameObject m_pBarrier;

	public static bool	s_isInOtherProfile = false;
    public static bool s_isScreenFromUserfaveToProfile = false;
    public static bool s_isScreenFromUserfave = false;	

	/// <summary>
	/// Static, so every instance of this screen shares it. SetCommonUI and ShowParamComponent
	/// repoint it at masterDataManager.Instance.profileData; until then it is a fresh, empty
	/// ProfileData.
	/// </summary>
	private static ProfileData	s_ProfileData = new ProfileData();
	private static bool	 IsProfileready = false;

	private GameObject m_pButtonBook;
	private GameObject m_pButtonPlaydata;

	/// <summary>
	/// The play-data button position captured in Awake. Update always places the button relative to
	/// this stored base, so the 56-unit shift never accumulates across frames.
	/// </summary>
	private Vector3 m_vButPlaydataPos=new Vector3();
	/// <summary>
	/// When true, SetCommonUI refreshes the profile data but skips reloading the comment view.
	/// </summary>
	public bool IDIOT_FLAG=false;

	/// <summary>
	/// These two values are copied back into the friend search and friend list screens by
	/// Button_Return.
	/// </summary>
	public static bool bFriendSearchResult_Osusume = false;
	public static string nameFriendListTab = string.Empty;

	/// <summary>
	/// While true, every ShowGUI call also requests play data through Button_PlayData.
	/// ButtonGoToComment clears it.
	/// </summary>
	public static bool s_AssholeOpenPlaydata = false;

	private exSprite	m_Idiot_RareIcon=null;
	private GameStringsFont	Idiot_V_LEVEL;
	private GameStringsFont	Idiot_V_ATTACK;
	private GameStringsFont	Idiot_V_HP;
	private GameStringsFont	Idiot_V_MP;
	private GameStringsFont	Idiot_V_MONSTERNAME;
	private GameStringsFont	Idiot_V_BATTLEPOW;
	private GameStringsFont	Idiot_V_CLEAR;
	private GameStringsFont	Idiot_V_COMBO;
	private GameStringsFont	Idiot_V_DAMAGE;
	private GameStringsFont	Idiot_V_STAR;
	private GameStringsFont	Idiot_V_STAR_MAX;
	private GameStringsFont	Idiot_V_WORLD;
	private GameStringsFont	Idiot_V_FLOOR;
	private GameStringsFont	Idiot_V_RAID;
	private GameObject Idiot_tech=null;
	private GameObject m_Idiot_CNum;
	private GameStringsFont	Idiot_V_CNUM;
	/// <summary>
	/// There are seven rarity pips. ShowIdiots activates the first LeaderMonsterRare of them and
	/// hides the rest.
	/// </summary>
	private GameObject[] m_IdiotRare=new GameObject[7];
	private GameObject[] Idiot_MonsList=new GameObject[5];
	/// <summary>
	/// Indexed by rarity minus one, so rarity 1 selects "Info01_rare_N" and rarity 7 selects
	/// "Info01_rare_LR".
	/// </summary>
	private string[] rarityTexName = new string[7]{ "Info01_rare_N","Info01_rare_NN","Info01_rare_R","Info01_rare_RR","Info01_rare_SR","Info01_rare_SSR","Info01_rare_LR" };
	private List<GameObject> partTabs = new List<GameObject>();
	public bool m_bActive = false;

	public bool CHEATDEBUG_SENDCOMMENT = false;
	/// <summary>
	/// Set when the monster album is opened, so that OnDestroy leaves the FakeDialog open during
	/// that navigation.
	/// </summary>
	private bool m_bIdiotZukan = false;



	/// <summary>
	/// instance is assigned before base.Awake, so anything base.Awake triggers can already reach
	/// this screen through it.
	/// </summary>
	protected override void Awake()
	{
		instance = this;
		base.Awake();

		// Two separate DrawClip instances are created: the first one clips the top edge and the
		// second one clips the bottom edge, as set up in ShowGUI.
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();

		// Only direct children are matched by name here. Deeper objects are reached through
		// FindChild, which throws at the trailing .gameObject if a named node is missing.
		foreach (Transform child in transform)
		{
			if (child.name == "UpperPage")
			{
				m_pPanelUpper = child.gameObject;
				m_pButtonProf = m_pPanelUpper.transform.FindChild("But_profile").gameObject;
				m_pButtonProfSend = m_pPanelUpper.transform.FindChild("But_profileSend").gameObject;
			}
			if (child.name == "UpperPage_other")
			{
				m_pPanelUpper2 = child.gameObject;
				m_pButtonFaveOn = m_pPanelUpper2.transform.FindChild("But_Fave").gameObject;
				m_pButtonFaveOff = m_pPanelUpper2.transform.FindChild("Fave").gameObject;
				m_pButtonFriend	= m_pPanelUpper2.transform.FindChild("But_friend").gameObject;
				// The wait, fin and seal buttons are looked up only for OTHER_PROFILE. On
				// MY_PROFILE they stay null, and the null checks in ShowGUI skip them.
				if(m_ePage == ePAGE.OTHER_PROFILE)
				{
					m_pButtonFriend2 = m_pPanelUpper2.transform.FindChild("But_friend_wait").gameObject;
					m_pButtonFriend3 = m_pPanelUpper2.transform.FindChild("But_friend_fin").gameObject;
					m_pButtonFriendSeal = m_pPanelUpper2.transform.FindChild("But_friend_seal").gameObject;
					m_pFriendSealText = m_pButtonFriendSeal.transform.FindChild("TEXT").GetComponent<GameStringsFont>();
				}
				m_pStarFave[0] = m_pPanelUpper2.transform.FindChild("_STARS_FAVE1").gameObject;
				m_pStarFave[1] = m_pPanelUpper2.transform.FindChild("_STARS_FAVE2").gameObject;

				m_pButtonBook = m_pPanelUpper2.transform.FindChild("But_book").gameObject;
				m_pButtonPlaydata = m_pPanelUpper2.transform.FindChild("But_playData").gameObject;
				if(m_pButtonPlaydata!=null)
				{
					m_vButPlaydataPos=m_pButtonPlaydata.transform.localPosition;
				}
			}
			if (child.name == "LowerPage")
			{
				m_pNoComment = child.FindChild("NoComment").gameObject;
			}
			if (child.name == "_BARRIER")
			{
				m_pBarrier = child.gameObject;
			}
			if (child.name == "But_comment_grey")
			{
				m_pButGrey = child.gameObject;
			}
			// Each Under_ group is optional. A missing group leaves its fields null, and
			// ShowIdiots then skips those fields.
			if(child.name=="PLAYDATA")
			{
				Transform temp=null;			// 一時格納先
				temp=child.FindChild("Under_01");
				if(temp!=null)
				{
					Idiot_V_CLEAR = temp.FindChild("V_CLEAR").GetComponent<GameStringsFont>();
					Idiot_V_COMBO = temp.FindChild("V_COMBO").GetComponent<GameStringsFont>();
					Idiot_V_DAMAGE = temp.FindChild("V_DAMAGE").GetComponent<GameStringsFont>();
					Idiot_V_STAR = temp.FindChild("V_STAR").GetComponent<GameStringsFont>();
					Idiot_V_STAR_MAX = temp.FindChild("V_STAR_MAX").GetComponent<GameStringsFont>();
					Idiot_tech = temp.FindChild("Technique").gameObject;
				}
				temp=child.FindChild("Under_02");
				if(temp!=null)
				{
					Idiot_V_WORLD = temp.FindChild("V_WORLD").GetComponent<GameStringsFont>();
					Idiot_V_FLOOR = temp.FindChild("V_FLOOR").GetComponent<GameStringsFont>();
					Idiot_V_RAID = temp.FindChild("V_RAID").GetComponent<GameStringsFont>();
				}
				temp=child.FindChild("Under_03");
				if(temp!=null)
				{
					Idiot_V_BATTLEPOW = temp.FindChild("V_BATTLEPOW").GetComponent<GameStringsFont>();
					// This expects children named Monster0 through Monster4, matching the five
					// entries that ShowIdiots reads from MonsterMasterIds.
					for(int i=0;i<5;i+=1)
					{
						Idiot_MonsList[i]=temp.FindChild("Monster"+i.ToString()).gameObject;
					}
				}
			}

		}

		// This must run after the loop above, because it walks m_pPanelUpper and m_pPanelUpper2,
		// which the loop assigns.
		GetParamComponent();

		if(m_ePage==ePAGE.OTHER_PROFILE)
		{
			GUIScreenProfile.s_isInOtherProfile = true;
		}
		// The keyboard is reset to an empty string so that the first Update does not pick up text
		// left from an earlier screen.
		InputAssist.InitKeyBoard("");

        m_pProfileTextCache = "";
		m_bKeyboardOpened = false;

		m_bActive = true;
	}

	/// <summary>
	/// The shared profile flags are reset only when an OTHER_PROFILE screen is destroyed. The
	/// FakeDialog is closed unless the album was opened from this screen.
	/// </summary>
	public void OnDestroy()
	{
		if( m_ePage == ePAGE.OTHER_PROFILE )
		{
			GUIScreenProfile.s_isInOtherProfile = false;
			GUIScreenProfile.s_isScreenFromUserfaveToProfile = false;
		}
		m_bActive = false;
		if( FakeDialog.s_Instance != null && m_bIdiotZukan==false )
		{
			FakeDialog.s_Instance.ClosePanel(true);
		}
	}

	/// <summary>
	/// The collection flag is logged from the data set that matches the page. This is the same flag
	/// Update uses to show the book button.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if(m_ePage==ePAGE.MY_PROFILE)
		{
			Debug.Log("TEST OPEN PUBLIC MONSTER DATA : " + s_ProfileData.detailData.IsViewCollection);
		}
		else
		{
			Debug.Log("TEST OPEN PUBLIC MONSTER DATA : " + s_ProfileData.detailDataForOther.IsViewCollection);
		}
	}

    /// <summary>
    /// Wraps text by an estimated display width, not by character count. A character whose UTF-8
    /// encoding is two or more bytes costs 2, and a one-byte character costs 1.5. A line break is
    /// inserted before a character once the running width reaches sCHECKLINE × 2. With sCHECKLINE =
    /// 10 the limit is 20: ten kana fill a line, and the 11th kana starts a new one. ASCII text
    /// breaks before its 15th character, because 14 × 1.5 = 21.
    /// </summary>
    public void AutoLineFeed(string pIn,out string pOut,int sCHECKLINE)
    {
        float sCharCounter = 0.0f;
        string sResultString = "";

        for (int i = 0; i < pIn.Length; i += 1)
        {
            // Only the first 50 input characters are considered, and input newlines count toward
            // that limit. Line breaks added by the wrapping do not count toward it.
            if (i >= 50)
            {
                Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
                break;
            }

            // An input newline starts a new visual line, so the width counter goes back to zero.
            if (pIn[i] == '\n')
            {
                /// フラグリセット
                sCharCounter = 0.0f;
            }
            else
            {
                if (sCharCounter >= sCHECKLINE * 2)
                {
                    /// 改行を入力する
                    sCharCounter = 0.0f;

                    sResultString+="\n";
                }

                System.Text.Encoding u8 = System.Text.Encoding.GetEncoding("utf-8");
                string pCheckString = "";

                pCheckString += pIn[i];

                // The character's UTF-8 byte count decides its weight. For example, "A" is 1 byte
                // and costs 1.5, while "あ" is 3 bytes and costs 2.
                if (u8.GetByteCount(pCheckString) >= 2)
                {
                    sCharCounter += 2;
                }
                else
                {
                    sCharCounter += 1.5f;
                }

                sResultString += pIn[i];
            }
        }

        pOut = sResultString;
 
    }



    protected override void Update()
	{

		base.Update();

		InputAssist.UpdateKeyBoard();
		// Runs every frame, so the cache always mirrors the keyboard's current text, including
		// after the keyboard closes. This is the text the send methods read.
		m_pProfileTextCache = InputAssist.GetKeyBoardText();

		// This is edge detection. While the keyboard is active the flag is set. On the first frame
		// the keyboard is inactive with the flag still set, the flag is cleared and a single send
		// runs: the profile message on MY_PROFILE, or a comment on OTHER_PROFILE.
		if( m_ePage==ePAGE.MY_PROFILE )
		{
			if( InputAssist.IsKeyBoardActive() )
			{
				m_bKeyboardOpened = true;
			}
			if( InputAssist.IsKeyBoardActive() == false && m_bKeyboardOpened )
			{
				// 閉じた時にフラグ落とす
				m_bKeyboardOpened = false;
				// キーボード閉じた時自身を送信する
				Button_SendProfile();
			}
		}
		else if( m_ePage == ePAGE.OTHER_PROFILE )
		{
			if( InputAssist.IsKeyBoardActive() )
			{
				m_bKeyboardOpened = true;
			}
			if( InputAssist.IsKeyBoardActive() == false && m_bKeyboardOpened )
			{
				// 閉じた時にフラグ落とす
				m_bKeyboardOpened = false;
				// キーボード閉じた時自身を送信する
				Button_SendCommentOther();
			}
		}

		// The barrier object is active exactly while the keyboard is open.
		if (m_pBarrier != null)
		{
			if (InputAssist.IsKeyBoardActive())
			{
				// Barrierを有効にする処理
				m_pBarrier.SetActive(true);
			}
			else
			{
				// Barrierを無効にする処理
				m_pBarrier.SetActive(false);
			}
		}

		// The NoComment marker is hidden first and then shown again only when the page's
		// CommentNum is zero or less. The grey comment button is disabled again on every frame.
		if (m_pNoComment != null)
		{
			m_pNoComment.SetActive(false);
		}
		if (m_pButGrey != null)
		{
			m_pButGrey.renderer.enabled = false;
			m_pButGrey.GetComponent<GUICollider>().activeCollider = false;
		}
		if(m_ePage==ePAGE.MY_PROFILE)
		{
			if (s_ProfileData.detailData.CommentNum <= 0 && m_pNoComment != null)
			{
				m_pNoComment.SetActive(true);
			}
		}
		else if( m_ePage == ePAGE.OTHER_PROFILE )
		{
			if (s_ProfileData.detailDataForOther.CommentNum <= 0 && m_pNoComment != null)
			{
				m_pNoComment.SetActive(true);
			}
		}

		/// for CHEATDEBUG
		if(CHEATDEBUG_SENDCOMMENT)
		{
			m_pProfileTextCache = "a\nb\nc\nd\ne\nf";
			if(Input.GetKeyDown(KeyCode.P))
			{
				Button_SendProfile();
			}
		}

		// The collection-visibility flag of the data set being viewed decides the layout of the
		// book and play-data buttons.
		bool bViewCollection = false;
		if(m_ePage==ePAGE.MY_PROFILE)
		{
			bViewCollection = s_ProfileData.detailData.IsViewCollection;
		}
		else
		{
			bViewCollection = s_ProfileData.detailDataForOther.IsViewCollection;
		}
		if(bViewCollection)
		{
			// つながりボタンが可視なら
			if(m_pButtonBook!=null)
			{
				Vector3 vScale = m_pButtonBook.transform.localScale;
				// The book button is hidden by setting its scale to zero, so it is restored only
				// when its x scale shows it is collapsed.
				if(vScale.x <= 0.0f)
				{
					m_pButtonBook.transform.localScale = Vector3.one;
				}
			}
			if(m_pButtonPlaydata!=null)
			{
				Vector3 vPos=m_vButPlaydataPos;
				m_pButtonPlaydata.transform.localPosition = vPos;
			}
		}
		else
		{
			// つながりボタン非表示
			if(m_pButtonBook!=null)
			{
				m_pButtonBook.transform.localScale = Vector3.zero;
			}
			if(m_pButtonPlaydata!=null)
			{
				Vector3 vPos=m_vButPlaydataPos;
				// When the book button is hidden, the play-data button is raised 56 units above
				// the base position captured in Awake.
				vPos.y+=56.0f;
				m_pButtonPlaydata.transform.localPosition = vPos;
			}
		}
	}

	/// <summary>
	/// Returns the same keyboard text as GetCommentToSend.
	/// </summary>
	public string GetProfileCache()
	{
		return m_pProfileTextCache;
	}

	private void ActionTab(GameObject go)
	{

	}

	/// <summary>
	/// Repoints the static profile data at the master data before anything else. As a result,
	/// ShowIdiots, which reads s_ProfileData without refreshing it, sees current data when ShowGUI
	/// calls it afterwards.
	/// </summary>
	private void SetCommonUI()
	{
		s_ProfileData = masterDataManager.Instance.profileData;
		if(IDIOT_FLAG == true)
		{
			return;
		}
		// プロフィールページを開けるか確認する
		if( GUIManager.IsLoadedGUI("UIProfile")==true || GUIManager.IsLoadedGUI("UIProfileOther")==true)
		{
			Debug.Log("UIProfile Created!!");
			// これよりプロフィールを開けます
			if( pViewComment!=null )
			{
				// もしあれば破棄
				Destroy(pViewComment.gameObject);

			}
			// 新たにUIプロフィールを読み込む
			GameObject goProfile = GUIManager.LoadCommonGUI("Profile/ViewComment",gameObject);
			pViewComment = goProfile.GetComponent<GUIViewProfileComment>();
			if(m_ePage==ePAGE.MY_PROFILE)
			{
				pViewComment.SetFlag_IsProfileOther(false);
			}
			else if(m_ePage == ePAGE.OTHER_PROFILE)
			{
				pViewComment.SetFlag_IsProfileOther(true);
			}
		}
	}

	/// <summary>
	/// ShowGUI is also used as the screen's refresh: API success callbacks and state changes call
	/// it again to re-apply everything from s_ProfileData.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		GUIFaceIndicator.instance.HideLocator(false);
		// The top clip edge sits at -41 and the bottom clip edge at -378.9, both offset by the
		// device's vertical space.
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, -41.0f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);
		csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -378.9f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);
		Vector3 scale = new Vector3(1.0f, 2.0f, 1.0f);
		csUPClip.transform.localScale = scale;
		csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
		csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
		// SetCommonUI has to run first, because it refreshes s_ProfileData, which ShowIdiots and
		// the favorite and friend logic below read directly.
		SetCommonUI();
		ShowParamComponent();
		ShowIdiots();

		// When the profile is already a favorite, the add button is hidden and the remove button
		// and both stars are shown. When it is not, the reverse applies.
		if( m_ePage == GUIScreenProfileOther.ePAGE.OTHER_PROFILE )
		{
			if(s_ProfileData.detailDataForOther.IsFavorite)
			{
				if(m_pButtonFaveOn)	m_pButtonFaveOn.SetActive(false);
				if(m_pButtonFaveOff)	m_pButtonFaveOff.SetActive(true);
				if(m_pStarFave[0]!=null)	m_pStarFave[0].SetActive(true);
				if(m_pStarFave[1]!=null)	m_pStarFave[1].SetActive(true);
			}
			else
			{
				if(m_pButtonFaveOn)	m_pButtonFaveOn.SetActive(true);
				if(m_pButtonFaveOff)	m_pButtonFaveOff.SetActive(false);
				if(m_pStarFave[0]!=null)	m_pStarFave[0].SetActive(false);
				if(m_pStarFave[1]!=null)	m_pStarFave[1].SetActive(false);
			}
			// Exactly one of the three friend buttons is shown. A friend gets "fin", a pending
			// request gets "wait", and any other status, including FRIEND_REQUESTED, gets the
			// plain request button.
			userData.FRIEND_STATUS eStatus = s_ProfileData.detailDataForOther.Type;
			if(eStatus == userData.FRIEND_STATUS.FRIEND)
			{
				// フレンド
				if(m_pButtonFriend!=null)	m_pButtonFriend.SetActive(false);
				if(m_pButtonFriend2!=null)	m_pButtonFriend2.SetActive(false);
				if(m_pButtonFriend3!=null)	m_pButtonFriend3.SetActive(true);
			}
			else if(eStatus == userData.FRIEND_STATUS.FRIEND_REQUEST )
			{
				// フレンド待機中
				if(m_pButtonFriend!=null)	m_pButtonFriend.SetActive(false);
				if(m_pButtonFriend2!=null)	m_pButtonFriend2.SetActive(true);
				if(m_pButtonFriend3!=null)	m_pButtonFriend3.SetActive(false);
			}
			else
			{
				// 無待機
				if(m_pButtonFriend!=null)	m_pButtonFriend.SetActive(true);
				if(m_pButtonFriend2!=null)	m_pButtonFriend2.SetActive(false);
				if(m_pButtonFriend3!=null)	m_pButtonFriend3.SetActive(false);
			}
			// パーティ検索封じボタン表示
			if(m_pButtonFriendSeal!=null)
			{
				m_pButtonFriendSeal.SetActive(false);
				if(GUIMain.GetBeforeUIName()=="UIFriendSearchShakeResult")
				{
					Debug.Log("PREVIOUS SCREEN = " + GUIMain.GetBeforeUIName());
					m_pButtonFriendSeal.SetActive(true);
					m_pFriendSealText.text = "シェイク\n検索中";
				}
				else if(GUIMain.GetBeforeUIName()=="UIFriendSearchResult")
				{
					Debug.Log("PREVIOUS SCREEN = " + GUIMain.GetBeforeUIName());
					m_pButtonFriendSeal.SetActive(true);
					m_pFriendSealText.text = "オススメ\n検索中";
				}
			}
		}

		if( m_ePage == GUIScreenProfileOther.ePAGE.MY_PROFILE )
		{
			// While the profile is being edited the send button replaces the edit button, and the
			// reverse applies otherwise.
			if(m_bIsChangingProfile)
			{
				if(m_pButtonProf)	m_pButtonProf.SetActive(false);
				if(m_pButtonProfSend)	m_pButtonProfSend.SetActive(true);
			}
			else
			{
				if(m_pButtonProf)	m_pButtonProf.SetActive(true);
				if(m_pButtonProfSend)	m_pButtonProfSend.SetActive(false);
			}
		}
		// Because ShowGUI runs again after most callbacks, this flag makes each of those refreshes
		// issue another play-data request until the flag is cleared.
		if(s_AssholeOpenPlaydata == true)
		{
			Button_PlayData();
		}
	}

	/**
	 * @brief 非表示時に呼ばれるコールバック
	 */
	public override void HideGUI()
	{
		base.HideGUI();
	}


	/// <summary>
	/// Both branches copy name, display ID, level and the wrapped message into the page's own
	/// labels. They also apply the leader monster texture with its sprite offset and uniform scale.
	/// </summary>
	private void ShowParamComponent()
	{
		s_ProfileData = masterDataManager.Instance.profileData;
		ProfileDetailData	pDetail;
		if( m_ePage == GUIScreenProfileOther.ePAGE.MY_PROFILE )
		{
			pDetail = s_ProfileData.detailData;

			Vector3	pos;

			pos = m_pPanelUpper.transform.localPosition;
			// Moving the panels swaps them on screen: x = 160 shows a panel and x = 1000 places it
			// out of view.
			pos.x = 160.0f;
			m_pPanelUpper.transform.localPosition = pos;

			pos = m_pPanelUpper2.transform.localPosition;
			pos.x = 1000.0f;
			m_pPanelUpper2.transform.localPosition = pos;

			if ( m_pMonster_Self != null )
			{
				MonsterManager.SetMonsterTexture(m_pMonster_Self.renderer.material,pDetail.LeaderMonsterMasterId);
				exSprite sp = m_pMonster_Self.GetComponent<exSprite>();
				if( sp != null )
				{
					Vector2 vOfs =new Vector2(pDetail.LeaderMonsterOfsX,pDetail.LeaderMonsterOfsY);
					Vector2 vSc = new Vector2(pDetail.LeaderMonsterScale,pDetail.LeaderMonsterScale);
					sp.offset = vOfs;
					sp.scale = vSc;
				}
			}
			V_USERNAME_SELF.text = pDetail.Name;
			V_ID_SELF.text = pDetail.UserIdForDisp.ToString();
			V_LEVEL_SELF.text = pDetail.Level.ToString();

			// メッセージの改行処理を入れる 
			string pOut="";
	        // Wraps the message at a width limit of 20 units, which is ten multi-byte characters
	        // or fourteen ASCII characters per line.
	        AutoLineFeed(pDetail.Message, out pOut, 10);
			V_DESC_SELF.text = pOut;
		}
		else
		{
			pDetail = s_ProfileData.detailDataForOther;

			Vector3	pos;

			pos = m_pPanelUpper.transform.localPosition;
			pos.x = 1000.0f;
			m_pPanelUpper.transform.localPosition = pos;

			pos = m_pPanelUpper2.transform.localPosition;
			pos.x = 160.0f;
			m_pPanelUpper2.transform.localPosition = pos;

			if ( m_pMonster_Other != null )
			{
				MonsterManager.SetMonsterTexture(m_pMonster_Other.renderer.material,pDetail.LeaderMonsterMasterId);
				exSprite sp = m_pMonster_Other.GetComponent<exSprite>();
				if( sp != null )
				{
					Vector2 vOfs =new Vector2(pDetail.LeaderMonsterOfsX,pDetail.LeaderMonsterOfsY);
					Vector2 vSc = new Vector2(pDetail.LeaderMonsterScale,pDetail.LeaderMonsterScale);
					sp.offset = vOfs;
					sp.scale = vSc;
				}
			}
			V_USERNAME_OTHER.text = pDetail.Name;
			V_ID_OTHER.text = pDetail.UserIdForDisp.ToString();
			V_LEVEL_OTHER.text = pDetail.Level.ToString();

			// Only the other-player panel shows a login time. V_LOGIN_SELF is resolved but never
			// filled here.
			V_LOGIN_OTHER.text = pDetail.LoginTime;

			// メッセージの改行処理を入れる 
			string pOut="";
	        AutoLineFeed(pDetail.Message, out pOut, 10);

			Debug.Log("[OTHER PROFILE] MESSAGE IS AUTO LINED!!!\n" + pDetail.Message + "\n\n" + pOut);

			V_DESC_OTHER.text = pOut;
		}
	}

	/**
	 * イディオッツ関数
	 */
	private void ShowIdiots()
	{
		// アイディオッツ
		ProfileDetailData pDD = null;
		if(m_ePage == ePAGE.MY_PROFILE)
		{
			pDD = s_ProfileData.detailData;
		}
		else
		{
			pDD = s_ProfileData.detailDataForOther;
		}

		if(Idiot_V_MONSTERNAME!=null)
		{
			Idiot_V_MONSTERNAME.text = pDD.LeaderMonsterName;
		}
		if(Idiot_V_HP!=null)
		{
			Idiot_V_HP.text = pDD.LeaderMonsterHp.ToString();
		}
		if(Idiot_V_LEVEL!=null)
		{
			Idiot_V_LEVEL.text = pDD.LeaderMonsterLevel.ToString();
		}
		if(Idiot_V_MP!=null)
		{
			Idiot_V_MP.text = pDD.LeaderMonsterMagic.ToString();
		}
		if(Idiot_V_ATTACK!=null)
		{
			Idiot_V_ATTACK.text = pDD.LeaderMonsterAttack.ToString();
		}
		// The rarity value drives both the pip row and the icon lookup below. For example, rarity
		// 3 shows rare_0 to rare_2 and hides rare_3 to rare_6.
		int LeaderMonsterRare = pDD.LeaderMonsterRare;
		for(int i=0;i<7;i+=1)
		{
			if(i<LeaderMonsterRare)
			{
				if(m_IdiotRare[i]!=null)
				{
					m_IdiotRare[i].SetActive(true);
				}
			}
			else
			{
				if(m_IdiotRare[i]!=null)
				{
					m_IdiotRare[i].SetActive(false);
				}
			}
		}
		if(m_Idiot_RareIcon!=null)
		{
			// A rarity of 1 to 7 maps to array index 0 to 6. For example, rarity 5 loads
			// "Info01_rare_SR".
			string sRareTex = rarityTexName[LeaderMonsterRare-1];
			Ex2DUtil.ChangeSpriteExSprite(m_Idiot_RareIcon,sRareTex);
		}
		if(Idiot_V_BATTLEPOW!=null)
		{
			// The "n0" format groups thousands with no decimals, for example 1234567 becomes
			// "1,234,567" under an English culture.
			Idiot_V_BATTLEPOW.text = pDD.BattlePower.ToString("n0");
		}
		if(Idiot_V_CLEAR!=null)
		{
			Idiot_V_CLEAR.text = pDD.QuestClearNum.ToString();
		}
		if(Idiot_V_COMBO!=null)
		{
			Idiot_V_COMBO.text = pDD.QuestMaxChainNum.ToString();
		}
		if(Idiot_V_DAMAGE!=null)
		{
			Idiot_V_DAMAGE.text = pDD.QuestMaxDamage.ToString();
		}
		if(Idiot_V_STAR!=null)
		{
			Idiot_V_STAR.text = pDD.QuestStarNum.ToString();
		}
		if(Idiot_V_STAR_MAX!=null)
		{
			Idiot_V_STAR_MAX.text = "/"+pDD.QuestTotalStarNum.ToString();
		}
		if(Idiot_V_WORLD!=null)
		{
			Idiot_V_WORLD.text = pDD.QuestLatestWorldName;
		}
		if(Idiot_V_FLOOR!=null)
		{
			// The floor count and defeat count get the suffixes 階 and 種, for example 12 becomes
			// "12階".
			Idiot_V_FLOOR.text = pDD.EndlessMaxFloor+"階";
		}
		if(Idiot_V_RAID!=null)
		{
			Idiot_V_RAID.text = pDD.AdventDefeatNum+"種";
		}
		for(int i=0;i<5;i+=1)
		{
			if(Idiot_MonsList[i]!=null)
			{
				// MonsterMasterIds must hold at least five entries, one for each of the icons
				// Monster0 to Monster4.
				MonsterManager.SetMonsterIconTexture(Idiot_MonsList[i].renderer.material,pDD.MonsterMasterIds[i]);
			}
		}
		// The puzzle rank is shifted to a zero-based index. For example, rank 3 loads
		// "Images/PuzzleTechnique/Rank_2_Dither".
		int iTech = pDD.PuzzleRank-1;
		if(Idiot_tech!=null)
		{
			string pPath = string.Format("Images/PuzzleTechnique/Rank_{0:0}_Dither",iTech);
			Texture tex = AssetManager.LoadTexture(pPath,1,1,TextureFormat.RGBA4444,false,false	);	// MipMap=false
			if(null == tex)
			{
				Debug.Log("--[TORTADOR] GUIListPartsPlaydata::nullTexture ="+pPath);
				// This early return also skips the comment-count updates below, so those keep
				// their previous state whenever the technique texture is missing.
				return;
			}
			Idiot_tech.renderer.material.mainTexture = tex;
		}
		if(m_Idiot_CNum!=null)
		{
			// The comment count always comes from the player's own page status, whichever profile
			// is being shown.
			int nCommentNum = masterDataManager.Instance.userEtcData.myPageStatus.NumProfileComment;
			if(nCommentNum>0)
			{
				m_Idiot_CNum.SetActive(true);
			}
			else
			{
				m_Idiot_CNum.SetActive(false);
			}
		}
		if (Idiot_V_CNUM != null)
		{
			Idiot_V_CNUM.text = masterDataManager.Instance.userEtcData.myPageStatus.NumProfileCommentForDisp;
		}
	}

	/// <summary>
	/// Both panels use the same child names, so each panel is scanned separately into its own _SELF
	/// or _OTHER fields.
	/// </summary>
	private void GetParamComponent()
	{
		if(m_pPanelUpper)
		{
			foreach (Transform child in m_pPanelUpper.transform)
			{
				if(child.name=="V_USERNAME")
				{
					V_USERNAME_SELF = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_DESC")
				{
					V_DESC_SELF = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_ID")
				{
					V_ID_SELF = child.GetComponent<GameStringsFont>();
				}

				if(child.name=="V_LEVEL")
				{
					V_LEVEL_SELF = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_LOGIN")
				{
					V_LOGIN_SELF = child.GetComponent<GameStringsFont>();
				}
				// V_STAGE and V_RANK are matched only as direct children of their group.
				if(child.name=="LeagueGroup")
				{
					pLeague_Self = child.gameObject;
					foreach (Transform childinner in child)
					{
						if(childinner.name=="V_STAGE")
						{
							V_STAGE_SELF = childinner.GetComponent<GameStringsFont>();
						}
					}
				}
				if(child.name=="LeaguePlat")
				{
					pLeaguePlat_Self = child.gameObject;
					foreach (Transform childinner in child)
					{
						if(childinner.name=="V_RANK")
						{
							V_RANK_SELF = childinner.GetComponent<GameStringsFont>();
						}
					}
				}
				if(child.name=="MonsterPic")
				{
					m_pMonster_Self = child.gameObject;
				}
				if(child.name == "STATUS")
				{
					Idiot_V_ATTACK = child.FindChild("V_ATTACK").GetComponent<GameStringsFont>();
					Idiot_V_HP     = child.FindChild("V_HP").GetComponent<GameStringsFont>();
					Idiot_V_MP     = child.FindChild("V_MP").GetComponent<GameStringsFont>();
					Idiot_V_LEVEL  = child.FindChild("V_LEVEL").GetComponent<GameStringsFont>();
					Idiot_V_MONSTERNAME = child.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
					m_Idiot_RareIcon = child.FindChild("rareIcon").GetComponent<exSprite>();
					for(int i=0;i<7;i+=1)
					{
						m_IdiotRare[i] = child.FindChild("rare_"+i.ToString()).gameObject;
					}
				}

				if(child.name == "_commentNum")
				{
					m_Idiot_CNum = child.gameObject;
					Idiot_V_CNUM = child.FindChild("V_CNUM").GetComponent<GameStringsFont>();
				}

			}
		}

		if(m_pPanelUpper2)
		{
			foreach (Transform child in m_pPanelUpper2.transform)
			{
				if(child.name=="V_USERNAME")
				{
					V_USERNAME_OTHER = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_DESC")
				{
					V_DESC_OTHER = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_ID")
				{
					V_ID_OTHER = child.GetComponent<GameStringsFont>();
				}

				if(child.name=="V_LEVEL")
				{
					V_LEVEL_OTHER = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="V_LOGIN")
				{
					V_LOGIN_OTHER = child.GetComponent<GameStringsFont>();
				}
				if(child.name=="LeagueGroup")
				{
					pLeague_Other = child.gameObject;
					foreach (Transform childinner in child)
					{
						if(childinner.name=="V_STAGE")
						{
							V_STAGE_OTHER = childinner.GetComponent<GameStringsFont>();
						}
					}
				}
				if(child.name=="LeaguePlat")
				{
					pLeaguePlat_Other = child.gameObject;
					foreach (Transform childinner in child)
					{
						if(childinner.name=="V_RANK")
						{
							V_RANK_OTHER = childinner.GetComponent<GameStringsFont>();
						}
					}
				}
				if(child.name=="MonsterPic")
				{
					m_pMonster_Other = child.gameObject;
				}
				// The STATUS fields are shared by both panels. Because this panel is scanned
				// second, its STATUS children replace any found in the first panel.
				if(child.name == "STATUS")
				{
					Idiot_V_ATTACK = child.FindChild("V_ATTACK").GetComponent<GameStringsFont>();
					Idiot_V_HP     = child.FindChild("V_HP").GetComponent<GameStringsFont>();
					Idiot_V_MP     = child.FindChild("V_MP").GetComponent<GameStringsFont>();
					Idiot_V_LEVEL  = child.FindChild("V_LEVEL").GetComponent<GameStringsFont>();
					Idiot_V_MONSTERNAME = child.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
					m_Idiot_RareIcon = child.FindChild("rareIcon").GetComponent<exSprite>();
					for(int i=0;i<7;i+=1)
					{
						m_IdiotRare[i] = child.FindChild("rare_"+i.ToString()).gameObject;
					}
				}
			}
		}
	}

	public void ButtonChangeMonster()
	{
		GUIMain.ReqScreen("UIProfileMonster", true);
	}

	/// <summary>
	/// Stores the viewed user's name and ID and opens the comment list. The list is UIComment for
	/// your own profile and UICommentOther for someone else's.
	/// </summary>
	public void ButtonGoToComment()
	{
		APIAccessParameter parameter = new APIAccessParameter();
		if(m_ePage == ePAGE.MY_PROFILE)
		{
			GUIScreenComment.s_USERNAME = s_ProfileData.detailData.Name;
			parameter.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
			GUIMain.ConnectReqScreen("UIComment", 1802, parameter, false);
		}
		else if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			GUIScreenComment.s_USERNAME = s_ProfileData.detailDataForOther.Name;
			parameter.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
			GUIMain.ConnectReqScreen("UICommentOther", 1802, parameter, false);
		}
		// Cleared here so that coming back from the comments does not reopen play data
		// automatically.
		s_AssholeOpenPlaydata = false;
	}

	/// <summary>
	/// The flag is set before ShowGUI so the send button appears. The keyboard then opens, and
	/// Update calls Button_SendProfile when it closes.
	/// </summary>
	public void Button_ChangeProfile()
	{
		m_bIsChangingProfile = true;
		ShowGUI();
		Debug.Log("OpenKeyboard!!");
		InputAssist.OpenKeyBoard(true,"");
	}
	/// <summary>
	/// The text counts as blank when it is empty or consists only of ' ' characters. For example, "
	/// " is rejected, while " a" and "\n" are accepted.
	/// </summary>
	public void Button_SendProfile()
	{
        /// 無効な文字列であればキャンセル
        bool bReturn = false;

		bReturn = true;
		// 空白チェック
		for(int i=0;i<m_pProfileTextCache.Length;i+=1)
		{
			if(m_pProfileTextCache[i]!=' ')
			{
				bReturn = false;
				break;
			}
		}
		// 入力なしチェック
		if(m_pProfileTextCache=="")
		{
			bReturn = true;
		}

        // Blank text and a cancelled keyboard both leave edit mode without sending anything.
        if( bReturn == true || InputAssist.WasCanceled == true )
        {
			m_bIsChangingProfile = false;
			ShowGUI();
            return;
        }

		// Dialog button 1 sends the new message. Any other button leaves edit mode.
		GUIMain.ShowCommonDialog((int selectedButtonNo) =>
		{
			if(selectedButtonNo==1)
			{
				APIAccessParameter pAccessParameter = new APIAccessParameter();
				pAccessParameter.m_oStrProfileMessage = m_pProfileTextCache;
				// The API agent looks up the callbacks by method name, so renaming SendProfileOK
				// or SendProfileFAIL breaks this link.
				APIAgent.Instance.Access(APIAccessId.PROFILE_SET_MESSAGE, this, "SendProfileOK", "SendProfileFAIL", pAccessParameter, false, false);
			}
			else
			{
				m_bIsChangingProfile = false;
				ShowGUI();
			}
		}, "ChangeProfileDialog", true);
	}

	public void SendProfileOK()
	{
		m_bIsChangingProfile = false;
		ShowGUI();
	}
	/// <summary>
	/// On failure, besides leaving edit mode, the keyboard text is reset, so the next edit starts
	/// empty.
	/// </summary>
	public void SendProfileFAIL()
	{
		m_bIsChangingProfile = false;
		ShowGUI();
		InputAssist.InitKeyBoard("");
	}

	public void Button_OpenKeyboardOther()
	{
		Debug.Log("OpenKeyboard!!");
		InputAssist.OpenKeyBoard(true,"");
	}
	/// <summary>
	/// Uses the same blank and cancel check as Button_SendProfile. Here, though, nothing changes on
	/// rejection, because there is no edit mode for comments.
	/// </summary>
	public void Button_SendCommentOther()
	{
        /// 無効な文字列であればキャンセル
        bool bReturn = false;

		bReturn = true;
		// 空白チェック
		for(int i=0;i<m_pProfileTextCache.Length;i+=1)
		{
			if(m_pProfileTextCache[i]!=' ')
			{
				bReturn = false;
				break;
			}
		}
		// 入力なしチェック
		if(m_pProfileTextCache=="")
		{
			bReturn = true;
		}

        if( bReturn == true || InputAssist.WasCanceled == true )
        {
            return;
        }

		GUIMain.ShowCommonDialog((int selectedButtonNo) =>
		{
			if(selectedButtonNo==1)
			{
				APIAccessParameter pAccessParameter = new APIAccessParameter();
				pAccessParameter.m_oStrProfileComment = m_pProfileTextCache;
				if(m_ePage == ePAGE.OTHER_PROFILE)
				{
					// The comment goes to the viewed user on OTHER_PROFILE and to the player's own
					// ID otherwise.
					pAccessParameter.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
				}
				else
				{
					pAccessParameter.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
				}
				APIAgent.Instance.Access(APIAccessId.PROFILE_SEND_COMMENT, this, "commentSuccess", "commentError", pAccessParameter, false, false);
			}
		}, "CommentSendDialog", true);
	}
	public void commentSuccess()
	{
		Debug.Log("Comment Other SUCCESS!!");
		ShowGUI();
	}
	public void commentError()
	{
	}
	/// <summary>
	/// Requests play data for the viewed user. On success, playdataOK opens the play-data panel.
	/// </summary>
	public void Button_PlayData()
	{
		APIAccessParameter pParam = new APIAccessParameter();
		if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
		}
		else
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
		}
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_PLAY_DATA, this, "playdataOK", "playdataFAIL", pParam,false,false);
	}
	public void playdataOK()
	{
		// The panel is parented under the static instance, not necessarily under this object.
		GameObject goPlay = GUIManager.LoadCommonGUI("Profile/UIPlaydata",GUIScreenProfileOther.instance.gameObject);
	}
	public void playdataFAIL()
	{
	}


	/// <summary>
	/// The callbacks go to the static instance. On success, an OTHER_PROFILE screen refreshes
	/// itself, while a MY_PROFILE screen switches to UIProfileOther.
	/// </summary>
	public void RequestOtherProfile(int sProfileId)
	{
			APIAccessParameter pParam = new APIAccessParameter();
			pParam.m_nProfileTargetUserId = sProfileId;
			APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, GUIScreenProfileOther.instance, "otherProfileSuccess", "otherProfileError", pParam,false,false);
	}
	public void otherProfileSuccess()
	{
		if(m_ePage==ePAGE.OTHER_PROFILE)
		{
			ShowGUI();
		}
		else if(m_ePage==ePAGE.MY_PROFILE)
		{
			GUIMain.ReqScreen("UIProfileOther",true);
		}
	}
	public void otherProfileError()
	{
	}
	/// <summary>
	/// When the ID is the player's own, it loads the player's profile top with no parameter and
	/// opens UIProfile. Otherwise it loads the detail data and shows UIProfileOther.
	/// </summary>
	public void RequestOtherProfileData_GUIFaceCopy(int sProfileId,bool bIsFromUserFave = false)
	{
		APIAccessParameter pParam = new APIAccessParameter();
		pParam.m_nProfileTargetUserId = sProfileId;
		GUIScreenProfile.s_isScreenFromUserfave = bIsFromUserFave;
		// プロフィールに似ている画面ですが、ココから呼ばれた時だけ挙動がすこし違います。
		//ロードする画面がまったく同じ場合遷移が発生しなくなるので
		//マイプロフアにもいけます。
		if( APIAgent.Instance.userId == sProfileId )
		{
			APIAgent.Instance.Access(APIAccessId.PROFILE_GET_TOP, this, "myProfileSuccessCOPY", "otherProfileErrorCOPY", null,false,false);
		}
		else
		{
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, this, "otherProfileSuccessCOPY", "otherProfileErrorCOPY", pParam,false,false);
		}
	}
	public void otherProfileSuccessCOPY()
	{
		// A visit that started from the user favorite list is recorded here. Button_FaveFriend
		// later reads that record to choose the update type.
		if(GUIScreenProfile.s_isScreenFromUserfave)
		{
		 	GUIScreenProfile.s_isScreenFromUserfaveToProfile = true;
		}
		if(m_ePage==ePAGE.OTHER_PROFILE)
		{
			ShowGUI();
		}
		else
		{
			GUIMain.ReqScreen("UIProfileOther",true);
		}
	}
	public void myProfileSuccessCOPY()
	{
		if(GUIScreenProfile.s_isScreenFromUserfave)
		{
		 	GUIScreenProfile.s_isScreenFromUserfaveToProfile = true;
		}
		GUIMain.ReqScreen("UIProfile",true);
	}

	public void otherProfileErrorCOPY()
	{
	}

	/// <summary>
	/// Only non-MY_PROFILE pages open the album. m_bIdiotZukan keeps OnDestroy from closing the
	/// FakeDialog during this transition.
	/// </summary>
	private	void	OnClickedAlbum()
	{
		if( m_ePage != ePAGE.MY_PROFILE )
		{
			APIAccessParameter parameter = new APIAccessParameter();
			if(m_ePage == ePAGE.OTHER_PROFILE)
			{
				parameter.m_nMonsterAlbumUserId = s_ProfileData.detailDataForOther.UserId;
			}
			else
			{
				parameter.m_nMonsterAlbumUserId = s_ProfileData.detailData.UserId;
			}
			GUIMain.ConnectReqScreen("UIMonsterAlbum4", 1006, parameter, false);
			m_bIdiotZukan = true;
		}
	}

	/// <summary>
	/// With status FRIEND_REQUESTED the request is sent immediately. Any other status first asks
	/// for confirmation, where button 1 sends the same request.
	/// </summary>
	public void Button_RequestFriend()
	{
		// フレンドリクエストを送る
		userData.FRIEND_STATUS eStatus = s_ProfileData.detailDataForOther.Type;
		if(eStatus == userData.FRIEND_STATUS.FRIEND_REQUESTED )
		{
			APIAccessParameter pParam = new APIAccessParameter();
			pParam.m_nFriendTargetUserId = s_ProfileData.detailDataForOther.UserId;
			APIAgent.Instance.Access(APIAccessId.FRIEND_REQUEST, this, "friendRequestOK", "friendRequestFAIL", pParam,false,false);
		}
		else
		{
			// 受けるかどうか選択肢を出す
			GUIMain.ShowCommonDialog((int selectedButtonNo) =>
			{
				if(selectedButtonNo==1)
				{
					APIAccessParameter pParam = new APIAccessParameter();
					pParam.m_nFriendTargetUserId = s_ProfileData.detailDataForOther.UserId;
					APIAgent.Instance.Access(APIAccessId.FRIEND_REQUEST, this, "friendRequestOK", "friendRequestFAIL", pParam,false,false);
				}
			}, "ProfileFriendDialog", true);
		}
	}
	public void friendRequestOK()
	{
		Debug.Log("Friend Request OK!");
		// Only the local status is updated, without fetching from the server again, so the ShowGUI
		// call that follows switches to the "wait" button.
		s_ProfileData.detailDataForOther.Type = userData.FRIEND_STATUS.FRIEND_REQUEST;
		ShowGUI();
	}
	public void friendRequestFAIL()
	{
	}

	public void Button_FaveFriendOn()
	{
		Button_FaveFriend(true);
	}
	public void Button_FaveFriendOff()
	{
		Button_FaveFriend(false);
	}
	/// <summary>
	/// Favorite type 0 adds the user and type 1 removes them. The update type is 1 only when the
	/// profile was reached from the user favorite list.
	/// </summary>
	public void Button_FaveFriend(bool bON)
	{
		APIAccessParameter pParam = new APIAccessParameter();
		if(m_ePage==ePAGE.MY_PROFILE)
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
		}
		else if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
		}
		if(bON)
		{
			pParam.m_nProfileFavoriteSetType = 0;
		}
		else
		{
			pParam.m_nProfileFavoriteSetType = 1;
		}
        if(GUIScreenProfile.s_isScreenFromUserfaveToProfile)
        {
            pParam.m_nProfileFavoriteSetUpdateType = 1;
        }
        else
        {
            pParam.m_nProfileFavoriteSetUpdateType = 0;
        }
        
		APIAgent.Instance.Access(APIAccessId.PROFILE_SET_FAVORITE_FRIEND, this, "friendFaveOK", "friendFaveFAIL", pParam,false,false);
	}
	public void friendFaveOK()
	{
		Debug.Log("Friend Fave OK");
		ShowGUI();
	}
	public void friendFaveFAIL()
	{
	}

	/// <summary>
	/// Restores the friend screen state, then pops the profile stack. If the entry popped is
	/// another player's play data, this screen refreshes and reopens it. Otherwise it goes back a
	/// screen and shows the FakeDialog with sDuration 1000. The play-data reopen flag is set only
	/// for the player's own play data.
	/// </summary>
	public void Button_Return()
	{

		GUIScreenFriendSearchResult.bIsOsusume = bFriendSearchResult_Osusume;
		GUIScreenFriend.tabname = nameFriendListTab;
		ProfileData.STACK_POP_RES eRes = masterDataManager.Instance.profileData.PopProfileDetail();
		if(eRes == ProfileData.STACK_POP_RES.PLAY_DATA_FOR_OTHER)
		{
			GUIScreenProfile.s_AssholeOpenPlaydata = true;
			ShowGUI();
		}
		else if(eRes == ProfileData.STACK_POP_RES.PLAY_DATA_FOR_PLAYER)
		{
			GUIScreenProfile.s_AssholeOpenPlaydata = true;
			GUIMain.BackScreen(true);
			FakeDialog.sDuration = 1000;
			GUIMain.ShowCommonDialog(null, "FakeDialog", true);
		}
		else
		{
			GUIScreenProfile.s_AssholeOpenPlaydata=false;
			GUIMain.BackScreen(true);
			FakeDialog.sDuration = 1000;
			GUIMain.ShowCommonDialog(null, "FakeDialog", true);
		}
	}

	public string GetCommentToSend()
	{
		return m_pProfileTextCache;
	}

	/// <summary>
	/// Starts from the player's own leader monster and switches to the viewed user's leader on
	/// OTHER_PROFILE. It then converts that monster into MonsterData for the information dialog.
	/// </summary>
	public void Button_ShowInfo()
	{
		Debug.Log("Show INFO!!!");
		if(s_ProfileData==null)
		{
			Debug.Log("Profile Data is NULL!!!");
			return;
		}
		userMonsterData dUserMonster = s_ProfileData.detailData.LeaderMonsterData;
		if(m_ePage==ePAGE.MY_PROFILE)
		{
			dUserMonster = s_ProfileData.detailData.LeaderMonsterData;
		}
		else if(m_ePage==ePAGE.OTHER_PROFILE)
		{
			dUserMonster = s_ProfileData.detailDataForOther.LeaderMonsterData;
		}
		MonsterData dMonsterData=new MonsterData();
		dMonsterData = MonsterManager.ReplaceUserMonster(dMonsterData,dUserMonster);
		GUIScreenMonsterInfoDLG.monsterView = dMonsterData;

		GUIScreenMonsterInfoDLG.userMonsterOther = dUserMonster;

		GUIMain.ShowCommonDialog(null, "UIMonsterInformationDLG", true);
	}
}
