/*
 * Holds the shared state of a Unity MonoBehaviour that runs a grid puzzle battle. It keeps
 * board-size and animation-timing constants, scene objects wired in the Inspector, per-cell
 * working grids, the current step of the main sequence and of each sub-sequence, and counters that
 * feed the score and result screens. Every per-cell grid is a jagged array whose outer dimension
 * is _PUZZLE_WIDTH, so cells are indexed column first, and each inner column array must be
 * allocated before any cell is read or written. Serialized fields take their starting values from
 * scene or prefab data, which Unity applies after the field initialisers have run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Public constants are compiled into the code that reads them, so any assembly that reads a
	/// changed width or height must be rebuilt to see the new value.
	/// </summary>
	public const int _PUZZLE_WIDTH = 8;						//パズルの横の数
	public const int _PUZZLE_HEIGHT = 6;					//パズルの縦の数
	/// <summary>
	/// This is a separate literal, 8 × 6 = 48, and is not derived from the width and height. If
	/// either dimension changes, this value must be updated by hand or it will disagree with the
	/// board.
	/// </summary>
	private const int _PUZZLE_MAX = 48;						//パズルの総数

	private const int _PZL_SIZE_W = 78;						//パズルのサイズ横(実際のサイズは-1)
	private const int _PZL_SIZE_H = 78;						//パズルのサイズ縦(実際のサイズは-1)

	private const int _MAS_START_XPOS = -272;				//パズルスタート横位置
	private const int _MAS_START_YPOS = -200;				//パズルスタート縦位置
	private const int _PUZZLE_START_YPOS = 624;

	private const int _PUZZLE_DEL_MIN = 3;					//パズルが消える最低数

	/// <summary>
	/// The three drop tiers run 15, 9, 5, so a larger value means a slower drop. The slow, normal
	/// and quick pairs below follow the same descending order, and any new values should keep it.
	/// </summary>
	private const int _PUZZLE_DROP_SPD_SLOW = 15;			//何秒で落ちているか（遅い）
	private const int _PUZZLE_DROP_SPD_NOMAL = 9;			//何秒で落ちているか（普通）
	private const int _PUZZLE_DROP_SPD_QUICK = 5;			//何秒で落ちているか（早い）

	/// <summary>
	/// These follow the same pattern as the drop tiers: 11, 6 and 2, where a smaller number means a
	/// faster swap.
	/// </summary>
	private const int _PUZZLE_MOVE_SPD_SLOW = 11;			////何秒でパズルを移動するか（スロー）
	private const int _PUZZLE_MOVE_SPD_NOMAL = 6;			////何秒でパズルを移動するか（ノーマル）
	private const int _PUZZLE_MOVE_SPD_QUICK = 2;			////何秒でパズルを移動するか（クイック）

	/// <summary>
	/// Unlike the integer drop and move tiers, the delete-effect speeds are floats, and they step
	/// down evenly by 0.1 from slow to quick.
	/// </summary>
	private const float _PUZZLE_DELETE_EFFECT_SPD_SLOW = 0.3f;	////パズルの消えるエフェクトの速さ（スロー）
	private const float _PUZZLE_DELETE_EFFECT_SPD_NOMAL = 0.2f;	////パズルの消えるエフェクトの速さ（ノーマル）
	private const float _PUZZLE_DELETE_EFFECT_SPD_QUICK = 0.1f;	////パズルの消えるエフェクトの速さ（クイック）

	private const int _PUZZLE_SPD = 10;						//パズルの下降速度

	/// <summary>
	/// A run of exactly 3 meets _PUZZLE_DEL_MIN but neither bomb threshold. The line bomb needs 4
	/// and the rainbow bomb needs 5, so the thresholds rise in step with run length.
	/// </summary>
	private const int _BOM_LINE_NUM = 4;					//パズルのLボム出現数

	private const int _BOM_RAINBOW_NUM = 5;					//パズルの虹ボム出現数

	private const int _RAINBOW_PARTICLE_WAIT = 8;

	/// <summary>
	/// These are public so other classes can read the egg display scale and size without holding a
	/// reference to this component.
	/// </summary>
	public const float _PUZZLE_SCALE_X = 1f;				//パズル表示倍率X
	public const float _PUZZLE_SCALE_Y = 1f;				//パズル表示倍率Y

	public const float _PUZZLE_SCALE_WIDTH = 73f;			//パズルの幅
	public const float _PUZZLE_SCALE_HEIGHT = 75f;			//パズルの高さ
	public const float _PUZZLE_SCALE_Z = 1f;				//パズル表示倍率Z

	/// <summary>
	/// This sentinel lies far below zero and below both board start offsets, -272 and -200, so it
	/// cannot be confused with a real touch coordinate in that range.
	/// </summary>
	private const int TOUCH_NONE = -1000;					//タッチしていない状態

	private const int _UNIT_DATA_NUM = 6;					//ユニットの数

	private const int _EFFECT_NUM = 3;						//エフェクトデータの数
	private const int _EFFECT_INS_NUM = 120;					//エフェクトデータの生成数

	private const float HP_GAUGE_X_SCALE = 550.0f;			// HPゲージの幅

	private const float attackInterval = 0.2f;           //攻撃の間隔

	// ダメージ計算用の定数パラメータ
	private const float damageConstParam1 = 0.25f;
	/// <summary>
	/// Parameters 1 and 2 share the value 0.25, and 4 and 5 share 0.1. They are still separate
	/// constants, so changing one does not change its twin.
	/// </summary>
	private const float damageConstParam2 = 0.25f;
	private const float damageConstParam3 = 0.3f;
	private const float damageConstParam4 = 0.1f;
	private const float damageConstParam5 = 0.1f;

	/// <summary>
	/// -1 is not a valid array index. A stage index that starts from this value must be advanced at
	/// least once before it is used to index an array, or the access throws
	/// IndexOutOfRangeException.
	/// </summary>
	private const int _STAGE_START_NO = - 1 ;				// ステージ数の配列数


	private const float _DAMAGE_LABEL_MOVE_SPEED = 0.5f;		// ダメージラベルの移動速度


	/// <summary>
	/// The horizontal and vertical animation types are plain integers with distinct values 0 and 1.
	/// Any other value matches neither.
	/// </summary>
	private const int _ANIM_TYPE_HORIZONTAL		= 0;		// アニメーションタイプ：横向き
	private const int _ANIM_TYPE_VERTICAL		= 1;		// アニメーションタイプ：縦向き

	// エフェクトを置く、Ｙ座標
	private const float EFFECT_INIT_POSITION_Y = 0.47f;


	private const float _ENEMY_SCALE_X = 1f;				//敵表示倍率X
	private const float _ENEMY_SCALE_Y = 1f;				//敵表示倍率Y

	/// <summary>
	/// The back scale is 95% of the front scale: 0.285 / 0.3 = 0.95.
	/// </summary>
	private const float _ENEMY_SCALE_FRONT = 0.3f;
	private const float _ENEMY_SCALE_BACK = 0.285f;
	/// <summary>
	/// The small, middle and large enemy size thresholds rise as 60, 100 and 200, so each band is
	/// wider than the previous one.
	/// </summary>
	private const float _ENEMY_SMALL_SIZE = 60f;
	private const float _ENEMY_MIDDLE_SIZE = 100f;
	private const float _ENEMY_LARGE_SIZE = 200f;

	/// <summary>
	/// This is public and shared as a compile-time constant, with the same rebuild rule as the
	/// board dimensions.
	/// </summary>
	public const int _GET_MONSTER_MAX_NUM = 10;				// 取得モンスター最大数

	private const int eggAppearLotBase = 20; // 卵出現率計算ベース

	private const float bombDeleteEffectWait = 0.15f; //ボム消え演出の時間差

	private const int MAP2D_NONE = 10;

	private const float PUZZLE_TIME = 5f;

	private const float bombAnimeSpeedHosei = 0.1f;

	private const int maxBlock = 10;

	/// <summary>
	/// The path ends with a slash so that a resource name can be appended directly, for example
	/// EVENT_RESOURCES_PATH + name.
	/// </summary>
	private const string EVENT_RESOURCES_PATH = "Quest/Event/";

	public GameObject objMoveGauge;

	/// <summary>
	/// 新UI判定用
	/// </summary>
	[SerializeField]
	bool isDebugMode;

	/// <summary>
	/// チュートリアル新UI用
	/// </summary>
	[SerializeField]
	int debugStageId;

	/// <summary>
	/// チュートリアルの報酬を表示するウィンドウ
	/// </summary>
	[SerializeField]
	GUITutorialQuestResult guiTutorialQuestResult;

	public GameObject gameBattle2Root;	// GameBattle2のルートオブジェクト

	public GameObject mapRoot;			// GameBattle2の2Dマップのルートオブジェクト

	public GameObject GamePanel;		// GameBattle2のパズル以外の部分のルートオブジェクト

	public GameObject headerPanel;

	/// <summary>
	/// These private fields carry SerializeField so the Inspector can assign them. Without the
	/// attribute, Unity would leave them null at runtime.
	/// </summary>
	[SerializeField]
	GameObject headerPanel2;

	[SerializeField]
	public GameObject gamePanel2;

	[SerializeField]
	public GameObject footerPanel2;

	[SerializeField]
	GameObject eggPanel;

	[SerializeField]
	GameObject enemyPanel;

	[SerializeField]
	GameObject centerPanel;

	[SerializeField]
	GameObject enemyHeaderPanel;

	[SerializeField]
	GameObject Panel3;

	[SerializeField]
	GameObject _SKILL_EFFECT_POSITION;

	public GameObject enemyPrefab;		// 敵

	[SerializeField]
	GameObject bossFrame;

	// 敵のHP
	public GameObject enemyHpGaugePrefab;

	// 敵の総ダメージ
	public GameObject enemyTotalDamagePrefab;

	// 敵の総回復
	public GameObject enemyTotalRecoverPrefab;

	// 敵の攻撃ターン
	public GameObject enemyAttackTernPrefab;

	public GameObject puzzlePrefab;		// 卵

	[SerializeField]
	GameObject puzzleBgPrefab;

	[SerializeField]
	GameObject attackTargetPrefab;

	[SerializeField]
	GameObject mapCamera;		// 2Dの背景

	[SerializeField]
	Camera nguiCamera1;

	[SerializeField]
	GameObject resultQuest;


	/// <summary>
	/// This starts false on every new component instance, because the field initialiser runs at
	/// construction.
	/// </summary>
	bool isFinishResultAccess = false;

	[SerializeField]
	GameObject dropGoldSsprite;

	private float skillAnimeWaitCount = 0f;

	// パズルシーケンス
	private PUZZLE_MAS[][] pzlMas = new PUZZLE_MAS[_PUZZLE_WIDTH][];
	/// <summary>
	/// Only the outer array of 8 column slots is created here. Each slot stays null until a column
	/// array is assigned, so shuffleCheck[x][y] throws NullReferenceException until column x has
	/// been allocated.
	/// </summary>
	private int[][] shuffleCheck = new int[_PUZZLE_WIDTH][];
	/////////////////////////////////////////////////////////////
	// 必要な変数
	//
	SELECT_MAS_INDEX mSelectMas;		//選択したパズルマスのインデックス
	/// <summary>
	/// This holds the previously selected cell beside the current one in mSelectMas, so code can
	/// compare the two selections.
	/// </summary>
	SELECT_MAS_INDEX mSelectMasBef;		//選択したパズルマスのインデックス(前)

	/// <summary>
	/// Because this field is serialized, its starting step comes from scene or prefab data rather
	/// than the type's default value.
	/// </summary>
	[SerializeField] _SEQ_PUZZLE _mSeq;
	[SerializeField] GameObject crossDoubleBomCountLabel;
	
	/// <summary>
	/// All the per-cell flag grids below share one shape: an outer array of _PUZZLE_WIDTH columns
	/// with unallocated inner arrays. Each must be indexed [column][row], with column 0–7 and row
	/// 0–5, once allocated.
	/// </summary>
	bool[][] checkPzlHor = new bool[_PUZZLE_WIDTH][];				//横一列同じパズルチェック
	bool[][] checkPzlVar = new bool[_PUZZLE_WIDTH][];				//縦一列同じパズルチェック
	bool[][] checkPzlBom = new bool[_PUZZLE_WIDTH][];				//ボム出現チェック
	
	bool[][] checkMovePzl = new bool[_PUZZLE_WIDTH][];				//ボムのX字・十字をさらに移動するから
	
	bool[][] checkPzlDeleteHor = new bool[_PUZZLE_WIDTH][];			//横一列消えたタマゴチェック
	bool[][] checkPzlDeleteVar = new bool[_PUZZLE_WIDTH][];			//縦一列消えたタマゴチェック
	bool[][] checkPzlDeleteBom = new bool[_PUZZLE_WIDTH][];			//ボムのX字・十字消えたチェック
	
	bool[][] checkBomUse = new bool[_PUZZLE_WIDTH][];				//ボム使用チェック
	
	bool[][] checkCreateBom = new bool[_PUZZLE_WIDTH][];			//ボムをまだ生成できるかどうか
	bool[][] checkCreateBlock = new bool[_PUZZLE_WIDTH][];			//祝福期間が続けるかどうか //追加
	
	/// <summary>
	/// When the inner arrays of these enum grids are created, every element starts at the enum's
	/// zero value until it is assigned.
	/// </summary>
	gb2Puzzle._PZL_TYPE[][] setEggEffectColor = new gb2Puzzle._PZL_TYPE[_PUZZLE_WIDTH][];	//落ちてくる卵の色保存
	gb2Puzzle._PZL_TYPE[][] keepBomSubColor	= new gb2Puzzle._PZL_TYPE[_PUZZLE_WIDTH][];		//ボムの置き換わった色
	gb2Puzzle._PZL_TYPE[][] tutorialEggType	= new gb2Puzzle._PZL_TYPE[_PUZZLE_WIDTH][];
	gb2Puzzle._BOM_TYPE[][] setBomMas = new gb2Puzzle._BOM_TYPE[_PUZZLE_WIDTH][];
	
	/// <summary>
	/// The horizontal and vertical removal counts are kept apart from the overall removal count in
	/// pzlDelCountDelete, so each direction can be read on its own.
	/// </summary>
	int pzlDelCountHor;												//横一列で消えたパズル数
	int pzlDelCountVar;												//縦一列で消えたパズル数
	int pzlDelCountDelete;											//削除されたパズルの数
	int pzlCombo;													//オートリフレッシュが発動するか
	int pzlDelTotalCount;											//消えたモンスターの総数
	
	bool enemyFirstAttack;											//敵の最初のターンが終わったか
	
	int tutorialDropEggCount;										//チュートリアルの時の卵カウント用
	
	bool _IsTouchStarted = false;
	/// <summary>
	/// Only the reference is declared here. It stays null until an array is assigned, so any
	/// indexing before then throws.
	/// </summary>
	private gb2PlayerUnit[] unitData;									//ゲームバトルで使うユニット

	bool enemyAppearStart;											//敵が登場するか
	int enemyAttackTernNum;											//敵の攻撃までのパズル数

	[SerializeField] GameObject puzzleDeleteEffect;
	[SerializeField] GameObject puzzleDeleteEffectRoot;

	[SerializeField] GameObject unitSkillEffectParent;

	PLAYER_DATA playerData;				//プレイヤーデータ

	bool bossMessageFlg;

	[SerializeField]
	GameObject UIHeaderObjParent;

	[SerializeField]
	GameObject UIObjParent;

	[SerializeField]
	GameObject HeartSpriteParent;

	[SerializeField]
	GameObject HpBarParent;

	/// <summary>
	/// These three sprites are separate layers of the player HP bar, held as components so each can
	/// be changed without a GetComponent call.
	/// </summary>
	UISprite unitHpBarUisp;
	UISprite unitHpBarRedUisp;
	UISprite unitHpBarWhiteUisp;

	GameObject gaugeCureEffect;

	GameObject hpSSAnimRedParent;
	SsSprite heartRedAnim;
	GameObject hpSSAnimYellowParent;

	private int	atkPzlTotal;					// プレイヤーの卵による攻撃総数
	private int	ojamaBlkDeleteNum;				// プレイヤー攻撃によるおじゃま消去数

	GameObject mapObj;

	public GameObject backGroundSky;
	public GameObject backGround;		// 背景
	[SerializeField] GameObject backGroundCloudType2;		// 背景クラウドタイプ２
	[SerializeField] GameObject backGroundAurora;		// 背景オーロラエフェクト

	int gameDispShake;	// ゲームバトルの振動

	int stageNo;

	gb2MapController mapController;

	[SerializeField] UILabel playerCurrentHpNum;		// HPゲージユーザー現在HP数字

	[SerializeField] UILabel playerMaxHpNum;		// HPゲージユーザーMAXHP数字

	/// <summary>
	/// This integer counter is separate from the float wait timers further down, which is why it
	/// counts in whole steps.
	/// </summary>
	int	waitCount;			// シーケンスの待機カウンタ

	[SerializeField]
	GameObject enemyBackMask;

	[SerializeField]
	GameObject enemyFrontMask;

	[SerializeField]
	GameObject uiFrontMask;
	UITexture uiFrontMaskTexture;

	[SerializeField]
	GameObject puzzlePanelMask;
	[SerializeField]
	GameObject rainScreenMask;

	//プレイヤーダメージラベル

	public UILabel playerDamageLabel;

	/// <summary>
	/// The float accumulator sits beside the integer total, so a fractional value can build up over
	/// several frames while the total stays whole.
	/// </summary>
	float playerDamageCntUp;
	int playerDamageTotal;

	[SerializeField]
	GameObject enemyHitEffectWhite;

	[SerializeField] GameObject enemyShadow;

	[SerializeField] GameObject lineBombEffect;

	[SerializeField] GameObject rainbowRainbowGatherPositionObj;

	[SerializeField]
	GameObject hierarchyNumLabel;


	GameObject bossBattleStartParticle;
	GameObject bossBattleStartSpriteStudio;
	GameObject templeBossBattleStartSpriteStudio;
	[SerializeField] Material templeBossBattleStartLMaterial1;
	[SerializeField] Material templeBossBattleStartLMaterial2;
	[SerializeField] Material templeBossBattleStartRMaterial1;
	[SerializeField] Material templeBossBattleStartRMaterial2;
	[SerializeField] GameObject gameOverSpriteStudio;
	[SerializeField] GameObject stageClearSpriteStudio;
	[SerializeField] GameObject dungeonStart;
	GameObject dungeonStartSpriteStudio;
	GameObject stageNameText;
	GameObject dungeonNameText;

	[SerializeField]
	GameObject floorNumSpriteStudio;

	[SerializeField]
	GameObject uIHpRecoveryLabelParent;

	[SerializeField]
	GameObject uIHpRecoveryLabel;

	[SerializeField]
	GameObject comboLabel;
	UILabel comboNumLabel;
	UISprite comboLabelSprite;

	[SerializeField]
	GameObject Burst;
	UILabel burstNumLabel;
	UILabel burstLabelSprite;

	/// <summary>
	/// This pairs the recovery amount with a float that counts toward it, following the same
	/// pattern as the damage counters.
	/// </summary>
	float hpRecoveryValue;
	float hpRecoveryValueCountUp;

	//ステージ数表示
	[SerializeField]
	GameObject battleCountParent;
	GameObject headerStageMaxNumText;
	GameObject headerStageNumText;

	//攻撃通知時に使用する変数
	int attackUnitNum;

	[SerializeField]
	GameObject fadeinFadeOutScreen;

	//リザルト画面
	int getExpNum;
	int getExpNumSave;

	[SerializeField]
	GameObject headerMenuButton;

	// 報酬アイテム
	[SerializeField] GameObject normalQuestGetItemObj;
	[SerializeField] GameObject multiPlayQuestGetItemObj;

	// コイン
	GameObject questCoin;
	GameObject questCoinNumLabel;
	int getCoinNum;

	// タマゴ
	GameObject questEgg;
	GameObject questEggNumLabel;
	int getMonsterNum;

	[SerializeField] GameObject enemyAttackEffect;

	////////////////////////////////////////////
	//
	// シーケンス
	//
	////////////////////////////////////////////

	// GAME ENDのステートを管理
	_RESULT_STATE						resultState;

	//Update相当でBegan～Endedの間にAPIが来てたらTouchDeltaが蓄積していくのでそれを防ぐ対応
	bool puzzleSelectLock;
	/// <summary>
	/// The delete, add and drop locks are independent booleans beside the select lock. Setting one
	/// leaves the other three unchanged.
	/// </summary>
	bool puzzleDeleteLock;
	bool puzzleAddLock;
	bool puzzleDropLock;

	// シーケンス用変数
	public _SUB_SEQ_GAME_END 			mSubSeq;

	/////////////////////////////
	//
	// GAME ENDのリザルトの部分を作な
	//
	///////////////////////////////////////
	GameObject revivalAnimeObject;

	[SerializeField]
	GameObject resultFadeObject;
	[SerializeField] GameObject resultBgObj;
	[SerializeField] GameObject resultGetExpObj;
	[SerializeField] GameObject resultGetExpGaugeObj;
	[SerializeField] GameObject resultNextExpObj;
	[SerializeField] GameObject resultGetGoldObj;
	[SerializeField] GameObject currentLevelNumLabel;

	[SerializeField] GameObject resultLevelUpInfoObj;
	[SerializeField] GameObject resultLevelUpLevelObj;
	[SerializeField] GameObject resultLevelUpCostBeforeObj;
	[SerializeField] GameObject resultLevelUpCostAfterObj;
	[SerializeField] GameObject resultLevelUpLifeBeforeObj;
	[SerializeField] GameObject resultLevelUpLifeAfterObj;
	[SerializeField] GameObject resultLevelUpFriendBeforeObj;
	[SerializeField] GameObject resultLevelUpFriendAfterObj;
	[SerializeField] GameObject lifeAllRecSprite;
	/// <summary>
	/// This level-up flag is distinct from resultLvUpFlg further down. The two are separate fields
	/// and are not synchronised by any declaration.
	/// </summary>
	bool isResultLevalUp;

	[SerializeField] GameObject resultMonster;
	[SerializeField] GameObject resultOkButton;
	[SerializeField] GameObject resultScoreBtnObj;

	[SerializeField] GameObject resultAutoSkillAddExpObj;
	[SerializeField] GameObject resultAutoSkillAddExpLabel;
	[SerializeField] GameObject resultAutoSkillAddGoldObj;
	[SerializeField] GameObject resultAutoSkillAddGoldLabel;

	public SsAssetDatabase _ssDatabase;
	
	[SerializeField] GameObject goldDropAnimationObject;

	[SerializeField] GameObject coinUpSpriteStudio;
	GameObject resultGoldEffect;
	[SerializeField] GameObject resultMonsterDropAnimationObject;

	GameObject resultLevelUpSSAnime;

	[SerializeField] GameObject rainbowRainbowBomSpriteStudio;
	GameObject rainbowRainbowBomParticle;

	/// <summary>
	/// These result values are integers, so every experience and gold amount shown on the result
	/// screen is a whole number.
	/// </summary>
	int resultNextExpNum;
	int resultGetGoldNum;
	int resultGetTotalGoldNum;

	int resultLv;
	int resultExp;
	int resultAddExp;
	int resultTargetExp;

	/// <summary>
	/// Two pairs of experience values, one for the bar and one for the current level, let the gauge
	/// fill from one stored level's values while the other pair is kept separately.
	/// </summary>
	int resultBarLvExp;
	int resultBarNextLvExp;
	int resultNowLvExp;
	int resultNextLvExp;

	float timer;

	int resultDropMonsterNum;
	float resultDropMonsterCount;
	/// <summary>
	/// The current and target gauge values are floats, which allows the shown value to move toward
	/// the target a fraction at a time.
	/// </summary>
	float resultExpGaugeValue;
	float resultExpGaugeTargetValue;
	bool resultLvUpFlg;

	// 自動スキル用
	[SerializeField]
	GameObject enemySkillName;
	GameObject enemySkillNameText;
	GameObject enemySkillNameBG;

	// 敵詳細ウインドウ
	public GameObject enemyDetailWindowParent;
	public GameObject enemyDetailWindow;

	GameObject EDW_SkillParent;			//詳細ウインドウ（スキル）
	GameObject EDW_Skill_EnemyName;		//詳細ウインドウ（スキル）敵の名前
	GameObject EDW_Skill_LvNumLabel		;	//詳細ウインドウ（スキル）Lv数値
	GameObject EDW_Skill_EnemySkillName;	//詳細ウインドウ（スキル）敵のスキル名
	GameObject EDW_Skill_EnemySkillDescription;	//詳細ウインドウ（スキル）敵のスキル説明文
	GameObject EDW_EnemyTexture;		//詳細ウインドウ（両方）敵のテクスチャー
	GameObject EDW_HpGauge;				//詳細ウインドウ（スキル）敵のHP
	GameObject EDW_AtkTurnLabel;		//詳細ウインドウ（スキル）敵の攻撃までのターン

	// 攻撃までのターンの詳細のヒントラベル
	GameObject EDW_AttackHint;

	/////////////////////////////////////////////////
	//
	// リタイヤ説明文を表示するクエストメニュー
	//
	////////////////////////////////////////////////
	[SerializeField]
	GameObject menuWindowGO;

	GUIGB2QuestMenuWindow menuWindowUI;

	/////////////////////////////////////////////////
	//
	// ゲームを終了する/しないを決めるウインドウ
	//
	/////////////////////////////////////////////////
	[SerializeField]
	GameObject retireWindowGO;
	GUIGB2QuestRetireWindow retireWindowUI;
	/// <summary>
	/// The explicit false matches the default value of a bool field. It has no effect beyond
	/// stating the starting state.
	/// </summary>
	private bool isInContinue = false;

	///////////////////////////////////////////////////
	//
	// 設定画面
	//
	///////////////////////////////////////////////////
	[SerializeField]
	GameObject settingWindowPrefab;

	GameObject BgmOnButton;
	GameObject BgmOffButton;
	GameObject SeOnButton;
	GameObject SeOffButton;

	GameObject PuzzleSpeedSwitch;
	GameObject PuzzleSpeedGuardCollider;

	/////////////////////////////////////////////////
	//
	// ボムの使い方UI
	//
	/////////////////////////////////////////////////
	[SerializeField]
	GameObject bombToturialUI;
	UITexture BTU_MainTexture;

	/////////////////////////////////////////////////
	//
	// 再挑戦確認ウインドウ
	//
	/////////////////////////////////////////////////
	[SerializeField]
	GameObject continueWindowGO;

	GUIGB2QuestContinueWindow continueWindowUI;

	/////////////////////////////////////////////////
	//
	// リザルト
	//
	/////////////////////////////////////////////////
	[SerializeField]
	GameObject	resultBG;

	/////////////////////////////////////////////////
	//
	// スコア
	//
	/////////////////////////////////////////////////
	[SerializeField]
	GameObject questScoreGO;

	GUIGB2QuestScore questScoreUI;

	/// <summary>
	/// Eleven of these counters have a same-named score field below: continue, turn, bomb,
	/// maxChain, attackDamage, playerDamage, bombBomb, rainbowBomb, rainbowRainbow, turnKill and
	/// unitNum. skillCount, deleteBombTotalNum, maxDamageVal and weakDeadCount have none.
	/// </summary>
	int continueCount;
	int turnCount;
	int bombCount;
	int skillCount;
	int deleteBombTotalNum;

	int maxChainCount;
	int maxDamageVal;
	int weakDeadCount;
	int attackDamageCount;
	int playerDamageCount;
	int bombBombCount;
	int rainbowBombCount;
	int rainbowRainbowCount;
	int turnKillCount;
	int unitNumCount;

	/// <summary>
	/// Each score here pairs with the matching count above. totalScore and bonusScore are kept as
	/// separate fields from these per-category values.
	/// </summary>
	int continueScore;
	int turnScore;
	int bombScore;
	int maxChainScore;
	int attackDamageScore;
	int playerDamageScore;
	int bombBombScore;
	int rainbowBombScore;
	int rainbowRainbowScore;
	int turnKillScore;
	int unitNumScore;

	int totalScore;
	int bonusScore;

	int nowContinue;

	bool floorFirstTurn;
	/// <summary>
	/// This counter is the one counter whose matching score field, maxEggDeleteScore, has a
	/// different naming pattern.
	/// </summary>
	int eggDeleteMaxNum;

	int maxEggDeleteScore;

	//リザルトのログ
	int resultLogSkillId;
	int resultLogSkillUseNum;
	int resultLogEnemyDamage;
	int resultLogPlayerDamage;
	int resultLogPlayerRecover;
	int resultLogEnemyDamageRecover;

	SsSprite eventBossWarnigSSAnim;
	SsSprite eventBossWarnigExclamationSSAnim;

	[SerializeField] GameObject puzzleRankUpUI;
	GameObject PRU_OkButtonParent;
	GameObject puzzleRankUp1SSAnim;
	GameObject puzzleRankUp2SSAnim;
	[SerializeField] Material beforeRankMatNonColorMixAlpha;
	[SerializeField] Material afterRankMatNonColorMixAlpha;

	[SerializeField] GameObject gachaPtResultUI;
	GameObject gpUnitTexture;
	GameStringsFont gpUserNameText;
	GameObject gpFinalLoginValText;
	GameObject gpLvNumText;
	GameObject gpGetPtNumText;
	GameObject gpGachaPtNumText;
	/// <summary>
	/// The gacha point total is kept as an integer, separate from the label object that shows it.
	/// </summary>
	int gpGachaPtNum;
	GameObject gpNextButton;
	float gpWaitTimer;

	[SerializeField] GameObject friendRequestUI;

	[SerializeField] GameObject sealedDungenResultUI;
	SsSprite getEvoItemSSAnim;
	[SerializeField] Material evoItemMatNonColorMixAlpha;
	GameObject getTextParent;
	GameObject getText;
	GameObject materialEvolutionTextParent;
	GameObject materialEvolutionText;
	GameObject materialEvolutionEffect;
	GameObject materialEvolutionEffect2;
	GameObject SDRU_OkButtonParent;

	[SerializeField] GameObject messageWindow;
	[SerializeField] MessageTextManager mtManager;

	[SerializeField] GameObject bossMessageObject;
	GameStringsFont bossMessageText;

	[SerializeField] GameObject pickUpBoss;
	GameObject pickUpBossTex;
	GameObject pickUpBossTexFrame;

	[SerializeField] GameObject shuffleUI;

	// ショップ
	[SerializeField] GameObject shopUI;
	[SerializeField] GameObject shopFinishUI;
	GameObject SF_itemPriceText;
	GameObject SF_itemImage;

	// 釘パネルのスキル詳細
	[SerializeField]
	public GameObject skillWindowPrefabParent;
	[SerializeField]
	public GameObject skillWindowPrefab;
	GameObject SW_tribeIcon;
	GameObject SW_tribeName;
	GameObject SW_hpNum;
	GameObject SW_atkNum;
	GameObject SW_magicNum;
	GameObject SW_monsterName;
	GameObject SW_Attribute;	// 属性
	GameObject SW_RareSprite;
	GameObject SW_RareNumLabel;

	GameObject SW_ActionSkillName;
	GameStringsFont SW_ActionSkillDescription;

	GameObject SW_AutoSkillName;
	GameStringsFont SW_AutoSkillDescription;
	GameObject SW_AutoSkillButton;
	UISprite SW_AutoSkillButtonBackground;
	/// <summary>
	/// This index selects which auto skill the skill window is showing.
	/// </summary>
	int SW_AutoSkillViewIndex;

	UILabel SW_PuzzleSkillName;
	GameStringsFont SW_PuzzleSkillDescription;

	GameObject SW_skillUnitTex;
	GameObject SW_buttonClose;
	GameObject SW_buttonUse;
	GameObject SW_buttonUseBackground;
	GameObject SW_ButtonUseBackgroundLight;
	GameObject SW_buttonUseTitle;

	GameObject SW_turnParent;
	GameObject SW_actionSkillTurnNumText;

	// エフェクトアウトライン
	[SerializeField] UIFont playerHpDamageFont;
	[SerializeField] UIFont playerHpFont;

	[SerializeField] GameObject unitChargeEffect; // チャージゲージエフェクト（パズルの下にある）
	[SerializeField] GameObject attackPlusChargeEffect; // チャージゲージエフェクト（アタックプラス）子どもに回復チャージを入れているので、それは動かさないように。（パズルの下にある）
	[SerializeField] GameObject cureEffect; // チャージゲージエフェクト（下の青い奴）
	[SerializeField] GameObject mySkillActiveDefault; // 必殺行動出来るよのエフェクト（下の水色の奴）

	/// <summary>
	/// This is a float, unlike the integer waitCount, so the wait can be measured in fractional
	/// time.
	/// </summary>
	private float			seqWaitTime;

	// 卵出現率(指定卵の出現率アップ効果)
	[SerializeField]
	private float RecoverOptionEggAppearRate;
	[SerializeField]
	private float AttackPlusOptionEggAppearRate;

	/// <summary>
	/// This is the upper bound for the egg-appearance random draw. It is kept apart from the
	/// constant eggAppearLotBase, so it can be changed at runtime.
	/// </summary>
	int lotMax;											// 卵出現抽選用 乱数最大
	bool eggAppearRefresh;
	int eggAppearRefreshAttribute;
	int eggAppearRefreshAttributeNum;
	bool eggAppearRainbow;
	bool eggAppearRainbowRainbow;
	/// <summary>
	/// This holds the drop colour chosen by the draw, together with a separate integer count.
	/// </summary>
	gb2Puzzle._PZL_TYPE dropRandColor;
	int dropColorNum;

	// スキル発動演出
    [SerializeField] GameObject skillStartParent;
    GameObject skillStartSSAnimParent;
    SsSprite skillStartSSAnim;

    GameObject skillStartMonsterSSAnimParent;
    SsSprite skillStartMonsterSSAnim;

    GameObject skillNameLabelParent;
    UILabel skillNameLabel;
    [SerializeField] Material skillHikariMaterial;

    [SerializeField] GameObject skillMask;
    [SerializeField] GameObject skillMaskBottom;

	float skillAnimWaitTime;

	bool isMajinCritical;					// 会心攻撃が行われているか

	bool autoSkillBlockGuard;				// ブロック耐性フラグ(黄色)

	[SerializeField]
	GameObject autoSkillStartEffectObj;
	[SerializeField]
	GameObject autoSkillStartEffectLabel;

	[SerializeField]
	GameObject puzzleSkillStartEffectObj;
	[SerializeField]
	UISprite puzzleSkillStartEffectWindow;
	[SerializeField]
	UILabel[] puzzleSkillStartEffectLabels;

	[SerializeField]
	GameObject autoSkillBarrierObj;

	[SerializeField]
	GameObject blockBreak1Prefab;

	[SerializeField]
	GameObject blockBreak2Prefab;

	[SerializeField]
	GameObject blockBreak3Prefab;

	[SerializeField]
	GameObject eggBreakParticlePrefab;

	[SerializeField]
	GameObject eggBreakRecoverParticlePrefab;

	[SerializeField]
	GameObject eggBreakAttackPlusParticlePrefab;

	/// <summary>
	/// The recover icon and the six attack icons (red, blue, green, yellow, purple and rainbow) are
	/// public prefabs, so other components can read them.
	/// </summary>
	[SerializeField] public GameObject recoverOptionIconPrefab;		//	回復色指定スキルアイコン

	[SerializeField] public GameObject attackPlusOptionRedIconPrefab;	//	赤攻撃色指定スキルアイコン
	[SerializeField] public GameObject attackPlusOptionBlueIconPrefab;	//	青攻撃色指定スキルアイコン
	[SerializeField] public GameObject attackPlusOptionGreenIconPrefab;	//	緑攻撃色指定スキルアイコン
	[SerializeField] public GameObject attackPlusOptionYellowIconPrefab;	//	黄攻撃色指定スキルアイコン
	[SerializeField] public GameObject attackPlusOptionPurpleIconPrefab;	//	紫攻撃色指定スキルアイコン
	[SerializeField] public GameObject attackPlusOptionRainbowIconPrefab;	//	虹攻撃色指定スキルアイコン

	[SerializeField] GameObject crossLineBomEffect1;	//ラインボムクロス１
	[SerializeField] GameObject crossLineBomEffect2;	//ラインボムクロス２
	[SerializeField] GameObject crossBomCover1;			//ラインボム演出用カバー
	[SerializeField] GameObject crossBomCover2;			//ラインボム演出用カバー

	[SerializeField] GameObject crossLineBomEffect3;	//ラインボムクロス砲槌

	[SerializeField] GameObject crossSpecialBomEffect1;	//スペシャルボムクロス１
	[SerializeField] GameObject crossSpecialBomEffect2;	//スペシャルボムクロス２
	[SerializeField] GameObject crossSpecialBomEffect3;	//スペシャルボムクロス海

	[SerializeField] GameObject bombRainbowDeleteEffectPrefab;

	// ボス２倍
	[SerializeField] UITexture CLIP_PARTS;		// とりあえず
	/// <summary>
	/// Both boss modifiers are plain flags, and one does not imply the other.
	/// </summary>
	bool isTrespassingBoss;

	// 獣神覚醒
	public bool isArousalBoss;

	// 獣神覚醒演出
	GameObject bossAwakeAnimationParent;
	GameObject bossAwakeBgSSAnim;
	GameObject bossAwakeFxSSAnim;
	GameObject bossAwakeMonsterSSAnim;
	/// <summary>
	/// The monster ids before and after awakening are stored separately, so both forms remain
	/// available during the awakening animation.
	/// </summary>
	int beforeArousalMonsterId;
	int afterArousalMonsterId;

	GameObject bossAwakeSpBgSSAnimParent;
	GameObject bossAwakeSpBgSSAnim;
	GameObject bossAwakeSpMainSSAnimParent;
	GameObject bossAwakeSpMainSSAnim;
	GameObject bossAwakeSPSetSSAnimParent;
	GameObject bossAwakeSPSetSSAnim;
	GameObject bossAwakeSP;

	[SerializeField] GameObject bossDeadSpriteStudioAnime;
	[SerializeField] Material bossDeadMaterial1;
	[SerializeField] Material bossDeadMaterial2;
	[SerializeField] Material bossDeadMaterial3;

	//////////////////////////////////////////////////
	//
	// 開始オートスキル使用ウインドウ
	//
	//////////////////////////////////////////////////
	[SerializeField]
	GameObject beggingAutoSKillGO;

	[SerializeField]
	GameObject beggingAutoSKillNextButtonGO;

	GUIGB2QuestBeginningAutoSkill beggingAutoSKillUI;

	// ダメージラベルサイズ可変 クリティカル時に使用
	[SerializeField]
	GameObject criticalObjParent;	// サイズ変更用ダメージラベル
	[SerializeField]
	GameObject criticalEffectSpParent;	// サイズ変更用エフェクト
	

	public UIFont nomalFont;

	public UIFont criticalFont;

	[SerializeField] GameObject hpAllRecSprite;

	string m_oStrProductId;

	// メッセージデータ受信フラグ
	bool isLoadedGameMap;
	/// <summary>
	/// The map and weather load flags are independent, so each message can arrive in either order.
	/// </summary>
	bool isLoadedWeather;

	int floorMax; 				// 最大階層数

	[SerializeField] ChangePartyWindow ChangePartyWindow;

	[SerializeField] GameObject ChangePartyButton;

	[SerializeField] GameObject HeaderBGParent;

	[SerializeField] GameObject HeaderEndlessDungeonBGParent;

	[SerializeField] GameObject ChallengeEndPreafb;

	[SerializeField] UILabel FinishLabel;

	[SerializeField] GameObject FinishNextButton;

	[SerializeField] GameObject ClearPrefab;

	[SerializeField] UILabel QuestStageNowNumLabel;

	[SerializeField] GameObject RewardLabel;


	[SerializeField] GameObject EndlessDungeonFloorNumAnimationParent;

	[SerializeField] GameObject GameOverLabel;

	GameObject unitPositionParent;		// ユニットの位置

	_SEQ_SUB_CHANGE_PARTY mSubSeqChangeParty;	// シーケンス用変数

	bool mIsEndlessDungeon; // エンドレス用	のゲームバトルの時はtrue
	/// <summary>
	/// When the endless-dungeon flag is false, this clear flag has no endless run to describe.
	/// </summary>
	bool mIsEndlessDungeonClear; // エンドレス用　すでにクリアした場合、次は常に
	
	bool bIsDestoryParty;	// パーティ削除
	bool bIsChangeParty; // パーティ変更したかどうか
	bool bIsCanChangeParty; // パーティ変更ができるかどうか
	int iMaxScoreTemp; // 一時保存用の最大スコア
	bool bRewardShow; // 報酬ボタン表示するか

	// ゲーム背景／フレーム部分
	GameObject ClearObj;
	GameObject FloorLabel1;
	GameObject FloorLabel2;
	GameObject FloorLabelBack;

	GameObject FloorNumLabel;
	GameObject FloorNumLabelSub;

	GameObject BackgroundBlink;
	GameObject BackgroundGray;
	GameObject BackgroundNormal;

	GameObject BindIconParticle;

	GameObject ChangePartyLabelNum;

	[SerializeField]
	GameObject BossGetDescending; // ボスを倒した時の降りてくるやつ

	[SerializeField]
	Material BossGetDescending_material; // ボスを倒した時の降りてくるやつ

	[SerializeField]
	UILabel BossGetDescending_bossname;

	GameObject BakuretukenObjIns; // インスタンス用
	GameObject BakuretukenObj; // 家具をいじったのでコピー起点用にオブジェクトをもっとく

	/// <summary>
	/// The explicit false matches the bool default.
	/// </summary>
	bool mIsGuerrillaDungeon = false; // ゲリラダンジョン用

	/////////////////////////////////////////////
	//
	// マルチプレイ
	//
	/////////////////////////////////////////////
	[SerializeField] GameObject m_MultiPlayObj = null;
	/// <summary>
	/// This starts null and stays null until it is assigned, so any access before assignment
	/// throws.
	/// </summary>
	gb2MultiPlayMain m_MultiPlayMain = null;
	bool m_IsMultiPlay = false;

	/// <summary>
	/// These three send and sync flags start false for every new component instance.
	/// </summary>
	bool m_MultiPlayFinishPazzleSend = false;
	bool m_MultiPlayFinishPlayerSend = false;
	bool m_MultiPlaySyncEnemyFlag = false;

	// マルチプレイの復活
	MULTI_REVIVAL_SEQ m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.INIT;

	// タイマー関連
	[SerializeField] gb2CountTimer m_CountTimerScript = null;

	// 交換アイテム
	GameObject questTradeItem;
	/// <summary>
	/// This holds the trade-item label object beside the integer count, so the count can change
	/// without rereading the label.
	/// </summary>
	GameObject questTradeItemNumLabel;
	int getTradeItemNum;
	/// <summary>
	/// This records the drop count received at the result screen, kept apart from getTradeItemNum.
	/// </summary>
	int resultDropTradeItemNum; 	// 簡易防止用　リザルトで受けたドロップ数

	/// <summary>
	/// This wait starts at zero on each instance and holds the time waited before the result screen
	/// appears.
	/// </summary>
	float m_ResultWaitTimer = 0.0f; // リザルトが出る前のお祝いアニメ用ウエイト

	[SerializeField]
	public GameObject _DebugMask;
	
	
	float deadEnemyWalkWaitTime;
	/// <summary>
	/// Because this public field is serialized, its starting value can come from scene or prefab
	/// data.
	/// </summary>
	public _SEQ_PLAYER_ATTACK m_seq_player_attack;

	/// <summary>
	/// These three float waits are separate timers for the total-damage display, movement and the
	/// end of an attack.
	/// </summary>
	float totalDamageDrawWait;
	float moveWait;
	float attackEndWait;

	public _SEQ_PLAYER_RECOVER m_seq_player_recover;
	
	/// <summary>
	/// These hold the number of initial bombs plus separate left, right, up and down counts, with
	/// the rainbow options kept as flags.
	/// </summary>
	int initCreateBomNum;
	bool initCreateRainbowBom;
	bool initCreateNotLotRainbowBom;
	int initCreateBomLeftNum;
	int initCreateBomRightNum;
	int initCreateBomUpNum;
	int initCreateBomDownNum;
	
	bool flg;
	
	/// <summary>
	/// The defence, instant-death guard and guts flags are independent booleans, so any combination
	/// can be set at once.
	/// </summary>
	bool bAutoSkillDamageDefense;
	bool bAutoSkillInstantDeathGuard;	// 即死耐性
	bool bAutoSkillKonjou;				// 根性
	
	int bossKillerEffect; // 1 ミニボスキラー 2 魔法使いのコスプレをした魔法少女キラー
	masterDataManager.AUTO_SKILL_EFFECT autoSkillBeforePuzzleEffect; // 最初に使うオートスキルのタイプ
	
	/// <summary>
	/// This integer keeps an HP value taken before a change, so the old and new values can be
	/// compared.
	/// </summary>
	int beforeHp;
	
	/// <summary>
	/// Recovery from eggs and recovery from auto skills are kept as separate integer totals.
	/// </summary>
	int recoverEggDeletePoint;
	int autoSkillRecoverPoint;

	bool isFriendRequestError;
	bool isContinueRecover;

	public bool isSeStop;

	bool crossBomDeleteSe;
	
	/// <summary>
	/// This keeps the running IEnumerator, because Unity's StopCoroutine stops a coroutine started
	/// from an IEnumerator only when given that same instance.
	/// </summary>
	System.Collections.IEnumerator comboActiveCoroutine;
	
	/// <summary>
	/// The flag and the two amounts carry the auto-skill bonus experience and gold to the result
	/// screen. The float counter times the effect that shows them.
	/// </summary>
	bool autoSkillAddFlg;		// リザルトに渡す計算用
	int resultAutoSkillAddExp;
	int resultAutoSkillAddGold;
	float resultAutoSkillEffectCount;
	
	/// <summary>
	/// The result wait and the clear wait are separate floats, so one can run without resetting the
	/// other.
	/// </summary>
	float resultWaitTime;
	float gameClearWaitTime;
	
	public _SUB_SEQ_PLAY_PUZZLE	mSeqPlay;
	
	float rainbowDeleteAllTime;		//虹ボムの演出待機
	
	float pzlSeqWaitTime;											//シーケンス中の待機タイム

	// クロスラインボムエフェクト用(汎用性が無い作りなので4×6のマップサイズの場合はちゃんと動作しない)
	int crossBomCountLabelNum;		//クロスラインボムラベル用の数字
	
	/// <summary>
	/// This is a float and counts elapsed puzzle time.
	/// </summary>
	float puzzleTimeCount;			//クロスラインボムタイムラベル用の使用時間
	
	bool isMovedVisible;
	_SUB_SEQ_RAINBOW_RAINBOW mSeqRainbow;
	/// <summary>
	/// The rainbow-rainbow effect keeps both a float timer and an integer step, so it can wait
	/// within a step and then advance to the next one.
	/// </summary>
	float rainbowRainbowBomTimer;
	int rainbowRainbowBomStep;
	/// <summary>
	/// These two indexes hold the positions of the two eggs in a cross. crossEggSide records which
	/// direction applies to the horizontal line.
	/// </summary>
	int crossEgg1Index;
	int crossEgg2Index;
	bool crossEggSide;	//LineX方向条件付け

	/// <summary>
	/// Because there are two fields, the next skill can be queued while the current one is still
	/// running.
	/// </summary>
	_SUB_SEQ_SKILL				_mSeqSkill;					// 今のスキル
	_SUB_SEQ_SKILL				mNextSeqSkill;				// 次のスキル
	
	/// <summary>
	/// Both values start at zero on each new instance.
	/// </summary>
	float autoSkillStartEffectCount = 0;
	int autoSkillStartEffectType = 0;
	
	/// <summary>
	/// These animation objects are held as references, so each one can be hidden or destroyed
	/// later.
	/// </summary>
	GameObject autoSkillBarrierAnime;		// おじゃまスキルの演出、表示朝間を管理、必要に応じて消す
	GameObject autoSkillStoneBarrierAnime;
	GameObject autoSkillBossKillerAnime;
	GameObject autoSkillEnemyDelayAnime;
	
	string autoSkillName;
	
	/// <summary>
	/// actEnemy is public and sits beside the public enemy-action sequence, so both can be read
	/// from outside.
	/// </summary>
	public int actEnemy;
	public _SUB_SEQ_ENEMY_ACT mSeqEnemyAct;
	
	float enemySkillEffectWait;
	
	/// <summary>
	/// Each enemy attack effect has its own flag, so several can be active in the same turn.
	/// </summary>
	bool enemyBlockAttackFlg;
	bool enemyBindAttackFlg;
	bool enemySilenceAttackFlg;
	bool enemyLifeBlockAttackFlg;
	
	bool enemyShuffleCheckFlg;
	
	/// <summary>
	/// The shuffle step is public and has its own float wait.
	/// </summary>
	public _SUB_SEQ_SHUFFLE mSeqShuffle;
	float seqShuffleWaitTime;

	// オートでパズルをリフレッシュするシーケンス
	public _SEQ_AUTO_REFRESH m_seq_refresh;
	/// <summary>
	/// The auto-refresh and boss-killer sequences each keep their own float wait, so neither timer
	/// disturbs the other.
	/// </summary>
	float autoRefreshWait;
	
	public _SEQ_AUTO_BOSS_KILLER	m_seq_bossKiller;
	float autoBossKillerWait;

	_SUBSEQ_AUTO_SKILL_ENEMY_DELAY m_Seq_AutoSkillEnemyDelay;
	
	// チュートリアル用
	public _SEQ_TUTO1_START m_seq_tuto1_start;	//チュートリアルで左消して右消すために空のパズルマップを作る　文字通りチュートリアル１はそのセリフが消え、左に移動するまで止まる演出

	/// <summary>
	/// This wait belongs to the first tutorial sequence. The end sequence below has no wait of its
	/// own here.
	/// </summary>
	float tuto1Wait;

	public _SEQ_TUTO1_END m_seq_tuto1_end;

	//////////////////////////////////////////////////
	//
	// 勝利ランク上昇
	//
	//////////////////////////////////////////////////

	bool isRankUp;

	//////////////////////////////////////////////////
	//
	// 汎用マップエフェクト系
	//
	//////////////////////////////////////////////////
	public _SUBSEQ_MAP_EFFECT subSeqMapEffect;		// サブシーケンス
	/// <summary>
	/// The map view wait, the two effect objects, the effect type and the current step together
	/// track one map effect while it plays.
	/// </summary>
	float mapViewWaitTime;
	GameObject mapEffectObj;
	GameObject mapEffectObj_2;
	int mapEffectType;								// どのマップエフェクトを出力するか
	int mapEffectStep;								// 演出中何ステップ目か
	/// <summary>
	/// Each sub-sequence has its own field, so several can hold a position at the same time without
	/// sharing a variable.
	/// </summary>
	_SUBSEQ_START_TITLE subSeqStartTitle;
	_SUBSEQ_AUTO_SKILL_CHECK subSeqAutoSkillCheck;
	_SUBSEQ_NEXT_STAGE_CHECK subSeqNextStageCheck;
	_SUBSEQ_NEXT_STAGE_ANIM subSeqNextStageAnim;
	_SUBSEQ_ENEMY_APPEARANCE subSeqEnemyAppearance;
	_SUBSEQ_BOSS_KILLER subSeqBossKiller;
	/// <summary>
	/// This has the same type as _mSeq, so it can hold a main-sequence step that is later assigned
	/// back to _mSeq.
	/// </summary>
	_SEQ_PUZZLE bossKillerEndNextSeq;
	_SUBSEQ_AUTO_SKILL_BEFORE subAutSkillBefore;
	_SUBSEQ_ADD_ATTACK_EFFECT subAddAttack;
	_SUBSEQ_CONTINUITY_ATTACK subConAttack;
	_SUBSEQ_POISN_DAMAGE subPoisnDamage;
	_SUBSEQ_AUTO_RECOVER subAutoRecover;
	_SUBSEQ_COUNTER subCounter;	// カウンター
	_SUBSEQ_HP_CHECK subHpCheck;	//　最後のHPレベル発動効果
	_SUBSEQ_REFRESH subRefresh;			// ボス戦前に行うオートリフレッシュ演出
	_SUBSEQ_ENEMY_DESCRIPTION subEnemyDescription;
	_SUBSEQ_UNIT_SKILL_CONF subUnitSkillConf;
	_SUBSEQ_PUZZLE_SHOP subSeqShop;
	////////////////////////////////////////////////////
	//
	// 素材ドロップ
	//
	////////////////////////////////////////////////////
	public _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION subseqGetSealedMaterialEvolution;
	/// <summary>
	/// This wait sits beside the cached master data and the evolution check used for the
	/// sealed-material result.
	/// </summary>
	float getSealedMatEvoWaitTime;
	monsterMasterData master;
	CheckEvolutionForDungeonResult checkEvolutionForDungeonResult;

	////////////////////////////////////////////////////
	//
	// マップ揺れ
	//
	////////////////////////////////////////////////////

	bool isMapShake;


	////////////////////////////////////////////////////
	//
	// イベント
	//
	////////////////////////////////////////////////////
	public _SUBSEQ_KNOCK_EVENTBOSS subseqKnockEventboss;
	/// <summary>
	/// The dead flag and the monster id together record the event boss for the knock-event
	/// sub-sequence.
	/// </summary>
	bool isEventBossDead;
	int eventBossMonsterId;


	/// <summary>
	/// This is assigned by a field initialiser, which runs when the component is constructed and
	/// before any Unity message such as Awake.
	/// </summary>
	ResumeStruct gbResumeData = new ResumeStruct();


	gb2PlayerUnitAutoSkillData autoSkillData;

	/// <summary>
	/// This is a static selector that maps a unit to its attribute. One delegate is shared by every
	/// instance and is created when the type initialises. Passing a null unit throws
	/// NullReferenceException.
	/// </summary>
	static Func<gb2PlayerUnit, monsterMasterData.MONSTER_ATTRIBUTE> asg = (unit) =>
	{
		return unit.attribute;
	};

	/// <summary>
	/// This is the matching static selector for a unit's tribe. Like asg, it holds no state and
	/// reads only the given unit.
	/// </summary>
	static Func<gb2PlayerUnit, monsterMasterData.MONSTER_TRIBE> ash = (unit) =>
	{
		return unit.tribe;
	};
}
