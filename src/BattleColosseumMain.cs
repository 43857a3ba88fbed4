/*
 * Replays a precomputed colosseum battle visually: the battle detail (setup, per-turn actions,
 * finish state) comes from masterDataManager, unit views are built for both sides, and each
 * recorded action is animated in order. Update runs an outer sequence (opening, battle, result
 * wait, end), and during the battle phase it calls battleColosseumBattle, a per-frame state
 * machine that walks each turn's First then Post action lists and each action's targets. Nested
 * sub-machines (mSubSeqSkillAnim inside skillEffectAnim, seqBakuretuken inside bakuretuken) play
 * action skills, and async loads or coroutines move the state forward from their callbacks. The
 * state machines share atkBcUnitArray/defBcUnitArray, actionIndex, monsterIndex and
 * battleWaitTime. Touch handlers record touch positions that some states read to cut effects
 * short, and Update clears them at the end of each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake must run before Start, because Start reads colosseumLeagueBattleDetail at once and that
/// field is only assigned in Awake.
/// </summary>
public class BattleColosseumMain : MonoBehaviour
{
	/// <summary>
	/// Prefix for Resources.Load of colosseum prefabs. setBattleUnit appends the UI parent prefab
	/// name to it, for example "Quest/BattleColosseum/BattleColosseumPlayerUIParent".
	/// </summary>
	private const string BATTLE_COLOSSEUM_FILE_PATH = "Quest/BattleColosseum/";
	/// <summary>
	/// Combined with "_NEW/" and a file name for the async loads of action-skill effects and of the
	/// revival and boost auto-skill effects.
	/// </summary>
	private const string SKILL_EFFECT_FILE_PATH = "Quest/SkillEffect/";
	/// <summary>
	/// Only bakuretuken uses this prefix, to load the ThunderBullet template.
	/// </summary>
	private const string SKILL_EFFECT_EXCEP_FILE_PATH = "Quest/SkillEffectException/";
	
	/// <summary>
	/// Local scale given to each unit parent in setBattleUnit. battleEnd also resets player units
	/// to PLAYER_UNIT_DEFAULT_SCALE.
	/// </summary>
	private const float PLAYER_UNIT_DEFAULT_SCALE = 1.05f;
	private const float ENEMY_UNIT_DEFAULT_SCALE = 1f;
	
	/// <summary>
	/// Local Y values passed to setBattleUnit. The *_UNIT_POSY values place the unit object and the
	/// *_UI_PARENT_POSY values place its UI parent, each at the unit's X slot.
	/// </summary>
	private const float PLAYER_UI_PARENT_POSY = 4.35f;
	private const float PLAYER_UNIT_POSY      = 60f;
	
	private const float ENEMY_UI_PARENT_POSY = 123f;
	private const float ENEMY_UNIT_POSY      = 75f;
	
	/// <summary>
	/// Time.timeScale is global, so battleEnd and OnDestroy set it back to this value; otherwise a
	/// fast speed chosen with the speed button would carry into the next scene.
	/// </summary>
	private const float TIME_SCALE_NORMAL = 1f;
	private const float TIME_SCALE_SLOW = 0.5f;
	
	/// <summary>
	/// playerInfoSetUp treats a rank that is zero, negative, or at least this value as out of range
	/// and shows the out-of-range label instead of a number.
	/// </summary>
	public const int OUTSIDE_THE_RANGE_VALUE = 100000;
	
	/// <summary>
	/// Sentinel for "no touch" in the Pos fields. States treat a touch as present only when both X
	/// and Y differ from it.
	/// </summary>
	private const int TOUCH_NONE = -1000;
	
	/// <summary>
	/// These timing defaults are all overwritten by setConfig in Start with values from
	/// Setup.Config. The values written here only matter if something reads them before setConfig
	/// runs.
	/// </summary>
	private float UNIT_ATTACK_PARTICLE_DELAY_TIME = 0.1f;
	private float ATK_EFFECT_MOVE_TIME			  = 0.2f;
	private float UNIT_ATK_START_MOVE_TIME	      = 0.05f;
	private float UNIT_ATK_END_MOVE_TIME     	  = 0.1f;
	private float UNIT_ATK_WAIT_TIME     		  = 0.2f;
	private float DAMAGE_EFFECT_VIEW_TIME    	  = 0.3f;
	private float ADD_ATK_COUNTER_TIME		      = 0.4f;
	private float TURN_END_ACTION_BEFORE_WAIT_TIME = 0.6f;
	private float TURN_END_ACTION_WAIT_TIME		  = 1.2f;
	private float BATTLE_END_WAIT_TIME			  = 1.0f;
	private float SKILL_NAME_FADEIN_TIME		  = 0.4f;
	private float SKILL_NAME_FADEOUT_TIME		  = 0.1f;
	private float SKILL_NAME_VIEW_TIME			  = 1.3f;
	private float _ACTION_END_WAIT_TIME		      = 0.35f;
	private float _TURN_CHANGE_WAIT_TIME		  = 0.5f;
	private float TIME_SCALE_FAST				  = 1.5f;
	
	/// <summary>
	/// Outer sequence run by Update: opening animation, then battle playback, then waiting on the
	/// result screen, then _END, where only the unit updates keep running.
	/// </summary>
	public enum _SEQ_BATTLE_COLOSSEUM
	{
		_NONE = -1,
		_BATTLE_OPENING,
		_BATTLE_START,
		_RESULT_WAIT,
		_END,
	};	
	
	/// <summary>
	/// Start sets _BATTLE_OPENING, the opening case moves to _BATTLE_START, battleEnd sets
	/// _RESULT_WAIT, and gameFadeOut sets _END. That last step stops the result case from starting
	/// a fade every frame.
	/// </summary>
	public _SEQ_BATTLE_COLOSSEUM seqBattleColosseum;
	
	[SerializeField] private UIFont playerHpDamageFont;
	[SerializeField] private UIFont playerHpFont;
	[SerializeField] private UIFont criticalFont;
	[SerializeField] private UIFont nomalFont;
	[SerializeField] private Shader transparentColored;
	[SerializeField] private Shader monochromeShader;
	
	/// <summary>
	/// Assigned in Awake only for the two colosseum game modes. In any other mode it stays null and
	/// Start fails when it reads Setup.
	/// </summary>
	private ColosseumLeagueBattleDetail colosseumLeagueBattleDetail;
	
	[SerializeField] private BattleColosseumOpening battleColosseumOpening = null;
	
	[SerializeField] private GameObject NGUIBattleColosseumResultWinGo;
	
	private GameObject enemyHeaderAnchor;
	private GameObject centerPanel;
	[SerializeField] private GameObject _SKILL_EFFECT_POSITION;
	
	[SerializeField] private GameObject enemyHitEffectWhite;
	
	[SerializeField] private GameObject mySkillActiveDefault;
	
	[SerializeField] private GameObject playerCureEffect;
	[SerializeField] private GameObject enemyCureEffect;
	[SerializeField] private GameObject singleCureEffect;
	
	private GameObject battleColosseumHeaderParent;
	private UISprite battleColosseumHeaderBG;
	private UILabel turnMaxNumLabel;
	private UILabel turnNumLabel;
	private GameObject turnMemoriParent;
	private GameObject memoriRange;
	private GameObject[] turnMemoriChildArray;
	
	[SerializeField] private GameObject skipButtonParent;
	[SerializeField] private GameObject playSpeedButtonParent;
	
	/// <summary>
	/// Per-side guard counter. The DEFENCE action skill sets defUpTurnNum, and it is decreased as
	/// each half-turn ends (see _ACTION_END and _TURN_END).
	/// </summary>
	private struct PLAYER_DATA
	{
		public int defUpTurnNum;
	};
	
	private PLAYER_DATA playerData;
	private PLAYER_DATA enemyPlayerData;
	
	[SerializeField] private GameObject playerUnitParent;
	/// <summary>
	/// World Y of the player unit parent, recorded in Awake before the parent is shifted sideways.
	/// </summary>
	private float initPlayerUnitParentWorldPosY;
	
	[SerializeField] private GameObject enemyUnitParent;
	
	[SerializeField] private GameObject playerInfoParent;
	
	[SerializeField] private GameObject enemyInfoParent;
	
	/// <summary>
	/// Cached references to one side's info panel children, filled by playerInfoSetUp. Because this
	/// is a struct, PlayerInfoGo and EnemyPlayerInfoGo return copies, but the GameObject and label
	/// references in a copy still point at the same scene objects.
	/// </summary>
	public struct PLAYER_INFO_GO
	{
		public GameObject infoParent;
		public GameStringsFont userName;
		public UILabel battleWinsNumLabel;
		public UILabel battleLoseNumLabel;
		public UILabel battleRankNumLabel;
		public GameObject battleRankLabel;
		public GameObject battleOutRangeLabel;
		public GameObject skillDefParent;
		public UILabel skillDefTurnText;
	};
	public PLAYER_INFO_GO PlayerInfoGo{
		get { return playerInfoGo; }
	}
	public PLAYER_INFO_GO EnemyPlayerInfoGo{
		get { return enemyPlayerInfoGo; }
	}
	private PLAYER_INFO_GO playerInfoGo = new PLAYER_INFO_GO();
	private PLAYER_INFO_GO enemyPlayerInfoGo = new PLAYER_INFO_GO();
	
	[SerializeField] private GameObject playerUnitDamageLabelParent;
	[SerializeField] private GameObject enemyUnitDamageLabelParent;
	
	/// <summary>
	/// Fixed per-side unit arrays, one BcUnit per setup monster, indexed by the MonsterIndex values
	/// used in actions and targets.
	/// </summary>
	private BcUnit[] bcPlayerUnitArray;
	private BcUnit[] bcEnemyUnitArray;
	
	/// <summary>
	/// Role aliases that point at one of the two side arrays. They are swapped when the acting side
	/// changes: player/enemy during the First half, enemy/player during the Post half, and back to
	/// player/enemy once the Post half ends.
	/// </summary>
	private BcUnit[] atkBcUnitArray;
	private BcUnit[] defBcUnitArray;
	
	
	/// <summary>
	/// Side whose action list is playing. _END is set after the opponent's half, while turn-end
	/// processing runs, and _TURN_END sets it back to _PLAYER.
	/// </summary>
	public enum _BATTLE_ATK_PLAYER
	{
		_PLAYER = 0,
		_ENEMY_PLAYER,
		_END,
	};
	private _BATTLE_ATK_PLAYER battleAtkPlayer;
	
	[SerializeField] private GameObject autoSkillStartParent;
	private UILabel autoSkillNameLabel;
	
	[SerializeField] private GameObject enemyAutoSkillStartParent;
	private UILabel enemyAutoSkillNameLabel;
		
	/// <summary>
	/// User ids of the first own and first opponent monster, used throughout to tell the two sides
	/// apart by comparing with a unit's or target's UserId. Each stays 0 if that side has no
	/// monsters.
	/// </summary>
	private int firstUserId;
	private int postUserId;
	
	/// <summary>
	/// Set by autoRecover during _TURN_END_ACTION and reset in the same state once the cure effects
	/// have been started.
	/// </summary>
	private bool isPlayerAutoRecover;
	private bool isEnemyAutoRecover;
	
	/// <summary>
	/// Unit indices that healed at turn end. The cure-effect coroutines read them, and the
	/// light-start callbacks clear them about one second later.
	/// </summary>
	private List<int> autoRecoverPlayerUnitIndexList = new List<int>();
	private List<int> autoRecoverEnemyUnitIndexList = new List<int>();
	
	/// <summary>
	/// turnNum counts down the turns left and starts at MaxTurn. turnIndex indexes Turns,
	/// actionIndex indexes the current half-turn's Actions, and monsterIndex holds the acting
	/// unit's index for the current action.
	/// </summary>
	private int turnNum;
	private int turnIndex;
	private int actionIndex;
	private int monsterIndex;
	
	/// <summary>
	/// Per-frame battle states. _RESOURCES_LOAD has no case and acts as an idle state while an
	/// async load runs; the load callback sets the next state.
	/// </summary>
	public enum _SEQ_BATTLE_COLOSSEUM_BATTLE
	{
		_NONE = -1,
		_RESOURCES_LOAD,
		_ATK_DEF_CHECK,
		_ATTACK_TYPE_SELECT,
		_ATTACK_NOMAL_ATTACK,
		_ATTACK_WAIT,
		_ATTACK_ACTION_SKILL_ANIM,
		_ATTACK_ACTION_SKILL_EFFECT,
		_ATTACK_ACTION_SKILL_BAKURETUKEN,
		_ATTACK_ACTION_SKILL_WAIT,
		_DEFENSE_BARRIER,
		_DEFENSE_BARRIER_WAIT,
		_ATTACK_AUTO_SKILL_CHECK,
		_ATTACK_AUTO_SKILL_PLAY,
		_DEFENSE_TYPE_CHECK,
		_DEFENSE_AUTOSKILL_PLAY,
		_AUTOSKILL_WAIT,
		_ACTION_END,
		_TURN_END_ACTION,
		_TURN_END_ACTION_WAIT,
		_TURN_END_UI_UPDATE,
		_TURN_END,
		_TURN_END_WAIT,
		_BATTLE_PHASE_END,
	};
	
	public _SEQ_BATTLE_COLOSSEUM_BATTLE seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._NONE;
	/// <summary>
	/// State that barrierAnimeEndAction moves to once the barrier animation is over. It is set
	/// together with _DEFENSE_BARRIER by the code that found the barrier.
	/// </summary>
	public _SEQ_BATTLE_COLOSSEUM_BATTLE nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._NONE;
	
	[SerializeField] private GameObject mapCamera;
	[SerializeField] private GameObject mapRotateRoot;
    public SsAssetDatabase _ssDatabase;
	
	/// <summary>
	/// Steps of the action-skill presentation in skillEffectAnim. _SEQ_SUB_SKILL_LOAD_EFFECT_ANIME
	/// idles until the effect asset's load callback moves on to _SEQ_SUB_SKILL_ANIM_1.
	/// </summary>
	public enum _SEQ_SUB_SKILL_ANIM {
		_SEQ_SUB_SKILL_NONE = -1,
		_SEQ_SUB_SKILL_INIT =0,
		_SEQ_SUB_SKILL_LOAD_EFFECT_ANIME,
		_SEQ_SUB_SKILL_ANIM_1,
		_SEQ_SUB_SKILL_ANIM_2,
		_SEQ_SUB_SKILL_ANIME_SKILL_START,
		_SEQ_SUB_SKILL_ANIM_3,
		_SEQ_SUB_SKILL_ANIM_4,
		_SEQ_SUB_SKILL_ANIM_5,
		_SEQ_SUB_SKILL_EFFECT_START,
		_SEQ_SUB_SKILL_EFFECT_WAIT,
		_SEQ_SUB_SKILL_EFFECT_END,
	};
	
	public _SEQ_SUB_SKILL_ANIM mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
	[SerializeField] private UITexture skillMask;
	
	[SerializeField] private GameObject atkColosseumSkillNameAnimation; 
	[SerializeField] private GameObject defColosseumSkillNameAnimation; 
	/// <summary>
	/// Set when the opening ends: 0 when the enemy header anchor's local Y is at least 284, 0.05
	/// when it is at most 240. Between those values it keeps the field default of 0. It is
	/// subtracted from the Y of own-side effects and added to opponent-side effects.
	/// </summary>
	private float skillEffectPosYCorrectionValue;
	
	/// <summary>
	/// Effect instances created during auto skills and action skills. battleEnd destroys whichever
	/// of them are still set.
	/// </summary>
	private GameObject autoSkillBarrierAnime;
	private GameObject revivalAnimeObject;
	private GameObject autoSkillPowerUpAnime;
	private GameObject unitSkillSword;
	
	/// <summary>
	/// Effect of the auto skill being played. It is written by _DEFENSE_BARRIER and
	/// autoSkillPlayAnim and read by _AUTOSKILL_WAIT to choose how to wait.
	/// </summary>
	private masterDataManager.AUTO_SKILL_EFFECT autoSkillEffect;
	
	/// <summary>
	/// True while _AUTOSKILL_WAIT must wait on a BattleSkillFXManager effect (revival or boost).
	/// When false, that state counts down battleWaitTime instead.
	/// </summary>
	private bool isBattleSkillFXManager;
	
	/// <summary>
	/// Tells barrierAnimeEndAction who hits whom after the barrier animation. barrierAnimeEndAction
	/// resets it to _NOMAL each time.
	/// </summary>
	public enum _BARRIER_ATK_TYPE
	{
		_NOMAL = 0,
		_COUNTER,
		_DRAIN,
	};
	
	private	_BARRIER_ATK_TYPE barrierAtkType;
	
	/// <summary>
	/// Set only by skipButtonEvent. While the result screen waits, Update reapplies the final unit
	/// status every frame when it is set.
	/// </summary>
	private bool isAllSkip;
	
	[SerializeField] private Transform ResultParent;
	
	/// <summary>
	/// Shared countdown in seconds. Each state that leads into a waiting state sets it first, and a
	/// waiting state that is reached without it being set uses whatever value is left.
	/// </summary>
	private float battleWaitTime;
	
	/// <summary>
	/// Action list of the half-turn now playing: Turns[turnIndex].First for the player side, then
	/// .Post for the opponent.
	/// </summary>
	private ColosseumLeagueBattleDetailTurnUnit atkBattleDetailTurnUnit;
	
	/// <summary>
	/// Shared by every pending delaySoundSE coroutine.
	/// </summary>
	bool isSeStop;
	
	private float skillEffectAnimWaitTime;
	
	/// <summary>
	/// Indexed by attribute in unitAttackParticle in the order red, blue, yellow, green, purple.
	/// unitEffectArray below is indexed in a different order (blue, red, green, yellow, purple), so
	/// the two arrays must be filled in the Inspector to match their own order.
	/// </summary>
	[SerializeField] private GameObject[] atkAttributeEffectArray = new GameObject[5];
	
	[SerializeField] private GameObject[] unitEffectArray = new GameObject[5];
	
	[SerializeField] private GameObject[] unitSkillChargeEffectArray = new GameObject[5];
	
	private float movedPlayerUnitParentWorldPosY = -0.3f;
	
	/// <summary>
	/// When true, the skill-animation and skill-effect states swap attacker and defender arrays so
	/// that the defending unit at monsterIndex performs its action skill. _ATTACK_ACTION_SKILL_WAIT
	/// clears it.
	/// </summary>
	private bool isMagicCounter;
	
	/// <summary>
	/// X slots for each team size, centred on 0, picked by getUnitPos. For example, a three-unit
	/// player team stands at -75, 0 and 75.
	/// </summary>
	private float[] PLAYER_UNIT5_POSX_ARRAY = new float[5] {-128f, -63f, 0, 63f, 128f};
	private float[] PLAYER_UNIT4_POSX_ARRAY = new float[4] {-100f, -35f, 35f, 100f};
	private float[] PLAYER_UNIT3_POSX_ARRAY = new float[3] {-75f, 0, 75f};
	private float[] PLAYER_UNIT2_POSX_ARRAY = new float[2] {-75f, 75f};
	private float[] PLAYER_UNIT1_POSX_ARRAY = new float[1] {0};
	
	private float[] ENEMY_UNIT5_POSX_ARRAY = new float[5] {-120f, -60f, 0, 60f, 120f};
	private float[] ENEMY_UNIT4_POSX_ARRAY = new float[4] {-90f, -30f, 30f, 90f};
	private float[] ENEMY_UNIT3_POSX_ARRAY = new float[3] {-70f, 0, 70f};
	private float[] ENEMY_UNIT2_POSX_ARRAY = new float[2] {-70f, 70f};
	private float[] ENEMY_UNIT1_POSX_ARRAY = new float[1] {0};
	
	/// <summary>
	/// Steps of the multi-target bullet effect run by bakuretuken, one bullet per target in turn.
	/// </summary>
	public enum _SEQ_BAKURETUKEN
	{
		_NONE = -1,
		_EFFECT_INIT,
		_EFFECT_CREATE,
		_EFFECT_PLAY,
		_EFFECT_LOAD,
		_EFFECT_WAIT,
		_END,
	};
	/// <summary>
	/// No initializer, so the field starts at 0, which is _EFFECT_INIT (because _NONE is -1). The
	/// first bakuretuken call therefore starts from initialization.
	/// </summary>
	public _SEQ_BAKURETUKEN seqBakuretuken;
	
	/// <summary>
	/// thunderBulletGo is an inactive template that is loaded once and kept between uses. The array
	/// holds one clone per target of the current action.
	/// </summary>
	private GameObject thunderBulletGo;
	private GameObject[] thunderBulletGoArray;
	
	/// <summary>
	/// atkCount is the target being played, createObjCount the number of clones made so far, and
	/// effectTargetIndex the defender index the current bullet aims at.
	/// </summary>
	private int atkCount;
	private int createObjCount;
	private int effectTargetIndex;
	
	[SerializeField] private GameObject fadeinFadeOutScreen;
	
	/// <summary>
	/// playSpeedButtonEvent only toggles between _NOMAL and _FAST.
	/// </summary>
	private enum _PLAY_SPEED
	{
		_NOMAL = 0,
		_FAST,
		_SLOW
	};
	
	private _PLAY_SPEED playSpeed;
	
	/// <summary>
	/// Last touch positions in world X/Y, or TOUCH_NONE in both coordinates when nothing was
	/// touched.
	/// </summary>
	private struct Pos {
		public float X { get; set; }
		public float Y { get; set; }
	};
	
	private Pos touchStart = new Pos() {X = 0, Y = 0};
	private Pos touchDown = new Pos() {X = 0, Y = 0};
	private Pos touchEnd = new Pos() {X = 0, Y = 0};
	

	
	public UIFont PlayerHpDamageFont
	{
		get { return playerHpDamageFont; }
		set { playerHpDamageFont = value; }
	}
	
	public UIFont PlayerHpFont
	{
		get { return playerHpFont; }
		set { playerHpFont = value; }
	}
	
	public UIFont CriticalFont
	{
		get { return criticalFont; }
		set { criticalFont = value; }
	}
	
	public UIFont NomalFont
	{
		get { return nomalFont; }
		set { nomalFont = value; }
	}
	
	/// <summary>
	/// Exposes the battle data to BcUnit and other components; it is null until Awake has picked a
	/// game mode.
	/// </summary>
	public ColosseumLeagueBattleDetail ColosseumLeagueBattleDetail
	{
		get { return colosseumLeagueBattleDetail; }
	}

	public GameObject PlayerUnitParent
	{
		get { return playerUnitParent; }
	}

	public GameObject EnemyUnitParent
	{
		get { return enemyUnitParent; }
	}

	public GameObject PlayerInfoParent
	{
		get { return playerInfoParent; }
	}

	public GameObject EnemyInfoParent
	{
		get { return enemyInfoParent; }
	}
	
	public BcUnit[] BcPlayerUnitArray
	{
		get { return bcPlayerUnitArray; }
	}
	
	public BcUnit[] BcEnemyUnitArray
	{
		get { return bcEnemyUnitArray; }
	}
	
	public bool IsAllSkip
	{
		get { return isAllSkip; }
	}

	void Awake()
	{
		// Hides the band UI for the battle; sceneLoad shows it again on leaving.
		GUIBand.instance.Hide();
		
		// Live mode reads the league battle result just fetched, while replay mode reads the
		// stored replay. Both give the same detail structure that the rest of the class plays
		// back.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM) {
			colosseumLeagueBattleDetail = masterDataManager.Instance.colosseumQuestData.leagueBattleResult.DetailBattle;
			colosseumLeagueBattleDetail.CreateDummyData();
		}
		else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY) {
			colosseumLeagueBattleDetail = masterDataManager.Instance.colosseumQuestData.leagueBattleReplay;
		}
		
		// The map camera and rotate root are found by name, so the scene must contain objects with
		// exactly these names.
		mapCamera = GameObject.Find("MapCamera");
		Util.SetLocalZ(mapCamera.transform, -5.0f);
		
		mapRotateRoot = GameObject.Find("MapRotateRoot");
		
		// Recorded before the sideways shift below so that the untouched world Y is kept.
		this.initPlayerUnitParentWorldPosY = this.playerUnitParent.transform.position.y;
		// Places the two unit parents 400 units left and right of centre. In the code shown,
		// battleEnd is what puts them back at centre (player at (0,-130,0), enemy at X 0).
		Util.SetLocalX(this.playerUnitParent.transform, -400.0f);
		Util.SetLocalX(this.enemyUnitParent.transform, 400.0f);
		
		// Info panels and buttons start hidden. The buttons are popped in with buttonFadeinAnim
		// when the opening ends.
		playerInfoParent.SetActive(false);
		enemyInfoParent.SetActive(false);
		
		skipButtonParent.SetActive(false);
		playSpeedButtonParent.SetActive(false);
		
		// コロシアムのBGM再生処理入れる
		GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_BATTLE);
	}
	
	void Start()
	{	
		// The side user ids come from the first monster on each side, so every monster on a side
		// is expected to carry the same UserId.
		if(colosseumLeagueBattleDetail.Setup.MonstersOwn.Length > 0 ){
			firstUserId = colosseumLeagueBattleDetail.Setup.MonstersOwn[0].UserId;
		}
		
		if(colosseumLeagueBattleDetail.Setup.MonstersOpponent.Length > 0 ){
			postUserId = colosseumLeagueBattleDetail.Setup.MonstersOpponent[0].UserId;
		}
		
		// MaxTurn sizes the turn gauge and starts the countdown that _TURN_END decrements.
		turnNum = colosseumLeagueBattleDetail.Setup.Environment.MaxTurn;
		turnIndex = 0;
		actionIndex = 0;
		
		playerData = new PLAYER_DATA();
		playerData.defUpTurnNum = 0;
		
		enemyPlayerData = new PLAYER_DATA();
		enemyPlayerData.defUpTurnNum = 0;

		enemyHeaderAnchor = GameObject.Find("EnemyHeaderAnchor");
		centerPanel = GameObject.Find("CenterPanel");
		
		battleColosseumHeaderParent      = GameObject.Find("BattleColosseumHeaderParent");
		battleColosseumHeaderBG          = battleColosseumHeaderParent.transform.FindChild("BattleColosseumHeaderBG").GetComponent<UISprite>();
		
		// Header background chosen by league status. Any other status keeps the sprite set in the
		// prefab.
		if (masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING) {
			battleColosseumHeaderBG.spriteName = "battlecolosseum_header2";
		}
		else if (masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN) {
			battleColosseumHeaderBG.spriteName = "battlecolosseum_header1";
		}
		else if (masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.PREPARATION) {
			battleColosseumHeaderBG.spriteName = "battlecolosseum_header1";
		}
		
		turnMaxNumLabel                  = battleColosseumHeaderParent.transform.FindChild("TurnMaxNumLabel").GetComponent<UILabel>();
		turnMaxNumLabel.text = "/" + this.turnNum.ToString();
		turnNumLabel                     = battleColosseumHeaderParent.transform.FindChild("TurnNumLabelParent").FindChild("TurnNumLabel").GetComponent<UILabel>();
		turnNumLabel.text = this.turnNum.ToString();

		turnMemoriParent                 = battleColosseumHeaderParent.transform.FindChild("TurnMemoriParent").gameObject;
		memoriRange                      = turnMemoriParent.transform.FindChild("MemoriRange").gameObject;

		// One gauge segment per turn. The "- 1" applies after the division, which leaves a 1-unit
		// gap. Example: a MemoriRange X scale of 300 with 10 turns gives segments 29 wide at X =
		// 0, 30, …, 270.
		turnMemoriChildArray = new GameObject[this.turnNum];
		for(int i = 0; i < turnMemoriChildArray.Length; i++){
			turnMemoriChildArray[i] = (GameObject)Object.Instantiate( Resources.Load( "Quest/BattleColosseum/TurnMemori" ) );
			turnMemoriChildArray[i].transform.parent = turnMemoriParent.transform;
			turnMemoriChildArray[i].transform.localScale = new Vector3(memoriRange.transform.localScale.x / this.turnNum - 1, 8, 1);
			turnMemoriChildArray[i].transform.localPosition = new Vector3((memoriRange.transform.localScale.x / this.turnNum) * i, 0, 0);
			
			// A background piece is placed under each segment but not stored, so it stays visible
			// after _TURN_END shrinks the foreground segment for that turn.
			GameObject turnMemoriBG = (GameObject)Object.Instantiate( Resources.Load( "Quest/BattleColosseum/TurnMemoriBG" ) );
			turnMemoriBG.transform.parent = turnMemoriParent.transform;
			turnMemoriBG.transform.localScale = new Vector3(memoriRange.transform.localScale.x / this.turnNum - 1, 8, 1);
			turnMemoriBG.transform.localPosition = new Vector3((memoriRange.transform.localScale.x / this.turnNum) * i, 0, 0);
		}
		
		// Must run before any coroutine or tween reads the timing fields.
		setConfig();
		
		playerInfoSetUp();
		
		// getUnitPos only has layouts for 1 to 5 units. For any other count it returns an empty
		// array, so each side must field between one and five monsters for setBattleUnit to index
		// it.
		bcPlayerUnitArray = new BcUnit[colosseumLeagueBattleDetail.Setup.MonstersOwn.Length];
		setBattleUnit(playerUnitParent, playerUnitDamageLabelParent, bcPlayerUnitArray, colosseumLeagueBattleDetail.Setup.MonstersOwn, getUnitPos(true, colosseumLeagueBattleDetail.Setup.MonstersOwn.Length), PLAYER_UNIT_POSY, PLAYER_UNIT_DEFAULT_SCALE, PLAYER_UI_PARENT_POSY, "BattleColosseumPlayerUIParent");
		
		bcEnemyUnitArray = new BcUnit[colosseumLeagueBattleDetail.Setup.MonstersOpponent.Length];
		setBattleUnit(enemyUnitParent, enemyUnitDamageLabelParent, bcEnemyUnitArray, colosseumLeagueBattleDetail.Setup.MonstersOpponent, getUnitPos(false, colosseumLeagueBattleDetail.Setup.MonstersOpponent.Length), ENEMY_UNIT_POSY, ENEMY_UNIT_DEFAULT_SCALE, ENEMY_UI_PARENT_POSY, "BattleColosseumEnemyUIParent");
		
		autoSkillNameLabel = autoSkillStartParent.transform.FindChild("AutoSkillNameLabel").GetComponent<UILabel>();
		
		enemyAutoSkillNameLabel = enemyAutoSkillStartParent.transform.FindChild("EnemyAutoSkillNameLabel").GetComponent<UILabel>();
		
		// Play begins with Turns[0].First, the player side attacking. Turns must hold at least one
		// entry.
		atkBattleDetailTurnUnit = colosseumLeagueBattleDetail.Turns[turnIndex].First;
		atkBcUnitArray = bcPlayerUnitArray;
		defBcUnitArray = bcEnemyUnitArray;
		battleAtkPlayer = _BATTLE_ATK_PLAYER._PLAYER;
		
		touchStart.X = TOUCH_NONE;
		touchStart.Y = TOUCH_NONE;
		touchDown.X = TOUCH_NONE;
		touchDown.Y = TOUCH_NONE;
		touchEnd.X = TOUCH_NONE;
		touchEnd.Y = TOUCH_NONE;
		
		// The opening component plays first. Update polls IsOpeningEnd before any battle state
		// runs.
		seqBattleColosseum = _SEQ_BATTLE_COLOSSEUM._BATTLE_OPENING;
		this.battleColosseumOpening.opStart();
	}
	
	void Update()
	{	
		switch(seqBattleColosseum)
		{
		case _SEQ_BATTLE_COLOSSEUM._BATTLE_OPENING:
			
			// Runs each frame until the opening reports it is done, then starts the charge
			// effects, sets up buttons and switches to the battle phase in a single frame.
			if(this.battleColosseumOpening.IsOpeningEnd) {
				
				skillChargeEffectStart(atkBcUnitArray);
				skillChargeEffectStart(defBcUnitArray); 
				
				// In live mode the skip button appears only once the first-battle tutorial flag is
				// already set. The very first live battle sets and saves the flag instead, so the
				// button appears from the next battle on. Replays always show it.
				if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM) {
					if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_BATTLE_FIRST) == true) {
						buttonFadeinAnim(skipButtonParent,0);
					}
					else {
						
						ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_BATTLE_FIRST, true);
						ClientDataMgr.SaveAll();
					}
				}
				else if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY) {
					
					buttonFadeinAnim(skipButtonParent,0);
				}
				
				if(this.enemyHeaderAnchor.transform.localPosition.y >= 284f) {
					this.skillEffectPosYCorrectionValue = 0f;	
				}
				else if(this.enemyHeaderAnchor.transform.localPosition.y <= 240) {
					this.skillEffectPosYCorrectionValue = 0.05f;
				}
				
				buttonFadeinAnim(playSpeedButtonParent,0);
				
				seqBattleColosseum = _SEQ_BATTLE_COLOSSEUM._BATTLE_START;
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATK_DEF_CHECK;	
			}
			
		break;
		case _SEQ_BATTLE_COLOSSEUM._BATTLE_START:
			
			battleColosseumBattle();
		break;	
		case _SEQ_BATTLE_COLOSSEUM._RESULT_WAIT:
		
			// Reapplies the final HP and rest-turn values every frame while the result screen
			// waits, but only after a skip.
			if(isAllSkip) {
				unitEndStatus(bcPlayerUnitArray, colosseumLeagueBattleDetail.Finish.Own.Monsters);
				unitEndStatus(bcEnemyUnitArray, colosseumLeagueBattleDetail.Finish.Opponent.Monsters);
			}
			
			// Once the result screen reports it has finished, gameFadeOut starts and sets _END, so
			// this branch runs only once.
			if(NGUIBattleColosseumResult_Win.IsFinished()) {
				
				gameFadeOut(0f);
			}
		
		break;
		default:
		break;
		}
		
		// Unit updates run every frame in every outer state, including _END.
		foreach(BcUnit unit in bcPlayerUnitArray) {
			unit.unitManager();
		}
		
		foreach(BcUnit unit in bcEnemyUnitArray) {
			unit.unitManager();
		}
		
		// Touch positions are cleared at the end of each Update, so a recorded touch is acted on
		// during at most one pass of the state machines.
		touchStart.X = TOUCH_NONE;
		touchStart.Y = TOUCH_NONE;
		
		touchDown.X = TOUCH_NONE;
		touchDown.Y = TOUCH_NONE;
		
		touchEnd.X = TOUCH_NONE;
		touchEnd.Y = TOUCH_NONE;
	}
	
	/// <summary>
	/// One step of the battle state machine per frame. Each case either waits (on a timer, an
	/// animation, or a load callback) or does its work and sets the next state, so the work of a
	/// state normally runs on a single frame.
	/// </summary>
	private void battleColosseumBattle()
	{
		switch(seqBattleColosseumBattle)
		{
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATK_DEF_CHECK:
			
			// A half-turn with no actions ends the whole battle at once, even if more turns
			// follow.
			if(atkBattleDetailTurnUnit.Actions.Length <= 0) {
				battleWaitTime = BATTLE_END_WAIT_TIME;
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._BATTLE_PHASE_END;
				break;
			}
			
			// PlayerType 0 flashes the acting unit and goes on to pick an attack type. PlayerType
			// 1 goes straight to the defensive auto-skill check. Any other value leaves the state
			// unchanged, so this check repeats every frame.
			if(atkBattleDetailTurnUnit.Actions[actionIndex].PlayerType == 0) {
				
				monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
				
				atkBcUnitArray[monsterIndex].UnitScreen.GetComponent<UnitLightAnim>().animStart(10, 7, Util.convertColor(255,255,255,0));
				
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_TYPE_SELECT;
			}
			else if(atkBattleDetailTurnUnit.Actions[actionIndex].PlayerType == 1) {
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_TYPE_CHECK;
			}
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_TYPE_SELECT:
			
			monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
				
			// Waits for the flash started in _ATK_DEF_CHECK to return to its normal state before
			// the attack starts.
			if(atkBcUnitArray[monsterIndex].UnitScreen.GetComponent<UnitLightAnim>().state != UnitLightAnim._STATE._NOMAL) {
				break;
			}
			
			// Type 1 is a normal attack, 2 an action skill, and 3 or 4 an auto skill (4 uses the
			// action's second auto-skill fields). Any other type leaves the state here.
			if(atkBattleDetailTurnUnit.Actions.Length > actionIndex)
			{
				if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 1) {
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_NOMAL_ATTACK;
				}
				else if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 2) {
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_ANIM;
					mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_INIT;
					
				}
				else if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 3 || atkBattleDetailTurnUnit.Actions[actionIndex].Type == 4) {
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_AUTO_SKILL_CHECK;
				}
			}
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_NOMAL_ATTACK:
		
			monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
			
			if(atkBcUnitArray.Length <= monsterIndex) {
				Debug.LogError("out of range, atkBcUnitArray_num = " + this.atkBcUnitArray.Length + ", monsterIndex=" + monsterIndex);
			}
			
			atkBcUnitArray[monsterIndex].UnitState = BcUnit._UNIT_STATE._UNIT_STATE_ATTACK;
			
			atkUnitMove(atkBcUnitArray[monsterIndex], battleAtkPlayer);
			
			// Starts one flying particle per target. With auto skills on the action, no hit is
			// scheduled here: the barrier state plays first and barrierAnimeEndAction applies the
			// hits. Otherwise each hit lands after the particle delay plus flight time (0.1 + 0.2
			// = 0.3 s with the defaults).
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				StartCoroutine(unitAttackParticle(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex].Obj, battleAtkPlayer, i));
				
				if(isAutoBarrier(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills)) {
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER;
					nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_WAIT;
				}
				else {
					
					StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex], atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i], ATK_EFFECT_MOVE_TIME + UNIT_ATTACK_PARTICLE_DELAY_TIME));
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_WAIT;
				}
			}
		
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_WAIT:
			
			// hitDamage puts the attacker back to NORMAL when its hit lands, so this waits until
			// every unit on the attacking side has finished its attack.
			if(unitStateCheck(BcUnit._UNIT_STATE._UNIT_STATE_NORMAL, atkBcUnitArray)) {
				battleWaitTime = _ACTION_END_WAIT_TIME;
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
			}
			break;
			
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_ANIM:
			
			// With a magic counter the defender's unit at the same index plays its own action
			// skill against the attacking side.
			monsterIndex = this.atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
			
			if(this.isMagicCounter == false) {
				
				this.skillEffectAnim(atkBcUnitArray[monsterIndex], defBcUnitArray, atkBcUnitArray[monsterIndex].ActionSkillData.AttackEffect, this.atkBattleDetailTurnUnit.Actions[this.actionIndex]);
			}
			else {
				
				this.skillEffectAnim(defBcUnitArray[monsterIndex], atkBcUnitArray, defBcUnitArray[monsterIndex].ActionSkillData.AttackEffect, this.atkBattleDetailTurnUnit.Actions[this.actionIndex]);
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_EFFECT:
			
			if(this.isMagicCounter == false) {	
				atkActionSkillPlayEffect(atkBcUnitArray, defBcUnitArray);
			}
			else {
				atkActionSkillPlayEffect(defBcUnitArray, atkBcUnitArray);
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_BAKURETUKEN:
			
			// bakuretuken returns true only on the frame its sequence finishes; until then this
			// state runs again every frame.
			if(bakuretuken(monsterIndex)) {
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT:
			
			// Counts down the wait set by atkActionSkillPlayEffect, for example 1.0 s after a
			// damage skill.
			battleWaitTime = battleWaitTime - Time.deltaTime;
			if(battleWaitTime <= 0) {
				
				this.isMagicCounter = false;
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER:
		
			// Each auto skill on the action shows its name banner and starts a barrier animation.
			// Only the two barrier effects are accepted here; any other effect logs an error and
			// skips to _ACTION_END.
			foreach(ColosseumLeagueBattleDetailTurnActionAutoSkill autoSkill in atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills) {
				
				autoSkillMasterData autoSkillMasterData = masterDataManager.Instance.getAutoSkillMasterData(autoSkill.AutoSkillId);
				
				autoSkillEffect = (masterDataManager.AUTO_SKILL_EFFECT)autoSkillMasterData.Effect;
				
				initAutoSkillStartEffect(autoSkill.UserId, autoSkillEffect);
				
				if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD 
					|| autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_DAMAGE_DEFENSE) {
					
					if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD)
					{
						this.autoSkillBarrierAnime = (GameObject)Object.Instantiate(Resources.Load("Quest/AutoSkillEffect/AutoBarrier2SpriteStudio"));
					}
					else
					{
						this.autoSkillBarrierAnime = (GameObject)Object.Instantiate(Resources.Load("Quest/AutoSkillEffect/AutoBarrierSpriteStudio"));
					}
					this.autoSkillBarrierAnime.transform.parent = centerPanel.transform;
					// The barrier is drawn in front of the side being hit. When the player attacks
					// it sits at Y 335 flipped, but at Y 153 for a counter, because the counter
					// hits the player. The enemy side is the mirror image.
					if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
						
						if(barrierAtkType == _BARRIER_ATK_TYPE._COUNTER) {
							this.autoSkillBarrierAnime.transform.localPosition = new Vector3(0, 153, -30);
						}
						else {
							this.autoSkillBarrierAnime.transform.localPosition = new Vector3(0, 335, -30);
							this.autoSkillBarrierAnime.transform.Rotate(new Vector3(180, 0, 0));
						}
					}
					else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
						
						if(barrierAtkType == _BARRIER_ATK_TYPE._COUNTER) {
							this.autoSkillBarrierAnime.transform.localPosition = new Vector3(0, 335, -30);
							this.autoSkillBarrierAnime.transform.Rotate(new Vector3(180, 0, 0));
						}
						else {
							this.autoSkillBarrierAnime.transform.localPosition = new Vector3(0, 153, -30);
						}
					}
					this.autoSkillBarrierAnime.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
					this.autoSkillBarrierAnime.SetActive(true);
					// Restarts the sprite animation from frame 0 for a single play, which
					// _DEFENSE_BARRIER_WAIT then polls.
					this.autoSkillBarrierAnime.GetComponent<SsSprite>().AnimFrame = 0.0f;
					this.autoSkillBarrierAnime.GetComponent<SsSprite>().Play();
					this.autoSkillBarrierAnime.GetComponent<SsSprite>().PlayCount = 1;
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_BARRIER, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER_WAIT;
				}
				else {
					Log.Error("Not barrier Err!! autoSkill.AutoSkillId = "+autoSkill.AutoSkillId);
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
				}
			}
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER_WAIT:
			
			// Applies the blocked hits when the barrier animation ends on its own. A touch before
			// then jumps the animation to its last frame and applies them at once.
			if (this.autoSkillBarrierAnime.GetComponent<SsSprite>().IsAnimationFinished())
			{
				barrierAnimeEndAction();
			}
			
			if(touchStart.X != TOUCH_NONE && touchStart.Y != TOUCH_NONE) {
				if (!this.autoSkillBarrierAnime.GetComponent<SsSprite>().IsAnimationFinished())
				{
					this.autoSkillBarrierAnime.GetComponent<SsSprite>().AnimFrame = this.autoSkillBarrierAnime.GetComponent<SsSprite>()._endAnimeFrame;
					barrierAnimeEndAction();
				}
			}
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_AUTO_SKILL_CHECK:
		
			// Waits for whatever is left of battleWaitTime, which is usually already used up when
			// this state is entered from _ATTACK_TYPE_SELECT.
			battleWaitTime = battleWaitTime - Time.deltaTime;
			
			if(battleWaitTime >= 0) {
				break;
			}
			
			if(actionIndex < atkBattleDetailTurnUnit.Actions.Length) {
				
				if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 3 || atkBattleDetailTurnUnit.Actions[actionIndex].Type == 4) {
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_AUTO_SKILL_PLAY;
				}
				else {
					
					Debug.LogError("## Type Err !!! Type must be a Nomal Attack or Action skill.");
				}
			}
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_AUTO_SKILL_PLAY:
			
			autoSkillPlayAnim();
				
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_TYPE_CHECK:
			
			// Defensive actions must be auto skills. Any other type logs an error and leaves the
			// state here.
			if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 3 || atkBattleDetailTurnUnit.Actions[actionIndex].Type == 4) {
			
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_AUTOSKILL_PLAY;
			}
			else {
				Debug.LogError("## Type Err !!! Type must be a auto skill.");
			}
		
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_AUTOSKILL_PLAY:
			
			Debug.Log("# _DEFENSE_AUTOSKILL_PLAY");
			autoSkillPlayAnim();
				
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT:
			
			// Revival and boost wait for their BattleSkillFXManager effect to end, or for a touch,
			// which cuts the wait short. Other auto skills wait on the timer set in
			// autoSkillPlayAnim, for example ADD_ATK_COUNTER_TIME after a counter.
			if(isBattleSkillFXManager == true) {
				
				if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_REVIVAL) {
					
					if(BattleSkillFXManager.GetInstance().IsFXEnd(revivalAnimeObject.GetComponent<BattleSkillFXItem>())) {
						resurrection();
					}
					if(touchStart.X != TOUCH_NONE && touchStart.Y != TOUCH_NONE) {
						if(!BattleSkillFXManager.GetInstance().IsFXEnd(revivalAnimeObject.GetComponent<BattleSkillFXItem>())) {
							resurrection();
						}
					}
				}
				else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MIN_POWER 
					|| autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAX_POWER) {
						
					// The boost object is destroyed 3 seconds later rather than at once, and the
					// action then ends after _ACTION_END_WAIT_TIME.
					if(BattleSkillFXManager.GetInstance().IsFXEnd(autoSkillPowerUpAnime.GetComponent<BattleSkillFXItem>())) {
						
						isBattleSkillFXManager = false;
						
						if(autoSkillPowerUpAnime != null) {
							Destroy(autoSkillPowerUpAnime, 3);
						}
						
						battleWaitTime = _ACTION_END_WAIT_TIME;
						seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
					}
					
					if(touchStart.X != TOUCH_NONE && touchStart.Y != TOUCH_NONE) {
						if(!BattleSkillFXManager.GetInstance().IsFXEnd(autoSkillPowerUpAnime.GetComponent<BattleSkillFXItem>())) {
							
							isBattleSkillFXManager = false;
						
							if(autoSkillPowerUpAnime != null) {
								Destroy(autoSkillPowerUpAnime, 3);
							}
							
							battleWaitTime = _ACTION_END_WAIT_TIME;
							seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
						}
					}
				}
				
			}
			else { 
				
				battleWaitTime = battleWaitTime - Time.deltaTime;
				if(battleWaitTime <= 0) {
					battleWaitTime = _ACTION_END_WAIT_TIME;
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
				}
			}
			break;
		// After TURN_END_ACTION_BEFORE_WAIT_TIME, applies the end-of-turn healing recorded for
		// both sides. End.User maps to the player units and End.TargetUser to the enemy units.
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_ACTION:

			battleWaitTime = battleWaitTime - Time.deltaTime;
			
			if(battleWaitTime >= 0f){
				break;
			}
			
			ColosseumLeagueBattleDetailTurnEndUser userEnd = colosseumLeagueBattleDetail.Turns[turnIndex].End.User;
			
			foreach(ColosseumLeagueBattleDetailTurnEndMonster end in userEnd.MonsterList) {
				
				int endMonsterIndex = end.MonsterIndex;
				autoRecover(bcPlayerUnitArray[endMonsterIndex], end, endMonsterIndex, true);
			}
			
			ColosseumLeagueBattleDetailTurnEndUser targetUserEnd = colosseumLeagueBattleDetail.Turns[turnIndex].End.TargetUser;
			
			foreach(ColosseumLeagueBattleDetailTurnEndMonster end in targetUserEnd.MonsterList) {
				
				int endMonsterIndex = end.MonsterIndex;
				autoRecover(bcEnemyUnitArray[endMonsterIndex], end, endMonsterIndex, false);
			}
			
			// A side that healed flashes the unit at AutoSkill.Position, shows the recovery
			// banner, and plays the cure effects. One second later the coroutine calls the
			// light-start method by name.
			if(isPlayerAutoRecover) {
				
				bcPlayerUnitArray[userEnd.AutoSkill.Position].UnitScreen.GetComponent<UnitLightAnim>().animStart(10, 7, Util.convertColor(255,255,255,0));
				
				initAutoSkillStartEffect(firstUserId, masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_RECOVER_EGG);
				
				StartCoroutine(playerUnitCureEffectStart(base.gameObject, "playerUnitLightStart"));
			}
			
			if(isEnemyAutoRecover) {
				
				bcEnemyUnitArray[targetUserEnd.AutoSkill.Position].UnitScreen.GetComponent<UnitLightAnim>().animStart(10, 7, Util.convertColor(255,255,255,0));
				
				initAutoSkillStartEffect(postUserId, masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_RECOVER_EGG);
				
				StartCoroutine(enemyUnitCureEffectStart(base.gameObject, "enemyUnitLightStart"));
			}
			
			// The wait before the turn-end UI update is TURN_END_ACTION_WAIT_TIME only when
			// someone healed; otherwise it is 0.
			if(isPlayerAutoRecover == false && isEnemyAutoRecover == false) {
				battleWaitTime = 0f;
			}
			else {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LIFE_RECOVER, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				battleWaitTime = TURN_END_ACTION_WAIT_TIME;
			}
			
			isPlayerAutoRecover = false;
			isEnemyAutoRecover = false;
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_ACTION_WAIT;
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_ACTION_WAIT:
			battleWaitTime = battleWaitTime - Time.deltaTime;
			
			if(battleWaitTime <= 0) {				
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_UI_UPDATE;
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_UI_UPDATE:
			
			// By this point the role arrays are back to player/enemy (set when the opponent's half
			// ended), so End.User updates atkBcUnitArray and End.TargetUser updates
			// defBcUnitArray. Dead units keep their old turn text.
			foreach(ColosseumLeagueBattleDetailTurnEndMonster end in colosseumLeagueBattleDetail.Turns[turnIndex].End.User.MonsterList) {
				
				if(end.AfterHp > 0) {
					atkBcUnitArray[end.MonsterIndex].SkillTurnNum.text = end.RestTurn.ToString();
				}
			}
			
			foreach(ColosseumLeagueBattleDetailTurnEndMonster end in colosseumLeagueBattleDetail.Turns[turnIndex].End.TargetUser.MonsterList) {
				
				if(end.AfterHp > 0) {
					defBcUnitArray[end.MonsterIndex].SkillTurnNum.text = end.RestTurn.ToString();
				}
			}
			
			skillChargeEffectStart(atkBcUnitArray);
			skillChargeEffectStart(defBcUnitArray);

			// Only player units get turnEnd here; enemy units received it when the player's half
			// ended.
			for(int index = 0; index < bcPlayerUnitArray.Length; index++) {
				bcPlayerUnitArray[index].turnEnd();
			}
			
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END;
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END:
			
			battleWaitTime = battleWaitTime - Time.deltaTime;
			if(battleWaitTime >= 0){
				break;
			}
			
			// Moves to the next action. When the half-turn's list is used up, it either switches
			// to the opponent's half or, after the opponent's half, goes to turn-end processing.
			actionIndex++;
			
			if(atkBattleDetailTurnUnit.Actions.Length <= actionIndex) {
				
				actionIndex = 0;
				
				if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
					
					battleAtkPlayer = _BATTLE_ATK_PLAYER._ENEMY_PLAYER;
					atkBattleDetailTurnUnit = colosseumLeagueBattleDetail.Turns[turnIndex].Post;
					atkBcUnitArray = bcEnemyUnitArray;
					defBcUnitArray = bcPlayerUnitArray;
					
					// A turn with no Post data ends the battle after the player's half.
					if(atkBattleDetailTurnUnit!= null) {
						seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATK_DEF_CHECK;
					}
					else {
						battleWaitTime = BATTLE_END_WAIT_TIME;
						
						seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._BATTLE_PHASE_END;
					}
					
					// ガード失効時間
					if(enemyPlayerData.defUpTurnNum > 0) {
						// The opponent's guard counts down when the player's half ends. Example: a
						// guard of 2 set during one Post half drops to 1 at the end of the next
						// First half and to 0 one turn later, and at 0 the panel shrinks away.
						enemyPlayerData.defUpTurnNum--;
						enemyPlayerInfoGo.skillDefTurnText.text = enemyPlayerData.defUpTurnNum.ToString();
						if(enemyPlayerData.defUpTurnNum <= 0) {
							
							enemyPlayerData.defUpTurnNum = 0;
						
							buttonFadeOutAnim(enemyPlayerInfoGo.skillDefParent);
						}
					}
					
					for(int index = 0; index < bcEnemyUnitArray.Length; index++) {
						bcEnemyUnitArray[index].turnEnd();
					}
				}
				else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
					
					// The opponent's half is done. Arrays go back to player/enemy, which the
					// turn-end UI update and the light-start callbacks depend on.
					battleAtkPlayer = _BATTLE_ATK_PLAYER._END;
					atkBcUnitArray = bcPlayerUnitArray;
					defBcUnitArray = bcEnemyUnitArray;
					
					battleWaitTime = TURN_END_ACTION_BEFORE_WAIT_TIME;
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_ACTION;
				}
			}
			else {
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATK_DEF_CHECK;
			}
			
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END:
		
			
			// Shrinks and hides this turn's gauge segment; the index check covers data with more
			// turns than MaxTurn.
			if(turnIndex < turnMemoriChildArray.Length){
				buttonFadeOutAnim(turnMemoriChildArray[turnIndex]);	
			}
			
			turnIndex++;
			turnNum--;
			
			// Plays the turn counter's animation. This state does not write the label text itself.
			turnNumLabel.transform.parent.animation.Play();
			
			// ガード失効時間
			if(playerData.defUpTurnNum > 0) {
				playerData.defUpTurnNum--;
				playerInfoGo.skillDefTurnText.text = playerData.defUpTurnNum.ToString();
				if(playerData.defUpTurnNum <= 0) {
					
					playerData.defUpTurnNum = 0;
					
					buttonFadeOutAnim(playerInfoGo.skillDefParent);
				}
			}
			
			// The battle ends when the recorded turns run out. Otherwise the next turn starts with
			// the player side after _TURN_CHANGE_WAIT_TIME.
			if(colosseumLeagueBattleDetail.Turns.Length <= turnIndex)
			{
				battleWaitTime = BATTLE_END_WAIT_TIME;	
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._BATTLE_PHASE_END;
			}
			else {
				battleAtkPlayer = _BATTLE_ATK_PLAYER._PLAYER;
				atkBattleDetailTurnUnit = colosseumLeagueBattleDetail.Turns[turnIndex].First;
				atkBcUnitArray = bcPlayerUnitArray;
				defBcUnitArray = bcEnemyUnitArray;
				actionIndex = 0;
				battleWaitTime = _TURN_CHANGE_WAIT_TIME;
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_WAIT;
			}
		
			break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._TURN_END_WAIT:
			battleWaitTime = battleWaitTime - Time.deltaTime;
			
			if(battleWaitTime <= 0) {		
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATK_DEF_CHECK;
			}
		break;
		case _SEQ_BATTLE_COLOSSEUM_BATTLE._BATTLE_PHASE_END:
		
			battleWaitTime = battleWaitTime - Time.deltaTime;
			if(battleWaitTime <= 0) {
				// battleEnd moves the outer sequence to _RESULT_WAIT and this machine to _NONE, so
				// it is called once.
				battleEnd();
			}
		break;
		default:
		break;
		}
	}
	
	/// <summary>
	/// Called by name through SendMessage from playerUnitCureEffectStart, so renaming it breaks the
	/// callback. It relies on atkBcUnitArray being the player units, which holds during turn-end
	/// processing.
	/// </summary>
	private void playerUnitLightStart()
	{
		Debug.Log("# playerUnitLightStart ");
		
		foreach(int index in this.autoRecoverPlayerUnitIndexList) {
			atkBcUnitArray[index].UnitScreen.GetComponent<UnitLightAnim>().animStart(1, 3, Util.convertColor(255,255,255,0));
		}
		
		// Clearing here, after the one-second delay, keeps the indices available to the cure
		// effect until the flash has started.
		this.autoRecoverPlayerUnitIndexList.Clear();
	}
	
	/// <summary>
	/// Called by name through SendMessage from enemyUnitCureEffectStart. defBcUnitArray is the
	/// enemy units during turn-end processing.
	/// </summary>
	private void enemyUnitLightStart()
	{
		Debug.Log("# enemyUnitLightStart ");
		
		foreach(int index in this.autoRecoverEnemyUnitIndexList) {
			defBcUnitArray[index].UnitScreen.GetComponent<UnitLightAnim>().animStart(1, 3, Util.convertColor(255,255,255,0));
		}
		
		this.autoRecoverEnemyUnitIndexList.Clear();
	}
	
	/// <summary>
	/// Plays the cure effect on each healed unit, waits one second, then sends the named callback
	/// to the given object. An empty name or a null object skips the callback.
	/// </summary>
	private IEnumerator playerUnitCureEffectStart(GameObject callBackObj = null, string callBackFancName = "")
	{
		Debug.Log("# playerUnitCureEffectStart ");
		
		foreach(int index in autoRecoverPlayerUnitIndexList) {
			atkBcUnitArray[index].UnitCureEffect.GetComponent<EffectWrapper>().Play();
		}
		
		yield return new WaitForSeconds(1);
		if(callBackObj != null && callBackFancName != string.Empty) {
			callBackObj.SendMessage(callBackFancName);	
		}
	}
	
	private IEnumerator enemyUnitCureEffectStart(GameObject callBackObj = null, string callBackFancName = "")
	{
		Debug.Log("# enemyUnitCureEffectStart ");
		
		foreach(int index in autoRecoverEnemyUnitIndexList) {
			defBcUnitArray[index].UnitCureEffect.GetComponent<EffectWrapper>().Play();
		}
		
		yield return new WaitForSeconds(1);
		if(callBackObj != null && callBackFancName != string.Empty) {
			callBackObj.SendMessage(callBackFancName);	
		}
	}
	
	/// <summary>
	/// Returns true only when every unit in the array is in the given state, and true for an empty
	/// array.
	/// </summary>
	private bool unitStateCheck(BcUnit._UNIT_STATE state, BcUnit[] battleUnitArray)
	{
		foreach(BcUnit unit in battleUnitArray) {
			
			if(state != unit.UnitState) {
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Replaces every timing default with the server-supplied config and logs the results.
	/// Setup.Config must be present.
	/// </summary>
	private void setConfig()
	{
		UNIT_ATTACK_PARTICLE_DELAY_TIME 	= colosseumLeagueBattleDetail.Setup.Config.attackParticleDelayTime;
		ATK_EFFECT_MOVE_TIME				= colosseumLeagueBattleDetail.Setup.Config.atkEffectMoveTime;
		UNIT_ATK_START_MOVE_TIME	      	= colosseumLeagueBattleDetail.Setup.Config.unitAtkStartMoveTime;
		UNIT_ATK_END_MOVE_TIME     	  		= colosseumLeagueBattleDetail.Setup.Config.unitAtkEndMoveTime;
		UNIT_ATK_WAIT_TIME     		  		= colosseumLeagueBattleDetail.Setup.Config.unitAtkWaitTime;
		DAMAGE_EFFECT_VIEW_TIME    	  		= colosseumLeagueBattleDetail.Setup.Config.damageEffectViewTime;
		ADD_ATK_COUNTER_TIME		      	= colosseumLeagueBattleDetail.Setup.Config.addAtkCounterTime;
		TURN_END_ACTION_BEFORE_WAIT_TIME 	= colosseumLeagueBattleDetail.Setup.Config.turnEndActionBeforeWaitTime;
		TURN_END_ACTION_WAIT_TIME		  	= colosseumLeagueBattleDetail.Setup.Config.turnEndActionWaitTime;
		BATTLE_END_WAIT_TIME			  	= colosseumLeagueBattleDetail.Setup.Config.battleEndWaitTime;
		SKILL_NAME_FADEIN_TIME			  	= colosseumLeagueBattleDetail.Setup.Config.skillNameFadeinTime;
		SKILL_NAME_FADEOUT_TIME			  	= colosseumLeagueBattleDetail.Setup.Config.skillNameFadeoutTime;
		SKILL_NAME_VIEW_TIME			  	= colosseumLeagueBattleDetail.Setup.Config.skillNameViewTime;
		_ACTION_END_WAIT_TIME		      	= colosseumLeagueBattleDetail.Setup.Config.actionEndWaitTime;
		_TURN_CHANGE_WAIT_TIME		  		= colosseumLeagueBattleDetail.Setup.Config.turnChangeWaitTime;
		TIME_SCALE_FAST				  		= colosseumLeagueBattleDetail.Setup.Config.timeScaleFast;
		
		Debug.Log("===============================================");
		Debug.Log("UNIT_ATTACK_PARTICLE_DELAY_TIME = " + UNIT_ATTACK_PARTICLE_DELAY_TIME);
		Debug.Log("ATK_EFFECT_MOVE_TIME = " + ATK_EFFECT_MOVE_TIME);
		Debug.Log("UNIT_ATK_START_MOVE_TIME = " + UNIT_ATK_START_MOVE_TIME);
		Debug.Log("UNIT_ATK_END_MOVE_TIME = " + UNIT_ATK_END_MOVE_TIME);
		Debug.Log("UNIT_ATK_WAIT_TIME = " + UNIT_ATK_WAIT_TIME);
		Debug.Log("DAMAGE_EFFECT_VIEW_TIME = " + DAMAGE_EFFECT_VIEW_TIME);
		Debug.Log("ADD_ATK_COUNTER_TIME = " + ADD_ATK_COUNTER_TIME);
		Debug.Log("TURN_END_ACTION_BEFORE_WAIT_TIME = " + TURN_END_ACTION_BEFORE_WAIT_TIME);
		Debug.Log("TURN_END_ACTION_WAIT_TIME = " + TURN_END_ACTION_WAIT_TIME);
		Debug.Log("BATTLE_END_WAIT_TIME = " + BATTLE_END_WAIT_TIME);
		Debug.Log("SKILL_NAME_FADEIN_TIME = " + SKILL_NAME_FADEIN_TIME);
		Debug.Log("SKILL_NAME_FADEOUT_TIME = " + SKILL_NAME_FADEOUT_TIME);
		Debug.Log("SKILL_NAME_VIEW_TIME = " + SKILL_NAME_VIEW_TIME);
		Debug.Log("_ACTION_END_WAIT_TIME = " + _ACTION_END_WAIT_TIME);
		Debug.Log("_TURN_CHANGE_WAIT_TIME = " + _TURN_CHANGE_WAIT_TIME);
		Debug.Log("TIME_SCALE_FAST = " + TIME_SCALE_FAST);
		Debug.Log("===============================================");
		
	}
	
	/// <summary>
	/// Caches the info panel children by name, then fills names, win and loss counts, and rank. The
	/// child names must match the prefab exactly, because FindChild returns null otherwise.
	/// </summary>
	private void playerInfoSetUp()
	{
		playerInfoGo = new PLAYER_INFO_GO();
		playerInfoGo.infoParent = playerInfoParent;
		playerInfoGo.userName = playerInfoParent.transform.FindChild("PlayerUserNameLabel").GetComponent<GameStringsFont>();
		playerInfoGo.battleWinsNumLabel = playerInfoParent.transform.FindChild("PlayerBattleWinsNumLabel").GetComponent<UILabel>();
		playerInfoGo.battleLoseNumLabel = playerInfoParent.transform.FindChild("PlayerBattleLoseNumLabel").GetComponent<UILabel>();
		playerInfoGo.battleRankNumLabel = playerInfoParent.transform.FindChild("PlayerBattleRankNumLabel").GetComponent<UILabel>();
		playerInfoGo.battleRankLabel = playerInfoParent.transform.FindChild("PlayerBattleRankLabel").gameObject;
		playerInfoGo.battleOutRangeLabel = playerInfoParent.transform.FindChild("PlayerBattleOutRangeLabel").gameObject;
		playerInfoGo.skillDefParent  = playerInfoParent.transform.FindChild("PlayerSkillDefParent").gameObject;
		playerInfoGo.skillDefTurnText= playerInfoGo.skillDefParent.transform.FindChild("PlayerSkillDefTurnText").GetComponent<UILabel>();
		
		enemyPlayerInfoGo = new PLAYER_INFO_GO();
		enemyPlayerInfoGo.infoParent = enemyInfoParent;
		enemyPlayerInfoGo.userName = enemyInfoParent.transform.FindChild("EnemyUserNameLabel").GetComponent<GameStringsFont>();
		enemyPlayerInfoGo.battleWinsNumLabel = enemyInfoParent.transform.FindChild("EnemyBattleWinsNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.battleLoseNumLabel = enemyInfoParent.transform.FindChild("EnemyBattleLoseNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.battleRankNumLabel = enemyInfoParent.transform.FindChild("EnemyBattleRankNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.battleRankLabel = enemyInfoParent.transform.FindChild("EnemyBattleRankLabel").gameObject;
		enemyPlayerInfoGo.battleOutRangeLabel = enemyInfoParent.transform.FindChild("EnemyBattleOutRangeLabel").gameObject;
		enemyPlayerInfoGo.skillDefParent  = enemyInfoParent.transform.FindChild("EnemySkillDefParent").gameObject;
		enemyPlayerInfoGo.skillDefTurnText= enemyPlayerInfoGo.skillDefParent.transform.FindChild("EnemySkillDefTurnText").GetComponent<UILabel>();
		
		playerInfoGo.userName.text = colosseumLeagueBattleDetail.Setup.Environment.OwnNickName;
		playerInfoGo.battleWinsNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OwnAttackWinCount.ToString();
		playerInfoGo.battleLoseNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OwnAttackLoseCount.ToString();
		
		// Example: a rank of 0 or 100000 shows the out-of-range label, while 12345 is written as
		// "12,345" by the "#,0" format.
		if(colosseumLeagueBattleDetail.Setup.Environment.OwnRank <= 0 || colosseumLeagueBattleDetail.Setup.Environment.OwnRank >= OUTSIDE_THE_RANGE_VALUE) {
			playerInfoGo.battleOutRangeLabel.SetActive(true);
			playerInfoGo.battleRankNumLabel.gameObject.SetActive(false);
			playerInfoGo.battleRankLabel.SetActive(false);
		}
		else {
			playerInfoGo.battleRankNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OwnRank.ToString("#,0");
		}
		
		enemyPlayerInfoGo.userName.text = colosseumLeagueBattleDetail.Setup.Environment.OpponentNickName;
		enemyPlayerInfoGo.battleWinsNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OpponentWinCount.ToString();
		enemyPlayerInfoGo.battleLoseNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OpponentLoseCount.ToString();
		
		if(colosseumLeagueBattleDetail.Setup.Environment.OpponentRank <= 0 || colosseumLeagueBattleDetail.Setup.Environment.OpponentRank >= OUTSIDE_THE_RANGE_VALUE) {
			enemyPlayerInfoGo.battleOutRangeLabel.SetActive(true);
			enemyPlayerInfoGo.battleRankNumLabel.gameObject.SetActive(false);
			enemyPlayerInfoGo.battleRankLabel.SetActive(false);
		}
		else {
			enemyPlayerInfoGo.battleRankNumLabel.text = colosseumLeagueBattleDetail.Setup.Environment.OpponentRank.ToString("#,0");
		}
	}
	
	/// <summary>
	/// Builds one BcUnit per setup monster under the given parent, places it in its X slot, and
	/// gives it its own hit, attribute, charge and cure effect instances. battleUnitArray must
	/// already be sized to setupMonsterArray, and unitPosArray must be at least that long.
	/// </summary>
	private void setBattleUnit(GameObject unitParent, GameObject unitDamageLabelParent, BcUnit[] battleUnitArray, ColosseumLeagueBattleDetailSetupMonster[] setupMonsterArray, float[] unitPosArray, float unitYpos, float defaultScale, float uiParentYpos, string battleColosseumUIParentName)
	{
		for(int i = 0; i < battleUnitArray.Length; i++) {
			
			GameObject bcUnitParentGo = (GameObject)Object.Instantiate(Resources.Load("Quest/BattleColosseum/BattleColosseumUnitParent"));
			bcUnitParentGo.transform.parent = unitParent.transform;
			bcUnitParentGo.transform.localScale = new Vector3(defaultScale, defaultScale, 1f);
			
			GameObject uiParent = (GameObject)Object.Instantiate(Resources.Load(BATTLE_COLOSSEUM_FILE_PATH + battleColosseumUIParentName));
			uiParent.transform.parent = unitParent.transform;
			uiParent.transform.localScale = Vector3.one;
			
			// Damage label anchors are looked up as "Unit1DamageLabelAnim", "Unit2DamageLabelAnim"
			// and so on under the side's label parent, so that parent needs one per unit.
			battleUnitArray[i] = new BcUnit(base.gameObject.GetComponent<BattleColosseumMain>(), bcUnitParentGo, uiParent, unitDamageLabelParent.transform.FindChild("Unit" + (i+1) + "DamageLabelAnim").gameObject, setupMonsterArray[i]);
			battleUnitArray[i].setUnitPosition(new Vector2(unitPosArray[i], unitYpos), new Vector2(unitPosArray[i], uiParentYpos));
			battleUnitArray[i].Obj.SetActive(true);
			battleUnitArray[i].BattleColosseumUIParent.SetActive(true);
			
			// Each unit owns a copy of the hit effect. hitDamage moves the attacker's copy onto
			// the defender and unitDamageEffectDelete hides it again.
			battleUnitArray[i].setUnitDamageEffect((GameObject)Object.Instantiate(enemyHitEffectWhite));
			
			// Attribute picks the unit effect prefab and the tint of the shared charge effect
			// prefab. An attribute outside these five gets neither.
			switch (battleUnitArray[i].Attribute) {
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				battleUnitArray[i].setUnitEffect((GameObject)Object.Instantiate(unitEffectArray[0]));
				battleUnitArray[i].setUnitSkillChargeEffect((GameObject)Object.Instantiate(mySkillActiveDefault), Util.convertColor(66,183,231,255));
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				battleUnitArray[i].setUnitEffect((GameObject)Object.Instantiate(unitEffectArray[1]));
				battleUnitArray[i].setUnitSkillChargeEffect((GameObject)Object.Instantiate(mySkillActiveDefault), Util.convertColor(255,103,103,255));
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				battleUnitArray[i].setUnitEffect((GameObject)Object.Instantiate(unitEffectArray[2]));
				battleUnitArray[i].setUnitSkillChargeEffect((GameObject)Object.Instantiate(mySkillActiveDefault), Util.convertColor(66,231,67,255));
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				battleUnitArray[i].setUnitEffect((GameObject)Object.Instantiate(unitEffectArray[3]));
				battleUnitArray[i].setUnitSkillChargeEffect((GameObject)Object.Instantiate(mySkillActiveDefault), Util.convertColor(231,226,66,255));
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				battleUnitArray[i].setUnitEffect((GameObject)Object.Instantiate(unitEffectArray[4]));
				battleUnitArray[i].setUnitSkillChargeEffect((GameObject)Object.Instantiate(mySkillActiveDefault), Util.convertColor(209,103,255,255));
				break;
			default:
				break;
			}
			
			GameObject cureEffect = (GameObject)Object.Instantiate(singleCureEffect);
			cureEffect.transform.localScale = Vector3.one;
			cureEffect.transform.parent = bcUnitParentGo.transform;
			cureEffect.transform.localPosition = new Vector3(-15f, 30f, -300);
			// The cure effect starts stopped and is played by the cure-effect coroutines at turn
			// end.
			cureEffect.AddComponent<EffectWrapper>().Stop();
			battleUnitArray[i].UnitCureEffect = cureEffect;
		}
	}
	
	/// <summary>
	/// Returns the shared layout array for the side and team size (1 to 5), or an empty array for
	/// any other size. The arrays returned are the fields themselves, not copies.
	/// </summary>
	private float[] getUnitPos(bool isPlayer, int length)
	{
		float[] unitPosXArray = new float[0];
		if(isPlayer) {
			if(length == 5) {
				unitPosXArray = PLAYER_UNIT5_POSX_ARRAY;
			}
			else if(length == 4) {
				unitPosXArray = PLAYER_UNIT4_POSX_ARRAY;
			}
			else if(length == 3) {
				unitPosXArray = PLAYER_UNIT3_POSX_ARRAY;
			}
			else if(length == 2) {
				unitPosXArray = PLAYER_UNIT2_POSX_ARRAY;
			}
			else if(length == 1) {
				unitPosXArray = PLAYER_UNIT1_POSX_ARRAY;
			}
		}
		else {
			if(length == 5) {
				unitPosXArray = ENEMY_UNIT5_POSX_ARRAY;
			}
			else if(length == 4) {
				unitPosXArray = ENEMY_UNIT4_POSX_ARRAY;
			}
			else if(length == 3) {
				unitPosXArray = ENEMY_UNIT3_POSX_ARRAY;
			}
			else if(length == 2) {
				unitPosXArray = ENEMY_UNIT2_POSX_ARRAY;
			}
			else if(length == 1) {
				unitPosXArray = ENEMY_UNIT1_POSX_ARRAY;
			}
		}
		return unitPosXArray;
	}
	
	/// <summary>
	/// Lunges a unit 25 units toward the other side, up for own units and down for opponent units;
	/// the direction comes from UserId, not from _battleAtkPlayer. Example: local Y 60 moves to 85
	/// in UNIT_ATK_START_MOVE_TIME and, if isReverse, back to 60 after UNIT_ATK_WAIT_TIME over
	/// UNIT_ATK_END_MOVE_TIME. Skills pass false and return in _SEQ_SUB_SKILL_EFFECT_END.
	/// </summary>
	private void atkUnitMove(BcUnit bcUnit, _BATTLE_ATK_PLAYER _battleAtkPlayer, bool isReverse = true)
	{	
		float yPos = 0f;
		
		if(firstUserId == bcUnit.UserId) {
			yPos = bcUnit.Obj.transform.localPosition.y + 25f;
		}
		else {
			yPos = bcUnit.Obj.transform.localPosition.y - 25f;
		}
		
		iTween.MoveTo(bcUnit.Obj, iTween.Hash(
			"y", yPos,
			"time", UNIT_ATK_START_MOVE_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo));
			
			
		if(isReverse) {
			// The return target is the Y read now, before the first tween has moved the unit,
			// which is why the unit comes back to its starting point.
			iTween.MoveTo(bcUnit.Obj, iTween.Hash(
				"y", bcUnit.Obj.transform.localPosition.y,
				"time", UNIT_ATK_END_MOVE_TIME,
				"delay", UNIT_ATK_WAIT_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// After UNIT_ATTACK_PARTICLE_DELAY_TIME, spawns the attacker's attribute effect 0.05 world
	/// units toward the enemy and flies it through a raised midpoint onto the target. num is the
	/// target's position in the loop and keeps the sound to one play per attack.
	/// </summary>
	private IEnumerator unitAttackParticle(BcUnit bcunit, GameObject enemyUnitObj, _BATTLE_ATK_PLAYER _battleAtkPlayer, int num)
	{
		yield return new WaitForSeconds(UNIT_ATTACK_PARTICLE_DELAY_TIME);
		
		float effectInitYpos = 0f;
		
		if(_battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
			effectInitYpos = bcunit.Obj.transform.position.y + 0.05f;
		}
		else {
			effectInitYpos = bcunit.Obj.transform.position.y - 0.05f;
		}
		
		GameObject effect = null;
		switch(bcunit.Attribute) {
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				effect = (GameObject)Instantiate(
					atkAttributeEffectArray[0], new Vector3(bcunit.Obj.transform.position.x, effectInitYpos, 0), Quaternion.identity);
				
				// 1キャラの攻撃発生後にエフェクトを発生させるため、
				// 攻撃対象キャラの数に応じて、エフェクト生成ループが複数回呼ばれる
				// その際複数回発生しない様にするため、処理を変更
				if(num == 0) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_FIRE, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				effect = (GameObject)Instantiate(
					atkAttributeEffectArray[1], new Vector3(bcunit.Obj.transform.position.x, effectInitYpos, 0), Quaternion.identity);
				
				// 1キャラの攻撃発生後にエフェクトを発生させるため、
				// 攻撃対象キャラの数に応じて、エフェクト生成ループが複数回呼ばれる
				// その際複数回発生しない様にするため、処理を変更
				if(num == 0) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_WATER, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				effect = (GameObject)Instantiate(
					atkAttributeEffectArray[2], new Vector3(bcunit.Obj.transform.position.x, effectInitYpos, 0), Quaternion.identity);
				
				// 1キャラの攻撃発生後にエフェクトを発生させるため、
				// 攻撃対象キャラの数に応じて、エフェクト生成ループが複数回呼ばれる
				// その際複数回発生しない様にするため、処理を変更
				if(num == 0) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_THUNDER, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				effect = (GameObject)Instantiate(
					atkAttributeEffectArray[3], new Vector3(bcunit.Obj.transform.position.x, effectInitYpos, 0), Quaternion.identity);
				
				// 1キャラの攻撃発生後にエフェクトを発生させるため、
				// 攻撃対象キャラの数に応じて、エフェクト生成ループが複数回呼ばれる
				// その際複数回発生しない様にするため、処理を変更
				if(num == 0) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_LIGHT, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				effect = (GameObject)Instantiate(
					atkAttributeEffectArray[4], new Vector3(bcunit.Obj.transform.position.x, effectInitYpos, 0), Quaternion.identity);
				
				// 1キャラの攻撃発生後にエフェクトを発生させるため、
				// 攻撃対象キャラの数に応じて、エフェクト生成ループが複数回呼ばれる
				// その際複数回発生しない様にするため、処理を変更
				if(num == 0) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_DARK, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				break;
		}
		
		// 破棄時間は移動時間と揃えておく
		effect.GetComponent<DestroyTime>().Time = ATK_EFFECT_MOVE_TIME + UNIT_ATTACK_PARTICLE_DELAY_TIME;
		
		// Example: effect start (0, -0.25) and target (0.6, 0.4) give a midpoint of (0.3, 0.075),
		// lifted to 0.125, so the path arcs slightly before reaching the target.
		float midpointX = (bcunit.Obj.transform.position.x + enemyUnitObj.transform.position.x)/2f;
		float midpointY = (effectInitYpos + enemyUnitObj.transform.position.y)/2f;
		Vector3[] movepath = new Vector3[2];
		movepath[0].Set(midpointX, midpointY + 0.05f, 0f);
		movepath[1].Set(enemyUnitObj.transform.position.x, enemyUnitObj.transform.position.y, 0f);
		
		iTween.MoveTo(effect, iTween.Hash(
			"path", movepath,
			"time", ATK_EFFECT_MOVE_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Any non-empty AutoSkills array counts as a barrier here. Which effect it is gets checked
	/// later in _DEFENSE_BARRIER.
	/// </summary>
	private bool isAutoBarrier(ColosseumLeagueBattleDetailTurnActionAutoSkill[] autoSkills)
	{
		if(autoSkills != null && autoSkills.Length > 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// After waitTime, plays the hit sound for the target's Attr (critical, normal, or anything
	/// else as weak), shows the hit effect on the defender, and sets the defender's HP display from
	/// the target record. It then returns the attacker to NORMAL, which is what _ATTACK_WAIT waits
	/// for.
	/// </summary>
	private IEnumerator hitDamage(BcUnit atkBcUnit, BcUnit defBcUnit, ColosseumLeagueBattleDetailTurnTarget targetData, float waitTime = 0f)
	{
		yield return new WaitForSeconds(waitTime);
		
		if(targetData.Attr == (int)ColosseumLeagueBattleDetailTurnTarget.ATTR.CRITICAL) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_CRITICAL, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		}else if(targetData.Attr == (int)ColosseumLeagueBattleDetailTurnTarget.ATTR.NORMAL){
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._PLAYER__NOMAL_ATTACK_1, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		}else{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_WEAK, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		}
		
		atkBcUnit.UnitDamageEffect.transform.position = defBcUnit.Obj.transform.position;
		atkBcUnit.UnitDamageEffect.SetActive(true);
		// Example: HpBefore 500, HpAfter 320, MaxHp 800 set the gauge to 0.4 at once, while the
		// label starts at "500" with CountHp 500 and TargetHp 320 for the unit to count down.
		defBcUnit.HpGauge.fillAmount = (float)targetData.HpAfter / (float)defBcUnit.MaxHp;
		defBcUnit.Damage = targetData.Param;
		defBcUnit.DamageCountup = 0f;
		defBcUnit.damageFontChage((ColosseumLeagueBattleDetailTurnTarget.ATTR)targetData.Attr);
		defBcUnit.CountHp = targetData.HpBefore;
		defBcUnit.HpNumLabel.text = targetData.HpBefore.ToString();
		defBcUnit.TargetHp = targetData.HpAfter;
		
		// HP that went down switches the HP label to the damage font, which unitEndStatus and
		// resurrectionUiUpdate later switch back.
		if(targetData.HpAfter < targetData.HpBefore) {
			
			defBcUnit.HpNumLabel.font = playerHpDamageFont;
		}
		unitDeadCheck(targetData.HpAfter, defBcUnit);
		
		atkBcUnit.UnitState = BcUnit._UNIT_STATE._UNIT_STATE_NORMAL;
		StartCoroutine(unitDamageEffectDelete(atkBcUnit));
		
		//キャラ揺らす
		int[] countArray = new int[3]{10, 12, 14};
		// Random.Range with int bounds excludes the upper bound, so this picks index 0, 1 or 2.
		defBcUnit.ShakeCount = countArray[Random.Range(0, 3)];
		
		//キャラ赤く光らせる
		defBcUnit.UnitDamageScreen.GetComponent<UISprite>().color = Util.convertColor(255, 0, 0, 80);
		defBcUnit.UnitDamageScreen.SetActive(true);
	}
		
	/// <summary>
	/// Hides the attacker's hit effect DAMAGE_EFFECT_VIEW_TIME after the hit.
	/// </summary>
	private IEnumerator unitDamageEffectDelete(BcUnit atkBcUnit)
	{
		yield return new WaitForSeconds(DAMAGE_EFFECT_VIEW_TIME);
		atkBcUnit.UnitDamageEffect.SetActive(false);
	}
	
	/// <summary>
	/// Picks the banner text, fixed for some effects and the master-data name cut before "Lv" for
	/// others. It then slides the banner in on the side whose userId matches, slides it back out
	/// after SKILL_NAME_VIEW_TIME, and plays the banner sound on entry and again after the view
	/// time. A userId that matches neither side shows no banner but still plays the sounds.
	/// </summary>
	private void initAutoSkillStartEffect(int userId, masterDataManager.AUTO_SKILL_EFFECT autoSkillEffect, string autoSkillName = "", int autoSkillId = 0)
	{
		
		string skillName = string.Empty;
		
		if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_DAMAGE_DEFENSE) {
			skillName = "オートバリア";
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ADD_ATTACK) {
			skillName = getStringSubstring(autoSkillName, "Lv");
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_COUNTER) {
			skillName = "カウンター攻撃";
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_RECOVER_EGG) {
			skillName = "HP自動回復";
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_BOSS_KILLER) {
			skillName = "ロイヤルキラー";
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD) {
			skillName = "ギガントバリア";
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MIN_POWER) {
			skillName = getStringSubstring(autoSkillName, "Lv");
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAX_POWER) {
			skillName = getStringSubstring(autoSkillName, "Lv");
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_REVIVAL) {
			skillName = "リザレクション";
		}
		else {
			skillName = getStringSubstring(autoSkillName, "Lv");
		}
		
		if(userId == firstUserId) {
			autoSkillNameLabel.text = skillName;
			
			Util.SetLocalX(this.autoSkillStartParent.transform.transform, -250f);
			autoSkillStartParent.SetActive(true);
			iTween.MoveTo(autoSkillStartParent, iTween.Hash(
				"x", -101f,
				"time", SKILL_NAME_FADEIN_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutExpo));
			iTween.MoveTo(autoSkillStartParent, iTween.Hash(
				"x", -250f,
				"time", SKILL_NAME_FADEOUT_TIME,
				"delay", SKILL_NAME_VIEW_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
				
			// With the defaults the banner is fully in after 0.4 s, starts leaving at 1.3 s, is
			// back by 1.4 s, and is hidden at 1.5 s.
			StartCoroutine(itweenAnimeStop(SKILL_NAME_VIEW_TIME + 0.2f, autoSkillStartParent));
		}
		else if(userId == postUserId) {
			enemyAutoSkillNameLabel.text = skillName;
			
			Util.SetLocalX(enemyAutoSkillStartParent.transform, 250f);
			enemyAutoSkillStartParent.SetActive(true);
			iTween.MoveTo(enemyAutoSkillStartParent, iTween.Hash(
				"x", 101f,
				"time", SKILL_NAME_FADEIN_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutExpo));
			iTween.MoveTo(enemyAutoSkillStartParent, iTween.Hash(
				"x", 250f,
				"time", SKILL_NAME_FADEOUT_TIME,
				"delay", SKILL_NAME_VIEW_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
				
			StartCoroutine(itweenAnimeStop(SKILL_NAME_VIEW_TIME + 0.2f, enemyAutoSkillStartParent));
		}
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		StartCoroutine(delaySoundSE(SKILL_NAME_VIEW_TIME, GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN));
	}
	
	/// <summary>
	/// Stops any tween still running on the object and hides it once _delay seconds have passed.
	/// </summary>
	private IEnumerator itweenAnimeStop(float _delay, GameObject _obj){		
		
		yield return new WaitForSeconds(_delay);
		
		iTween.Stop(_obj);
		_obj.SetActive(false);
	}
	
	/// <summary>
	/// Starts the given BGM after a delay in seconds.
	/// </summary>
	private IEnumerator delaySoundBgm(float time, GameSoundManager._SOUND_BGM _bgm) {
		yield return new WaitForSeconds( time );
		GameSoundManager.Instance.playBGM(_bgm);
	}
	
	
	/// <summary>
	/// Plays a sound effect after _time seconds unless isSeStop is true at that moment. The flag is
	/// a field, so the value passed by the most recent call decides for every sound still pending.
	/// </summary>
	private IEnumerator delaySoundSE(float _time, GameSoundManager._SOUND_SE _type, bool _isSeStop = false) {
		isSeStop = _isSeStop;
		yield return new WaitForSeconds(_time);
		if(isSeStop == false) {
			GameSoundManager.Instance.playSE(_type, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		}
	}
	
	/// <summary>
	/// Returns the text before the first occurrence of _val. If _val is missing or sits at index 0,
	/// the whole string is returned. Example: "BoostLv3" becomes "Boost".
	/// </summary>
	private string getStringSubstring(string _base, string _val)
	{
		string skillName = _base;
		int endIndex = _base.IndexOf(_val);
		if( endIndex > 0)
		{				
			skillName = _base.Substring(0, endIndex);
		}
		
		return skillName;
	}
	
	private void skillEffectAnim(BcUnit atkBcUnit, BcUnit[] defBcUnitArray, int attackEffectId, int actionSkillId)
	{
		if(atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length > 0) {
			int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[0].MonsterIndex;
			
			if(targetMonsterIndex < defBcUnitArray.Length) {
				
			}
		}
	}
	
	/// <summary>
	/// Runs one step of the action-skill presentation per call: dim the screen with the mask, show
	/// the skill name, play the loaded effect, then restore everything. At the end it sets the
	/// battle state to _ATTACK_ACTION_SKILL_EFFECT. It is called every frame from
	/// _ATTACK_ACTION_SKILL_ANIM while that state lasts, and skillEffectAnimWaitTime counts down at
	/// the bottom of each call.
	/// </summary>
	private void skillEffectAnim(BcUnit atkBcUnit, BcUnit[] defBcUnitArray, int attackEffectId, ColosseumLeagueBattleDetailTurnAction actionData)
	{
		
		switch(this.mSubSeqSkillAnim) {

		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_INIT:

			
			skillMask.GetComponent<UITexture>().alpha = 0f;
			skillMask.gameObject.SetActive(true);
			
			
			// Charge effects on both sides are stopped for the skill; atkActionSkillPlayEffect
			// turns the ready ones back on afterwards.
			skillChargeEffectStop(this.atkBcUnitArray);
			skillChargeEffectStop(defBcUnitArray);
			
			Util.SetLocalZ(atkBcUnit.Obj.transform, -12f);
			// isReverse is false, so the unit stays forward until _SEQ_SUB_SKILL_EFFECT_END moves
			// it back to InitPosition.y.
			this.atkUnitMove(atkBcUnit, this.battleAtkPlayer, false);
			
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_START, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
			
			if(attackEffectId > 0) {
				
				string atkSkillEffectFileName = string.Empty;
				
				// The effect file name depends on the skill. The majin attack uses the action's
				// secondEffectFlg, and any other skill passes false for the own side and true for
				// the opponent. A unit matching neither user id gets an empty name and no effect
				// is loaded.
				if(atkBcUnit.ActionSkillData.Effect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_MAJIN_ATTACK) {
					
					atkSkillEffectFileName = SkillManager.getSkillEffectFileName(attackEffectId, actionData.SkillId, actionData.secondEffectFlg);
					
				}
				else {

					if(this.firstUserId == atkBcUnit.UserId) {
						
						atkSkillEffectFileName = SkillManager.getSkillEffectFileName(attackEffectId, actionData.SkillId, false);
					}
					else if(this.postUserId == atkBcUnit.UserId) {
						
						atkSkillEffectFileName = SkillManager.getSkillEffectFileName(attackEffectId, actionData.SkillId, true);
					}
				}
				
				if(atkSkillEffectFileName.Length > 0) {
					// The load callback keeps the instance inactive on the unit and moves on to
					// _SEQ_SUB_SKILL_ANIM_1. Until then the sequence sits in the load state, which
					// does nothing.
					StartCoroutine(AssetManager.St_LoadGameObjectAsync(SKILL_EFFECT_FILE_PATH + "_NEW/" + atkSkillEffectFileName, atkSkillEffectFileName, (obj) =>
					{
						atkBcUnit.UnitAtkSkillEffect = (GameObject)GameObject.Instantiate(obj);
						if(atkBcUnit.UnitAtkSkillEffect != null) {
							atkBcUnit.UnitAtkSkillEffect.SetActive(false);
						}
						this.mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
					}));
					this.mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_LOAD_EFFECT_ANIME;
				}
				else {
					this.mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
				}
			}
			else {
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
			}
		break;
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_LOAD_EFFECT_ANIME:
		break;
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1:

			// Fades the mask in at 2 alpha per second and clamps it at 0.7. At 60 fps that takes
			// about 21 frames (0.35 s).
			if(skillMask.alpha <= 0.7f) {
				skillMask.alpha += Time.deltaTime * 2;
			}
			else {
				skillMask.GetComponent<UITexture>().alpha = 0.7f;
				
				// Raises the unit's particle emission to 150 for the skill;
				// _SEQ_SUB_SKILL_EFFECT_END sets it back to 10.
				atkBcUnit.UnitEffect.SetActive(true);
				atkBcUnit.UnitEffect.particleSystem.emissionRate = 150;
				
				// Starts the 0.3 s wait counted down at the end of this method and checked by
				// _SEQ_SUB_SKILL_ANIM_2.
				skillEffectAnimWaitTime = 0.3f;
				
				// The name animation matching the acting unit's side shows the skill name; the
				// same object plays "anim1" in the end step.
				if(firstUserId == atkBcUnit.UserId) {
					atkColosseumSkillNameAnimation.SetActive(true);
					atkColosseumSkillNameAnimation.animation.Play("anim0");
					atkColosseumSkillNameAnimation.transform.FindChild("Font").GetComponent<UILabel>().text = atkBcUnit.ActionSkillData.SkillName;
				}
				else if(postUserId == atkBcUnit.UserId) {
					defColosseumSkillNameAnimation.SetActive(true);
					defColosseumSkillNameAnimation.animation.Play("anim0");
					defColosseumSkillNameAnimation.transform.FindChild("Font").GetComponent<UILabel>().text = atkBcUnit.ActionSkillData.SkillName;
				}
				
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_2;	
			}
		break;
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_2:
			
			// 背景黒味を消す時間
			if(skillEffectAnimWaitTime <= 0.0f) {
				
				atkBcUnit.UnitEffect.particleSystem.Stop();
				skillEffectAnimWaitTime = 0.2f;
				
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START;
			}
		break;
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START:
			
			// 背景黒味が消えきるまでの少し待つ時間
			if(skillEffectAnimWaitTime <= 0.0f) {
				
				atkBcUnit.UnitThumTex.GetComponent<UITexture>().alpha = 1f;
				
				skillMask.alpha = 0f;
				skillMask.gameObject.SetActive(false);
				
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_START;
			}
		break;
		
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_START:
		
			// With no effect id there is nothing to play, so the sequence goes straight to the end
			// step.
			if(attackEffectId > 0) {
				
				if(atkBcUnit.UnitAtkSkillEffect.GetComponent<TortadorParticle_Parent>() != null) {
					atkBcUnit.UnitAtkSkillEffect.GetComponent<TortadorParticle_Parent>().Activate = true;
				}
				atkBcUnit.UnitAtkSkillEffect.SetActive(true);
				
				// エフェクトの座標位置修正
				SkillEffectPosChange maskEffectPosChange = atkBcUnit.UnitAtkSkillEffect.GetComponent<SkillEffectPosChange>();
				if(this.firstUserId == atkBcUnit.UserId) {
					maskEffectPosChange.battleColosseumPos(true);
					Util.SetY(atkBcUnit.UnitAtkSkillEffect.transform, (atkBcUnit.UnitAtkSkillEffect.transform.position.y - this.skillEffectPosYCorrectionValue));
				}
				else {
					maskEffectPosChange.battleColosseumPos(false);
					Util.SetY(atkBcUnit.UnitAtkSkillEffect.transform, (atkBcUnit.UnitAtkSkillEffect.transform.position.y + this.skillEffectPosYCorrectionValue));
				}
				
				// Single-target skills move the effect horizontally onto the first target; other
				// target kinds keep the X set by battleColosseumPos.
				if(atkBcUnit.ActionSkillData.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_SINGLE_ENEMY && atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length > 0) {
					int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[0].MonsterIndex;
					
					if(targetMonsterIndex < defBcUnitArray.Length) {
						Util.SetX(atkBcUnit.UnitAtkSkillEffect.transform, defBcUnitArray[targetMonsterIndex].Obj.transform.position.x);
					}
				}
				
				// The majin attack's second effect has its own sound. Other skills use the sound
				// resolved by SkillManager, and none plays when it resolves to _SOUND_SE_NONE.
				if(atkBcUnit.ActionSkillData.Effect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_MAJIN_ATTACK && actionData.secondEffectFlg == true) {
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_195, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				}
				else {
					atkBcUnit.UnitSkillEffectSe = SkillManager.setUnitSkillSe(actionData.SkillId, atkBcUnit.ActionSkillData.SoundEffect);
					if(atkBcUnit.UnitSkillEffectSe != GameSoundManager._SOUND_SE._SOUND_SE_NONE) {
						GameSoundManager.Instance.playSE(atkBcUnit.UnitSkillEffectSe, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
					}
				}
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_WAIT;
			}
			else {
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END;
			}
		
		break;
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_WAIT:
			
			// Ends when the effect reports it has finished. A touch before then stops normal sound
			// effects and destroys the effect at once.
			if(BattleSkillFXManager.GetInstance().IsFXEnd(atkBcUnit.UnitAtkSkillEffect.GetComponent<BattleSkillFXItem>())) {
				mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END;
			}
			
			// タッチイベントが発生している場合はスキル
			if(touchStart.X != TOUCH_NONE && touchStart.Y != TOUCH_NONE) {
				if(!BattleSkillFXManager.GetInstance().IsFXEnd(atkBcUnit.UnitAtkSkillEffect.GetComponent<BattleSkillFXItem>())) {
					
					GameSoundManager.Instance.stopNormalAllSE();
					Object.Destroy(atkBcUnit.UnitAtkSkillEffect);
					mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END;
				}
			}
			
		break;
		
		case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END:
		
			// At sped-up playback, sound effects still playing are cut off when the skill ends.
			if(playSpeed != _PLAY_SPEED._NOMAL) {
				GameSoundManager.Instance.stopNormalAllSE();
			}
			
			if(firstUserId == atkBcUnit.UserId) {
				atkColosseumSkillNameAnimation.animation.Play("anim1");
			}
			else if(postUserId == atkBcUnit.UserId) {
				defColosseumSkillNameAnimation.animation.Play("anim1");
			}
			
			// Returns the unit to its setup Y; atkUnitMove left it forward for the skill.
			iTween.MoveTo(atkBcUnit.Obj, iTween.Hash(
				"y", atkBcUnit.InitPosition.y,
				"time", UNIT_ATK_END_MOVE_TIME,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
				
			skillMask.gameObject.SetActive(false);
			
			atkBcUnit.UnitEffect.SetActive(false);
			atkBcUnit.UnitEffect.particleSystem.emissionRate = 10;
			
			atkBcUnit.EmptyFrame.SetActive(false);
			
			Util.SetLocalZ(atkBcUnit.Obj.transform, 0f);
			
			atkBcUnit.UnitThumTex.GetComponent<UITexture>().alpha = 1f;
			
			// Removes the effect instance 3 seconds later.
			if(atkBcUnit.UnitAtkSkillEffect != null && atkBcUnit.UnitAtkSkillEffect != null) {
				Destroy(atkBcUnit.UnitAtkSkillEffect, 3);
			}
			
			mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
			
			// Hands control to the effect-resolution state. mSubSeqSkillAnim is left at
			// _SEQ_SUB_SKILL_NONE until the next skill sets _SEQ_SUB_SKILL_INIT.
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_EFFECT;
			
		break;
		
		default:
		break;
		}
		
		
		if(skillEffectAnimWaitTime > 0.0f) {
			skillEffectAnimWaitTime -= Time.deltaTime;
		}
		
	}
	
	/// <summary>
	/// Stops, clears and hides the charge effect of every unit whose effect is active.
	/// </summary>
	public void skillChargeEffectStop(BcUnit[] bcUnitArray)
	{
		foreach(BcUnit bcunit in bcUnitArray) {
			
			if(bcunit.UnitSkillChargeEffect.activeSelf) {
				bcunit.UnitSkillChargeEffect.transform.particleSystem.Stop(true);
				bcunit.UnitSkillChargeEffect.transform.particleSystem.Clear();
				bcunit.UnitSkillChargeEffect.SetActive(false);
				
			}
		}
	}
	
	/// <summary>
	/// Reads each unit's remaining skill turns from its label. A unit at 0 or below that has an
	/// action skill is skill-ready: dead units, or units whose release or sacrifice is spent, get
	/// the charge effect hidden, while the rest show it, the ready background and the invocation
	/// label. The labels must hold integers for int.Parse to succeed.
	/// </summary>
	public void skillChargeEffectStart(BcUnit[] bcUnitArray)
	{
		foreach(BcUnit bcunit in bcUnitArray) {
	
			int skillTurn = int.Parse(bcunit.SkillTurnNum.text);
			
			if(skillTurn <= 0 && bcunit.ActionSkillId > 0) {
				
				if(bcunit.IsReleaseUsed || bcunit.IsSacrificeUsed || int.Parse(bcunit.HpNumLabel.text) <= 0) { //解き放つ or 捨て身使用済み
					bcunit.UnitSkillChargeEffect.SetActive(false);
				}
				else {
					if(bcunit.UnitSkillChargeEffect.activeSelf == false) {
						bcunit.UnitSkillChargeEffect.SetActive(true);
					}
					if(firstUserId == bcunit.UserId) {
						bcunit.SkillTurnBG.spriteName = "battlecolosseum_window2_2";
					}
					else if(postUserId == bcunit.UserId) {
						bcunit.SkillTurnBG.spriteName = "battlecolosseum_window4_2";
					}
					
					bcunit.SkillTurnNum.gameObject.SetActive(false);
					bcunit.SkillTurnNumLabel.gameObject.SetActive(false);
					bcunit.SkillInvocationLabelParent.SetActive(true);
					bcunit.SkillInvocationLabelParent.animation.Stop();
					bcunit.SkillInvocationLabelParent.animation.Play();
					// The charge sound plays once per charge: it is cleared here and set again by
					// atkActionSkillPlayEffect after the skill is used.
					if(bcunit.SetSkillChargeSe) {
						bcunit.SetSkillChargeSe = false;
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_SKILL_CHARGE, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resolves a finished action-skill animation. The parameters hide the fields of the same name,
	/// so with a magic counter the swapped arrays are used throughout. It resets the acting unit's
	/// counter to its maximum, refreshes charge effects on both sides, then applies the skill
	/// effect and picks the next state and wait.
	/// </summary>
	private void atkActionSkillPlayEffect(BcUnit[] atkBcUnitArray, BcUnit[] defBcUnitArray)
	{	
		monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
		
		if(firstUserId == atkBcUnitArray[monsterIndex].UserId) {
			atkBcUnitArray[monsterIndex].SkillTurnBG.spriteName = "battlecolosseum_window2_1";
		}
		else if(postUserId == atkBcUnitArray[monsterIndex].UserId) {
			atkBcUnitArray[monsterIndex].SkillTurnBG.spriteName = "battlecolosseum_window4_1";
		}
		
		atkBcUnitArray[monsterIndex].SkillTurnNum.gameObject.SetActive(true);
		atkBcUnitArray[monsterIndex].SkillTurnNum.text = atkBcUnitArray[monsterIndex].SkillMaxTurnNum.ToString();
		atkBcUnitArray[monsterIndex].SkillTurnNumLabel.gameObject.SetActive(true);
		atkBcUnitArray[monsterIndex].SkillInvocationLabelParent.SetActive(false);
		atkBcUnitArray[monsterIndex].SkillInvocationLabelParent.animation.Stop();
		// Both sides are refreshed before the acting unit's own charge effect is stopped just
		// below, so that unit ends up without one even though the refresh ran first.
		skillChargeEffectStart(bcPlayerUnitArray);
		skillChargeEffectStart(bcEnemyUnitArray);
		atkBcUnitArray[monsterIndex].UnitSkillChargeEffect.transform.particleSystem.Stop(true);
		atkBcUnitArray[monsterIndex].UnitSkillChargeEffect.transform.particleSystem.Clear();
		atkBcUnitArray[monsterIndex].UnitSkillChargeEffect.SetActive(false);
		atkBcUnitArray[monsterIndex].SetSkillChargeSe = true;
		
		//通常攻撃
		if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect 
			== (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_DAMAGE
			|| atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect
			== (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_MAJIN_ATTACK) {
			
			atkBcUnitArray[monsterIndex].UnitState = BcUnit._UNIT_STATE._UNIT_STATE_ATTACK;
			
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				// Damage skills with auto skills on the action go through the barrier state. With
				// a magic counter the hit is reversed (_COUNTER); otherwise the type stays _NOMAL.
				if(isAutoBarrier(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills)) {
					
					if(this.isMagicCounter) {
						barrierAtkType = _BARRIER_ATK_TYPE._COUNTER;
					}
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER;
					nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
				}
				else {
					
					// Skill hits land after the flight time only, without the particle delay that
					// normal attacks add.
					StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex], atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i], ATK_EFFECT_MOVE_TIME));
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
				}
			}
			
			battleWaitTime = 1.0f;
		}
		//回復スキル
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_HP_RECOVER) {
			
			// Heal targets are indexed in the acting side's array and their HP jumps straight to
			// HpAfter.
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				ColosseumLeagueBattleDetailTurnTarget target = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i];
				int targetMonsterIndex = target.MonsterIndex;
				
				recoverLabelUpdate(atkBcUnitArray[targetMonsterIndex], target.Param, target.HpAfter);
			}
			
			battleWaitTime = 1.0f;
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
		// ドレイン攻撃
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_ATTACK_RECOVER) {
			
			atkBcUnitArray[monsterIndex].UnitState = BcUnit._UNIT_STATE._UNIT_STATE_ATTACK;
			
			// Drain hits go through drainAction, which damages opponent targets and heals own
			// targets.
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				if(isAutoBarrier(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills)) {
					
					barrierAtkType = _BARRIER_ATK_TYPE._DRAIN;
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER;
					nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
				}
				else {
					drainAction(atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i]);
					
					battleWaitTime = 1.0f;
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
				}
			}
		}
		//ガードスキル
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_DEFENCE) {
			
			// Shows the guard panel for the acting side with ActionSkillEffectiveTime turns left;
			// _ACTION_END and _TURN_END count it down.
			if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
				
				playerData.defUpTurnNum = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime;
				playerInfoGo.skillDefTurnText.text = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime.ToString();
				buttonFadeinAnim(playerInfoGo.skillDefParent);
				
			}
			else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
				enemyPlayerData.defUpTurnNum = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime;
				enemyPlayerInfoGo.skillDefTurnText.text = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime.ToString();
				buttonFadeinAnim(enemyPlayerInfoGo.skillDefParent);
			}
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
		//スキルチャージターン短縮
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect 
			== (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_PLAYER_UNIT_CHARGE) {
			
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				// Writes each target's remaining skill turns straight from RestTurnAfter.
				atkBcUnitArray[targetMonsterIndex].SkillTurnNum.text = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].RestTurnAfter.ToString();
			}
			
			battleWaitTime = 0f;
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
		//全体攻撃回数たし
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_ALL_ATTACK) {
			
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				// Shows the all-attack icon on each target and stores how many turns it lasts.
				atkBcUnitArray[targetMonsterIndex].SkillAllIcon.SetActive(true);
				atkBcUnitArray[targetMonsterIndex].setSkillIconPosition();
				atkBcUnitArray[targetMonsterIndex].ActionSkillAllAttackTurn = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime;
			}
			
			battleWaitTime = 0f;
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
		//パワーアップ解き放つ捨て身
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect 
			== (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_ENHANCE_ATTRIBUTE
			|| atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_SACRIFICE
			|| atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_POWER_RELEASE
			|| atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_BERSERK) {
			
			// Each buffed target gets a sword effect that appears 0.15 s after the previous one.
			// Example: 3 targets appear at 0, 0.15 and 0.30 s, spanTime ends at 0.45, and the wait
			// is 1.95 s. unitSkillSword keeps only the last instance.
			float spanTime = 0f;
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				unitSkillSword = (GameObject)Object.Instantiate(Resources.Load("Quest/SkillEffect/UnitSkillSword"));
				unitSkillSword.transform.parent = atkBcUnitArray[targetMonsterIndex].Obj.transform;
				unitSkillSword.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
				unitSkillSword.transform.localPosition = Vector3.zero;
				
				unitSkillSword.SetActive(false);
				
				StartCoroutine(setActiveDelay(spanTime, unitSkillSword, true));
				
				if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_ENHANCE_ATTRIBUTE) {
					atkBcUnitArray[targetMonsterIndex].SkillAtkIcon.SetActive(true);
					atkBcUnitArray[targetMonsterIndex].ActionParamUpTurn = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime;
				}
				else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_SACRIFICE) {
					//自分だけにアイコン表示
					atkBcUnitArray[targetMonsterIndex].SkillSacrificeIcon.SetActive(true);
					// Sacrifice spends the acting unit: its HP display drops to 0 and it is shown
					// as defeated, while the target keeps the power-up.
					atkBcUnitArray[targetMonsterIndex].IsSacrificePowerUp = true;
					atkBcUnitArray[monsterIndex].IsSacrificeUsed = true;
					atkBcUnitArray[monsterIndex].HpNumLabel.text = "0";
					atkBcUnitArray[monsterIndex].HpGauge.fillAmount = 0;
					unitDeadCheck(0, atkBcUnitArray[monsterIndex]);
				}
				else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_POWER_RELEASE) {
					// Release marks the acting unit as used, which keeps its charge effect hidden,
					// and buffs the target for MaxTurn turns.
					atkBcUnitArray[monsterIndex].IsReleaseUsed = true;
					atkBcUnitArray[targetMonsterIndex].SkillAtkIcon.SetActive(true);
					atkBcUnitArray[targetMonsterIndex].ActionSkillReleaseTurn = colosseumLeagueBattleDetail.Setup.Environment.MaxTurn;
				}
				else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_BERSERK) {
					atkBcUnitArray[targetMonsterIndex].SkillBerserkIcon.SetActive(true);
					// A berserk duration of 0 or less lasts MaxTurn turns.
					if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime <= 0) {
						atkBcUnitArray[targetMonsterIndex].ActionSkillBerserkTurn = colosseumLeagueBattleDetail.Setup.Environment.MaxTurn;
					}
					else {
						atkBcUnitArray[targetMonsterIndex].ActionSkillBerserkTurn = atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffectiveTime;
					}
				}
				atkBcUnitArray[targetMonsterIndex].setSkillIconPosition();
				
				spanTime = spanTime + 0.15f;
			}
			
			battleWaitTime = 1.5f + spanTime;
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
		// 爆撃拳
		else if(atkBattleDetailTurnUnit.Actions[actionIndex].ActionSkillEffect == (int)masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_BAKURETUKEN) {
			
			// The bullet sequence takes over; it leads to _ATTACK_ACTION_SKILL_WAIT with whatever
			// battleWaitTime is left.
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_BAKURETUKEN;
		}
		else {
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_WAIT;
		}
	}
	
	/// <summary>
	/// Plays one bullet per target in turn and returns true only on the frame after the last one,
	/// resetting itself to _EFFECT_INIT for the next use. The template is loaded only the first
	/// time and cached in thunderBulletGo. One clone is made per frame, and each bullet's hit lands
	/// as soon as its effect ends.
	/// </summary>
	private bool bakuretuken(int actionMonsterIndex)
	{
		bool retval = false;
		
		switch(seqBakuretuken)
		{
		case _SEQ_BAKURETUKEN._EFFECT_INIT:
			
			atkCount = 0;
			createObjCount = 0;
			effectTargetIndex = 0;
			retval = false;
			
			// Sized to the action's targets; one clone per target is made in _EFFECT_CREATE.
			thunderBulletGoArray = new GameObject[atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length];
			
			if(thunderBulletGo == null) {
				StartCoroutine(AssetManager.St_LoadGameObjectAsync(SKILL_EFFECT_EXCEP_FILE_PATH + "ThunderBullet", "ThunderBullet", (obj) =>
				{
					thunderBulletGo = (GameObject)GameObject.Instantiate(obj);
					if(thunderBulletGo != null) {
						thunderBulletGo.SetActive(false);
					}
					seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_CREATE;
				}));
				seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_LOAD;
			}
			else {
				seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_CREATE;
			}
		break;
		
		case _SEQ_BAKURETUKEN._EFFECT_CREATE:
			
			// Once every clone exists, playback starts with the first target.
			if(createObjCount >= thunderBulletGoArray.Length) {
				seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_PLAY;
				break;
			}
			
			thunderBulletGoArray[createObjCount] = (GameObject)Object.Instantiate(thunderBulletGo);
			if(thunderBulletGoArray[createObjCount] != null) {
				thunderBulletGoArray[createObjCount].SetActive(false);
			}
			
			createObjCount++;
			seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_CREATE;
		break;
		
		case _SEQ_BAKURETUKEN._EFFECT_PLAY:
			thunderBulletGoArray[atkCount].SetActive(true);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_193, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
			// Positions the bullet for the attacking side with the same header correction as other
			// skill effects, then lines it up with the target's X.
			effectTargetIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[atkCount].MonsterIndex;
			
			if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
				thunderBulletGoArray[atkCount].GetComponent<SkillEffectPosChange>().battleColosseumPos(true);
				Util.SetY(thunderBulletGoArray[atkCount].transform, (thunderBulletGoArray[atkCount].transform.position.y - skillEffectPosYCorrectionValue));
			}
			else {
				thunderBulletGoArray[atkCount].GetComponent<SkillEffectPosChange>().battleColosseumPos(false);
				Util.SetY(thunderBulletGoArray[atkCount].transform, (thunderBulletGoArray[atkCount].transform.position.y + skillEffectPosYCorrectionValue));
			}
			Util.SetX(thunderBulletGoArray[atkCount].transform, defBcUnitArray[effectTargetIndex].Obj.transform.position.x);
			
			seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_WAIT;
		break;
		
		case _SEQ_BAKURETUKEN._EFFECT_WAIT:
			
			// When the bullet's effect ends, the bullet is destroyed 2 seconds later, the hit is
			// applied at once, and the next target plays, until all have played.
			if(BattleSkillFXManager.GetInstance().IsFXEnd(thunderBulletGoArray[atkCount].GetComponent<BattleSkillFXItem>())) {
				Object.Destroy(thunderBulletGoArray[atkCount], 2f);
				StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[effectTargetIndex], atkBattleDetailTurnUnit.Actions[actionIndex].Targets[atkCount], 0f));
				atkCount++;
				
				if(atkCount < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length) {
					seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_PLAY;
				}
				else {
					seqBakuretuken = _SEQ_BAKURETUKEN._END;
				}
			}
		break;
		
		case _SEQ_BAKURETUKEN._END:
			
			seqBakuretuken = _SEQ_BAKURETUKEN._EFFECT_INIT;
			retval = true;
		break;
		
		default:
		break;
		}
		
		return retval;
	}
	
	/// <summary>
	/// Plays an auto-skill action. Type 4 reads the action's second auto-skill id and effect, other
	/// types the first. The banner is shown, then the effect decides the path: counter and extra
	/// attack schedule hits, magic counter reruns the skill animation with sides swapped, and
	/// revival and boost load an effect and wait in _RESOURCES_LOAD.
	/// </summary>
	private void autoSkillPlayAnim()
	{	
		if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 4) {
			autoSkillEffect = (masterDataManager.AUTO_SKILL_EFFECT)atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkillEffect2;
		}
		else {
			autoSkillEffect = (masterDataManager.AUTO_SKILL_EFFECT)atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkillEffect;
		}
		
		autoSkillMasterData autoSkillMasterData;
		
		if(atkBattleDetailTurnUnit.Actions[actionIndex].Type == 4) {
			autoSkillMasterData = masterDataManager.Instance.getAutoSkillMasterData(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkillId2);
		}
		else {
			autoSkillMasterData = masterDataManager.Instance.getAutoSkillMasterData(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkillId);
		}
		
		initAutoSkillStartEffect(atkBattleDetailTurnUnit.Actions[actionIndex].UserId, autoSkillEffect, autoSkillMasterData.SkillName);
		
		if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_COUNTER) {
			
			// A counter is performed by the defending unit at MonsterIndex against targets on the
			// attacking side. Barrier handling therefore uses _COUNTER, so barrierAnimeEndAction
			// swaps the roles the same way.
			monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
			
			defBcUnitArray[monsterIndex].UnitState = BcUnit._UNIT_STATE._UNIT_STATE_ATTACK;
			
			if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
				atkUnitMove(defBcUnitArray[monsterIndex], _BATTLE_ATK_PLAYER._ENEMY_PLAYER);
			}
			else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
				atkUnitMove(defBcUnitArray[monsterIndex], _BATTLE_ATK_PLAYER._PLAYER);
			}
				
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
					StartCoroutine(unitAttackParticle(defBcUnitArray[monsterIndex], atkBcUnitArray[targetMonsterIndex].Obj, _BATTLE_ATK_PLAYER._ENEMY_PLAYER, i));
				}
				else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
					StartCoroutine(unitAttackParticle(defBcUnitArray[monsterIndex], atkBcUnitArray[targetMonsterIndex].Obj, _BATTLE_ATK_PLAYER._PLAYER, i));
				}
				
				if(isAutoBarrier(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills)) {
					
					barrierAtkType = _BARRIER_ATK_TYPE._COUNTER;
					
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER;
					nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
				}
				else {
					
					StartCoroutine(hitDamage(defBcUnitArray[monsterIndex], atkBcUnitArray[targetMonsterIndex], atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i], ATK_EFFECT_MOVE_TIME));
					battleWaitTime = ADD_ATK_COUNTER_TIME;
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
				}
			}
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER) {
			
			// The flag makes the animation and effect states use the defending side as attacker;
			// _ATTACK_ACTION_SKILL_WAIT clears it.
			this.isMagicCounter = true;
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ATTACK_ACTION_SKILL_ANIM;
			mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_INIT;
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ADD_ATTACK) {
			
			// An extra attack repeats the normal-attack pattern with the acting unit, but waits in
			// _AUTOSKILL_WAIT for ADD_ATK_COUNTER_TIME instead of polling unit states.
			monsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].MonsterIndex;
			
			atkBcUnitArray[monsterIndex].UnitState = BcUnit._UNIT_STATE._UNIT_STATE_ATTACK;
			
			atkUnitMove(atkBcUnitArray[monsterIndex], battleAtkPlayer);
			
			for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
				int targetMonsterIndex = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i].MonsterIndex;
				
				StartCoroutine(unitAttackParticle(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex].Obj, battleAtkPlayer, i));
				
				if(isAutoBarrier(atkBattleDetailTurnUnit.Actions[actionIndex].AutoSkills)) {
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._DEFENSE_BARRIER;
					nextSeqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
				}
				else {
					
					StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex], atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i], ATK_EFFECT_MOVE_TIME));
					
					battleWaitTime = ADD_ATK_COUNTER_TIME;
					seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
				}
			}
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_REVIVAL) {
			
			// The flag makes _AUTOSKILL_WAIT wait for the revival effect. The load callback places
			// and shows the effect, plays its sound, and releases the _RESOURCES_LOAD idle below.
			isBattleSkillFXManager = true;
			
			StartCoroutine(AssetManager.St_LoadGameObjectAsync(SKILL_EFFECT_FILE_PATH + "_NEW/" + "AutoSkill_Resurrection", "AutoSkill_Resurrection", (obj) =>
			{
				Debug.Log("RevivalAnimeLoad");
				this.revivalAnimeObject = (GameObject)Instantiate(obj);
				if(this.revivalAnimeObject != null) {
					
					this.revivalAnimeObject.SetActive(false);
					if(this.revivalAnimeObject.GetComponent<TortadorParticle_Parent>() != null) {
						this.revivalAnimeObject.GetComponent<TortadorParticle_Parent>().Activate = true;
					}
					
					// エフェクトの座標位置修正
					SkillEffectPosChange autoSkillEffectPosChange = this.revivalAnimeObject.GetComponent<SkillEffectPosChange>();
					if(this.battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
						autoSkillEffectPosChange.battleColosseumPos(true);
						Util.SetY(this.revivalAnimeObject.transform, (this.revivalAnimeObject.transform.position.y - this.skillEffectPosYCorrectionValue));
					}
					else {
						autoSkillEffectPosChange.battleColosseumPos(false);
						Util.SetY(this.revivalAnimeObject.transform, (this.revivalAnimeObject.transform.position.y + this.skillEffectPosYCorrectionValue));
					}
					this.revivalAnimeObject.SetActive(true);
				}
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_REVIVAL, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
			}));
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._RESOURCES_LOAD;
		}
		else if(autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MIN_POWER 
			|| autoSkillEffect == masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAX_POWER) {
			
			// Same load-and-wait pattern as revival, using the boost effect; _AUTOSKILL_WAIT
			// destroys it once it ends or a touch cuts it short.
			isBattleSkillFXManager = true;

			StartCoroutine(AssetManager.St_LoadGameObjectAsync(SKILL_EFFECT_FILE_PATH + "_NEW/" + "AutoSkill_Boost", "AutoSkill_Boost", (obj) =>
			{
				autoSkillPowerUpAnime = (GameObject)Instantiate(obj);
				if(autoSkillPowerUpAnime != null) {
					// エフェクトの座標位置修正
					SkillEffectPosChange autoSkillEffectPosChange = autoSkillPowerUpAnime.GetComponent<SkillEffectPosChange>();
					if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
						autoSkillEffectPosChange.battleColosseumPos(true);
						Util.SetY(autoSkillPowerUpAnime.transform, (autoSkillPowerUpAnime.transform.position.y - skillEffectPosYCorrectionValue));
					}
					else {
						autoSkillEffectPosChange.battleColosseumPos(false);
						Util.SetY(autoSkillPowerUpAnime.transform, (autoSkillPowerUpAnime.transform.position.y + skillEffectPosYCorrectionValue));
					}
					autoSkillPowerUpAnime.SetActive(true);
				}
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_BOOST, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
				
				seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
			}));
			
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._RESOURCES_LOAD;
		}
		else {
			// Other auto skills only show the banner and wait out the remaining battleWaitTime.
			seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._AUTOSKILL_WAIT;
		}
	}
	
	/// <summary>
	/// Sets the object's active state after the delay. The null check also covers an object
	/// destroyed in the meantime, since Unity's null comparison is true for destroyed objects.
	/// </summary>
	private IEnumerator setActiveDelay(float _delay, GameObject obj, bool isActive)
	{		
		yield return new WaitForSeconds(_delay);
		
		if(obj != null) {
			obj.SetActive(isActive);
		}
	}
	
	/// <summary>
	/// At 0 HP or below the unit switches to the monochrome shader and damage font, its turn, skill
	/// and other indicators are hidden, the cannot-battle label shows, and the skill-turn
	/// background goes to the side's idle sprite.
	/// </summary>
	private void unitDeadCheck(int hpNum, BcUnit bcUnit)
	{
		if(hpNum <= 0) {
			bcUnit.unitThumChange(true, monochromeShader);
			
			bcUnit.HpNumLabel.font = playerHpDamageFont;
			
			bcUnit.turnLabeView(false);
			bcUnit.SkillInvocationLabelParent.SetActive(false);
			bcUnit.allViewInvisible();
			bcUnit.BattleImpossibleLabel.SetActive(true);
			
			if(firstUserId == bcUnit.UserId) {
				bcUnit.SkillTurnBG.spriteName = "battlecolosseum_window2_1";
			}
			else if(postUserId == bcUnit.UserId) {
				bcUnit.SkillTurnBG.spriteName = "battlecolosseum_window4_1";
			}
		}
	}
	
	/// <summary>
	/// Records and displays turn-end healing only when HP went up. Example: BeforeHp 200 and
	/// AfterHp 260 show +60, set HP to 260, and add the unit's index to its side's list for the
	/// cure effect.
	/// </summary>
	private void autoRecover(BcUnit bcUnit, ColosseumLeagueBattleDetailTurnEndMonster end, int targetIndex, bool isPlayer)
	{
		if(end.BeforeHp < end.AfterHp) {
			
			if(isPlayer) {
				isPlayerAutoRecover = true;
				autoRecoverPlayerUnitIndexList.Add(targetIndex);
			}
			else {
				isEnemyAutoRecover = true;
				autoRecoverEnemyUnitIndexList.Add(targetIndex);
			}
		
			int recoverPoint = end.AfterHp - end.BeforeHp;
			
			recoverLabelUpdate(bcUnit, recoverPoint, end.AfterHp);
		}
	}
	
	/// <summary>
	/// Opens the loading dialog, fades a black screen in over one second after _delay, and loads
	/// the next scene from the tween's completion callback. Setting _END stops _RESULT_WAIT from
	/// calling this again on later frames.
	/// </summary>
	private void gameFadeOut(float _delay)
	{		
		StageLoadDialog.Open(true, -1000f);
		
		fadeinFadeOutScreen.renderer.material.color = Util.convertColor(0, 0, 0, 0);
		fadeinFadeOutScreen.SetActive(true);
		iTween.FadeTo(fadeinFadeOutScreen, iTween.Hash(
			"alpha", 1,
			"time", 1f,
			"delay", _delay,
			"easetype", iTween.EaseType.linear,
			"onComplete", "sceneLoad",
			"oncompleteparams", "",
			"onCompleteTarget", base.gameObject));
			
		seqBattleColosseum = _SEQ_BATTLE_COLOSSEUM._END;
	}
	
	/// <summary>
	/// Called by name from the fade tween's onComplete. It stops the battle BGM, restores BGM
	/// volume and the band UI, and loads the main scene.
	/// </summary>
	private void sceneLoad()
	{
		GameSoundManager.Instance.stopBGM();
		GameSoundManager.Instance.changeBGMVolume(1.0f);
		GUIBand.instance.Show();
		GameManager.instance.GameScene = GameManager.GAME_SCENE.GAME_SCENE_MEMAIN;
		Application.LoadLevel("MEMain");
	}
	
	/// <summary>
	/// Runs once the barrier animation is over or skipped. It destroys the animation, then applies
	/// the hits that were held back: a normal hit from the attacker, a counter hit from the
	/// defender onto the attacking side, or a drain. It then continues at
	/// nextSeqBattleColosseumBattle. barrierAtkType goes back to _NOMAL so the next barrier
	/// defaults to a normal hit.
	/// </summary>
	void barrierAnimeEndAction()
	{
		autoSkillBarrierAnime.SetActive(false);
		Object.Destroy(autoSkillBarrierAnime);
		autoSkillBarrierAnime = null;
				
		for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
			
			ColosseumLeagueBattleDetailTurnTarget target = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i];
			int targetMonsterIndex = target.MonsterIndex;
			
			if(barrierAtkType == _BARRIER_ATK_TYPE._NOMAL) {
				
				StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetMonsterIndex], target, 0f));
			}
			else if(barrierAtkType == _BARRIER_ATK_TYPE._COUNTER) {

				StartCoroutine(hitDamage(defBcUnitArray[monsterIndex], atkBcUnitArray[targetMonsterIndex], target, 0f));
			}
			else if(barrierAtkType == _BARRIER_ATK_TYPE._DRAIN) {
				
				drainAction(target);	
			}
		}
			
		barrierAtkType = _BARRIER_ATK_TYPE._NOMAL;
		seqBattleColosseumBattle = nextSeqBattleColosseumBattle;
	}
	
	/// <summary>
	/// Ends the revival effect. Every target gets HP restored, revived UI, and a refresh of charge
	/// effects on its own side; each target is placed on a side by matching its UserId. The action
	/// then ends with whatever battleWaitTime is left.
	/// </summary>
	private void resurrection()
	{
		if(playSpeed != _PLAY_SPEED._NOMAL) {
			GameSoundManager.Instance.stopNormalAllSE();
		}
		
		isBattleSkillFXManager = false;
		
		revivalAnimeObject.SetActive(false);
		revivalAnimeObject.particleSystem.emissionRate = 10;
		
		if(revivalAnimeObject != null) {
			Destroy(revivalAnimeObject);
		}
		
		for(int i = 0; i < atkBattleDetailTurnUnit.Actions[actionIndex].Targets.Length; i++) {
				
			ColosseumLeagueBattleDetailTurnTarget target = atkBattleDetailTurnUnit.Actions[actionIndex].Targets[i];
			int targetMonsterIndex = target.MonsterIndex;
			
			if(firstUserId == target.UserId) {
				int recoverPoint = target.HpAfter - target.HpBefore;
				recoverLabelUpdate(bcPlayerUnitArray[targetMonsterIndex], recoverPoint, target.HpAfter);
				
				resurrectionUiUpdate(bcPlayerUnitArray[targetMonsterIndex]);
				
				skillChargeEffectStart(bcPlayerUnitArray);
			}
			else if(postUserId == target.UserId) {
				int recoverPoint = target.HpAfter - target.HpBefore;
				recoverLabelUpdate(bcEnemyUnitArray[targetMonsterIndex], recoverPoint, target.HpAfter);
				
				resurrectionUiUpdate(bcEnemyUnitArray[targetMonsterIndex]);
				
				skillChargeEffectStart(bcEnemyUnitArray);
			}
		}
		
		seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._ACTION_END;
	}
	
	/// <summary>
	/// Undoes the defeated look set by unitDeadCheck: normal shader and HP font, the cannot-battle
	/// label hidden, and turn label and skill icons shown again.
	/// </summary>
	private void resurrectionUiUpdate(BcUnit bcunit)
	{
		bcunit.unitThumChange(false, transparentColored);
					
		bcunit.HpNumLabel.font = playerHpFont;
		
		bcunit.BattleImpossibleLabel.SetActive(false);
		
		bcunit.turnLabeView(true);
		bcunit.setSkillIcon();
	}
	
	/// <summary>
	/// Shows a heal: the gauge jumps to hpAfter/MaxHp (600 of 800 gives 0.75), the green amount
	/// label animates from the start, and CountHp and TargetHp are both hpAfter, so the HP number
	/// is not counted.
	/// </summary>
	private void recoverLabelUpdate(BcUnit bcUnit, int recoverPoint, int hpAfter)
	{
		bcUnit.HpGauge.fillAmount = (float)hpAfter/(float)bcUnit.MaxHp;
		bcUnit.Damage = recoverPoint;
		bcUnit.DamageCountup = 0f;
		bcUnit.DamageLabel.color = Util.convertColor(93, 255, 0, 255);
		
		bcUnit.DamageLabel.gameObject.SetActive(true);
		bcUnit.DamageLabel.transform.parent.gameObject.SetActive(true);
		bcUnit.DamageLabel.transform.parent.animation.Stop();
		bcUnit.DamageLabel.transform.parent.animation.Play();
		bcUnit.HpNumLabel.text = hpAfter.ToString();
		bcUnit.TargetHp = hpAfter;
		bcUnit.CountHp = hpAfter;
	}
	
	/// <summary>
	/// Writes the remaining-turn count to the header label.
	/// </summary>
	private void turnNumUpdate()
	{
		turnNumLabel.text = turnNum.ToString();
	}
	
	/// <summary>
	/// Applies one drain target. A target owned by the defending user takes damage at once, while a
	/// target owned by the attacking user is healed by Param.
	/// </summary>
	private void drainAction(ColosseumLeagueBattleDetailTurnTarget targetData)
	{
		if(battleAtkPlayer == _BATTLE_ATK_PLAYER._PLAYER) {
			if(postUserId == targetData.UserId) {
				StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetData.MonsterIndex], targetData));
			}
			else if(firstUserId == targetData.UserId) {
				recoverLabelUpdate(atkBcUnitArray[targetData.MonsterIndex], targetData.Param, targetData.HpAfter);
			}
		}
		else if(battleAtkPlayer == _BATTLE_ATK_PLAYER._ENEMY_PLAYER) {
			if(firstUserId == targetData.UserId) {
				StartCoroutine(hitDamage(atkBcUnitArray[monsterIndex], defBcUnitArray[targetData.MonsterIndex], targetData));
			}
			else if(postUserId == targetData.UserId) {
				recoverLabelUpdate(atkBcUnitArray[targetData.MonsterIndex], targetData.Param, targetData.HpAfter);
			}
		}
	}
	
	/// <summary>
	/// Stops playback and switches to results. It restores time scale, hides skill names, buttons
	/// and unit indicators, stops tweens and resets unit and map positions, destroys leftover
	/// effects, starts the result screen, and parks the battle machine at _NONE. It runs from
	/// _BATTLE_PHASE_END or from the skip button.
	/// </summary>
	private void battleEnd()
	{		
		Time.timeScale = TIME_SCALE_NORMAL;
		
		atkColosseumSkillNameAnimation.SetActive(false);
		defColosseumSkillNameAnimation.SetActive(false);
		
		buttonFadeOutAnim(skipButtonParent);
		buttonFadeOutAnim(playSpeedButtonParent);
		
		foreach(BcUnit bcUnit in bcPlayerUnitArray) {
			bcUnit.allViewInvisible();
		}
		
		foreach(BcUnit bcUnit in bcEnemyUnitArray) {
			bcUnit.allViewInvisible();
		}
		
		iTween.Stop(playerUnitParent);
		// Result layout positions: player units at (0,-130) and the enemy parent back at X 0.
		// Player unit objects return to their setup scale and position.
		playerUnitParent.transform.localPosition = new Vector3(0f, -130f, 0f);
		
		iTween.Stop(enemyUnitParent);
		Util.SetLocalX(enemyUnitParent.transform, 0f);
		
		iTween.Stop(playerUnitDamageLabelParent);
		Util.SetLocalY(playerUnitDamageLabelParent.transform, -88f);
		
		foreach(BcUnit bcUnit in bcPlayerUnitArray) {
			iTween.Stop(bcUnit.Obj);
			bcUnit.Obj.transform.localScale = new Vector3(PLAYER_UNIT_DEFAULT_SCALE, PLAYER_UNIT_DEFAULT_SCALE, 1.0f);
			bcUnit.Obj.transform.localPosition = bcUnit.InitPosition;
		}
		
		iTween.Stop(mapRotateRoot);
		mapRotateRoot.transform.rotation = Quaternion.Euler(0,0,0);
		
		if(autoSkillBarrierAnime != null) {
			Destroy(autoSkillBarrierAnime);
		}
		
		if(revivalAnimeObject != null) {
			Destroy(revivalAnimeObject);
		}
		
		if(autoSkillPowerUpAnime != null) {
			Destroy(autoSkillPowerUpAnime);
		}
		
		if(unitSkillSword != null) {
			Destroy(unitSkillSword);
		}
		
		skillMask.gameObject.SetActive(false);
		
		NGUIBattleColosseumResultWinGo.SetActive(true);
		NGUIBattleColosseumResult_Win.ResultStart(ResultParent);
		
		seqBattleColosseum = _SEQ_BATTLE_COLOSSEUM._RESULT_WAIT;
		seqBattleColosseumBattle = _SEQ_BATTLE_COLOSSEUM_BATTLE._NONE;
	}

	/// <summary>
	/// Toggles between normal and fast playback through Time.timeScale. The button label shows the
	/// new rate, for example "×1.5" when the fast config value is 1.5.
	/// </summary>
	private void playSpeedButtonEvent()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);

		UILabel playSpeedButtonLabel = playSpeedButtonParent.transform.FindChild("PlaySpeedButton").FindChild("Label").GetComponent<UILabel>();
		
		if(playSpeed == _PLAY_SPEED._NOMAL) {
			playSpeedButtonLabel.text = "×" + TIME_SCALE_FAST;
			playSpeed = _PLAY_SPEED._FAST;
			Time.timeScale = TIME_SCALE_FAST;
		}
		else if(playSpeed == _PLAY_SPEED._FAST) {
			playSpeedButtonLabel.text = "×" + TIME_SCALE_NORMAL;
			playSpeed = _PLAY_SPEED._NOMAL;
			Time.timeScale = TIME_SCALE_NORMAL;
		}
	}
	
	/// <summary>
	/// Jumps to the end. battleEnd runs first, then final HP and turn values are written from
	/// Finish, the header shows the turns left, and the gauge segments for turns already played are
	/// hidden. Example: Finish.Turn 4 hides segments 0 to 3.
	/// </summary>
	private void skipButtonEvent()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, (int)GameSoundManager._SOUND_SS._GAME_SOUND_SS_COMMON);
		isAllSkip = true;
		battleEnd();
		
		unitEndStatus(bcPlayerUnitArray, colosseumLeagueBattleDetail.Finish.Own.Monsters);
		unitEndStatus(bcEnemyUnitArray, colosseumLeagueBattleDetail.Finish.Opponent.Monsters);
		
		// This local hides the field of the same name, so the turnNum field itself is left
		// unchanged.
		int turnNum = colosseumLeagueBattleDetail.Setup.Environment.MaxTurn - colosseumLeagueBattleDetail.Finish.Turn;
		//ターン表記は　10-ターン数にする　ex_5ターン終了時は　10-5=5
		turnNumLabel.text = turnNum.ToString();
		
		//ターンゲージ更新
		for(int i = 0; i < colosseumLeagueBattleDetail.Finish.Turn; i++){
			turnMemoriChildArray[i].SetActive(false);
		}
		
		GameSoundManager.Instance.stopAllSE();
	}
	
	/// <summary>
	/// Writes each finishing monster's HP, gauge, defeated state and rest turns onto the unit at
	/// its MonsterIndex. Survivors whose label still uses the damage font get the normal HP font
	/// back.
	/// </summary>
	private void unitEndStatus(BcUnit[] bcUnitArray, ColosseumLeagueBattleDetailFinishUserMonster[] monsterDataArray)
	{
		for(int i = 0; i < monsterDataArray.Length; i++) {
			
			ColosseumLeagueBattleDetailFinishUserMonster data = monsterDataArray[i];
			
			int unitIndex = data.MonsterIndex;
			
			bcUnitArray[unitIndex].TargetHp = data.Hp;
			bcUnitArray[unitIndex].CountHp = data.Hp;
			bcUnitArray[unitIndex].HpNumLabel.text = data.Hp.ToString();
			bcUnitArray[unitIndex].HpGauge.fillAmount = (float)data.Hp/(float)bcUnitArray[unitIndex].MaxHp;
			
			unitDeadCheck(data.Hp, bcUnitArray[unitIndex]);
			
			if(data.Hp > 0 && bcUnitArray[unitIndex].HpNumLabel.font == playerHpDamageFont) {
				bcUnitArray[unitIndex].HpNumLabel.font = playerHpFont;
			}
			
			bcUnitArray[unitIndex].SkillTurnNum.text = data.RestTurn.ToString();
		}
	}
	
	// ボタンフェードインアニメーションイベント //
	public void buttonFadeinAnim(GameObject _gameobject, float _delay = 0)
	{
		// Pops the object in from zero scale to full size in 0.2 s with an overshooting ease,
		// after _delay seconds.
		_gameobject.transform.localScale = new Vector3(0, 0, 1);
		_gameobject.SetActive(true);
		
		iTween.ScaleTo(_gameobject, iTween.Hash(
			"x", 1f,
			"y", 1f,
			"z", 1f,
			"time", 0.2f,
			"delay", _delay,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack));
	}
	
	// ボタンフェードアウトアニメーションイベント //
	public void buttonFadeOutAnim(GameObject _gameobject)
	{
		// Shrinks the object to zero over fadeTime, and the coroutine below deactivates it once
		// that time has passed.
		float fadeTime = 0.2f;
		
		iTween.ScaleTo(_gameobject, iTween.Hash(
			"x", 0f,
			"y", 0f,
			"z", 1f,
			"time", fadeTime,
			"islocal", true,
			"easetype", iTween.EaseType.easeInBack));
			
		StartCoroutine(fadeOutAnimFinish(_gameobject, fadeTime));
	}
	
	/// <summary>
	/// Deactivates the object after the given delay.
	/// </summary>
	private IEnumerator fadeOutAnimFinish(GameObject _gameobject, float _delayTime)
	{
		yield return new WaitForSeconds(_delayTime);
		
		_gameobject.SetActive(false);
	}
	
	/// <summary>
	/// Subscribes the three touch handlers to EasyTouch's static events; deleteDelegate removes the
	/// same handlers.
	/// </summary>
	private void setDelegate()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	private void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	/// <summary>
	/// Subscribes while enabled and unsubscribes on disable, so the static events do not call into
	/// an inactive object.
	/// </summary>
	void OnEnable()
	{
		setDelegate();
	}
	
	void OnDisable()
	{
		deleteDelegate();
	}
	
	/// <summary>
	/// Also unsubscribes on destroy, which does no harm if OnDisable already did, since removing a
	/// handler that is not present does nothing. The time scale is reset so a sped-up battle does
	/// not carry over.
	/// </summary>
	void OnDestroy()
	{
		deleteDelegate();
		Time.timeScale = TIME_SCALE_NORMAL;
	}
	
	/// <summary>
	/// Each handler keeps the X and Y of the touch converted to a world point at depth 5. Update
	/// clears them at the end of the frame.
	/// </summary>
	private void On_TouchStart(Gesture gesture)
	{
		Vector3 wp = gesture.GetTouchToWordlPoint(5f);
		this.touchStart.X = wp.x;
		this.touchStart.Y = wp.y;
	}
	
	private void On_TouchDown(Gesture gesture)
	{
		Vector3 wp = gesture.GetTouchToWordlPoint(5);
		this.touchDown.X = wp.x;
		this.touchDown.Y = wp.y;
	}
	
	private void On_TouchUp(Gesture gesture)
	{
		Vector3 wp = gesture.GetTouchToWordlPoint(5f);
		this.touchEnd.X = wp.x;
		this.touchEnd.Y = wp.y;
	}
}
