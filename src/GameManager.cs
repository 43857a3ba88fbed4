using System;
using UnityEngine;


/// <summary>
/// Lazily created singleton holding the current play session state. Only the first constructed
/// object registers itself and gets initialised; the static instance is not part of the serialized
/// data.
/// </summary>
[Serializable]
public class GameManager {
	public const int REWARD_MONSTER_MAX = 10;
	
	//**************************************************
	/// <summary>
	/// The m instance.
	/// </summary>
	private static GameManager m_instance;
	
	// ------------------------------------------
	private bool gameLoad;
	
	/// <summary>
	/// The game mode.
	/// </summary>
	private _GAME_MODE gameMode;
	
	/// <summary>
	/// The gam e_ battl e_ result.
	/// </summary>
	private GAME_BATTLE_RESULT gameResult;
	
	
	/// <summary>
	/// The game scene.
	/// </summary>
	private GAME_SCENE gameScene;
	
	/// <summary>
	/// The stage number.
	/// </summary>
	private string stageNum;
	private string stageName; // 洞窟名のログ用
	
	/// <summary>
	/// The high score.
	/// </summary>
	private int highScore;
	/// <summary>
	/// The is friend.
	/// </summary>
	private bool isFriend;
	/// <summary>
	/// The m g_ fried u_ user_id.
	/// </summary>
	private int friendUserId;
	/// <summary>
	/// The m g_ friend name.
	/// </summary>
	private string friendName = string.Empty;
	private string friendMessage = string.Empty;
	/// <summary>
	/// The m g_ friend lv.
	/// </summary>
	private int friendLv;
	/// <summary>
	/// The last login time.
	/// </summary>
	private string lastLoginTime = string.Empty;
	/// <summary>
	/// The m g_ fried pt.
	/// </summary>
	private int friendPt;
	
	/// <summary>
	/// The is dayof the week dungen.
	/// </summary>
	private bool isDayofTheWeekDungen;
	
	/// <summary>
	/// The select world identifier.
	/// </summary>
	private int selectWorldId;
	/// <summary>
	/// The select area identifier.
	/// </summary>
	private int selectAreaId;
	
	/// selectAreaIdでわかる世界マップSelectFieldMap系APIでのAreaElementの上からの現在のindex
	private int selectAreaIndex;
	/// <summary>
	/// The select stage identifier.
	/// </summary>
	private int selectStageId;
	///////////////////////////////////////
	/// <summary>
	/// The select dungeon identifier.
	/// </summary>
	private int selectDungeonId;
	
	/// <summary>
	/// The select guerrilla dungeon identifier.
	/// </summary>
	private int selectGuerrillaDungeonId;
	
	//今回の結果を記憶しておく変数。保持ならgetmissionで行われるので、戦闘シーンの結果を保持しておく変数が必要。
	//戦闘結果から開始前を記憶しておけばダンジョンは洞窟的出ないって考えでおｋ？？？。開始前なしでおｋ？
	private int selectDungeonScoreStarBef;
	private int selectDungeonScoreStarAft;
	/// <summary>
	/// The select dungeon tribe.
	/// </summary>
	private int selectDungeonTribe;
	/// <summary>
	/// The select dungeon type.
	/// </summary>
	private int selectDungeonType;		//トーナメント中はたまたまトーナメントの値が入る事を期待
	
	/// <summary>
	/// The game top started.
	/// </summary>
	private bool gameTopStarted;
	/// <summary>
	/// The tutorial end.
	/// </summary>
	private bool tutorialEnd;
	
	/// <summary>
	/// The is colosseum revenge.
	/// </summary>
	private bool isColosseumRevenge;
	
	/// <summary>
	/// The M instance.
	/// </summary>
	public static GameManager instance 
	{
		get
		{
			if (m_instance == null)
			{
				// The constructor stores itself in m_instance, so the new object does not need to
				// be kept here.
				new GameManager();
			}
			
			return m_instance;
		}
		set
		{
			// Assigning null makes the next read build and initialise a fresh instance.
			m_instance = value;
		}
	}
	
	public bool GameLoad
	{
		get{ return gameLoad; }
		set{ gameLoad = value; }
	}

	/// <summary>
	/// Gets or sets the g_ GA m e_ mode.
	/// </summary>
	/// <value>The g_ GA m e_ mode.</value>
	public _GAME_MODE GameMode
	{
		get
		{ 
			return gameMode;
		}
		
		set
		{ 
			gameMode = value;
		}
	}

	/// <summary>
	/// Gets or sets the m g_ battl e_ result.
	/// </summary>
	/// <value>The m g_ battl e_ result.</value>
	public GAME_BATTLE_RESULT GameResult
	{
		get
		{ 
			return gameResult;
		}
		
		set
		{ 
			gameResult = value;
		}
	}
	public GAME_SCENE GameScene
	{
		get
		{ 
			return gameScene;
		}
		set
		{ 
			gameScene = value;
		}
	}
	/// <summary>
	/// Gets or sets the stage number.
	/// </summary>
	/// <value>The stage number.</value>
	public string StageNum
	{
		get
		{ 
			return stageNum;
		}
		
		set
		{ 
			stageNum = value;
		}
	}
	
