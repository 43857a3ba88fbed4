/*
 * Drives a profile screen that runs in one of two modes, chosen by m_ePage: the player's own
 * profile or another user's. Awake and GetParamComponent look up child objects by name once.
 * ShowGUI then fills them from the shared static s_ProfileData, reading detailData for the own
 * profile and detailDataForOther otherwise. Update polls the on-screen keyboard each frame and,
 * when it closes after being open, passes the cached text to the profile-message or comment send
 * path. Button handlers send APIAgent requests that name a success method and a failure method of
 * this class by string, and most success callbacks call ShowGUI again to redraw.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenProfile : GUIScreen
{
	/// <summary>
	/// Selects which profile record and which settings group, PlayerSetting or OtherSetting, this
	/// screen uses. Nothing here assigns it, so its value must already be set when Awake reads it.
	/// </summary>
	public enum ePAGE
	{
		MY_PROFILE,
		OTHER_PROFILE,
	}

	/// <summary>
	/// Set to the newest instance in Awake; playdataOK and RequestOtherProfile use this reference
	/// rather than this.
	/// </summary>
	static public GUIScreenProfile instance;
	/// <summary>
	/// Clip objects loaded in Awake and configured in ShowGUI as the upper and lower clip regions.
	/// </summary>
	GameObject goUPClip;
	DrawClip csUPClip;
	GameObject goDWClip;
	DrawClip csDWClip;

	public GUISelectPanelProfile pSelectPanel;
	public GUIViewProfileComment pViewComment;

	public ePAGE m_ePage;

	GameObject m_pPanelUpper;

	GameStringsFont V_USERNAME_SELF;
	GameStringsFont V_DESC_SELF;
	GameStringsFont V_ID_SELF;
	GameStringsFont V_LEVEL_SELF;
	GameStringsFont V_STAGE_SELF;
	GameStringsFont V_RANK_SELF;
	GameObject pLeague_Self;
	GameObject pLeaguePlat_Self;

	GameObject m_pMonster_Self;

	GameStringsFont V_USERNAME_OTHER;
	GameStringsFont V_DESC_OTHER;
	GameStringsFont V_ID_OTHER;
	GameStringsFont V_LEVEL_OTHER;
	GameStringsFont V_LOGIN_OTHER;
	GameStringsFont V_STAGE_OTHER;
	GameStringsFont V_RANK_OTHER;
	GameObject pLeague_Other;
	GameObject pLeaguePlat_Other;
	GameObject m_pMonster_Other;


	GameObject m_pButtonProf;
	GameObject m_pButtonProfSend;
	/// <summary>
	/// True from the moment the edit-profile dialog opens until a send, a cancel or an API reply
	/// clears it. On the own profile, ShowGUI uses it to choose between the edit button and the
	/// send button.
	/// </summary>
	bool m_bIsChangingProfile = false;

	GameObject m_pButtonFaveOn;
	GameObject m_pButtonFaveOff;
	/// <summary>
	/// Two star markers that are always switched together with the favorite state in ShowGUI.
	/// </summary>
	GameObject[] m_pStarFave = new GameObject[2];

	/// <summary>
	/// Last text read from InputAssist in Update. It serves as both the profile message and the
	/// comment, whichever send method reads it.
	/// </summary>
	string m_pProfileTextCache = string.Empty;
	/// <summary>
	/// Records that the keyboard was seen open, so Update can detect the change from open to closed
	/// once and trigger a single send.
	/// </summary>
	bool m_bKeyboardOpened = false;
	GameObject m_pNoComment;
	GameObject m_pButGrey;
	GameObject m_pButtonFriend;
	GameObject m_pButtonFriend2;
	GameObject m_pButtonFriend3;
	GameObject m_pButtonFriendSeal;
	GameStringsFont m_pFriendSealText;
	GameObject m_pBarrier;

	public bool m_bActive = false;
	/// <summary>
	/// When set, Update replaces the cached text with a fixed six-line sample, and pressing P sends
	/// it as the profile message.
	/// </summary>
	public bool CHEATDEBUG_SENDCOMMENT = false;

	GameObject m_pButtonBook;
	GameObject m_pButtonPlaydata;
	GameObject m_ColosseumOpen;
	GameObject m_ColosseumClose;
	GameStringsFont m_ColosseumCurrentRank;
	GameStringsFont m_ColosseumPrevRank;

	GameObject m_PlayerSetting;
    GameObject m_OtherSetting;

	/// <summary>
	/// True while an OTHER_PROFILE screen exists; Awake sets it and OnDestroy clears it.
	/// </summary>
	public static bool s_isInOtherProfile = false;
	/// <summary>
	/// Set by the COPY success callbacks when the request came from the user-favorite list.
	/// Button_FaveFriend then sends NO_UPDATE, and OnDestroy of an OTHER_PROFILE screen clears it.
	/// </summary>
	public static bool s_isScreenFromUserfaveToProfile = false;
	public static bool s_isScreenFromUserfave = false;
	/// <summary>
	/// Shared by every instance and replaced with masterDataManager's profile data by SetCommonUI
	/// and ShowParamComponent. Reads made before the first ShowGUI, as in Start and Update, see the
	/// object constructed here.
	/// </summary>
	private static ProfileData s_ProfileData = new ProfileData();
	private static  bool IsProfileready = false;

	/// <summary>
	/// When true, SetCommonUI skips rebuilding the comment view.
	/// </summary>
	public bool IDIOT_FLAG = false;
	exSprite m_Idiot_RareIcon;
	GameStringsFont Idiot_V_LEVEL;
	GameStringsFont Idiot_V_ATTACK;
	GameStringsFont Idiot_V_HP;
	GameStringsFont Idiot_V_MP;
	GameStringsFont Idiot_V_MONSTERNAME;
	GameStringsFont Idiot_V_CLEAR;
	GameStringsFont Idiot_V_STAR;
	GameStringsFont Idiot_V_FLOOR;
	GameStringsFont Idiot_V_RAID;
	GameObject Idiot_tech;
	GameObject m_Idiot_CNum;
	GameStringsFont Idiot_V_CNUM;
	/// <summary>
	/// Set once the album screen is requested; OnDestroy then leaves the FakeDialog open.
	/// </summary>
	bool m_bIdiotZukan = false;

    /// <summary>
    /// While true, Update stops polling the keyboard, so closing the keyboard cannot trigger a
    /// send. Button_ChangeProfile sets it and nextBtnEvent clears it.
    /// </summary>
    public bool IsEditProfile = false;

	List<GameObject> partTabs = new List<GameObject>();

	/// <summary>
	/// Sprite names indexed by rarity minus one; for rarity 3, ShowIdiots picks entry 2.
	/// </summary>
	string[] rarityTexName =
	{
		"Info01_rare_N",
		"Info01_rare_NN",
		"Info01_rare_R",
		"Info01_rare_RR",
		"Info01_rare_SR",
		"Info01_rare_SSR",
		"Info01_rare_LR",
	};

	/// <summary>
	/// Copied into the friend screens by Button_Return so they return to their earlier tab and
	/// search mode.
	/// </summary>
	static public bool bFriendSearchResult_Osusume = false;
	static public string nameFriendListTab = string.Empty;
	/// <summary>
	/// When true, ShowGUI requests play data at once, which reopens that panel. Button_Return sets
	/// it according to the popped stack entry, and ButtonGoToComment clears it.
	/// </summary>
	static public bool s_AssholeOpenPlaydata = false;

	/// <summary>
	/// Seven rarity markers, rare_0 to rare_6, bound in GetParamComponent; ShowIdiots shows the
	/// first LeaderMonsterRare of them.
	/// </summary>
	GameObject[] m_IdiotRare = new GameObject[7];
	/// <summary>
	/// Five icon slots for the party monsters, filled from MonsterMasterIds by index.
	/// </summary>
	GameObject[] Idiot_MonsList = new GameObject[5];
	/// <summary>
	/// Layout position of the play-data button, captured in Awake. Update either restores it or
	/// offsets from it, so the shift never adds up across frames.
	/// </summary>
	Vector3 m_vButPlaydataPos = new Vector3();

	protected override void Awake()
	{
		// Assigned before base.Awake, so anything the base class triggers can already reach this
		// screen through instance.
		instance = this;

		base.Awake ();
		goUPClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip> ();
		goDWClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip> ();
		
		// Only direct children are scanned, and each branch picks up one named panel. The chained
		// FindChild(...).gameObject calls need every named child to be present in these panels.
		foreach(Transform t in transform)
		{
			if(t.name == "UpperPage")
			{
				m_pPanelUpper = t.gameObject;

				m_PlayerSetting = m_pPanelUpper.transform.FindChild("PlayerSetting").gameObject;
				m_pButtonProf = m_PlayerSetting.transform.FindChild ("But_profile").gameObject;
				m_pButtonProfSend = m_PlayerSetting.transform.FindChild ("But_profileSend").gameObject;

                m_OtherSetting = m_pPanelUpper.transform.FindChild("OtherSetting").gameObject;
				m_pButtonFriend = m_OtherSetting.transform.FindChild ("But_friend").gameObject;
				m_pButtonFriend2 = m_OtherSetting.transform.FindChild ("But_friend_wait").gameObject;
				m_pButtonFriend3 = m_OtherSetting.transform.FindChild ("But_friend_fin").gameObject;
				m_pButtonFriendSeal = m_OtherSetting.transform.FindChild ("But_friend_seal").gameObject;
				m_pFriendSealText = m_pButtonFriendSeal.transform.FindChild("TEXT").GetComponent<GameStringsFont>();
				m_pButtonFaveOn = m_OtherSetting.transform.FindChild ("But_Fave").gameObject;
				m_pButtonFaveOff = m_OtherSetting.transform.FindChild ("Fave").gameObject;
				m_pStarFave[0] = m_OtherSetting.transform.FindChild ("_STARS_FAVE1").gameObject;
				m_pStarFave[1] = m_OtherSetting.transform.FindChild ("_STARS_FAVE2").gameObject;
				m_pButtonBook = m_OtherSetting.transform.FindChild ("But_book").gameObject;
				m_pButtonPlaydata = m_pPanelUpper.transform.FindChild ("But_playData").gameObject;
				if (m_pButtonPlaydata != null) 
				{
					m_vButPlaydataPos = m_pButtonPlaydata.transform.localPosition;
				}
			}
			if(t.name == "LowerPage")
			{
				m_pNoComment = t.FindChild("NoComment").gameObject;
			}
			if(t.name == "_BARRIER")
			{
				m_pBarrier = t.gameObject;
			}
			if(t.name == "But_comment_grey")
			{
				m_pButGrey = t.gameObject;
			}

			// The play-data sections are optional. Each Under_ block is wired only when present,
			// so the related fields may stay null, and ShowIdiots checks them before use.
			if(t.name == "PLAYDATA")
			{
				Transform u1 = null;
				u1 = t.FindChild("Under_01");
				if(u1 != null)
				{
					Idiot_V_CLEAR = u1.FindChild("QuestClear/V_CLEAR").GetComponent<GameStringsFont>();
					Idiot_V_STAR = u1.FindChild("QuestStar/V_STAR").GetComponent<GameStringsFont>();
					Idiot_tech = u1.FindChild("Rank/Technique").gameObject;
				}
				Transform u2 = null;
				u2 = t.FindChild("Under_02");
				if(u2 != null)
				{
					Idiot_V_FLOOR = u2.FindChild("Zekkai/V_FLOOR").GetComponent<GameStringsFont>();
					Idiot_V_RAID = u2.FindChild("Zekkai/V_RAID").GetComponent<GameStringsFont>();
					m_ColosseumOpen = u2.FindChild("ColosseumOpen").gameObject;
					m_ColosseumClose = u2.FindChild("ColosseumClose").gameObject;
					m_ColosseumCurrentRank = u2.FindChild("ColosseumOpen/TextNowRanking").GetComponent<GameStringsFont>();
					m_ColosseumPrevRank = u2.FindChild("ColosseumOpen/TextBeforeRanking").GetComponent<GameStringsFont>();
				}
				Transform u3 = null;
				u3 = t.FindChild("Under_03");
				if(u3 != null)
				{
					// Expects children named Monster0 through Monster4 under Under_03.
					for(int i = 0; i<5;i++)
					{
						Idiot_MonsList[i] = u3.FindChild("Monster" + i.ToString()).gameObject;

					}
				}
			}
		}

		// Must run after the loop, because it walks m_pPanelUpper, m_PlayerSetting and
		// m_OtherSetting, which are found above.
		GetParamComponent();

		if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			s_isInOtherProfile = true;
		}

		// Each screen starts with an empty keyboard buffer, so text from an earlier screen is not
		// sent again.
		InputAssist.InitKeyBoard (string.Empty);
		m_pProfileTextCache = string.Empty;
		m_bKeyboardOpened = false;
        IsEditProfile = false;

		m_bActive = true;

		// Hides the settings group of the other mode; ShowGUI repeats this at its end.
		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			m_OtherSetting.SetActive (false);
		}
		else
		{
			m_PlayerSetting.SetActive (false);
		}
	}

	public void OnDestroy()
	{
		// Only the other-profile screen owns these two flags, so destroying an own-profile screen
		// leaves them unchanged.
		if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			s_isInOtherProfile = false;
			s_isScreenFromUserfaveToProfile = false;
		}

		m_bActive = false;

		// After leaving for the album, the FakeDialog is kept open.
		if(FakeDialog.s_Instance != null && !m_bIdiotZukan) FakeDialog.s_Instance.ClosePanel();

	}

	protected override void Start ()
	{
		base.Start ();
		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			Debug.Log("TEST OPEN PUBLIC MONSTER DATA : " + s_ProfileData.detailData.IsViewCollection);
		}
		else 
		{
			Debug.Log("TEST OPEN PUBLIC MONSTER DATA : " + s_ProfileData.detailDataForOther.IsViewCollection);
		}
	}// Start

	/// <summary>
	/// Copies at most the first 50 characters of pIn into pOut, inserting a newline whenever the
	/// running width reaches sCHECKLINE * 2. A character whose UTF-8 form takes two or more bytes
	/// adds 2 to the width; any other character adds 1.5. With sCHECKLINE 10 the limit is 20, so
	/// ten multibyte characters fill a line exactly. Fourteen ASCII characters are needed, because
	/// after thirteen the width is only 19.5.
	/// </summary>
	public void AutoLineFeed(string pIn, out string pOut, int sCHECKLINE)
	{
		
		float pTotalLength = 0.0f;

		string pReturn = string.Empty;

		for(int j=0;j<pIn.Length;++j)
		{

			// The limit counts input positions, newlines included, so a 60-character message is
			// cut to its first 50.
			if(j >= 50)
			{
				Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}

			// An input newline resets the width to zero and is skipped, so it is not copied into
			// pOut; only the breaks inserted below appear there.
			if(pIn[j] == '\n') 
			{
				pTotalLength = 0.0f;
				continue;
			}
			else
			{
				// The check runs before the current character is added. The break therefore goes
				// in front of the character that starts the new line, never after the last one.
				if(pTotalLength >= (sCHECKLINE * 2))
				{
					pTotalLength = 0.0f;
					pReturn += "\n";
				}
			}

			System.Text.Encoding effddddd = System.Text.Encoding.GetEncoding("utf-8");
			string str = string.Empty;
			str += pIn[j];
			// The byte count of the single character decides its width weight.
			if(effddddd.GetByteCount(str) >= 2)
			{
				pTotalLength += 2.0f;
			}
			else
			{
				pTotalLength += 1.5f;
			}
			pReturn += pIn[j];
		}

		pOut = pReturn;
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
        // While the edit dialog is open, keyboard polling and the auto-send below are suspended.
        if (!IsEditProfile)
        {
            InputAssist.UpdateKeyBoard();
            // Refreshed every frame, so the cache holds the keyboard's current text whenever a
            // send method reads it.
            m_pProfileTextCache = InputAssist.GetKeyBoardText();

            if (m_ePage == ePAGE.MY_PROFILE)
            {
                if (InputAssist.IsKeyBoardActive())
                {
                    m_bKeyboardOpened = true;
                }

                // Fires once per open-and-close cycle: the flag is cleared before sending, so
                // later frames with the keyboard closed do nothing.
                if (!InputAssist.IsKeyBoardActive() && m_bKeyboardOpened)
                {
                    m_bKeyboardOpened = false;
                    Button_SendProfile();
                }
            }
            else if (m_ePage == ePAGE.OTHER_PROFILE)
            {
                if (InputAssist.IsKeyBoardActive())
                {
                    m_bKeyboardOpened = true;
                }

                if (!InputAssist.IsKeyBoardActive() && m_bKeyboardOpened)
                {
                    m_bKeyboardOpened = false;
                    // On another user's profile, closing the keyboard submits a comment instead of
                    // a profile message.
                    Button_SendCommentOther();
                }
            }
        }

		// The barrier follows the keyboard state whether or not IsEditProfile is set.
		if(m_pBarrier != null)
        {
			if(InputAssist.IsKeyBoardActive())
            {
				m_pBarrier.SetActive(true);
			}
            else
            {
				m_pBarrier.SetActive(false);
			}
		}

		// Hidden every frame, then shown again below when the shown record's CommentNum is zero or
		// negative.
		if(m_pNoComment != null)
		{
			m_pNoComment.SetActive(false);
		}

		// The grey comment button is hidden and made unclickable every frame.
		if(m_pButGrey != null)
		{
			m_pButGrey.renderer.enabled = false;
			m_pButGrey.GetComponent<GUICollider>().activeCollider = false;
		}

        if (m_ePage == ePAGE.MY_PROFILE)
        {
            if (s_ProfileData.detailData.CommentNum <= 0)
            {
                if (m_pNoComment != null)
                {
                    m_pNoComment.SetActive(true);
                }
            }
        }
        else if (m_ePage == ePAGE.OTHER_PROFILE)
        {
            if (s_ProfileData.detailDataForOther.CommentNum <= 0)
            {
                if (m_pNoComment != null)
                {
                    m_pNoComment.SetActive(true);
                }
            }
        }

		if(CHEATDEBUG_SENDCOMMENT)
		{
            if (!IsEditProfile)
            {
                m_pProfileTextCache = "a\nb\nc\nd\ne\nf";
                if (Input.GetKeyDown(KeyCode.P))
                {
                    Button_SendProfile();
                }
            }
		}

		// Visibility of the album button follows IsViewCollection of the record being shown.
		bool bIsViewCollection = false;

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			bIsViewCollection = s_ProfileData.detailData.IsViewCollection;
		} 
		else 
		{
			bIsViewCollection = s_ProfileData.detailDataForOther.IsViewCollection;
		}

		if (bIsViewCollection) 
		{
			if (m_pButtonBook != null) 
			{
				Vector3 scale = m_pButtonBook.transform.localScale;
				// Only a zero-scaled, hidden book button is reset to unit scale.
				if (scale.x <= 0.0f) 
				{
					m_pButtonBook.transform.localScale = Vector3.one;
				}
			}
			if (m_pButtonPlaydata != null) 
			{
				m_pButtonPlaydata.transform.localPosition = m_vButPlaydataPos;
			}
		} 
		else 
		{
			if (m_pButtonBook != null) 
			{
				m_pButtonBook.transform.localScale = Vector3.zero;
			}
			if (m_pButtonPlaydata != null) 
			{
				// Without the album button, the play-data button moves up 56 units from its stored
				// base position. Because it starts from the base each frame, the offset does not
				// drift.
				Vector3 pos = m_vButPlaydataPos;
				pos.y += 56.0f;
				m_pButtonPlaydata.transform.localPosition = pos;
			}
		}
	}

	public string GetProfileCache()
	{
		return m_pProfileTextCache;
	}

	void ActionTab(GameObject go)
	{

	}

	/// <summary>
	/// Reloads the shared profile data. Unless IDIOT_FLAG is set, and only when a UIProfile or
	/// UIProfileOther GUI is loaded, it replaces the comment view with a new one flagged for own or
	/// other profile.
	/// </summary>
	void SetCommonUI()
	{

		s_ProfileData = masterDataManager.Instance.profileData;


		if(!IDIOT_FLAG)
		{
			if(GUIManager.IsLoadedGUI("UIProfile") || GUIManager.IsLoadedGUI("UIProfileOther"))
			{
				Debug.Log ("UIProfile Created!!");
				// Destroying the previous view first keeps repeated ShowGUI calls from stacking
				// comment views.
				if(pViewComment != null)
				{
					Destroy (pViewComment.gameObject);
				}
				GameObject p = GUIManager.LoadCommonGUI ("Profile/ViewComment", gameObject);
				pViewComment = p.GetComponent<GUIViewProfileComment> ();

				if (m_ePage == ePAGE.MY_PROFILE) 
				{
					pViewComment.SetFlag_IsProfileOther (false);
				}
				else if( m_ePage == ePAGE.OTHER_PROFILE )
				{
					pViewComment.SetFlag_IsProfileOther (true);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the screen from s_ProfileData. It runs again after successful edits, comments,
	/// favorites and friend requests, so the buttons here are set from data rather than toggled.
	/// </summary>
	public override void ShowGUI ()
	{
		base.ShowGUI ();

		GUIFaceIndicator.instance.HideLocator (false);
		csUPClip.SetUpUDRLParam (DrawClip.STATE.CLIP_UP, -41.0f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);
		csDWClip.SetUpUDRLParam (DrawClip.STATE.CLIP_DW, -378.9f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);
		Vector3 OriginalScale = new Vector3 (1.0f, 2.0f, 1.0f);
		csUPClip.transform.localScale = OriginalScale;
		csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
		csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y - GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);

		// SetCommonUI and ShowParamComponent refresh s_ProfileData before ShowIdiots and the
		// branches below read it.
		SetCommonUI ();
		ShowParamComponent ();

		ShowIdiots ();

		// Exactly one of the favorite button and the favorite label is shown, and both stars
		// follow the label.
		if (m_ePage == ePAGE.OTHER_PROFILE )
		{
			if (s_ProfileData.detailDataForOther.IsFavorite) 
			{
				if (m_pButtonFaveOn) m_pButtonFaveOn.SetActive (false);
				if (m_pButtonFaveOff) m_pButtonFaveOff.SetActive (true);
				if( m_pStarFave[0] != null )
				{
					m_pStarFave[0].SetActive(true);
				}
				if( m_pStarFave[1] != null )
				{
					m_pStarFave[1].SetActive(true);
				}
			} 
			else 
			{
				if (m_pButtonFaveOn) m_pButtonFaveOn.SetActive (true);
				if (m_pButtonFaveOff) m_pButtonFaveOff.SetActive (false);
				if( m_pStarFave[0] != null )
				{
					m_pStarFave[0].SetActive(false);
				}
				if( m_pStarFave[1] != null )
				{
					m_pStarFave[1].SetActive(false);
				}
			}

			// Friend status maps to one of three buttons. FRIEND shows the finished button,
			// FRIEND_REQUEST the waiting one, and any other status, FRIEND_REQUESTED included,
			// shows the request button.
			switch (s_ProfileData.detailDataForOther.Type) 
			{
			case userData.FRIEND_STATUS.FRIEND:
				if (m_pButtonFriend != null) 
				{
					m_pButtonFriend.SetActive (false);
				}
				if(m_pButtonFriend2 != null)
				{
					m_pButtonFriend2.SetActive(false);
				}
				if (m_pButtonFriend3 != null) 
				{
					m_pButtonFriend3.SetActive (true);
				}
				break;
			case userData.FRIEND_STATUS.FRIEND_REQUEST:
				if (m_pButtonFriend != null) 
				{
					m_pButtonFriend.SetActive (false);
				}
				if (m_pButtonFriend2 != null) 
				{
					m_pButtonFriend2.SetActive (true);
				}
				if (m_pButtonFriend3 != null) 
				{
					m_pButtonFriend3.SetActive (false);
				}
				break;
			default:
				if (m_pButtonFriend != null) 
				{
					m_pButtonFriend.SetActive (true);
				}
				if (m_pButtonFriend2 != null) 
				{
					m_pButtonFriend2.SetActive (false);
				}
				if (m_pButtonFriend3 != null) 
				{
					m_pButtonFriend3.SetActive (false);
				}
				break;
			}
			// The seal appears only when the previous screen was one of the two friend-search
			// result screens, each with its own fixed text; otherwise it stays hidden.
			if (m_pButtonFriendSeal != null) 
			{
				m_pButtonFriendSeal.SetActive(false);
				if (GUIMain.GetBeforeUIName() == "UIFriendSearchShakeResult") {
					Debug.Log ("PREVIOUS SCREEN = " + GUIMain.GetBeforeUIName ());
					m_pButtonFriendSeal.SetActive (true);
					m_pFriendSealText.text = "シェイク\n検索中";
				} else if (GUIMain.GetBeforeUIName () == "UIFriendSearchResult") {
					Debug.Log ("PREVIOUS SCREEN = " + GUIMain.GetBeforeUIName ());
					m_pButtonFriendSeal.SetActive (true);
					m_pFriendSealText.text = "オススメ\n検索中";
				}
			}
		}

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			if (m_bIsChangingProfile) 
			{
				if (m_pButtonProf != null) m_pButtonProf.SetActive (false);
				if (m_pButtonProfSend != null) m_pButtonProfSend.SetActive (true);
			}
			else 
			{
				if (m_pButtonProf != null) m_pButtonProf.SetActive (true);
				if (m_pButtonProfSend != null) m_pButtonProfSend.SetActive (false);
			}
		}

		// Set by Button_Return so that coming back reopens play data.
		if (s_AssholeOpenPlaydata) 
		{
			Button_PlayData ();
		}

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			m_OtherSetting.SetActive (false);
		}
		else
		{
			m_PlayerSetting.SetActive (false);
		}
	}

	public override void HideGUI ()
	{
		base.HideGUI ();
	}

	/// <summary>
	/// Reloads s_ProfileData and writes the header of the current mode. For the own profile it also
	/// loads a plus badge; for another user it also sets the login time and places the upper panel.
	/// </summary>
	void ShowParamComponent()
	{

		
		s_ProfileData = masterDataManager.Instance.profileData;
		ProfileDetailData pData;
		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			pData = s_ProfileData.detailData;
			// The badge takes the local leader monster's plus value, or 0 when there is no leader.
			// Its position and scale are fixed.
			GameObject Une = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg",gameObject);
			Une.transform.localPosition = new Vector3(-64.0f,384.45f,-20.0f);
			Une.transform.localScale = new Vector3(0.8f,0.8f,1.0f);
			GUIPartsPlusEgg Be = Une.GetComponent<GUIPartsPlusEgg>();
			MonsterData Ue = MonsterManager.GetLeaderMonster();
			if(Ue != null)
			{
				Be.Plus = Ue.plus;
			}
			else
			{
				Be.Plus = 0;
			}
			if (m_pMonster_Self != null) 
			{
				// Texture, sprite offset and uniform scale all come from the profile record's
				// leader fields.
				MonsterManager.SetMonsterTexture (m_pMonster_Self.renderer.material,pData.LeaderMonsterMasterId);
				exSprite exPlane = m_pMonster_Self.GetComponent<exSprite> ();
				if (exPlane != null)
				{
					Vector2 pOffset = new Vector2 (pData.LeaderMonsterOfsX, pData.LeaderMonsterOfsY);
					Vector2 pScale = new Vector2 (pData.LeaderMonsterScale, pData.LeaderMonsterScale);
					exPlane.offset = pOffset;
					exPlane.scale = pScale;
				}
			}
		
			V_USERNAME_SELF.text = pData.Name;
			V_ID_SELF.text = pData.UserIdForDisp.ToString ();
			V_LEVEL_SELF.text = pData.Level.ToString ();
			string pCheck = string.Empty;
			// The message is wrapped with sCHECKLINE 10, which gives a width limit of 20 per line.
			AutoLineFeed (pData.Message, out pCheck, 10);

			V_DESC_SELF.text = pCheck;
		}
		else 
		{
			pData = s_ProfileData.detailDataForOther;

			// The panel ends at x 160; the value 1000 is overwritten within the same call.
			Vector3 temp = m_pPanelUpper.transform.localPosition;
			temp.x = 1000.0f;
			m_pPanelUpper.transform.localPosition = temp;
			temp = m_pPanelUpper.transform.localPosition;
			temp.x = 160;
			m_pPanelUpper.transform.localPosition = temp;
			if (m_pMonster_Other != null) 
			{
				MonsterManager.SetMonsterTexture (m_pMonster_Other.renderer.material,pData.LeaderMonsterMasterId);
				exSprite exPlane = m_pMonster_Other.GetComponent<exSprite> ();
				if (exPlane != null)
				{
					Vector2 pOffset = new Vector2 (pData.LeaderMonsterOfsX, pData.LeaderMonsterOfsY);
					Vector2 pScale = new Vector2 (pData.LeaderMonsterScale, pData.LeaderMonsterScale);
					exPlane.offset = pOffset;
					exPlane.scale = pScale;
				}
			}
			V_USERNAME_OTHER.text = pData.Name;
			V_ID_OTHER.text = pData.UserIdForDisp.ToString ();
			V_LEVEL_OTHER.text = pData.Level.ToString ();
			V_LOGIN_OTHER.text = pData.LoginTime;
			string pCheck = string.Empty;
			AutoLineFeed (pData.Message, out pCheck, 10);

			Debug.Log ("[OTHER PROFILE] MESSAGE IS AUTO LINED!!!\n" + pData.Message + "\n\n" + pCheck);

			V_DESC_OTHER.text = pCheck;
		}
	}

	/// <summary>
	/// Fills the current mode's leader stats, rarity, quest counts, endless floor, raid count,
	/// colosseum ranks, party icons, puzzle-rank image and comment badge. Each target is
	/// null-checked, since the play-data blocks may be absent.
	/// </summary>
	void ShowIdiots()
	{

		ProfileDetailData pData = null;
		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			pData = s_ProfileData.detailData;
		}
		else 
		{
			pData = s_ProfileData.detailDataForOther;
		}

		if (Idiot_V_MONSTERNAME != null) 
		{
			Idiot_V_MONSTERNAME.text = pData.LeaderMonsterName;
		}
		
		if (Idiot_V_HP != null) 
		{
			Idiot_V_HP.text = pData.LeaderMonsterHp.ToString();
		}
		
		if (Idiot_V_LEVEL != null) 
		{
			Idiot_V_LEVEL.text = pData.LeaderMonsterLevel.ToString();
		}
		
		if (Idiot_V_MP != null) 
		{
			Idiot_V_MP.text = pData.LeaderMonsterMagic.ToString();
		}
		
		if (Idiot_V_ATTACK != null) 
		{
			Idiot_V_ATTACK.text = pData.LeaderMonsterAttack.ToString();
		}


		// With LeaderMonsterRare 3, markers 0 to 2 are shown and 3 to 6 hidden, and the icon uses
		// rarityTexName[2]. The icon lookup needs a value from 1 to 7.
		int pRarity = pData.LeaderMonsterRare;
		for(int i = 0;i < 7 ;i++)
		{
			if(i < pRarity)
			{
				if(m_IdiotRare[i] != null)
				{
					m_IdiotRare[i].SetActive(true);
				}
			}
			else
			{
				if(m_IdiotRare[i] != null)
				{
					m_IdiotRare[i].SetActive(false);
				}
			}
		}

		if(m_Idiot_RareIcon != null)
		{
			string pName = rarityTexName[pRarity - 1];
			Ex2DUtil.ChangeSpriteExSprite(m_Idiot_RareIcon, pName);
		}

		if(Idiot_V_CLEAR != null)
		{
			Idiot_V_CLEAR.text = pData.QuestClearNum.ToString();
		}

		if(Idiot_V_STAR != null)
		{
			Idiot_V_STAR.text = pData.QuestStarNum.ToString();
		}

		if(Idiot_V_FLOOR != null)
		{
			Idiot_V_FLOOR.text = pData.EndlessMaxFloor + "階";
		}

		if(Idiot_V_RAID != null)
		{
			Idiot_V_RAID.text = pData.AdventDefeatNum + "種";
		}

		// When the league is released, the open panel shows the current and latest results and the
		// closed panel is hidden. Otherwise only the open panel is hidden.
		ProfilePlayDataLeague pDataCol = pData.League;
		if(pDataCol.IsReleased)
		{
			if(m_ColosseumOpen != null)
			{
				ProfilePlayDataLeagueInfo pCurrent = pDataCol.Current;
				ProfilePlayDataLeagueInfo pPast = pDataCol.Latest;

				int rankc = -1;
				// Only an ENTRY status carries a rank. A rank of -1 or lower gets its own fixed
				// label, any other rank gets a suffix, and a status other than ENTRY shows a dash.
				if(pCurrent.Status == ProfilePlayDataLeagueInfo.STATUS.ENTRY)
				{
					rankc = pCurrent.Rank;
					if (rankc <= -1) {
						m_ColosseumCurrentRank.text = "圏外";
					} else {
						m_ColosseumCurrentRank.text = rankc.ToString() + "位";
					}
				}
				else
				{
					m_ColosseumCurrentRank.text = "ー";
				}

				int rankp = -1;
				if(pPast.Status == ProfilePlayDataLeagueInfo.STATUS.ENTRY)
				{
					rankp = pPast.Rank;
					if (rankp <= -1) {
						m_ColosseumPrevRank.text = "圏外";
					} else {
						m_ColosseumPrevRank.text = rankp.ToString() + "位";
					}
				}
				else
				{
					m_ColosseumPrevRank.text = "ー";
				}
			}
			if(m_ColosseumClose != null)
			{
				m_ColosseumClose.SetActive(false);
			}
		} else {
			if(m_ColosseumOpen != null)
			{
				m_ColosseumOpen.SetActive(false);
			}
		}

		// Reads MonsterMasterIds[0] to [4], so the array needs five entries whenever these slots
		// exist.
		for(int i = 0; i<5;i++)
		{
			if(Idiot_MonsList[i] != null)
			{
				MonsterManager.SetMonsterIconTexture(Idiot_MonsList[i].renderer.material,pData.MonsterMasterIds[i]);
			}
		}

		// Ranks are 1-based in the data and 0-based in the asset name: PuzzleRank 4 loads
		// Images/PuzzleTechnique/Rank_3_Dither.
		int currRank = pData.PuzzleRank - 1;
		if (Idiot_tech != null) 
		{
			string path = string.Format ("Images/PuzzleTechnique/Rank_{0:0}_Dither", currRank);
			Texture tex = AssetManager.LoadTexture(path, 1, 1, TextureFormat.RGBA4444, false, false);
			// A missing texture ends the method here, so on that call the comment badge below is
			// not updated.
			if (null == tex) {
				Debug.Log ("--[TORTADOR] GUIListPartsPlaydata::nullTexture =" + path);
				return;
			}
			Idiot_tech.renderer.material.mainTexture = tex;
		}

		if(m_Idiot_CNum != null)
		{
			// The badge uses the player's own my-page status, even on another user's profile.
			int pForStep = masterDataManager.Instance.userEtcData.myPageStatus.NumProfileComment;
			if(pForStep > 0)
			{
				m_Idiot_CNum.SetActive(true);
			}
			else
			{
				m_Idiot_CNum.SetActive(false);
			}
		}

		if(Idiot_V_CNUM != null)
		{
			Idiot_V_CNUM.text = masterDataManager.Instance.userEtcData.myPageStatus.NumProfileCommentForDisp;
		}
	}

	/// <summary>
	/// Binds the labels of the current mode by child name. Both modes share the STATUS bindings,
	/// while name, description, ID, level, league and monster picture go to the _SELF or _OTHER
	/// set. The inactive mode's fields stay null, and ShowParamComponent only touches the active
	/// set.
	/// </summary>
	void GetParamComponent()
	{
		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			foreach(Transform t in m_pPanelUpper.transform)
			{
				if(t.name == "V_USERNAME")
				{
					V_USERNAME_SELF = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_DESC")
				{
					V_DESC_SELF = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_ID")
				{
					V_ID_SELF = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_LEVEL")
				{
					V_LEVEL_SELF = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "LeagueGroup")
				{
					pLeague_Self = t.gameObject;
					foreach(Transform t_1 in t)
					{
						if(t_1.name == "V_STAGE")
						{
							V_STAGE_SELF = t_1.GetComponent<GameStringsFont>();
						}
					}
				}
				if(t.name == "LeaguePlat")
				{
					pLeaguePlat_Self = t.gameObject;
					foreach(Transform t_1 in t)
					{
						if(t_1.name == "V_RANK")
						{
							V_RANK_SELF = t_1.GetComponent<GameStringsFont>();
						}
					}
				}
				if (t.name == "MonsterPic") 
				{
					m_pMonster_Self = t.gameObject;
				}

				if( t.name == "STATUS")
				{
					Idiot_V_ATTACK = t.FindChild("Attack/V_ATTACK").GetComponent<GameStringsFont>();
					Idiot_V_HP 	  = t.FindChild("HP/V_HP").GetComponent<GameStringsFont>();
					Idiot_V_MP 	  = t.FindChild("Magic/V_MP").GetComponent<GameStringsFont>();
					Idiot_V_LEVEL = t.FindChild("LV/V_LEVEL").GetComponent<GameStringsFont>();
					Idiot_V_MONSTERNAME = t.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
					m_Idiot_RareIcon = t.FindChild("rareIcon").GetComponent<exSprite>();
					// Expects children named rare_0 through rare_6.
					for(int j = 0; j < 7;j++)
					{
						m_IdiotRare[j] = t.FindChild("rare_" + j.ToString()).gameObject;
					}
				}
			}

			foreach(Transform t in m_PlayerSetting.transform)
			{
				// The comment badge lives in PlayerSetting, so on another user's profile
				// m_Idiot_CNum stays null and ShowIdiots skips it.
				if(t.name == "_commentNum")
				{
					m_Idiot_CNum = t.gameObject;
					Idiot_V_CNUM = t.FindChild("V_CNUM").GetComponent<GameStringsFont>();
				}
			}

		} 
		else 
		{
			foreach(Transform t in m_pPanelUpper.transform)
			{
				if(t.name == "V_USERNAME")
				{
					V_USERNAME_OTHER = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_DESC")
				{
					V_DESC_OTHER = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_ID")
				{
					V_ID_OTHER = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "V_LEVEL")
				{
					V_LEVEL_OTHER = t.GetComponent<GameStringsFont>();
				}
				if(t.name == "LeagueGroup")
				{
					pLeague_Other = t.gameObject;
					foreach(Transform t_1 in t)
					{
						if(t_1.name == "V_STAGE")
						{
							V_STAGE_OTHER = t_1.GetComponent<GameStringsFont>();
						}
					}
				}
				if(t.name == "LeaguePlat")
				{
					pLeaguePlat_Other = t.gameObject;
					foreach(Transform t_1 in t)
					{
						if(t_1.name == "V_RANK")
						{
							V_RANK_OTHER = t_1.GetComponent<GameStringsFont>();
						}
					}
				}
				if (t.name == "MonsterPic") 
				{
					m_pMonster_Other = t.gameObject;
				}

				if( t.name == "STATUS")
				{
					Idiot_V_ATTACK = t.FindChild("Attack/V_ATTACK").GetComponent<GameStringsFont>();
					Idiot_V_HP 	  = t.FindChild("HP/V_HP").GetComponent<GameStringsFont>();
					Idiot_V_MP 	  = t.FindChild("Magic/V_MP").GetComponent<GameStringsFont>();
					Idiot_V_LEVEL = t.FindChild("LV/V_LEVEL").GetComponent<GameStringsFont>();
					Idiot_V_MONSTERNAME = t.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
					m_Idiot_RareIcon = t.FindChild("rareIcon").GetComponent<exSprite>();
					for(int j = 0; j < 7;j++)
					{
						m_IdiotRare[j] = t.FindChild("rare_" + j.ToString()).gameObject;
					}
				}
			}

			// Login time is bound only for another user's profile.
			foreach(Transform t in m_OtherSetting.transform)
			{
				if(t.name == "V_LOGIN")
				{
					V_LOGIN_OTHER = t.GetComponent<GameStringsFont>();
				}
			}
		}
	}
	
	public void ButtonChangeMonster()
	{
		GUIMain.ReqScreen("UIProfileMonster", true);
	}

	/// <summary>
	/// Stores the displayed name for the comment screen. It then requests the comment list for the
	/// shown user through ConnectReqScreen, with UIComment or UICommentOther as the target screen.
	/// </summary>
	public void ButtonGoToComment()
	{
		APIAccessParameter pParam = new APIAccessParameter ();

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			GUIScreenComment.s_USERNAME = s_ProfileData.detailData.Name ;

			pParam.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
			GUIMain.ConnectReqScreen ("UIComment", APIAccessId.PROFILE_GET_COMMENT_LIST, pParam, false);
		} 
		else if (m_ePage == ePAGE.OTHER_PROFILE)
		{
			GUIScreenComment.s_USERNAME = s_ProfileData.detailDataForOther.Name ;

			pParam.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
			GUIMain.ConnectReqScreen ("UICommentOther", APIAccessId.PROFILE_GET_COMMENT_LIST, pParam, false);
		}

		// Leaving for comments cancels any pending play-data reopen.
		s_AssholeOpenPlaydata = false;
	}

	public void Button_ChangeProfile()
	{
        // Ignores repeated taps while an edit is already in progress.
        if (m_bIsChangingProfile)
            return;

		m_bIsChangingProfile = true;
        IsEditProfile = true;
		// nextBtnEvent ignores the dialog result: it clears both flags and redraws.
		GUIMain.ShowCommonDialog (nextBtnEvent, "EditProfileDialog");
	}

    void nextBtnEvent(int i)
    {
        Debug.Log("nextBtnEvent nextBtnEvent");
        m_bIsChangingProfile = false;
        IsEditProfile = false;
        ShowGUI();
    }

	/// <summary>
	/// Empty text, text made only of spaces, or a canceled keyboard abandons the edit and redraws.
	/// Otherwise a confirmation dialog opens: result 1 sends the cached text as the new message,
	/// and any other result abandons the edit. Only ' ' counts as blank, so text of newlines or
	/// tabs is sent.
	/// </summary>
	public void Button_SendProfile()
	{
		bool bIsEmpty = false;

		bIsEmpty = true;
		for(int i=0;i<m_pProfileTextCache.Length;++i)
		{
			if(m_pProfileTextCache[i] != ' ')
			{
				bIsEmpty = false;
				break;
			}
		}

		if(m_pProfileTextCache == string.Empty)
		{
			bIsEmpty = true;
		}

		if(bIsEmpty || InputAssist.WasCanceled)
		{
			m_bIsChangingProfile = false;
			ShowGUI();
			return;
		}

		GUIMain.ShowCommonDialog ((int i) => {
			if(i == 1)
			{
				APIAccessParameter p = new APIAccessParameter();
				// The lambda reads m_pProfileTextCache when the dialog answers, so Update's latest
				// copy is what gets sent.
				p.m_oStrProfileMessage = m_pProfileTextCache;
				APIAgent.Instance.Access (APIAccessId.PROFILE_SET_MESSAGE,
				                          this, "SendProfileOK",
				                          "SendProfileFAIL", p, false);
			}
			else
			{
				m_bIsChangingProfile = false;
				ShowGUI();
			}
			}, "ChangeProfileDialog");
	}

	public void SendProfileOK()
	{
		m_bIsChangingProfile = false;
		ShowGUI ();
	}

	/// <summary>
	/// On failure the keyboard buffer is also cleared, so the rejected text is not offered again.
	/// </summary>
	public void SendProfileFAIL()
	{
		m_bIsChangingProfile = false;
		ShowGUI ();
		InputAssist.InitKeyBoard (string.Empty);
	}

	public void Button_OpenKeyboardOther()
	{
		Debug.Log ("OpenKeyboard!!");
		InputAssist.OpenKeyBoard (true, string.Empty);
	}

	/// <summary>
	/// Uses the same blank and cancel checks as the profile send, but here a blank comment returns
	/// without redrawing. On result 1 the comment goes to the viewed user's ID, or to the player's
	/// own ID on the own-profile screen.
	/// </summary>
	public void Button_SendCommentOther()
	{
		bool bIsEmpty = false;

		bIsEmpty = true;
		for(int i=0;i<m_pProfileTextCache.Length;++i)
		{
			if(m_pProfileTextCache[i] != ' ')
			{
				bIsEmpty = false;
				break;
			}
		}

		if(m_pProfileTextCache == string.Empty)
		{
			bIsEmpty = true;
		}

		if(bIsEmpty || InputAssist.WasCanceled)
		{
			return;
		}

		GUIMain.ShowCommonDialog ((int i) => {
			if(i == 1)
			{
				APIAccessParameter p = new APIAccessParameter();
				p.m_oStrProfileComment = m_pProfileTextCache;

				if(m_ePage == ePAGE.OTHER_PROFILE)
				{
					p.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
				}
				else
				{
					p.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
				}

				APIAgent.Instance.Access (APIAccessId.PROFILE_SEND_COMMENT,
				                          this, "commentSuccess",
				                          "commentError", p, false);
			}
			}, "CommentSendDialog");
	}

	/// <summary>
	/// Redraws after posting, which also reloads the profile data.
	/// </summary>
	public void commentSuccess()
	{
		Debug.Log("Comment Other SUCCESS!!");
        ShowGUI();
	}

	public void commentError()
	{
		
	}

	/// <summary>
	/// Requests play data for the shown user; playdataOK then loads the play-data panel under the
	/// current instance.
	/// </summary>
	public void Button_PlayData()
	{
		
		APIAccessParameter pParam = new APIAccessParameter ();
		
		if (m_ePage == ePAGE.OTHER_PROFILE) 
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
		} 
		else 
		{
			pParam.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
		}
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_PLAY_DATA,
		                         this, "playdataOK",
		                         "playdataFAIL", pParam, false);
	}

	public void playdataOK()
	{
		GameObject gu = GUIManager.LoadCommonGUI ("Profile/UIPlaydata", instance.gameObject);
	}

	public void playdataFAIL()
	{

	}

	/// <summary>
	/// Fetches another user's detail. On success, an other-profile screen redraws itself, while an
	/// own-profile screen opens UIProfileOther.
	/// </summary>
	public void RequestOtherProfile(int sProfileId)
	{
		APIAccessParameter p = new APIAccessParameter();
		p.m_nProfileTargetUserId = sProfileId;
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, instance, "otherProfileSuccess", "otherProfileError", p, false);
	}

	public void otherProfileSuccess()
	{
		if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			ShowGUI();
		}
		else if(m_ePage == ePAGE.MY_PROFILE)
		{
			GUIMain.ReqScreen("UIProfileOther", true);
		}
	}

	public void otherProfileError()
	{

	}

	/// <summary>
	/// For the player's own ID it calls PROFILE_GET_TOP with no parameters and then opens
	/// UIProfile; any other ID fetches the detail. bIsFromUserFave waits in s_isScreenFromUserfave
	/// until a success callback turns it into s_isScreenFromUserfaveToProfile.
	/// </summary>
	public void RequestOtherProfileData_GUIFaceCopy(int sProfileId, bool bIsFromUserFave = false)
	{
		APIAccessParameter p = new APIAccessParameter();
		p.m_nProfileTargetUserId = sProfileId;
		s_isScreenFromUserfave = bIsFromUserFave;

		if(APIAgent.Instance.userId == sProfileId)
		{
			APIAgent.Instance.Access(APIAccessId.PROFILE_GET_TOP, this, "myProfileSuccessCOPY", "otherProfileErrorCOPY", null, false);
		}
		else
		{
			APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, this, "otherProfileSuccessCOPY", "otherProfileErrorCOPY", p, false);
		}
	}

	public void otherProfileSuccessCOPY()
	{
		if(s_isScreenFromUserfave)
		{
			s_isScreenFromUserfaveToProfile = true;
		}

		if(m_ePage == ePAGE.OTHER_PROFILE)
		{
			ShowGUI();
		}
		else
		{
			GUIMain.ReqScreen("UIProfileOther", true);
		}
	}

	public void myProfileSuccessCOPY()
	{
		if(s_isScreenFromUserfave)
		{
			s_isScreenFromUserfaveToProfile = true;
		}

		GUIMain.ReqScreen("UIProfile", true);
	}

	public void otherProfileErrorCOPY()
	{

	}

	void OnClickedAlbum()
	{

		// The album opens only from another user's profile; on the own profile the call does
		// nothing.
		if (m_ePage != ePAGE.MY_PROFILE) 
		{
			APIAccessParameter pParam = new APIAccessParameter ();
			if (m_ePage == ePAGE.OTHER_PROFILE) 
			{
				pParam.m_nMonsterAlbumUserId = s_ProfileData.detailDataForOther.UserId;
			} 
			else 
			{
				pParam.m_nMonsterAlbumUserId = s_ProfileData.detailData.UserId;
			}
			GUIMain.ConnectReqScreen("UIMonsterAlbum4", APIAccessId.MONSTER_GET_ALBUM_FOR_OTHER, pParam, false);
			// Marks the album visit so that OnDestroy keeps the FakeDialog.
			m_bIdiotZukan = true;
		}
	}

	/// <summary>
	/// If the viewed user has already sent a request (FRIEND_REQUESTED), the request goes out at
	/// once. For any other status a confirmation dialog comes first, and only result 1 sends it.
	/// </summary>
	public void Button_RequestFriend()
	{
		switch (s_ProfileData.detailDataForOther.Type) {
		case userData.FRIEND_STATUS.FRIEND_REQUESTED:
			APIAccessParameter p = new APIAccessParameter();
			p.m_nFriendTargetUserId = s_ProfileData.detailDataForOther.UserId;
			
			APIAgent.Instance.Access (APIAccessId.FRIEND_REQUEST, this, "friendRequestOK", "friendRequestFAIL", p, false);
			break;
		default:
			GUIMain.ShowCommonDialog ((int i) => {
				if(i == 1)
				{
					APIAccessParameter ps = new APIAccessParameter();
					ps.m_nFriendTargetUserId = s_ProfileData.detailDataForOther.UserId;
				
					APIAgent.Instance.Access (APIAccessId.FRIEND_REQUEST, this, "friendRequestOK", "friendRequestFAIL", ps, false);
				}
			}, "ProfileFriendDialog");
			break;
		}
	}

	public void friendRequestOK()
	{
		Debug.Log("Friend Request OK!");
		// Updates the cached status locally, so the redraw shows the waiting button without
		// fetching again.
		s_ProfileData.detailDataForOther.Type = userData.FRIEND_STATUS.FRIEND_REQUEST;
		ShowGUI();
	}

	public void friendRequestFAIL()
	{
	}

	public void Button_FaveFriendOn()
	{
		Button_FaveFriend (true);
	}

	public void Button_FaveFriendOff()
	{
		Button_FaveFriend (false);
	}

	/// <summary>
	/// The target is the shown user's ID and the set type is ON or OFF from bON. The update type is
	/// NO_UPDATE when the profile was reached from the favorite list, and 0 otherwise.
	/// </summary>
	public void Button_FaveFriend(bool bON)
	{
		APIAccessParameter p = new APIAccessParameter();

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			p.m_nProfileTargetUserId = s_ProfileData.detailData.UserId;
		} 
		else if (m_ePage == ePAGE.OTHER_PROFILE) 
		{
			p.m_nProfileTargetUserId = s_ProfileData.detailDataForOther.UserId;
		}

		if (bON) 
		{
			p.m_nProfileFavoriteSetType = (int)APIAccessParameter.PUT_PROFILE_FAVORITE_SET_TYPE.ON;
		} 
		else 
		{
			p.m_nProfileFavoriteSetType = (int)APIAccessParameter.PUT_PROFILE_FAVORITE_SET_TYPE.OFF;
		}

		if(s_isScreenFromUserfaveToProfile)
		{
			p.m_nProfileFavoriteSetUpdateType = APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.NO_UPDATE;
		}
		else
		{
			p.m_nProfileFavoriteSetUpdateType = 0;
		}

		APIAgent.Instance.Access (APIAccessId.PROFILE_SET_FAVORITE_FRIEND, this, "friendFaveOK", "friendFaveFAIL", p, false);
	}

	public void friendFaveOK()
	{
		Debug.Log("Friend Fave OK");
		ShowGUI ();
	}

	public void friendFaveFAIL()
	{
		
	}

	/// <summary>
	/// Pops the profile stack. PLAY_DATA_FOR_OTHER keeps this screen, redraws it and reopens play
	/// data. PLAY_DATA_FOR_PLAYER leaves the screen and flags play data to reopen on the next
	/// ShowGUI, and any other result leaves without the flag. Leaving also shows a FakeDialog with
	/// sDuration 1000.
	/// </summary>
	public void Button_Return()
	{
        // Restores the friend screens' state before anything else, so whichever screen comes next
        // reopens on the same tab and search mode.
        GUIScreenFriendSearchResult.bIsOsusume = bFriendSearchResult_Osusume;
        GUIScreenFriend.tabname = nameFriendListTab;

		ProfileData.STACK_POP_RES pop_res = masterDataManager.Instance.profileData.PopProfileDetail ();
		if (pop_res == ProfileData.STACK_POP_RES.PLAY_DATA_FOR_OTHER) 
		{
			s_AssholeOpenPlaydata = true;
			ShowGUI ();
		} 
		else 
		{
			if (pop_res == ProfileData.STACK_POP_RES.PLAY_DATA_FOR_PLAYER) 
			{
				s_AssholeOpenPlaydata = true;
			}
			else
			{
				s_AssholeOpenPlaydata = false;
			}
			GUIMain.BackScreen();

			FakeDialog.sDuration = 1000;
			GUIMain.ShowCommonDialog(null, "FakeDialog");
		}
	}

	public string GetCommentToSend()
	{
		return m_pProfileTextCache;
	}

	public void Button_ShowInfo()
	{
		Debug.Log("Show INFO!!!");
		// s_ProfileData can only become null after SetCommonUI or ShowParamComponent copies a null
		// profileData from masterDataManager.
		if(s_ProfileData == null)
		{
			Debug.Log("Profile Data is NULL!!!");
			return;
		}

		// Defaults to the own leader, then picks the record for the current mode.
		userMonsterData pMon = s_ProfileData.detailData.LeaderMonsterData;

		if (m_ePage == ePAGE.MY_PROFILE) 
		{
			pMon = s_ProfileData.detailData.LeaderMonsterData;
		}
		else if (m_ePage == ePAGE.OTHER_PROFILE) 
		{
			pMon = s_ProfileData.detailDataForOther.LeaderMonsterData;
		}

		MonsterData pData = new MonsterData ();
		// The user monster is merged into a new MonsterData for the info dialog, which also
		// receives the raw user monster.
		pData = MonsterManager.ReplaceUserMonster (pData, pMon);
		GUIScreenMonsterInfoDLG.monsterView = pData;
		GUIScreenMonsterInfoDLG.userMonsterOther = pMon;
		GUIMain.ShowCommonDialog( null, "UIMonsterInformationDLG");
	}
}
