/*
 * Holds the battle scene's state for GameBattle2: the puzzle board pieces, touch positions, enemy
 * and effect lists, result drops and per-party data for endless dungeons. The scene assigns the
 * serialized arrays, and the other members start at fixed sizes and default values. Properties
 * give outside code read access, and mostly they hand out the live arrays and lists, so callers
 * share and can change this state. The mSeq setter is the one place sequence changes are logged,
 * and Instance finds the scene's GameBattle2 on first use and caches it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = System.Random;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Grows by one line for each sequence change while system logging is on, giving a running
	/// trace of mSeq values.
	/// </summary>
	public string _mSeqChangeLog = string.Empty;

	private _SEQ_SUB_SKILL_ANIM mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;

	private int puzzleDropSpped = _PUZZLE_DROP_SPD_NOMAL;

	private int puzzleMoveSpped = _PUZZLE_MOVE_SPD_NOMAL;

	private float puzzleDeleteEffectSpped = _PUZZLE_DELETE_EFFECT_SPD_NOMAL;

	/// <summary>
	/// Sized _PUZZLE_MAX, as are the three egg-break particle arrays further down.
	/// </summary>
	gb2Puzzle[] pzl = new gb2Puzzle[_PUZZLE_MAX];

	private List<SHUFFLE_BOM_INFO> shuffleBomInfoList = new List<SHUFFLE_BOM_INFO>();

	private List<SHUFFLE_BLOCK_INFO> shuffleBlockInfoList = new List<SHUFFLE_BLOCK_INFO>();

	/// <summary>
	/// touchStart, touchDown and touchEnd all start at the origin until touch input writes them.
	/// </summary>
	private Vector2 touchStart = new Vector2(0f, 0f);

	private Vector2 touchDown = new Vector2(0f, 0f);

	private Vector2 touchEnd = new Vector2(0f, 0f);

	public Vector2 LastTouchPos = new Vector2(0f, 0f);

	[SerializeField]
	private GameObject[] unitObjArray = new GameObject[6];

	/// <summary>
	/// Starts at -1, a value no array index can take, as do iPartySelectedIndex and shopItemId.
	/// </summary>
	private int skillSelectUnit = -1;

	private List<gb2Enemy> enemyList = new List<gb2Enemy>();

	private List<int> turnAttackEnemyList = new List<int>();

	private List<gb2AttackEffect> attackEffectList = new List<gb2AttackEffect>();

	public GameObject[] effectObj = new GameObject[16];

	/// <summary>
	/// Fixed at _EFFECT_INS_NUM entries.
	/// </summary>
	private EFFECT_INS_DATA[] effectData = new EFFECT_INS_DATA[_EFFECT_INS_NUM];

	public GameObject[] backGroundCloud = new GameObject[4];

	private int waitTime = 5;

	[SerializeField]
	private GameObject[] unitAttackLabelArray = new GameObject[6];

	[SerializeField]
	private GameObject[] unitRecoverLabelArray = new GameObject[6];

	[SerializeField]
	private GameObject[] eggFrameArray = new GameObject[6];

	[SerializeField]
	private GameObject[] enemyHitEffectArray = new GameObject[5];

	private List<int> deleteColumnList = new List<int>();

	private int burstColorCou = 15;

	private int comboColorCou = 15;

	private List<int> getCoinList = new List<int>();

	/// <summary>
	/// Fixed at _GET_MONSTER_MAX_NUM entries, and GetMonsterIdArray exposes this same array.
	/// </summary>
	private int[] getMonsterIdArray = new int[_GET_MONSTER_MAX_NUM];

	[SerializeField]
	private GameObject[] resultDrop = new GameObject[10];

	[SerializeField]
	private GameObject[] resultDropBg = new GameObject[10];

	[SerializeField]
	private GameObject[] resultDropGoldArray = new GameObject[10];

	[SerializeField]
	private GameObject[] dropMonsterSsprite = new GameObject[6];

	private List<GameObject> monsterDropAnimationObjectList = new List<GameObject>();

	[SerializeField]
	private Material[] _ResultEggMaterialArray = new Material[6];

	private BOMB_TUTO_BUTTON[] bombTotuButtonArray = new BOMB_TUTO_BUTTON[4];

	private int[] scoreBomNum = new int[11];

	private int[] scoreEggDeleteTypeNum = new int[3];

	private int[] turnDeleteEggNum = new int[6];

	[SerializeField]
	private Material[] eventBossMatArray = new Material[2];

	private SHOP_GAME_OBJ[] shopGameObjArray = new SHOP_GAME_OBJ[6];

	public UIFont[] enemyTurnFontArray = new UIFont[6];

	public GameObject[] unitEffectArray = new GameObject[5];

	public GameObject[] unitSkillChargeEffectArray = new GameObject[5];

	private int chainAtkMagni = 1;

	private string dungeonNameSt = string.Empty;

	private string stageNameSt = string.Empty;

	private float RecoverOptionEggEffectRate = 1f;

	private float AttackPlusOptionEggEffectRate = 1f;

	private float RainbowRainbowScaleFactor = 3f;

	private float BomScaleFactor = 3f;

	private List<DELETE_EGG_INFO> deleteEggInfoList = new List<DELETE_EGG_INFO>();

	private int[] eggAppearLot = new int[5];

	private int[] eggAppearUp = new int[5];

	private int[] eggAppearRefreshLot = new int[5];

	private int[] eggAppearLeadLot = new int[5];

	[SerializeField]
	private Material[] skillMonsterMaterial = new Material[2];

	private GameObject[] eggBreakParticleObj = new GameObject[_PUZZLE_MAX];

	private GameObject[] eggBreakRecoverParticleObj = new GameObject[_PUZZLE_MAX];

	private GameObject[] eggBreakAttackPlusParticleObj = new GameObject[_PUZZLE_MAX];

	[SerializeField]
	private GameObject[] bombEffectSpriteStudioPrefab = new GameObject[3];

	[SerializeField]
	private Material[] arousalMaterialArray = new Material[2];

	[SerializeField]
	private Material[] bossAwakeComTexMatArray = new Material[3];

	[SerializeField]
	private Material[] arousalBeforeMonsterMaterialArray = new Material[2];

	[SerializeField]
	private Material[] arousalAfterMonsterMaterialArray = new Material[2];

	[SerializeField]
	private BossAwakeSpUnitMat[] bossAwakeSpUnitMatArray = new BossAwakeSpUnitMat[6];

	[SerializeField]
	private GameObject[] materialEffectStarYellowArray = new GameObject[2];

	/// <summary>
	/// Each entry is a whole unit array for one party, kept beside playerDataByEndlessDungeon.
	/// </summary>
	private List<gb2PlayerUnit[]> unitDataByEndlessDungeon = new List<gb2PlayerUnit[]>();

	private int iPartySelectedIndex = -1;

	private List<PLAYER_DATA> playerDataByEndlessDungeon = new List<PLAYER_DATA>();

	public event TouchStartHandler OnTouchStart;

	public event TouchDownHandler OnTouchDown;

	public event TouchUpHandler OnTouchUp;

	private List<int> BakuretukenTargetEnemyList = new List<int>();

	private List<GameObject> tradeItemDropAnimationObjectList = new List<GameObject>();

	private int[] getTradeItemIdArray = new int[10];

	private List<int> floorEnemyList = new List<int>();

	private bool isAttackJudge = true;

	private int shopItemId = -1;

	/// <summary>
	/// Six sprite names, the same count as shopGameObjArray, so valid indexes run from 0 to 5.
	/// </summary>
	private string[] shopItemSpriteName = new string[]
	{
		"quest_starpiece_01",
		"quest_starpiece_02",
		"quest_starpiece_03",
		"quest_starpiece_04",
		"quest_starpiece_05",
		"quest_starpiece_06"
	};

	private List<int> targetEggList = new List<int>();

	private List<string> puzzleSkillNameList = new List<string>();

	public _SUBSEQ_PUZZLE_RANK subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._NONE;

	private float mapEffectAlpha = 1f;

	private _SEQ_SUB_BOSS_MESSGE mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_NONE;

	private string topText = string.Empty;

	private string bottomText = string.Empty;

	/// <summary>
	/// Caches textures by integer key, so each key holds at most one texture.
	/// </summary>
	private Dictionary<int, Texture> enemyTextureDict = new Dictionary<int, Texture>();

	public GUITutorialQuestResult GuiTutorialQuestResult
	{
		get
		{
			return this.guiTutorialQuestResult;
		}
		set
		{
			this.guiTutorialQuestResult = value;
		}
	}

	public _SEQ_PUZZLE mSeq
	{
		get
		{
			return this._mSeq;
		}
		set
		{
			if (APIAgent.Instance.IsSystemLog)
			{
				Debug.Log("(@_@) " + this._mSeq + " -> " + value);
			}
			this._mSeq = value;
			if (APIAgent.Instance.IsSystemLog)
			{
				this._mSeqChangeLog = this._mSeqChangeLog + value + "\n";
			}
		}
	}

	/// <summary>
	/// Returns the live board array, not a copy, so changes by callers reach the battle directly.
	/// </summary>
	public gb2Puzzle[] Pzl
	{
		get
		{
			return this.pzl;
		}
	}

	public PUZZLE_MAS[][] PzlMas
	{
		get
		{
			return this.pzlMas;
		}
	}

	public bool IsTouchStarted
	{
		get
		{
			return this._IsTouchStarted;
		}
	}

	public gb2PlayerUnit[] UnitData
	{
		get
		{
			return this.unitData;
		}
	}

	/// <summary>
	/// Hands out the live enemy list, so adding or removing entries through it changes the battle's
	/// own list.
	/// </summary>
	public List<gb2Enemy> EnemyList
	{
		get
		{
			return this.enemyList;
		}
	}

	public int GameDispShake
	{
		get
		{
			return this.gameDispShake;
		}
		set
		{
			this.gameDispShake = value;
		}
	}

	public int StageNo
	{
		get
		{
			return this.stageNo;
		}
		set
		{
			this.stageNo = value;
		}
	}

	public gb2MapController MapController
	{
		get
		{
			return this.mapController;
		}
	}

	public GameObject EnemyHitEffectWhite
	{
		get
		{
			return this.enemyHitEffectWhite;
		}
	}

	public GameObject FadeinFadeOutScreen
	{
		get
		{
			return this.fadeinFadeOutScreen;
		}
	}

	/// <summary>
	/// Scales only x and y and leaves z at 1, so a scale of 2 gives (2, 2, 1).
	/// </summary>
	private Vector3 getEnemyScale(float _scale)
	{
		return new Vector3(1f * _scale, 1f * _scale, 1f);
	}

	public int GetExpNum
	{
		get
		{
			return this.getExpNum;
		}
	}

	public int GetExpNumSave
	{
		get
		{
			return this.getExpNumSave;
		}
	}

	public int GetCoinNum
	{
		get
		{
			return this.getCoinNum;
		}
	}

	public int GetMonsterNum
	{
		get
		{
			return this.getMonsterNum;
		}
	}

	public int[] GetMonsterIdArray
	{
		get
		{
			return this.getMonsterIdArray;
		}
	}

	/// <summary>
	/// The setter swaps the whole array reference, and code that kept the old array keeps seeing
	/// the old materials.
	/// </summary>
	public Material[] ResultEggMaterialArray
	{
		get
		{
			return this._ResultEggMaterialArray;
		}
		set
		{
			this._ResultEggMaterialArray = value;
		}
	}

	public GUIGB2QuestScore QuestScoreUI
	{
		get
		{
			return this.questScoreUI;
		}
	}

	public int TurnCount
	{
		get
		{
			return this.turnCount;
		}
	}

	public GUIGB2QuestBeginningAutoSkill BeggingAutoSKillUI
	{
		get
		{
			return this.beggingAutoSKillUI;
		}
	}

	public int FloorMax
	{
		get
		{
			return this.floorMax;
		}
	}

	public bool IsEndlessDungeon
	{
		get
		{
			return this.mIsEndlessDungeon;
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy.
	/// </summary>
	public List<PLAYER_DATA> PlayerDataByEndlessDungeon
	{
		get
		{
			return this.playerDataByEndlessDungeon;
		}
	}

	public gb2MultiPlayMain MultiPlayMain
	{
		get
		{
			return this.m_MultiPlayMain;
		}
	}

	public bool IsMultiPlay
	{
		get
		{
			return this.m_IsMultiPlay;
		}
	}

	/// <summary>
	/// Unloads assets no longer referenced as the scene object wakes, then logs the world, area,
	/// stage, dungeon and guerrilla dungeon selections. This needs GameManager.instance to exist by
	/// now, or the first log line throws.
	/// </summary>
	private void Awake()
	{
		Resources.UnloadUnusedAssets();
		UnityEngine.Debug.Log("GameManager.instance.SelectWorldId = " + GameManager.instance.SelectWorldId);
		UnityEngine.Debug.Log("GameManager.instance.SelectAreaId = " + GameManager.instance.SelectAreaId);
		UnityEngine.Debug.Log("GameManager.instance.SelectStageId = " + GameManager.instance.SelectStageId);
		UnityEngine.Debug.Log("GameManager.instance.SelectDungeonId = " + GameManager.instance.SelectDungeonId);
		UnityEngine.Debug.Log("GameManager.instance.SelectGuerrillaDungeonId = " + GameManager.instance.SelectGuerrillaDungeonId);
	}

	/// <summary>
	/// Lazy singleton lookup: the first access searches the scene and caches the result. If no
	/// GameBattle2 is found the result is null, and each later access searches again. Unity's ==
	/// also counts a destroyed object as null, so a stale cached reference leads to a new search.
	/// </summary>
	public static GameBattle2 Instance
	{
		get
		{
			if (GameBattle2.instance == null)
			{
				GameBattle2.instance = (GameBattle2)UnityEngine.Object.FindObjectOfType(typeof(GameBattle2));
			}
			return GameBattle2.instance;
		}
	}

	/// <summary>
	/// Backing cache for Instance; the getter is the only member here that assigns it.
	/// </summary>
	private static GameBattle2 instance = null;
}