	public string StageName
	{
		get
		{ 
			return stageName;
		}
		
		set
		{ 
			stageName = value;
		}
	}

	/// <summary>
	/// Gets the get gold_num.
	/// </summary>
	public int GetGoldNum
	{
		get
		{
			// Always 0 whatever the battle result.
			return 0;
		}
	}

	/// <summary>
	/// Gets the get exp num.
	/// </summary>
	public int GetExpNum
	{
		get
		{
			// Always 0 whatever the battle result.
			return 0;
		}
	}
	
	public int SelectWorldId
	{
		get{ return selectWorldId; }
		set{ selectWorldId = value; }
	}
	
	public int SelectAreaId
	{
		get{ return selectAreaId; }
		set{ selectAreaId = value; }
	}
	
	public int SelectAreaIndex
	{
		get{ return selectAreaIndex; }
		set{ selectAreaIndex = value; }
	}
	
	public int SelectStageId
	{
		get{ return selectStageId; }
		set{ selectStageId = value; }
	}
	///////////////
	
	public int SelectDungeonId
	{
		get{ return selectDungeonId; }
		set{ selectDungeonId = value; }
	}
	
	//ゲリラ用
	public int SelectGuerrillaDungeonId
	{
		get{ return selectGuerrillaDungeonId; }
		set{ selectGuerrillaDungeonId = value; }
	}
	
	
	//今回の結果を記憶しておく変数。保持ならgetmissionで行われるので、戦闘シーンの結果を保持しておく変数が必要。
	//戦闘結果から開始前を記憶しておけばダンジョンは洞窟的出ないって考えでおｋ？？？。開始前なしでおｋ？
	public int SelectDungeonScoreStarBef
	{
		get{ return selectDungeonScoreStarBef; }
		set{ selectDungeonScoreStarBef = value; }
	}
	
	public int SelectDungeonScoreStarAft
	{
		get{ return selectDungeonScoreStarAft; }
		set{ selectDungeonScoreStarAft = value; }
	}

