/*
 * Shared base for the stage-select screens. It keeps the current selection (world, area, stage,
 * dungeon, helper friend, party) in static fields and forwards static entry points to
 * GUIScreenStageSelect, GUIScreenStageSelectWeek or GUIScreenStageSelectEvent according to
 * isNormalSS, which ShowGUI sets from the loaded GUI. Awake stores the instance in commonInst and
 * binds nav bar, mask, title and back-button sprites by child name, and the static methods reach
 * the scene through commonInst. A stage pick goes through ListPartsSelected to the party view and
 * an APIAgent friend fetch, then SetDungeonParam copies the selection into GameManager before
 * GotoDungeon. Animations run through iTween ValueTo with string callbacks, Update fades
 * currentmask toward the target set by MaskTo, and OnDestroy undoes the camera and collider
 * changes made in ShowGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScreenStageCommon : GUIScreen {
	// Variables for Nav Bar				
	protected const float NAV_PART_W = 32.0f;
	/// <summary>
	/// Width each nav label segment is authored for; FinishNavAnim shifts later pieces by
	/// (estimated text width − 100), e.g. a 6-letter name gives 6*22 = 132 and moves them right by
	/// 32.
	/// </summary>
	protected const float NAV_BASE_W = 100.0f;
	/// <summary>
	/// Label width is estimated as character count times this value, so it treats every glyph as
	/// equally wide.
	/// </summary>
	protected const float NAV_LETTER_W = 22.0f;

	protected const float ANIM_MOVE_TIME = 0.7f;
	protected const float ANIM_MOVE_TIME_WEEK = 0.4f;
	protected const float ANIM_SCALE_TIME = 0.7f;
	protected const float ANIM_DUNG_MOVE_TIME = 0.5f;
	protected const float ANIM_OUT_MOVE_TIME = 0.7f;

	// cahnge z point at PartyView
	public const float PARTY_DIALOG_Z = -330;
	// cahnge z point at FriendView
	public const float FAKE_DIALOG_Z = -400;
	// cahnge z point at RankView
	public const float RANK_DIALOG_Z = -500;

	public const float ANIM_TIME = 0.2f;
	protected const float NAV_INFO_OFFX = 35.0f;
	protected const float DARK_MASK = 0.7f;

	// Before summon scene changes
	public static bool summon;

	[SerializeField]
	protected exFakeSprite exspBg;

	public float MAP_H;
	public float MAP_W;

	protected Vector3 mapRot = Vector3.zero;

	/// <summary>
	/// Bound by InitChild from the child named "darkmask"; Awake copies it into currentmask after
	/// the child walk.
	/// </summary>
	protected exSprite darkmask;
	/// <summary>
	/// The sprite Update fades and whose GUICollider MaskTo toggles; it is null if no "darkmask"
	/// child exists, and MaskTo then throws.
	/// </summary>
	protected exSprite currentmask;
	/// <summary>
	/// Full-screen plane shown by PMaskEnable at a z chosen per dialog so it sits just behind that
	/// dialog; InitChild starts it inactive.
	/// </summary>
	public exSprite maskplane;
	/// <summary>
	/// Set in Awake and cleared in CleanUp; every static method that dereferences it throws
	/// NullReferenceException before Awake or after OnDestroy.
	/// </summary>
	public static GUIScreenStageCommon commonInst;

	/// <summary>
	/// Lookups here use the keys "Dungeon", "Summon" and "Party"; "Party" is indexed without
	/// ContainsKey in AddShowParty and ListPartsSelected, so that entry must exist before either
	/// runs.
	/// </summary>
	public Dictionary<string, GameObject> viewDic;

	/// <summary>
	/// Snapshot of the chosen helper, written by FriendSelected, cleared in ShowGUI and copied into
	/// GameManager by SetDungeonParam; the flag decides whether the helper's user id is passed on
	/// or replaced by 0.
	/// </summary>
	public static bool lastFriendIdIsFriend;
	public static int lastFriendLevel;
	public static int lastFriendPoint;

	// Referencing the Master Data: Should pass along this structure to the other lists hereafter
	protected List<UserAreaData> userAreaData;		// the structure containing Stage Lists
	/// <summary>
	/// Read by FinishNavAnim (WorldName) and FinishNavInfo (WorldDescription), and
	/// userAreaData[areaIndex] supplies area names, descriptions and AreaId, so both must be set
	/// before those methods or SetDungeonParam run.
	/// </summary>
	protected UserWorldData userWorldData;			// the structure containing World Lists
	protected int numArea;
	
	// Params used in skillview to show dungeon info
	public static int lastStageId = -1;
	public static int lastStageIdModifier = -1;
	/// <summary>
	/// -1 means no dungeon picked; set from stageData.DungeonId in ListPartsSelected or from
	/// GameManager in ReadInfoFromGameManager, and used by SetDungeonParam for the master-data
	/// lookup.
	/// </summary>
	public static int lastDungeonID = -1;
	public static int lastPartyId = -1;	
	/// <summary>
	/// Stays -1 until FriendSelected runs; SetDungeonParam hands it to GameManager only when the
	/// helper is not a friend.
	/// </summary>
	public static int lastFriendId = -1;
	public static string lastFriendName = string.Empty;
	public static string lastFriendMessage = string.Empty;
	public static string lastFriendLogin = string.Empty;
	/// <summary>
	/// An index into userAreaData, not an area id; SetDungeonParam converts it with
	/// userAreaData[areaIndex].AreaId, and an out-of-range value throws there and in the nav/info
	/// code.
	/// </summary>
	protected static int areaIndex = 0;
	/// <summary>
	/// Set by ListPartsSelected; SetDungeonParam and FinishNavInfo's PARTY branch dereference it
	/// without a null check.
	/// </summary>
	public static UserDungeonData lastStageData = null;
	protected GuerrillaDungeonInfo _guerrillaData = null;
	/// <summary>
	/// Reset to -1 on each ListPartsSelected before the optional guerrilla info is applied, so a
	/// guerrilla id does not carry over to an ordinary pick.
	/// </summary>
	public static int lastGuerrillaDungeonID = -1;
	/// <summary>
	/// SetDungeonParam passes it to GameManager, and ShowWorldClearPopup converts it to a world
	/// index before opening the dialog.
	/// </summary>
	public static int worldId = 1;
	public static int areaId = 1;
	public static string WorldIdStr = "01";
	public static string WeekStageName = string.Empty;
	/// <summary>
	/// Selects the variant for every static dispatcher; ENDLESS and MULTIPLAY match none of the
	/// branches in GotoDungeon, partyChosen, MoveBackAfterSelection or ListStageSelected, so those
	/// calls do nothing for them beyond setting flags.
	/// </summary>
	public static STAGE_SELECT_TYPE isNormalSS = STAGE_SELECT_TYPE.NORMAL;
	
	public GameObject WorldTitle;		// "WORLD 0X" board
	protected GameObject goWorldLabel;
	protected SsSprite ssWorldLabel;
	protected GameObject whitemask;

	/// <summary>
	/// Numbering starts at 1, so the default value 0 is not a named member; the static field is
	/// initialised to NORMAL.
	/// </summary>
	public enum STAGE_SELECT_TYPE{NORMAL = 1, WEEK, EVENT, ENDLESS ,MULTIPLAY};
	/// <summary>
	/// While true, AddShowFriends shows a loading dialog during the fetch and ShowPartySetDialog
	/// refuses to open.
	/// </summary>
	public static bool isTutorial = false;
	
	/// <summary>
	/// Once true, CanBackButton returns false.
	/// </summary>
	public bool isSceneFinished = false;
	public static bool isPartyConfirm = false;
	public static bool isFriendConfirm = false;
	/// <summary>
	/// Input gate: ListPartsSelected and ListStageSelected ignore calls while it is true; ShowGUI
	/// and ShowDungeonComplete clear it.
	/// </summary>
	public static bool isInTransition = false;
	/// <summary>
	/// When false, InitChild destroys the white mask for WEEK and EVENT screens and
	/// ShowDungeonComplete may show the life hint; OpenProfile clears it.
	/// </summary>
	public static bool isFromWorld = false;
	
	protected bool worldSePlayed = false;
	
	protected bool worldSePlayed2 = false;
	
	// animating section scrolls
	public StageSelectState animSetState = StageSelectState.UNDEFINED;

	// mouse input
	protected Vector2 touchStart = new Vector2(0, 0);
	protected Vector2 touchEnd = new Vector2(0, 0);

	protected bool isAsyncInit = false;
	
	/// <summary>
	/// Optional; PrepareGotoDungeon and UnPrepareGotoDungeon null-check it before toggling it.
	/// </summary>
	public GUIButtonRewardIndicator rewardIndicator;
	[SerializeField]
	protected GUIButtonWorldClear worldClearButton;

	// Stuff to handle Main Title:
	protected float ScrollTitleYStart = 800.0f;
	/// <summary>
	/// InitChild overwrites both Y values from GUIMain.VerticalSpaceSize, so these initial values
	/// only hold when no "scrolltitle" child exists.
	/// </summary>
	protected float ScrollTitleYEnd = 600.0f;
	/// <summary>
	/// Start width for the show tween in UpdateScrollTitle2; the end width is replaced by the
	/// sprite's authored width in InitChild.
	/// </summary>
	private float ScrollTitleStartW = 150.0f;
	private float ScrollTitleEndW = 480.0f;

	// this variable will skip the nav bar opening at first
	protected bool openStageConfirm = false;

	/// <summary>
	/// Holds a StageSelectState cast to int; OpenProfile records the current state, ShowGUI zeroes
	/// it unless GUIMain.backMode is set, and ListStageSelectedMenu reopens the party view when it
	/// equals DUNGEON_LIST and startOpenRankingDungeon is 0 or more.
	/// </summary>
	public static int startOpenRanking = 0;
	public static int startOpenRankingDungeon = -1;
	public static int startOpenRankingTab = -1;	
	public static bool goToLatestStage = false;
	public static bool isWeeklyEvolveTutorial = false; 

	// for pinch zoom
	protected float oldClipValue = 1.0f;

	// for scene transition
	protected float deltaX, deltaY, totalMouseDrag;
	protected Vector2 lastDragPosition;
	protected bool tapFlg = false;
	protected float tapTime;
	protected float flickTime;
	protected float tapReleaseTime;
 
	protected bool isPinching;

	protected float lastMovX = 0, lastMovY = 0;
	protected bool isMoving = false;
	/// <summary>
	/// Recorded by MoveStarToPostion along with isMoving; Update in this class does not read them.
	/// </summary>
	protected Vector3 star_mvFrom, star_mvTo;
	protected float star_mvDelay, star_mvTime, star_mvTimeAmt;

	[SerializeField]
	private StageSelectState _state;
	public StageSelectState state{get{return _state;} set{_state = value;}}

	// UI bars
	protected exSpriteBorder scrolltitle;
	protected exSpriteFont scrolltitletext;
	protected exSprite worldplate;
	protected exSpriteFont worldtext;
	protected bool isScrollTitleShown = false;
	public exSprite BackButton;
	/// <summary>
	/// Authored x of the back button, captured in InitChild before the button is parked at
	/// BackButtonHideX; UpdateBackButton interpolates between the two.
	/// </summary>
	private float BackButtonX;
	/// <summary>
	/// CanBackButton compares against this exactly, so the button counts as shown as soon as any
	/// tween has moved it off this x.
	/// </summary>
	private float BackButtonHideX = -400;
	protected GameObject NAVBAR;
	public GUIEffectStarStage starAnim;
	protected GameObject goStarBase, goStarBaseBoss;
	protected exSpriteBorder nav_0, nav_1, nav_2;
	protected exSprite nav_0_0, nav_0_1;
	protected exSprite nav_1_0, nav_1_1;
	protected exSprite nav_2_0;
	protected exSpriteFont navlabel_0, navlabel_1, navlabel_2;
	protected GameObject areaClearBonus;
	protected GameStringsFont bonusText1, bonusText2;
	protected Transform nav_info;
	/// <summary>
	/// Rest y of nav_balloonL, captured in InitChild; UpdateNavInfo places the balloon up to 50
	/// units below it during the animation.
	/// </summary>
	protected float info_positionY;
	/// <summary>
	/// Filled with every descendant whose name contains "nav_balloonT", in InitChild's
	/// children-first visiting order; FinishNavInfo writes text lines into them in that order.
	/// </summary>
	protected List<GameStringsFont> nav_balloonT = new List<GameStringsFont>();
	/// <summary>
	/// Parallel lists built in Awake in a fixed order: 0 nav_0, 1 navlabel_0, 2 nav_0_0, 3 nav_0_1,
	/// 4 nav_1, 5 navlabel_1, 6 nav_1_0, 7 nav_1_1, 8 nav_2, 9 navlabel_2, 10 nav_2_0.
	/// FinishNavAnim's hard-coded ranges 2–5, 6–9 and 10+ depend on it, and offsets are applied to
	/// the stored base x so repeated layouts do not accumulate.
	/// </summary>
	protected List<Transform> navTFs;
	protected List<float> navBaseX;
	protected exSpriteBorder nav_balloonL;
	/// <summary>
	/// navInfoIsOpen holds the state before the current animation until FinishNavInfo toggles it;
	/// navInfoAnimating blocks OpenNavInfo mid-tween; navForceClose makes FinishNavInfo take the
	/// closing branch.
	/// </summary>
	public bool navInfoIsOpen = false;
	private bool navForceClose = false;
	private bool navInfoAnimating = false;
	
	/// <summary>
	/// Chooses the shrinking branch in UpdateNavAnim; it is only read in this class.
	/// </summary>
	protected bool NavIsRetract = false;
	protected float NAV_L_W = 100;
	protected float NAV_L_H = 200;
	protected float NAV_R_W = 300;
	protected float NAV_R_H = 200;
	/// <summary>
	/// Gap between the two scroll-title tweens: when showing, the width tween waits this long; when
	/// hiding, the scale/alpha tween waits instead.
	/// </summary>
	public float CrossDelay = 0.4f;
	public float mFingerAlign = 0f;	// マスクのZ位置の補正
	/// <summary>
	/// -2 hides the bar, 0 shows home, 1 home and area, 2 home, area and stage; the initial -1
	/// matches no case, so FinishNavAnim leaves the bar untouched.
	/// </summary>
	protected int NavAnimIndex = -1;
	
	/// <summary>
	/// maskAlpha is the current value, maskAlphaTo the target, and maskAlphaDir is +1, -1 or 0 for
	/// fading in, fading out or idle; Update steps maskAlpha and writes it into maskCol.
	/// </summary>
	protected float maskAlpha = 0;
	protected float maskAlphaTo = 0;
	protected float maskAlphaDir = 0;
	protected Color maskCol = new Color(1f, 1f, 1f, 0f);		
	public GameObject MonsterDetailPopup;

	public GameObject FriendPopup;
	public GameObject PartySetDialog;
	
	protected List<Vector3> stagePosL = new List<Vector3>();		// positions to each stage (if star is at 0,0,0)
	/// <summary>
	/// Colliders that AreaStarResetZ re-enables after the star is reset; the loop skips it when it
	/// is null.
	/// </summary>
	protected List<GUIStageCollider> stageColList;
	
	protected int StarCurArea = -1;
	protected int StarCurStage = -1;

	/// <summary>
	/// Set by CleanUp.
	/// </summary>
	protected bool isClean;

	/// <summary>
	/// Single-dialog guard: AddShowParty, AddShowFriends and ShowPartySetDialog return early while
	/// it is set, CanBackButton refuses, and each close path clears it.
	/// </summary>
	static public bool isDialogOpen = false;

	protected override void Awake()
	{
		print("GUIScreenStageCommon.Awake!" + gameObject.name);
		// parent data set
		base.Awake();
		// The last instance to wake takes the static slot that all static entry points use.
		commonInst = this;

		// 非同期初期化フラグ
		isAsyncInit = false;

		// クリーンフラグ
		isClean = false;

		// finding object in the GUI
		foreach(Transform child in transform){
			// InitChild binds fields by exact GameObject names; renaming a child in the scene
			// leaves its field null, and the Adds below then throw.
			InitChild(child);
		}

		// nav bar init
		navTFs = new List<Transform>();
		navBaseX = new List<float>();
		// Each Add to navTFs must be followed by its matching navBaseX Add so index i refers to
		// the same piece in both lists.
		navTFs.Add(nav_0.transform);
		navBaseX.Add(nav_0.transform.localPosition.x);
		navTFs.Add(navlabel_0.transform);
		navBaseX.Add(navlabel_0.transform.localPosition.x);

		navTFs.Add(nav_0_0.transform);
		navBaseX.Add(nav_0_0.transform.localPosition.x);
		navTFs.Add(nav_0_1.transform);
		navBaseX.Add(nav_0_1.transform.localPosition.x);
		navTFs.Add(nav_1.transform);
		navBaseX.Add(nav_1.transform.localPosition.x);
		navTFs.Add(navlabel_1.transform);
		navBaseX.Add(navlabel_1.transform.localPosition.x);

		navTFs.Add(nav_1_0.transform);
		navBaseX.Add(nav_1_0.transform.localPosition.x);
		navTFs.Add(nav_1_1.transform);
		navBaseX.Add(nav_1_1.transform.localPosition.x);
		navTFs.Add(nav_2.transform);
		navBaseX.Add(nav_2.transform.localPosition.x);
		navTFs.Add(navlabel_2.transform);
		navBaseX.Add(navlabel_2.transform.localPosition.x);

		navTFs.Add(nav_2_0.transform);
		navBaseX.Add(nav_2_0.transform.localPosition.x);

		// Saves the GUI camera's far clip so OnDestroy can restore it after ShowGUI raises it;
		// throws if no object named "GUI" exists.
		oldClipValue = GameObject.Find("GUI").camera.farClipPlane;
		// Assigned after the child walk because darkmask is only bound inside InitChild.
		currentmask = darkmask;
	}

	public override void ShowGUI() {
		base.ShowGUI();
		// The first loaded GUI that matches decides the variant, so NORMAL wins if several are
		// loaded; if none matches, the static keeps its previous value.
		if(GUIManager.IsLoadedGUI("UIStageSelect")){
			isNormalSS = STAGE_SELECT_TYPE.NORMAL;
		}
		else if(GUIManager.IsLoadedGUI("UIStageSelectWeek")){
			isNormalSS = STAGE_SELECT_TYPE.WEEK;
		}
		else if(GUIManager.IsLoadedGUI("UIStageSelectEvent")){
			isNormalSS = STAGE_SELECT_TYPE.EVENT;
		}
		else if(GUIManager.IsLoadedGUI("UIStageSelectEndless")){
			isNormalSS = STAGE_SELECT_TYPE.ENDLESS;
		}

		// Sets index -2 and applies it so every nav piece starts hidden; ENDLESS screens skip this
		// and keep their nav state.
		if(isNormalSS != STAGE_SELECT_TYPE.ENDLESS){
			NavAnimIndex = -2;
			FinishNavAnim();
		}
		
		// Returning through backMode keeps the value recorded by OpenProfile so
		// ListStageSelectedMenu can reopen the party view.
		if(!GUIMain.backMode){
			startOpenRanking = 0;
		}
		
		// Clears the helper snapshot each time the screen is shown so a stale pick does not reach
		// SetDungeonParam.
		lastFriendId = -1;
		lastFriendIdIsFriend = false;
		lastFriendName = string.Empty;
		lastFriendMessage = string.Empty;
		lastFriendLogin = string.Empty;
		lastFriendLevel = 0;
		lastFriendPoint = 0;

		isInTransition = false;

		// Raised for the stage screens; OnDestroy puts back the value saved in Awake.
		GameObject.Find("GUI").camera.farClipPlane = 10000f;

		// Turns off the scroll colliders on the top and bottom borders while this screen is up;
		// OnDestroy turns them back on.
		GameObject topBorder = GUIFaceIndicator.GetBorderTop;
		if(topBorder != null)
		{
			GUICollider scrollCollider = topBorder.GetComponent<GUICollider>();
			if(scrollCollider != null)
			{
				scrollCollider.activeCollider = false;
			}
		}	
		
		GameObject bottomBorder = GUIFace.GetBorderBottom;
		if(bottomBorder != null)
		{
			GUICollider scrollCollider = bottomBorder.GetComponent<GUICollider>();
			if(scrollCollider != null)
			{
				scrollCollider.activeCollider = false;
			}
		}	
	}
	
	public virtual void OnLifeRecoverPopup(bool isOpening)
	{
		// Opening puts the mask plane at z -140, marks a dialog open and pauses the dungeon view's
		// new-star effect.
		if(isOpening)
		{
			PMaskEnable(true,-140);
			isDialogOpen = true;
			if(commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				view.ToggleNewStarEffect(false);				
			}		
		}
		else
		{
			// Closing hides the mask and only resumes the star effect when the dungeon list is the
			// current state.
			PMaskEnable(false,-200);
			isDialogOpen = false;
			if(commonInst.state == StageSelectState.DUNGEON_LIST)
			{
				if(commonInst.viewDic.ContainsKey("Dungeon"))
				{
					GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
					view.ToggleNewStarEffect(true);				
				}		
			}
		}
	}

	public static void ChooseParty()
	{
		// AddShowParty returns early when a dialog is already open, but isInTransition is still
		// set, which blocks ListPartsSelected and ListStageSelected until something clears it.
		AddShowParty();
		isInTransition = true;
	}

	public static void ChooseFriend()
	{
		AddShowFriends();
		isInTransition = true;
	}

	public static void GotoDungeon()
	{
		// Runs first so GameManager holds the full selection before the variant's GotoDungeon
		// starts loading.
		SetDungeonParam();

		// dungeons!
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.GotoDungeon();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			GUIScreenStageSelectWeek.GotoDungeon();
		}
		else if (isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			GUIScreenStageSelectEvent.GotoDungeon();
		}
	}
	
	/// <summary>
	/// Requires a live commonInst, areaIndex in range and a non-null lastStageData.
	/// </summary>
	public static void SetDungeonParam(){
		GameManager.instance.SelectWorldId		= worldId;
		GameManager.instance.SelectAreaId		= commonInst.userAreaData[areaIndex].AreaId;
		GameManager.instance.SelectDungeonId	= lastDungeonID;
		GameManager.instance.SelectGuerrillaDungeonId = lastGuerrillaDungeonID;
		GameManager.instance.SelectStageId		= lastStageId;
		GameManager.instance.StageNum			= lastStageData.DungeonLabel;
		GameManager.instance.StageName			= lastStageData.DungeonName;	
		GameManager.instance.HighScore			= lastStageData.HighStarNum;
		GameManager.instance.SelectDungeonScoreStarBef	= lastStageData.Star;
		
		WorldDungeonMasterData worldDungeonData = masterDataManager.Instance.getWorldDungeonMasterData(lastDungeonID);
		// Without master data the tribe and type fall back to 0; with it, Tribes must hold at
		// least one entry.
		if(worldDungeonData != null){
			GameManager.instance.SelectDungeonTribe	= worldDungeonData.Tribes[0];
			GameManager.instance.SelectDungeonType	= worldDungeonData.Type;
		}
		else{
			GameManager.instance.SelectDungeonTribe	= 0;
			GameManager.instance.SelectDungeonType	= 0;
		}
		
		GameManager.instance.IsDayofTheWeekDungen = isNormalSS == STAGE_SELECT_TYPE.WEEK;
		// A non-friend helper is passed with its real user id and IsFriend false; a friend is
		// passed with FriendUserId 0 and IsFriend true, and the other helper fields are copied in
		// both cases.
		if(!lastFriendIdIsFriend)
		{
			GameManager.instance.FriendUserId = lastFriendId;
			GameManager.instance.FriendName = lastFriendName;
			GameManager.instance.FriendMessage = lastFriendMessage;
			GameManager.instance.LastLoginTime = lastFriendLogin;
			GameManager.instance.IsFriend = false;
			GameManager.instance.FriendLv = lastFriendLevel;
			GameManager.instance.FriendPt= lastFriendPoint;
		}
		else
		{
			GameManager.instance.IsFriend = true;
			GameManager.instance.FriendLv = lastFriendLevel;
			GameManager.instance.FriendPt= lastFriendPoint;
			GameManager.instance.FriendName = lastFriendName;
			GameManager.instance.FriendMessage = lastFriendMessage;
			GameManager.instance.LastLoginTime = lastFriendLogin;
			GameManager.instance.FriendUserId = 0;
		}
	}
	
	public static void MoveBackAfterSelection()
	{
		// Set before the state check, so it is true even when the variant is not on STAGE_MAP and
		// nothing moves.
		isInTransition = true;
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			if (GUIScreenStageSelect.instance.animSetState == StageSelectState.STAGE_MAP)
			{
				GUIScreenStageSelect.instance.MoveBackAfterSelection();
			}
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			if(GUIScreenStageSelectWeek.instance.animSetState == StageSelectState.STAGE_MAP)
			{
				Debug.Log("MoveBackAfterSelection -> MoveBackAfterSelection");
				GUIScreenStageSelectWeek.instance.MoveBackAfterSelection();
			}
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			if(GUIScreenStageSelectEvent.instance.animSetState == StageSelectState.STAGE_MAP){
				GUIScreenStageSelectEvent.instance.MoveBackAfterSelection();
			}
		}
	}
	
	public static void partyChosen(int partyid)
	{
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.partyChosen(partyid);
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			GUIScreenStageSelectWeek.partyChosen(partyid);
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			GUIScreenStageSelectEvent.partyChosen(partyid);
		}
	}

	public static float AreaScale
	{
		get{
			// WEEK and EVENT read their own instance; every other type, ENDLESS included, reads
			// GUIScreenStageSelect.instance.
			if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
			{
				return GUIScreenStageSelectWeek.instance.AREA_SCALE;
			}
			else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
			{
				return GUIScreenStageSelectEvent.instance.AREA_SCALE;
			}
			return GUIScreenStageSelect.instance.AREA_SCALE;
		}
	}
	
	public static void ShowMonsterDetail(int mid)
	{
	}
	
	public static void AddShowParty()
	{
		// Ignored while another dialog is open, so a double tap cannot stack two party views.
		if( !isDialogOpen ){
			isDialogOpen = true;
			GUIViewStageParty view = commonInst.viewDic["Party"].GetComponent<GUIViewStageParty>();
			view.ShowParty();
			isPartyConfirm = true;
			isInTransition = true;
			// Party view mask sits at z -270.
			PMaskEnable(true,-270);
		}
	}
	
	public static void CloseParty()
	{
		// Acts only while the party confirm is open, so a second call does nothing; the EVENT
		// branch leaves the mask plane as it is.
		if( isPartyConfirm ){
			if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
			{
				isDialogOpen = false;
				isPartyConfirm = false;
			}
			else
			{
				
				PMaskEnable(false,-200);
				isDialogOpen = false;
				isPartyConfirm = false;
			}
		}
	}
	
	public static void BackParty()
	{
		// Clears only the dialog flag; the mask plane and isPartyConfirm are left unchanged.
		isDialogOpen = false;
	}
	
	public static void AddShowFriends()
	{
		Debug.Log("AAAAA");
		// do not show the repeatedly because of overlaping it
		if( !isDialogOpen ){
			Debug.Log("BBBBB");
			if(isTutorial)
			{
				// The loading dialog is removed by both cbSuccessFellow and cbErrorFellow.
				StageLoadDialog.Open(false, -1905);	
			}
			isDialogOpen = true;
			// The view is loaded before the request; APIAgent then calls cbSuccessFellow or
			// cbErrorFellow on commonInst by name, so renaming either method breaks the callback.
			commonInst.FriendPopup		
				= GUIManager.LoadCommonGUI("Stage/Friend/View", commonInst.gameObject);
			
			// II. fetch information of the friends
			APIAgent.Instance.Access(APIAccessId.WORLD_GET_FELLOW_LIST, commonInst, "cbSuccessFellow", "cbErrorFellow", null, false, false);
		}
	}
	
	private void cbSuccessFellow()
	{
		// A null list takes the error path, which closes the popup.
		if(masterDataManager.Instance.worldQuestData.fellowListItems != null)
		{
			GUIViewStageFriend fView
				= commonInst.FriendPopup.GetComponent<GUIViewStageFriend>();

			// III. prepare info for friends
			bool ffriend = false;
			// Adds every item in list order; the friend tab (1) is preselected if any item has
			// FriendFlg 1, e.g. flags [0,0,1] give tabId 1, and [0,0] give 0.
			foreach(DungeonFellowListItem fell in masterDataManager.Instance.worldQuestData.fellowListItems)
			{
				fView.AddFriend(fell);
				if(fell.FriendFlg == 1)
					ffriend = true;
			}
				
			fView.tabId = ffriend ? 1 : 0;
			// IV. show these friends
			fView.ShowFriendGUI();
			isFriendConfirm = false;
			isInTransition = true;
			// Friend view mask sits at z -360, in front of the party view's -270.
			PMaskEnable(true,-360);
		}
		else
		{
			cbErrorFellow();
		}
		if(isTutorial)
		{
			StageLoadDialog.DestroyIfPresent();	
		}
	}
	
	public static void CloseFriend()
	{
		// For NORMAL, WEEK and EVENT the mask stays on but drops back to z -300; other types hide
		// it.
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL || isNormalSS == STAGE_SELECT_TYPE.WEEK || isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			PMaskEnable(true,-300);
		}
		else
		{
			PMaskEnable(false,-200);
		}
		isDialogOpen = false;
		// The null check means a second call only adjusts the mask and the flag.
		if(commonInst.FriendPopup != null)
		{
			Destroy(commonInst.FriendPopup);
			commonInst.FriendPopup = null;
		}
	}
	
	private void cbErrorFellow()
	{
		CloseFriend();
		if(isTutorial)
		{
			StageLoadDialog.DestroyIfPresent();	
		}
	}
	/// <summary>
	/// Written before the guards in ShowPartySetDialog, so a refused call still overwrites it.
	/// </summary>
	private bool isPartySetStartBattle = false;
	public static void ShowPartySetDialog(bool isStartBattle = false){
		commonInst.isPartySetStartBattle = isStartBattle;
		
		if( isDialogOpen ) return;
		if( isTutorial ) return;	//チュートリアル中は出さない
		
		isDialogOpen = true;
		commonInst.PartySetDialog = GUIManager.LoadCommonGUI("Stage/Endless/PartyView", commonInst.gameObject );
		// Runs on commonInst because the coroutine is static and needs a MonoBehaviour host.
		commonInst.StartCoroutine( OpenShowPartyDialog() );
	}

	//ポップアップのアニメ開始前にやっておきたいことをやる
	public static IEnumerator OpenShowPartyDialog()
	{
		// Waits 0.1 s after loading, then passes the battle flag before ShowDialog.
		yield return new WaitForSeconds(0.1f);
		GUIViewEndlessPartySet partyDialog = commonInst.PartySetDialog.GetComponent<GUIViewEndlessPartySet>();
		partyDialog.isStartBattle = commonInst.isPartySetStartBattle;
		partyDialog.ShowDialog();
		PMaskEnable(true, -200);
	}
	
	public static void ClosePartySetDialog(){
		bool doStartBattle = false;
		// doStartBattle is read before the dialog is destroyed; with no dialog it stays false and
		// no battle starts.
		if( commonInst.PartySetDialog != null ){
			GUIViewEndlessPartySet partyDialog = commonInst.PartySetDialog.GetComponent<GUIViewEndlessPartySet>();
			doStartBattle = partyDialog.doStartBattle;
			Debug.Log("ClosePartySetDialog : " + doStartBattle);
			Destroy( commonInst.PartySetDialog );
			commonInst.PartySetDialog = null;
		}
		PMaskEnable(false,-200);
		
		isDialogOpen = false;
		
		// Runs last, after the mask is hidden and the dialog flag is cleared.
		if(doStartBattle) commonInst.BattleStart();
	}
	
	/// <summary>
	/// Overridable hook; does nothing in this class.
	/// </summary>
	public virtual void BattleStart(){
	}
	
	// ChildINITng
	protected void InitChild(Transform child)
	{
		// getting the child components from the inspector
		foreach(Transform grandchild in child)
		{
			// Children are handled before the node itself, so if two descendants share a name, the
			// one visited last is the one kept.
			InitChild(grandchild);
		}
		
		// Nav Bar
		if(child.name == "nav_0")			nav_0			= child.gameObject.GetComponent<exSpriteBorder>();
		else if(child.name == "nav_1")		nav_1			= child.gameObject.GetComponent<exSpriteBorder>();
		else if(child.name == "nav_2")		nav_2			= child.gameObject.GetComponent<exSpriteBorder>();
		else if(child.name == "nav_0_0")	nav_0_0			= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "nav_0_1")	nav_0_1			= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "nav_1_0")	nav_1_0			= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "nav_1_1")	nav_1_1			= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "nav_2_0")	nav_2_0			= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "navlabel_0")	navlabel_0		= child.gameObject.GetComponent<exSpriteFont>();
		else if(child.name == "navlabel_1")	navlabel_1		= child.gameObject.GetComponent<exSpriteFont>();
		else if(child.name == "navlabel_2")	navlabel_2		= child.gameObject.GetComponent<exSpriteFont>();
		else if(child.name == "NavBar")		NAVBAR			= child.gameObject;

		else if(child.name == "darkmask"){
			darkmask		= child.gameObject.GetComponent<exSprite>();
		}
		else if(child.name == "maskplane"){
			maskplane		= child.gameObject.GetComponent<exSprite>();
			// Hidden until PMaskEnable(true, ...) is called.
			maskplane.gameObject.SetActive(false);
		}
		else if(child.name == "whitemask"){
			whitemask		= child.gameObject;

			// Reads isNormalSS as it stands when Awake runs; for WEEK and EVENT entered other than
			// from the world screen, the white mask is removed.
			if(!isFromWorld)
			{
				if(isNormalSS == STAGE_SELECT_TYPE.WEEK || isNormalSS == STAGE_SELECT_TYPE.EVENT)
				{
					whitemask.SetActive(false);
					if(whitemask != null)
					{
						Destroy(whitemask);
					}
				}			
			}
		}
		
		else if(child.name == "nav_info")	nav_info		= child;
		else if(child.name == "BackButton")
		{
			BackButton		= child.gameObject.GetComponent<exSprite>();
			// Captured before the move so the authored position can be restored by
			// UpdateBackButton.
			BackButtonX		= BackButton.transform.localPosition.x;
			Util.SetLocalX(BackButton.transform, BackButtonHideX);
		}
		else if(child.name == "scrolltitle")
		{
			scrolltitle		= child.gameObject.GetComponent<exSpriteBorder>();
			// Start and end y differ by one unit plus the same screen offset, e.g.
			// VerticalSpaceSize 40 gives 706 and 705.
			ScrollTitleYStart = 626 + (GUIMain.VerticalSpaceSize*2);
			ScrollTitleYEnd = 625 + (GUIMain.VerticalSpaceSize*2);
			ScrollTitleEndW = scrolltitle.width;
			Util.SetLocalY(scrolltitle.transform, ScrollTitleYStart);
			// Applying progress 0 sets scale and alpha to 0, so the title starts invisible.
			UpdateScrollTitle(0);
		}
		else if(child.name == "scrolltitletext")		scrolltitletext	= child.gameObject.GetComponent<exSpriteFont>();
		else if(child.name == "nav_balloonL")
		{
			nav_balloonL		= child.gameObject.GetComponent<exSpriteBorder>();
			// Rest y for the info balloon animation.
			info_positionY = nav_balloonL.transform.localPosition.y;
		}
		else if(child.name.Contains("nav_balloonT"))
			nav_balloonT.Add(child.gameObject.GetComponent<GameStringsFont>());

		else if(child.name == "worldplate")	worldplate		= child.gameObject.GetComponent<exSprite>();
		else if(child.name == "worldtext")	worldtext		= child.gameObject.GetComponent<exSpriteFont>();
		else if(child.name == "areaclear_bonus"){
			areaClearBonus	= child.gameObject;
			areaClearBonus.SetActive(false);
		}
		else if(child.name == "bonus_text1"){
			bonusText1		= child.gameObject.GetComponent<GameStringsFont>();
		}
		else if(child.name == "bonus_text2"){
			bonusText2		= child.gameObject.GetComponent<GameStringsFont>();
		}
	}
	
	public void ShowScrollTitle(bool isShow, string text = "", string worldtext = ""){
		// No-op when the title is already in the requested state or either title sprite is
		// missing.
		if( isScrollTitleShown == isShow ){
			return;
		}
		if( scrolltitletext == null || scrolltitle == null ){
			return;
		}
		
		// Stored and applied only by FinishScrollTitle after the width tween ends, so the text
		// does not show while the border is still growing.
		ScrollTitleSetText = text;
		ScrollTitleSetWorldText = worldtext;
		Hashtable param = new Hashtable();
		param.Add ("time", ANIM_TIME);
		param.Add ("easeType", "easeOutSine");
		
		// Showing fades and scales in at once; hiding waits CrossDelay before fading out.
		if( isShow ){
			param.Add ("from", 0);
			param.Add ("to", 1);
			param.Add ("delay", 0f);
		}
		else{
			param.Add ("from", 1);
			param.Add ("to", 0);
			param.Add ("delay", CrossDelay);
		}
		
		param.Add ("onupdate", "UpdateScrollTitle");
		iTween.ValueTo(this.gameObject, param);
		
		// Hack exSprite Border cause rendering issue with scale tweening
		if(isShow){
			// The second tween reuses the same table with the delays swapped and drives the width:
			// after CrossDelay when showing, immediately when hiding.
			param["delay"] = CrossDelay;
		}
		else{
			param["delay"] = 0f;
		}
		
		param["time"] = ANIM_TIME;
		param["onupdate"] = "UpdateScrollTitle2";
		if(isShow)
		{
			// The width is reset before showing, and oncomplete is only added for showing, so a
			// hide never writes text.
			scrolltitle.width = ScrollTitleStartW;
			param.Add ("oncomplete", "FinishScrollTitle");	
		}
		
		// Text and world plate are cleared in both directions.
		scrolltitletext.text = string.Empty;
		if(worldplate != null)
		{
			worldplate.gameObject.SetActive(false);
		}
		iTween.ValueTo(this.gameObject, param);
		
		isScrollTitleShown = isShow;
	}
	
	public void UpdateScrollTitle2(float v){
		// Linear from the start width, e.g. 150 to 480 at v = 0.5 gives 315.
		float diffW = ScrollTitleEndW - ScrollTitleStartW;
		scrolltitle.width = ScrollTitleStartW + diffW * v;
	}

	public void UpdateScrollTitle(float v){
		// y = offset + start − (start − end)·v, with offset +40 for WEEK and −50 for EVENT; e.g.
		// start 706, end 705, WEEK, v = 1 gives 745. Scale and alpha both equal v.
		float diffY = ScrollTitleYStart - ScrollTitleYEnd;
		float diffYAdd = 0;
		
		switch(isNormalSS){
			case GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK:
				diffYAdd = 40;
				break;
			case GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT:
				diffYAdd = -50;
				break;
			default:
				diffYAdd = 0;
				break;
		}

		Util.SetLocalY(scrolltitle.transform, diffYAdd + (ScrollTitleYStart - diffY * v));
		scrolltitle.transform.localScale = Vector3.one * v;
		Color c = new Color(1, 1, 1, v);
		scrolltitle.color = c;
	}
	
	public void FinishScrollTitle(){
		scrolltitletext.text = ScrollTitleSetText;
		// The world plate is shown only when a non-empty world text was passed.
		if(worldplate != null && ScrollTitleSetWorldText != string.Empty)
		{
			worldplate.gameObject.SetActive(true);
			worldtext.text = ScrollTitleSetWorldText;
		}
	}

	/// <summary>
	/// Overridable; the base version only moves the back button.
	/// </summary>
	public virtual void ShowButtons(bool isShow)
	{
		ShowBackButton(isShow);
	}

	private string ScrollTitleSetText = string.Empty;
	private string ScrollTitleSetWorldText = string.Empty;
		
	public void ShowBackButton(bool isShow)
	{
		// Tweens 0→1 or 1→0 over 0.3 s into UpdateBackButton; a tween already running is not
		// stopped.
		Hashtable param = new Hashtable();
		param.Add ("time", 0.3f);
		param.Add ("easeType", "easeInSine");
		if(isShow)
		{
			param.Add ("from", 0);
			param.Add ("to", 1);
		}
		else
		{
			param.Add ("from", 1);
			param.Add ("to", 0);
		}
		param.Add ("onupdate", "UpdateBackButton");
		iTween.ValueTo(this.gameObject, param);
	}

	public void UpdateBackButton(float v)
	{
		// x = hide + (authored − hide)·v, e.g. authored −280 and v = 0.5 give −400 + 60 = −340.
		float diff = BackButtonX - BackButtonHideX;
		Util.SetLocalX(BackButton.transform, BackButtonHideX + diff * v);
	}
	
	public static void ShowRewardPopup()
	{
		// The close callback ignores its argument, resumes the star effect if still on the dungeon
		// list, and clears the dialog flag.
		GUIMain.ShowCommonDialog(
			delegate(int x){
				if(commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon"))
				{
					GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
					view.ToggleNewStarEffect(true);
				}
				isDialogOpen = false;
			}
			,"StarCollectDialog",true);
		
		
		isDialogOpen = true;
		
		// The star effect is paused while the reward dialog is up.
		if(commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon"))
		{
			GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
			view.ToggleNewStarEffect(false);
		}
	}

	public static void ShowWorldClearPopup()
	{
		// The dialog reads the world index from this static, so it is set before opening.
		WorldClearDialog.sGoalId = masterDataManager.Instance.getWorldIndexFromWorldId(worldId);
		GUIMain.ShowCommonDialog(
			null
			,"WorldClearDialog",true);
	}

	public static void PrepareGotoDungeon()
	{
		if(commonInst.rewardIndicator != null)
		{
			commonInst.rewardIndicator.ShowIndicator(false, 0.0f);
		}
		
		// EVENT screens keep the locators; the other types hide both.
		if(isNormalSS != STAGE_SELECT_TYPE.EVENT)
		{
			GUIFaceIndicator.instance.HideLocator(true);
			GUIFace.HideLocator(true);
		}
		commonInst.ShowButtons(false);		
	}
	
	public static void UnPrepareGotoDungeon()
	{
		// After a summon the indicator and locators stay hidden; the back button is shown in every
		// case.
		if(commonInst.rewardIndicator != null && !summon)
		{
			commonInst.rewardIndicator.ShowIndicator(true, 0.0f);
		}
		
		if(!summon && isNormalSS != STAGE_SELECT_TYPE.EVENT)
		{
			GUIFaceIndicator.instance.ShowLocator(true, false);
			GUIFace.ShowLocator(false);
			GUIFace.instance.ShowFaceAnimation();
		}
		commonInst.ShowButtons(true);		
	}
	
	public float InfoGetAlpha(){
		// The balloon's alpha is used as the alpha of the whole info group.
		return nav_balloonL.color.a;
	}
	
	public void InfoSetAlpha(float a){
		SetExAlpha(nav_info.gameObject, a);
	}
	
	/// <summary>
	/// Sets alpha on active border and plain sprites under go, including go itself, keeping each
	/// sprite's rgb.
	/// </summary>
	private void SetExAlpha(GameObject go, float v){
		float a = v;
		exSpriteBorder[] sBarray = go.transform.GetComponentsInChildren<exSpriteBorder>();
		foreach(exSpriteBorder s in sBarray){
			if(s.gameObject.activeSelf)
			s.color = new Color(s.color.r, s.color.g, s.color.b, a);
		}
		
		exSprite[] sarray = go.transform.GetComponentsInChildren<exSprite>();
		foreach(exSprite s in sarray){	
			if(s.gameObject.activeSelf)
			s.color = new Color(s.color.r, s.color.g, s.color.b, a);
		}
	}
	
	public void UpdateNavInfo(float prog){
		// size
		Util.SetLocalY(nav_balloonL.transform, info_positionY - 50 * (1-prog));
		
		InfoSetAlpha(prog);
	}
	
	public void FinishNavInfo(){
		// With a forced close the flag is set to open so the closing branch below runs.
		if(navForceClose){
			navInfoIsOpen = true;
		}
		
		// Opening: snap to the final position and alpha, then fill the text lines.
		if(!navInfoIsOpen){
			Util.SetLocalY(nav_balloonL.transform, info_positionY);
			InfoSetAlpha(1f);
			
			// Text
			int limit = 18;
			string STR_TEMP = string.Empty;
			List<string> wL = new List<string>();
			
			// Only NORMAL fills text: the world, stage, dungeon or area description, depending on
			// state; other types activate the balloons with their existing text.
			if(isNormalSS == STAGE_SELECT_TYPE.NORMAL){
				if(state == StageSelectState.WORLD){
					STR_TEMP = userWorldData.WorldDescription;
				}
				else if(state == StageSelectState.DUNGEON_LIST){
					// Uses the first stage whose id matches lastStageId; with no match the text
					// stays empty.
					foreach(UserStageData us in userAreaData[areaIndex].StageDataList)
					{
						if(us.StageId == lastStageId)
						{
							STR_TEMP = us.StageDescription;
							break;
						}
					}
				}
				else if(state == StageSelectState.PARTY){
					STR_TEMP = lastStageData.DungeonDescription;
				}
				else{
					STR_TEMP = userAreaData[areaIndex].AreaDescription;
				}
				
				char[] chr_TEMP = STR_TEMP.ToCharArray();
				
				for(int i=0;i<chr_TEMP.Length;i+=limit){
					wL.Add(new string(chr_TEMP, i, ((i+limit) < chr_TEMP.Length) ? limit : chr_TEMP.Length-i));
				}
			}
						
			int ix = 0;
			foreach(GameStringsFont gsf in nav_balloonT){
				gsf.gameObject.SetActive(true);
				
				if(isNormalSS == STAGE_SELECT_TYPE.NORMAL){
					if(ix < wL.Count){
						gsf.text = wL[ix];
					}
					else{
						gsf.text = string.Empty;
					}
				}
				ix++;
			}
		}
		else{
			// Closing leaves the group fully transparent.
			InfoSetAlpha(0);
		}
		
		// Toggled last so code above saw the state before the animation.
		navInfoIsOpen = !navInfoIsOpen;
		navInfoAnimating = false;
	}
	
	public void OpenNavInfo(bool forceClose = false){
		// Ignored mid-animation; a forced close is ignored when the info is already closed.
		if(navInfoAnimating) return;
		if(forceClose && !navInfoIsOpen) return;
		navForceClose = forceClose;
		navInfoAnimating = true;
		
		Hashtable param = new Hashtable();
		param.Add ("oncomplete", "FinishNavInfo");
		param.Add ("time", 0.3f);
		// The direction follows the current state: 1→0 when open, 0→1 when closed.
		param.Add ("from", navInfoIsOpen ? 1f : 0f);
		param.Add ("to", navInfoIsOpen ? 0f : 1f);
		param.Add ("onupdate", "UpdateNavInfo");
		iTween.ValueTo(this.gameObject, param);
	}
	
	protected void SetNavBar(){
		// Reapplies the layout for the current NavAnimIndex.
		FinishNavAnim();
	}
	
	public void FinishNavAnim(){
		switch(NavAnimIndex){
			case -2: // totally hidden
				// Also hides nav_info and clears all three labels.
				nav_0.gameObject.SetActive(false);
				nav_0_0.gameObject.SetActive(false);
				nav_0_1.gameObject.SetActive(false);
				nav_1.gameObject.SetActive(false);
				nav_2.gameObject.SetActive(false);
				nav_1_0.gameObject.SetActive(false);
				nav_1_1.gameObject.SetActive(false);
				nav_2_0.gameObject.SetActive(false);
				nav_info.gameObject.SetActive(false);
				navlabel_0.text = string.Empty;
				navlabel_1.text = string.Empty;
				navlabel_2.text = string.Empty;
				break;
			case 0: // only home
			{
				nav_0.gameObject.SetActive(true);
				nav_0_0.gameObject.SetActive(true);
				nav_0_1.gameObject.SetActive(false);
				nav_0_1.width = NAV_PART_W;
				nav_1.gameObject.SetActive(false);
				nav_2.gameObject.SetActive(false);
				nav_1_0.gameObject.SetActive(false);
				nav_1_1.gameObject.SetActive(false);
				nav_2_0.gameObject.SetActive(false);
				
				// HOME
				navlabel_0.text = userWorldData.WorldName;
				
				navlabel_1.text = string.Empty;
				navlabel_2.text = string.Empty;
				
				// size
				float textWidth	= navlabel_0.text.Length * NAV_LETTER_W;
				float widthDiff	= textWidth - NAV_BASE_W;
				float leftX;
				
				// from point 2 to end affected
				for(int i=2;i<navTFs.Count;i++){
					leftX = navBaseX[i] + widthDiff;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				nav_0.width = textWidth;
				break;
			}
			case 1: // home, area
			{
				nav_0.gameObject.SetActive(true);
				nav_0_0.gameObject.SetActive(false);
				nav_0_1.gameObject.SetActive(true);
				nav_1.gameObject.SetActive(true);
				nav_2.gameObject.SetActive(false);
				nav_1_0.gameObject.SetActive(true);
				nav_1_1.gameObject.SetActive(false);
				nav_1_1.width = NAV_PART_W;
				nav_2_0.gameObject.SetActive(false);
				
				// navlabel_0 is not set in this case, so it must already hold the world name from
				// case 0.
				navlabel_1.text = userAreaData[areaIndex].AreaName;
				
				navlabel_2.text = string.Empty;
				
				// size
				float textWidth_0	= navlabel_0.text.Length	* NAV_LETTER_W;
				float widthDiff_0	= textWidth_0 - NAV_BASE_W;
				
				float textWidth_1	= userAreaData[areaIndex].AreaName.Length	* NAV_LETTER_W;
				float widthDiff_1	= textWidth_1 - NAV_BASE_W;
				
				float leftX;
				
				// from point 2 to 5 affected
				for(int i=2;i<6;i++){
					leftX = navBaseX[i] + widthDiff_0;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				// from point 6 to end affected
				for(int i=6;i<navTFs.Count;i++){
					leftX = navBaseX[i] + widthDiff_0 + widthDiff_1;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				nav_0.width = textWidth_0;
				nav_1.width = textWidth_1;
				break;
			}
			case 2: // home, area, stage
			{
				nav_0.gameObject.SetActive(true);
				nav_0_0.gameObject.SetActive(false);
				nav_0_1.gameObject.SetActive(true);
				nav_1.gameObject.SetActive(true);
				nav_2.gameObject.SetActive(true);
				nav_1_0.gameObject.SetActive(false);
				nav_1_1.gameObject.SetActive(true);
				nav_2_0.gameObject.SetActive(true);
				
				
				// A negative stage id shows "?"; otherwise getStageData's result is dereferenced
				// directly.
				if(lastStageId >= 0){
					navlabel_2.text = userAreaData[areaIndex].getStageData(lastStageId).StageName;
				}
				else{
					navlabel_2.text = "?";	
				}
				
				// size
				float textWidth_0	= navlabel_0.text.Length	* NAV_LETTER_W;
				float widthDiff_0	= textWidth_0 - NAV_BASE_W;
				
				float textWidth_1	= navlabel_1.text.Length	* NAV_LETTER_W;
				float widthDiff_1	= textWidth_1 - NAV_BASE_W;
				
				float textWidth_2	= navlabel_2.text.Length	* NAV_LETTER_W;
				float widthDiff_2	= textWidth_2 - NAV_BASE_W;
				
				float leftX;
				
				// from point 2 to 5 affected
				for(int i=2;i<6;i++){
					leftX = navBaseX[i] + widthDiff_0;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				// from point 6 to area end affected
				for(int i=6;i<10;i++){
					leftX = navBaseX[i] + widthDiff_0 + widthDiff_1;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				// from point 10 to end affected
				for(int i=10;i<navTFs.Count;i++){
					leftX = navBaseX[i] + widthDiff_0 + widthDiff_1 + widthDiff_2;
					navTFs[i].localPosition = new Vector3(leftX, navTFs[i].localPosition.y, navTFs[i].localPosition.z);
				}
				
				nav_0.width = textWidth_0;
				nav_1.width = textWidth_1;
				nav_2.width = textWidth_2;
				break;
			}
		}
	}
	
	public void UpdateNavAnim(float animW){
		Vector3 leftPos;
		
		if(NavAnimIndex == 0){
			if(NavIsRetract){
				nav_1.width = animW;
				// A negative width hides the segment and shrinks the joint by the overshoot, e.g.
				// animW −10 gives a joint width of 22.
				if(animW < 0){
					nav_1.gameObject.SetActive(false);
					nav_0_1.width = NAV_PART_W + animW;
				}
				
				leftPos = nav_1_0.transform.localPosition;
				leftPos.x = nav_1.transform.localPosition.x + animW;
				nav_1_0.transform.localPosition = leftPos;
			}
			else{
				nav_0.width = animW;
				leftPos = nav_0_0.transform.localPosition;
				leftPos.x = nav_0.transform.localPosition.x + animW;
				nav_0_0.transform.localPosition = leftPos;
			}			
		}
		else if(NavAnimIndex == 1){
			if(NavIsRetract){
				nav_2.width = animW;
				if(animW < 0){
					nav_2.gameObject.SetActive(false);
					nav_1_1.width = NAV_PART_W + animW;
				}
				
				leftPos = nav_2_0.transform.localPosition;
				leftPos.x = nav_2.transform.localPosition.x + animW;
				nav_2_0.transform.localPosition = leftPos;
			}
			else{
				// The width is clamped at 0 but the cap's offset uses the raw value.
				nav_0.width = (animW > 0) ? animW : 0;
				leftPos = nav_0_0.transform.localPosition;
				leftPos.x = nav_0.transform.localPosition.x + animW;
				nav_0_0.transform.localPosition = leftPos;
			}
		}
		else if(NavAnimIndex == 2){			
			nav_1.width = animW;
			
			leftPos = nav_1_0.transform.localPosition;
			leftPos.x = nav_1.transform.localPosition.x + animW;
			nav_1_0.transform.localPosition = leftPos;
		}
	}
	
	protected void AnimateNavBar(int i, float oldSize, float newSize){
		// clean up
		if(NavAnimIndex == i){
			FinishNavAnim();
		}
		else{
			NavAnimIndex = i;
			
			// width
			Hashtable param = new Hashtable();
			// Tweens over 0.3 s with easeOutCubic, calling UpdateNavAnim each frame and
			// FinishNavAnim at the end.
			param.Add ("oncomplete", "FinishNavAnim");
			param.Add ("time", 0.3f);
			param.Add ("from", oldSize);
			param.Add ("to", newSize);
			param.Add ("easeType", "easeOutCubic");			
			param.Add ("onupdate", "UpdateNavAnim");			
			iTween.ValueTo(this.gameObject, param);
		}
	}
	
	private void MoveNavAreaShort(bool isClose){
	}
	
	public void UpdateShortNav(float animW){
		// Slides the bar left until only one letter width of the first segment shows, e.g. width
		// 132 at animW 1 gives x −110.
		float posX = ((-nav_0.width)+NAV_LETTER_W) * animW;
		Util.SetLocalX(NAVBAR.transform, posX);
	}
	
	public void FinishShortNav(){
		float posX = (-nav_0.width)+NAV_LETTER_W;
		Util.SetLocalX(NAVBAR.transform, posX);
		
		if(navlabel_0.text != null && navlabel_0.text.Length > 0){
			char[] ca = navlabel_0.text.ToCharArray();
			// Replaces the label's last character with ★, keeping its length; UnFinishShortNav
			// does not restore it.
			ca[navlabel_0.text.Length-1] = "★".ToCharArray()[0];
			navlabel_0.text = new string(ca);
		}
	}
	
	public void UnFinishShortNav(){
		Util.SetLocalX(NAVBAR.transform, 0);
	}
		
	public virtual void MaskTo(float a, bool collider = true){
		// The collider is updated before the early return, so it changes even when the alpha is
		// already at the target; it blocks taps only while the target is above 0.
		currentmask.gameObject.GetComponent<GUICollider>().activeCollider = (a > 0) && collider;
		if(a == maskAlpha){
			return;
		}
		maskAlphaTo = a;
		// Update then moves alpha one unit per second toward the target.
		maskAlphaDir = (maskAlphaTo>maskAlpha) ? 1 : -1;
	}

	public void MaskClick(){
		// Tapping the mask acts as back only on the dungeon list.
		if( state == StageSelectState.DUNGEON_LIST ){
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL,false,false,3);
			ReturnButton();
		}
	}
	
	public static void PMaskEnable(bool isOn, float setZ = -200){
		Debug.Log( "## PMaskEnable isOn=" + isOn + ", setZ=" + setZ );
		// setZ is only used when turning on; each dialog passes its own z.
		if( isOn ){
			commonInst.maskplane.gameObject.SetActive(true);
			Util.SetLocalZ( commonInst.maskplane.transform, setZ );
		}
		else{
			commonInst.maskplane.gameObject.SetActive(false);
		}
	}
	
	public static void PSetMaskPlaneColor(float a, float r=0, float g=0, float b=0){
		commonInst.maskplane.color = new Color( r, g, b, a );
	}
	/// <summary>
	/// Sets the start colour at once, then fades black linearly over t; it does not activate the
	/// plane, so PMaskEnable must turn it on.
	/// </summary>
	public static void PMaskFade(bool isIn, float t = 0.4f, float alpha = 1){
		Debug.Log( "## PMaskFade isIn=" + isIn + ", alpha=" + alpha );
		float from = 0;
		float to = alpha;
		if( isIn ){
			PSetMaskPlaneColor( 0, 0, 0, 0 );
		}
		else{
			from = alpha;
			to = 0;
			PSetMaskPlaneColor( alpha, 0, 0, 0 );
		}
		
		iTween.ValueTo( commonInst.gameObject, iTween.Hash(
			"from",from, "to",to, "islocal",true,
			"time",t, "easeType","linear", "onupdate", new System.Action<float>(delegate(float a){
				PSetMaskPlaneColor(a,0,0,0);
			})
		));
	}
	
	public virtual bool CanBackButton(){
		// Blocked while a dialog is open, while the button sits at its hidden x, or after the
		// scene finished.
		if(isDialogOpen)
			return false;
		
		if(BackButton.transform.localPosition.x == BackButtonHideX)
			return false;
		
		if(isSceneFinished)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Overridable hook; does nothing in this class.
	/// </summary>
	public virtual void ReturnButton()
	{
	}

	// update
	protected virtual void Update()
	{
		// mask unscaled
		float deltaTime = Time.deltaTime;
		// A zero or negative delta, as under a time scale of 0, is replaced with 0.002 so the fade
		// still advances each frame.
		if(deltaTime <= 0)
		{
			deltaTime = 0.002f;
		}
		
		if(maskAlphaDir != 0){    
			// fade in
			if(maskAlphaDir == 1){
				// At one alpha per second a fade to 0.7 takes 0.7 s, and the value is clamped at
				// the target.
				maskAlpha += deltaTime;
				if(maskAlpha >= maskAlphaTo){
					maskAlpha = maskAlphaTo;
					maskAlphaDir = 0;
				}
			}
			
			// fade out
			else if(maskAlphaDir == -1){
				maskAlpha -= deltaTime;
				if(maskAlpha <= maskAlphaTo){
					maskAlpha = maskAlphaTo;
					maskAlphaDir = 0;
				}
			}
			
			maskCol.a = maskAlpha;
			// The colour is written only while a fade is running.
			currentmask.color = maskCol;
		}
	}

	public void AreaStarResetZ(){
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.instance.ResetStarPosition();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			Debug.Log("BBBBBBBBBBBBBBBBBBB");
			GUIScreenStageSelectWeek.instance.ResetStarPosition();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			GUIScreenStageSelectEvent.instance.ResetStarPosition();
		}
		
		// Re-enables every stage collider after the variant resets the star.
		if(stageColList != null){
			foreach(GUIStageCollider o in stageColList)
				o.activeCollider = true;
		}
		
	}
		
	public static void ListPartsSelected(UserDungeonData stageData, SummonDungeonInfo summonInfo = null, GuerrillaDungeonInfo guerrillaInfo = null)
	{
		Debug.Log("isInTransition : "+isInTransition);
		Debug.Log("commonInst.state : "+commonInst.state);
		// Ignored during a transition or outside the dungeon list.
		if(isInTransition || commonInst.state != StageSelectState.DUNGEON_LIST)
		{
			return;	
		}

		// With a full monster box only the warning dialog opens and no state changes.
		if(MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax)
		{
			ShowMonsterFullDialog();
			return;
		}
		
		Debug.Log("ListPartsSelected : OK");
		
		// Set before the view calls so FinishNavInfo and other code see PARTY.
		commonInst.state = StageSelectState.PARTY;
		
		lastStageData = stageData;
		
		if(commonInst.viewDic.ContainsKey("Dungeon"))
		{
			GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
			// The dungeon list is hidden here only for types other than WEEK and EVENT.
			if(isNormalSS != STAGE_SELECT_TYPE.WEEK && isNormalSS != STAGE_SELECT_TYPE.EVENT)
			{
				view.HideDungeon();		
			}
		}
		if(commonInst.viewDic.ContainsKey("Summon"))
		{
			GUIViewStageSummon view = commonInst.viewDic["Summon"].GetComponent<GUIViewStageSummon>();
			view.HideDungeon();		
		}
		
		lastDungeonID = stageData.DungeonId;		
		lastGuerrillaDungeonID = -1;
		if(guerrillaInfo != null)
		{
			lastGuerrillaDungeonID = guerrillaInfo.WorldGuerrillaDungeonId;
		}
		
		GUIViewStageParty prView = commonInst.viewDic["Party"].GetComponent<GUIViewStageParty>();		
		prView.NeedLife = stageData.Stamina;
		
		// A first challenge of a summon dungeon costs no stamina.
		if(summonInfo != null && summonInfo.FirstChallenge == 1)
		{
			prView.NeedLife = 0;
		}

		prView._summonDungeonInfo = summonInfo;
		prView._guerrillaDungeonInfo = guerrillaInfo;

		ChooseParty();
		
		if(summonInfo != null)
		{
			// Stops the back button's running tween before moving it to y −120 for summon
			// dungeons.
			iTween instITween = commonInst.BackButton.GetComponent<iTween>();
			if(null != instITween)
			{
				Destroy(instITween);
			}
			iTween.MoveTo(commonInst.BackButton.gameObject, iTween.Hash("y",-120f, "islocal",true, "time",1.0f));
			GUIFaceIndicator.instance.HideLocator(true);
			GUIFace.HideLocator(true);			
		}

		// WEEK screens skip the star reset.
		if(isNormalSS != STAGE_SELECT_TYPE.WEEK)
		{
			commonInst.AreaStarResetZ();
		}
		
		isInTransition = true;
	}
	
	
	public static void FinishShowParty()
	{
	}
	
	public static void ListStageSelected(int sid, bool isBack, int smod = -1)
	{
		if(isInTransition)
		{
			return;
		}
		// NORMAL drops smod; WEEK and EVENT receive it.
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.ListStageSelected(sid, isBack);	
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			GUIScreenStageSelectWeek.ListStageSelected(sid, isBack, smod);
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			GUIScreenStageSelectEvent.ListStageSelected(sid, isBack, smod);
		}
	}
	
	public virtual void ResetStarPosition(){		
	}
						
	protected virtual void MoveStarToStage(int stix, float t) {
		// move star to specific stage
		ResetStarPosition();
		// Targets the negated stage offset and lowers z by 5 from it.
		Vector3 moveTo = -stagePosL[stix];
		moveTo.z -= 5.0f;
		MoveStarToPostion(moveTo, t);
	}
	
	// for various star movements
	protected void MoveStarToPostion(Vector3 mTo, float tm, float delay = 0) {
		// save the old x-pos
		Vector3 mFrom = starAnim.transform.localPosition;
		
		// initialize the move
		isMoving = true;
		
		// Only records the move and sets isMoving; the current star position becomes the start
		// point.
		star_mvFrom = mFrom;
		star_mvTo = mTo;
		star_mvTime = 0;
		star_mvTimeAmt = tm;		// may not use
		star_mvDelay = delay;
	}
	
	
	public static void OpenProfile()
	{
		// Saves the current state so the return trip can reopen the matching view.
		startOpenRanking = (int)commonInst.state;
		isFromWorld = false;
		GUIMain.ReqScreen("UIProfileOther", true);
	}
	
	public static void ShowMonsterFullDialog()
	{
		GUIMain.ShowCommonDialog(
			(int i)=>{
				// Button 0 opens the monster screen; other choices only close the dialog.
				if(i == 0) GUIMain.ReqScreen("UIMonsterTop", true);
			},
	        "StageMonsterOverDialog",
	        true);
	}
	
	public virtual void MoveToDungeon()
	{
		
	}

	public void ListStageSelectedMenu(bool isBack = false)
	{
		Debug.Log("GUIScreenStageCommon : ListStageSelectedMenu");
		// for weekly stages (showing the header of the stage on the right side no matter what)
		state = StageSelectState.DUNGEON_LIST;
		
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.instance.MoveStarToFront();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			if(!isBack)
			{
				// Only WEEK plays the list sound, 0.6 s later, and not when coming back.
				StartCoroutine(delaySoundSE(0.6f,GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_LIST));
			}
			GUIScreenStageSelectWeek.instance.MoveStarToFront();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.EVENT)
		{
			GUIScreenStageSelectEvent.instance.MoveStarToFront();
		}
			
		// A reopen is requested only when all three values point back to a dungeon on the list.
		if(startOpenRanking > 0 && startOpenRankingDungeon >= 0 && startOpenRanking == (int)StageSelectState.DUNGEON_LIST)
		{
			openStageConfirm = true;
		}
		
		// Jumps straight to the party view for the last stage, skipping the list, and clears the
		// request.
		if(openStageConfirm && lastStageData != null)
		{
			ListPartsSelected(lastStageData);
			openStageConfirm = false;
			return;
		}
		
		if(!summon)
		{
			GUIViewStageDungeon2 view = viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
			view.ShowDungeon();
			
			//開放された探検をここで受け取る
			if( isNormalSS == STAGE_SELECT_TYPE.EVENT ){
				//開放された探検の情報
				int dungeonId = masterDataManager.Instance.worldQuestData.GetEventDungeonIdForOpenEffect();
				Debug.Log("## unlockedDungeon :" + dungeonId);
				
				// An id above 0 plays the unlock effect, then the stored id is reset so the effect
				// plays once.
				if( dungeonId > 0 ){
					//チャラ～ン音ならす！
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EVENT_DUNGEON_2,false,false,3);
					//受け取った探検を開放する
					view.UnlockStage( dungeonId );
					
					//開放済み表示に切り替える
					masterDataManager.Instance.worldQuestData.ResetEventDungeonIdForOpenEffect();
				}
			}
			
		}
		else
		{
			GUIViewStageSummon view = viewDic["Summon"].GetComponent<GUIViewStageSummon>();
			view.ShowDungeon();
		}

		isInTransition = true;		
	}
	
	public void ShowDungeonComplete()
	{
		// Ends the transition started by ListStageSelectedMenu.
		isInTransition = false;		
		
		int userlife = masterDataManager.Instance.userDataInfo.Stamina;
		
		// The low-stamina hint (stamina 4 or less) is shown at most once because the client flag
		// is saved first.
		if (!isFromWorld && userlife <= 4 && !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_LIFE_SHORTAGE))
		{
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_LIFE_SHORTAGE,true);
			ClientDataMgr.SaveAll();
			
			GUIMain.ShowCommonDialog(
				null
				,"LifeHintDialog",true);
		}
	}
	
	public static void FriendSelected(DungeonFellowListItem fdat){
		// A null item keeps the previous snapshot but still closes the list and continues to the
		// dungeon.
		if(fdat != null)
		{
			lastFriendId = fdat.UserId;
			lastFriendIdIsFriend = (fdat.FriendFlg==1)?true:false;
			lastFriendName = fdat.UserName;
			lastFriendMessage = fdat.Description;
			lastFriendLogin = fdat.LoginTime;
			lastFriendLevel = fdat.UserLevel;
			lastFriendPoint = fdat.FriendPoint;
		}
		
		GUIViewStageFriend fView = commonInst.FriendPopup.GetComponent<GUIViewStageFriend>();		
		fView.HideFriendGUI(0, false);
		isInTransition = true;
		// FriendPopup must still exist; the coroutine runs on commonInst.
		commonInst.StartCoroutine(GUIViewStageParty.instance.pauseGoDungeon(0.001f));
	}
	
	private void RemoveALLITweens()
	{
		iTween[] acc;
		// Destroys every iTween component on this object, stopping all tweens running here.
		acc = GetComponents<iTween>();
		if(acc != null)
		{
			for(int q=0 ; q !=acc.Length; ++q)
			{
				Destroy(acc[q]);	
			}
		}
	}
	
	protected void headerIconFadeInAnim(GameObject _gameObject, float _time, float _delay, float _toscale = 1.0f){
		// Removes only the first iTween found, then scales up from zero with an easeOutBack
		// overshoot.
		iTween instITween = _gameObject.GetComponent<iTween>();
		if(null != instITween)
		{
			Destroy(instITween);
		}	

		_gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		
		iTween.ScaleTo(_gameObject, iTween.Hash("x",_toscale, "y",_toscale, "z",_toscale, "time",_time, "delay",_delay, "islocal",true, "easetype",iTween.EaseType.easeOutBack));
	}
	
	protected void headerIconFadeOutAnim(GameObject _gameObject, float _time, float _delay){
		// Skips objects already at zero scale.
		if(_gameObject.transform.localScale == Vector3.zero){
			return;
		}
		iTween instITween = _gameObject.GetComponent<iTween>();
		if(null != instITween)
		{
			Destroy(instITween);
		}	
		
		iTween.ScaleTo(_gameObject, iTween.Hash("x",0f, "y",0f, "z",0f, "time",_time, "delay",_delay, "islocal",true, "easetype",iTween.EaseType.easeInCubic));
	}
	
	public static void SetMainTexture(GameObject go, string imgpath) {
		Texture tex = AssetManager.LoadTexture(imgpath, 1, 1, TextureFormat.RGBA4444, false, false);
		// Copies the shared material so only this renderer gets the new texture; the exSprite is
		// then resized to the texture's pixel size.
		Material mat = new Material(go.renderer.sharedMaterial);
		mat.mainTexture = tex;
		go.renderer.material = mat;
		exSprite exsp = go.GetComponent<exSprite>();
		if(exsp != null) {
			exsp.width = tex.width;
			exsp.height = tex.height;

		}
	}

	public static void SetResourceTextureAt(int index, GameObject go, string imgpath) {
		Texture tex = AssetManager.LoadTexture(imgpath, 1, 1, TextureFormat.ARGB32, false, true);
		if(tex != null) {
			// Writes into the shared material, so every renderer using it changes; a null texture
			// is ignored, and the index must be in range.
			go.renderer.sharedMaterials[index].mainTexture = tex;
		}
	}

	public static void HideDungeonComplete()
	{
	}
	
	public static void HidePartyComplete(SummonDungeonInfo summonInfo = null)
	{
		// summonInfo is not read; only NORMAL and WEEK run their back action.
		if(isNormalSS == STAGE_SELECT_TYPE.NORMAL)
		{
			GUIScreenStageSelect.instance.ReturnButton();
		}
		else if(isNormalSS == STAGE_SELECT_TYPE.WEEK)
		{
			GUIScreenStageSelectWeek.instance.ReturnButton();
		}
	}
	
	protected virtual void CleanUp()
	{
		// set flag
		isClean = true;
		
		// 自分のインスタンスクリア
		commonInst = null;
	}
	
	protected virtual void OnDestroy()
	{
		print("GUIScreenStageCommon.OnDestroy!" + gameObject.name);
		base.OnDestroy();
		
		// clean up
		CleanUp();
		
		// Restores the far clip only if the GUI object still exists.
		if(GameObject.Find("GUI") != null)
		{
			GameObject.Find("GUI").camera.farClipPlane = oldClipValue;
		}
		
		// Re-enables the border scroll colliders that ShowGUI turned off.
		GameObject topBorder = GUIFaceIndicator.GetBorderTop;
		if(topBorder != null)
		{
			GUICollider scrollCollider = topBorder.GetComponent<GUICollider>();
			if(scrollCollider != null)
			{
				scrollCollider.activeCollider = true;
			}
		}	
		
		GameObject bottomBorder = GUIFace.GetBorderBottom;
		if(bottomBorder != null)
		{
			GUICollider scrollCollider = bottomBorder.GetComponent<GUICollider>();
			if(scrollCollider != null)
			{
				scrollCollider.activeCollider = true;
			}
		}		
	}
	
	/// <summary>
	/// Shared by all pending delaySoundSE coroutines, so the last one started sets the value that
	/// every pending wait sees.
	/// </summary>
	bool isSeStop = false;
	private IEnumerator delaySoundSE(float _time,GameSoundManager._SOUND_SE _type,bool _isSeStop = false)
	{
		isSeStop = _isSeStop;
		// After the wait the sound plays unless isSeStop is true at that moment.
		yield return new WaitForSeconds(_time);
		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAA_3======"+isSeStop);
		if(!isSeStop){
			Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAA_4======"+_type);
			GameSoundManager.Instance.playSE(_type,false,false,3);
		}
	}
	
	public static void ReadInfoFromGameManager()
	{
		// Copies the ids back from GameManager; stage data, guerrilla id and helper fields are not
		// restored.
		worldId						= GameManager.instance.SelectWorldId;
		areaId						= GameManager.instance.SelectAreaId;
		lastStageId					= GameManager.instance.SelectStageId;
		lastDungeonID				= GameManager.instance.SelectDungeonId;
		areaIndex					= GameManager.instance.SelectAreaIndex;	
	}
}