    public int SelectDungeonTribe
    {
        get { return selectDungeonTribe; }
        set { selectDungeonTribe = value; }
    }
    public bool CheckSelectDungeonTribe(monsterMasterData.MONSTER_TRIBE tribe) {
        // Compares the stored int with the enum's underlying value, so the setter must be given
        // (int)tribe for this to match.
        return (selectDungeonTribe == (int)tribe);
    }
	public int SelectDungeonType
	{
		get{ return selectDungeonType; }
		set{ selectDungeonType = value; }
	}
	public bool CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE type) {
		// Same rule as the tribe check: the stored int must come from (int)DUNGEON_TYPE.
		return (selectDungeonType == (int)type);
	}
	
	public bool GameTopStarted
	{
		get{return gameTopStarted;}
		set{gameTopStarted = value;}
	}
		
	public bool TutorialEnd
	{
		get{return tutorialEnd;}
		set{tutorialEnd = value;}
	}
	
    public int HighScore
    {
        get { return highScore; }
        set { highScore = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is friend.
    /// </summary>
    /// <value><c>true</c> if this instance is friend; otherwise, <c>false</c>.</value>
    public bool IsFriend {
        get { return isFriend; }
        set { isFriend = value; }
    }
    /// <summary>
    /// Gets or sets the m g_ user_ id.
    /// </summary>
    /// <value>The m g_ user_ id.</value>
    public int FriendUserId {
        get { return friendUserId; }
        set { friendUserId = value; }
    }
    /// <summary>
    /// Gets or sets the m g_ friend name.
    /// </summary>
    /// <value>The m g_ friend name.</value>
    public string FriendName {
        get { return friendName; }
        set { friendName = value; }
    }
    public string FriendMessage {
        get { return friendMessage; }
        set { friendMessage = value; }
    }
    /// <summary>
    /// Gets or sets the m g_ friend lv.
    /// </summary>
    /// <value>The m g_ friend lv.</value>
    public int FriendLv {
        get { return friendLv; }
        set { friendLv = value; }
    }
    /// <summary>
    /// Gets or sets the last login time.
    /// </summary>
    /// <value>The last login time.</value>
    public string LastLoginTime {
        get { return lastLoginTime; }
        set { lastLoginTime = value; }
    }
    public int FriendPt {
        get { return friendPt; }
        set { friendPt = value; }
    }
    public bool IsDayofTheWeekDungen {
        get { return isDayofTheWeekDungen; }
        set { isDayofTheWeekDungen = value; }
    }
    public bool IsColosseumRevenge {
        get {
            return isColosseumRevenge;
        } set {
            isColosseumRevenge = value;
        }
    }
	
    //**************************************************
	/// <summary>
	/// Initializes a new instance of the <see cref="GameManager"/> class.
	/// </summary>
	public GameManager()
	{
		// ------------------------------------------
		if (m_instance != null)
		{
			return;
		}
		
		// Registered before initData, so anything initData reaches through instance already sees
		// this object.
		m_instance = this;
		// ------------------------------------------
		
		initData();
		
		gameLoad = false;

		gameTopStarted = false;

		selectDungeonScoreStarBef = 0;
		selectDungeonScoreStarAft = 0;
		
		tutorialEnd = false;
		
		isColosseumRevenge = false;
		
		// NONE (-1) marks that no battle has finished yet; a value of 0 would read as WIN.
		gameResult = GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_NONE;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="GameManager"/> class as a copy of another one.
	/// </summary>
	public GameManager(GameManager manager)
	{
		// Does not register as the singleton. gameLoad, gameResult, gameScene, selectAreaIndex,
		// gameTopStarted, tutorialEnd and isColosseumRevenge are not copied and keep type
		// defaults.
		gameMode = manager.gameMode;
		stageNum = manager.stageNum;
		stageName = manager.stageName;
		highScore = manager.highScore;
		isFriend = manager.isFriend;
		friendUserId = manager.friendUserId;
		friendName = manager.friendName;
		friendMessage = manager.friendMessage;
		friendLv = manager.friendLv;
		lastLoginTime = manager.lastLoginTime;
		friendPt = manager.friendPt;
		isDayofTheWeekDungen = manager.isDayofTheWeekDungen;
		selectWorldId = manager.selectWorldId;
		selectAreaId = manager.selectAreaId;
		selectStageId = manager.selectStageId;
		selectDungeonId = manager.selectDungeonId;
		selectGuerrillaDungeonId = manager.selectGuerrillaDungeonId;
		selectDungeonScoreStarBef = manager.selectDungeonScoreStarBef;
		selectDungeonScoreStarAft = manager.selectDungeonScoreStarAft;
		selectDungeonTribe = manager.selectDungeonTribe;
		selectDungeonType = manager.selectDungeonType;
	}

	/// <summary>
	/// Initializes the data.
	/// </summary>
	public void initData()
	{
		// Resets the mode, stage, friend fields and scene only. World, area, stage and dungeon
		// selections, star counts and the flags survive a call.
		gameMode = _GAME_MODE._GAME_MODE_NONE;
		stageNum = string.Empty;
		stageName = string.Empty;
		highScore = 0;
		isFriend = false;
		friendUserId = 0;
		friendName = string.Empty;
		friendMessage = string.Empty;
		friendLv = 0;
		lastLoginTime = string.Empty;
		friendPt = 0;
		isDayofTheWeekDungen = false;
		gameScene = GAME_SCENE.GAME_SCENE_MEMAIN;
	}
	
	//***
	//***	ログ出力用
	//***
	public void DumpLog() {
	}

	/// <summary>
	/// _GAM e_ MODE.
	/// </summary>
	public enum _GAME_MODE
	{
		/// <summary>
		/// The _ GAM e_ MOD e_ NONE.
		/// </summary>
		_GAME_MODE_NONE = -1,
		
		/// <summary>
		/// The _ GAM e_ MOD e_ NORMAL.
		/// </summary>
		_GAME_MODE_NORMAL = 0,
		
		/// <summary>
		/// The _ GAM e_ MOD e_ WEEK.
		/// </summary>
		_GAME_MODE_WEEK   = 1,
		
		/// <summary>
		/// The _ GAM e_ MOD e_ TUTORIAL1.
		/// </summary>
		_GAME_MODE_TUTORIAL1 = 2, 
		
		/// <summary>
		/// The _ GAM e_ MOD e_ TUTORIAL2.
		/// </summary>
		_GAME_MODE_TUTORIAL2 = 3,	
		
		/// <summary>
		/// The _ GAM e_ MOD e_ EVENT.
		/// </summary>
		_GAME_MODE_EVENT = 4, 	
		
		/// <summary>
		/// The _ GAM e_ MOD e_ ENDLESS.
		/// </summary>
		_GAME_MODE_ENDLESS = 5, 	
		
		/// <summary>
		/// The _ GAM e_ MOD e_ BATTL e_ COLOSSEUM.
		/// </summary>
		_GAME_MODE_BATTLE_COLOSSEUM = 6, 	
		
		_GAME_MODE_BATTLE_COLOSSEUM_REPLAY = 7, 
		/// 召喚、ログインボーナス画の再生
		_GAME_MODE_SUMMON = 8, 
		/// 対人戦
		_GAME_MODE_MULTI = 9, 
	}
	
	/// <summary>
	/// The GAM e_ SCENE.
	/// </summary>
	public enum GAME_SCENE {
		/// <summary>
		/// The GAM e_ SCEN e_ MEMAIN.
		/// </summary>
		GAME_SCENE_MEMAIN = 0,
		/// <summary>
		/// The GAM e_ SCEN e_ GAM e_ BATTL e2.
		/// </summary>
		GAME_SCENE_GAME_BATTLE2 = 1, 
	}

	/// <summary>
	/// The G A m e_ batl e_ result.
	/// </summary>
	public enum GAME_BATTLE_RESULT
	{
		GAME_BATTLE_RESULT_NONE = -1,
		GAME_BATTLE_RESULT_WIN = 0,
		GAME_BATTLE_RESULT_RETIRE = 1,
		GAME_BATTLE_RESULT_GAMEOVER = 2,
	}
}
