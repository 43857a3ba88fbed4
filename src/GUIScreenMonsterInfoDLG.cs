/*
 * Shows a detail dialog for one monster, taken from the static monsterView, with userMonsterOther
 * as an optional owner record. Awake finds child objects by name and decides which leader and
 * favorite buttons are visible. Show fills the texts, icons, rarity stars, attribute, evolution
 * tree and gauges, then defers the real open to Update. Update also runs the skill-level panel
 * state every frame. Leader and favorite changes go to the server through APIAgent: local flags
 * are set first and restored in the NG callbacks. Return and the SetBackFrom* flags choose the
 * screen to go back to.
 */
using UnityEngine;
using System;

public class GUIScreenMonsterInfoDLG : CommonDialog 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; also passed to APIAgent as the object whose named
	/// callbacks are invoked.
	/// </summary>
	public static GUIScreenMonsterInfoDLG instance = null;
	
	/// <summary>
	/// Inspector-assigned roots. Awake searches topPanel for evolution slots and the gauge,
	/// lowPanel0 for the exp bar and skill-level group, and changePage_Btn for the page button
	/// sprite; monsterIcon receives a fresh copy of the monster prefab on each Show.
	/// </summary>
	public GameObject topPanel;
	public GameObject lowPanel0;
	public GameObject lowPanel1;
	public GameObject changePage_Btn;
	public GameObject monsterIcon;
	public GameObject evoIcon0;
	public GameObject evoIcon1;
	public GameObject evoIcon2;
	public GameObject evoIcon3;
	
	/// <summary>
	/// PAGE_0 keeps lowPanel1 at z 120 and PAGE_1 moves it to z -30; see ShowPage.
	/// </summary>
	private enum eMonsterInfoPage
	{
		PAGE_0,
		PAGE_1
	};
	private GUIScreenMonsterInfoDLG.eMonsterInfoPage m_ePageNow;
	
	private int m_sMonsId;
	private GameObject goEvolutionBar;
	private GameObject goExEvoBase;
	private GameObject goRarity;
	private exSprite spRarity = null;
	/// <summary>
	/// One star per rarity level, filled from the direct children RarityStar_0 to RarityStar_6;
	/// Show activates the first param.rarity of them.
	/// </summary>
	private GameObject[] m_pRarity = new GameObject[7];
	/// <summary>
	/// Evolution-tree slots MonsterEvo_0 to MonsterEvo_3 under topPanel, so at most four tree
	/// entries are drawn.
	/// </summary>
	private GameObject[] m_pEvoList = new GameObject[4];
	private exSpriteBorderGaugeBar gageEvolutionBar = null;
	private GameObject m_MidIllust;
	private exSprite m_ExpBar;
	private exSprite sprChangePage;
	private GameObject goAttr;
	private exSprite sprAttr = null;
	private exSprite sprAttr2;

	/// <summary>
	/// True only when UIMonsterList is loaded at Awake; gates both the leader and the favorite
	/// buttons.
	/// </summary>
	private bool m_isEnabledLeaderFavoriteButton;

	[SerializeField]
	private GameObject goLeaderOn;
	[SerializeField]
	private GameObject goLeaderOff;
	private bool m_isLeader;
	/// <summary>
	/// True for the tribes none, evolution, enhance, skill and limit; such monsters show neither
	/// leader button.
	/// </summary>
	private bool m_isCantSetLeader;
	[SerializeField]
	private bool ENABLE_LEADER_FAVORITE_BUTTON = true;

	[SerializeField]
	private GameObject goFavoriteOn;
	[SerializeField]
	private GameObject goFavoriteOff;
	private bool m_isFavorite;
	
	/// <summary>
	/// Set through the SetBackFrom* methods and used once by Return, which then clears all three.
	/// </summary>
	private bool m_bIsBackFromKyouka;
	private bool m_bIsBackFromShinka;
	private bool m_bIsBackFromGacha;

	/// <summary>
	/// Monster to display. Awake dereferences it, so it must be assigned before the dialog object
	/// is created.
	/// </summary>
	public static MonsterData monsterView;
	/// <summary>
	/// When non-null, Show uses this record instead of looking the monster up by uniqueID; OnClose
	/// and OnDestroy clear it.
	/// </summary>
	public static userMonsterData userMonsterOther;
	
	private GameStringsFont text_MonsName;
	private GameStringsFont text_MonsId;
	private GameStringsFont text_Level;
	private GameStringsFont text_LevelMax;
	private GameStringsFont text_Cost;
	private GameStringsFont text_ExpNext;
	private GameStringsFont text_HP;
	private GameStringsFont text_ATK;
	private GameStringsFont text_MagicPt;
	private GameStringsFont text_Skill0;
	private GameStringsFont text_SkillDesc0;
	private GameStringsFont text_SkillTurnNum;
	private GameObject goSkillTurnBase;
	private GameStringsFont text_SkillLevel0;
	private GameStringsFont text_SkillLeader;
	private GameStringsFont text_SkillDescLeader;
	private exSprite button_SkillAuto;
	/// <summary>
	/// 0 shows the master AutoSkillId and 1 shows AutoSkillId2; BtnAutoSKill toggles it and Show
	/// resets it to 0.
	/// </summary>
	private int autoSKillIndex = 0;
	private GameStringsFont text_SkillPuzzle;
	private GameStringsFont text_SkillDescPuzzle;
	/// <summary>
	/// 0 while puzzleSkillMenu is hidden, 1 while it is shown.
	/// </summary>
	private int puzzleSkillPage = 0;
	private GameObject puzzleSkillMenu = null;
	private GameObject button_SkillPuzzle;
	private GameStringsFont text_MonsType;
	private GameStringsFont text_MonsDesc;
	private GameStringsFont text_Skill1;
	private GameStringsFont text_SkillDesc1;
	private GameStringsFont text_SkillCharge1;

	private monsterMasterData mMasterData;
	
	private exSprite sprTitle;
	private exSprite sprTribe;
	private exSprite sprTribeHelp;
	private GameStringsFont gsfTribe;

	private GameObject goTUTO_TOP;
	private GameObject goTUTO_WIN;
	private GameStringsFont gsfTUTO_TITLE;
	private GameStringsFont gsfTUTO_EXPLAIN;
	
	private GameObject goBtnCompoTop;
	private GameObject goUPClip;
	private DrawClip  csUPClip;
	private GameObject goRIClip;
	private DrawClip  csRIClip;
	private GameObject goLEClip;
	private DrawClip  csLEClip;

	private GameObject goSkillLevelUp_SSAX_1st;
	private SsSprite SsSkillLevelUp_SSAX_1st;
	private GameObject goGenkaiUP;
	private SsSprite SsGenkaiUP;
	private GameObject goInfoEvolveMaterial;
	private GameObject goButtonSkill_ON;
	private GameObject goButtonSkill_OFF;
	private GameObject goButtonSkill_CLOSE;
	private GameObject goSkillLevelDesc;
	private GameStringsFont V_SLNAME;
	/// <summary>
	/// Indexed by rarity minus one: rarity 1 reads the first name and rarity 7 the last, so rarity
	/// must lie in 1 to 7.
	/// </summary>
	private string[] rarityTexName = {	"Info01_rare_N", "Info01_rare_NN", "Info01_rare_R", "Info01_rare_RR", "Info01_rare_SR", "Info01_rare_SSR", "Info01_rare_LR" };
	private enum eSkillDescType
	{
		SHOW_ON,
		SHOW_CLOSE,
		SHOW_OFF
	};
	/// <summary>
	/// Skill-level panel state; ProcessSkillLevelDesc turns it into button and panel visibility on
	/// every frame.
	/// </summary>
	GUIScreenMonsterInfoDLG.eSkillDescType m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_OFF;
	/// <summary>
	/// Arguments of Show, kept for the deferred base.Show call in Update.
	/// </summary>
	System.Action<int> f_bak;
	float sizeX_bak;
	float sizeY_bak;
	float aT_bak;
	/// <summary>
	/// Frames counted since Show; base.Show runs when Update raises it to 3.
	/// </summary>
	int openCt = 0;

	/// <summary>
	/// Acts only when the current GUI is UIMonsterEnhanceSSAnimation. It compares the owned record
	/// with the values that screen stored before enhancing, and for each that changed (action skill
	/// id, level-limit plus) it shows and plays the matching effect with a sound. Update hides each
	/// effect again at frame 59.
	/// </summary>
	protected override void WindowOpened()
	{
		base.WindowOpened();
		// A negative uniqueID means there is no owned record. For a non-negative id the record is
		// read without a null check, so it must exist.
		if(monsterView.uniqueID >= 0)
		{
			userMonsterData umData = MonsterManager.GetUserMonsterDataByUnique(monsterView.uniqueID);
			string currentGUI = GUIManager.GetCurrentGUI().name;
			if(currentGUI == "UIMonsterEnhanceSSAnimation")
			{
				if(umData.ActionSkillId != GUIScreenEnhanceSSAnimation.beforeSkillId)
				{
					if(SsSkillLevelUp_SSAX_1st != null)
					{
						goSkillLevelUp_SSAX_1st.SetActive(true);
						SsSkillLevelUp_SSAX_1st.Play();
						GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_SKILL_DEFUP, false, false, 3);
					}
				}
				if(umData.LevelLimitPlus != GUIScreenEnhanceSSAnimation.beforePLUS)
				{
					goGenkaiUP.SetActive(true);
					SsGenkaiUP.Play();
					GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_SKILL_DEFUP, false, false, 3);
				}
			}
		}
	}
	
	/// <summary>
	/// instance is set before base.Awake. The leader and favorite flags are computed before the
	/// child loop because each button's visibility is set at the moment the button is found.
	/// </summary>
	protected override void Awake() 
	{
		ReservDialog = false;
		instance = this;
		base.Awake();

		m_isEnabledLeaderFavoriteButton = GUIManager.IsLoadedGUI("UIMonsterList");
		// Compares the displayed unique id with the user's current leader id.
		m_isLeader = monsterView.uniqueID == masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		// data is null when the monster is not among the user's monsters; it then counts as
		// neither favorite nor barred from leader.
		userMonsterData data = MonsterManager.GetUserMonsterDataByUnique (monsterView.uniqueID);
		if (data != null) {
			m_isFavorite = data.IsFavoriteFlag == 1 ? true : false;
		} else {
			m_isFavorite = false;
		}

		if (data != null) {
			m_isCantSetLeader = ((data.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_NONE) || (data.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION) || (data.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE) || (data.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL) || (data.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT));
		} else {
			m_isCantSetLeader = false;
		}
		
		// GetComponentsInChildren without includeInactive returns only active text objects at any
		// depth, matched here by exact name. A missing name leaves its field null, and Show checks
		// each field before using it.
		GameStringsFont[] fonts = base.transform.GetComponentsInChildren<GameStringsFont>();
		foreach (GameStringsFont text in fonts)
		{
			if (text.name == "V_MNAME") text_MonsName = text;
			if (text.name == "V_MNO") text_MonsId = text;
			if (text.name == "V_LEVEL") text_Level = text;
			if (text.name == "V_LEVELMAX") text_LevelMax = text;
			if (text.name == "V_COST") text_Cost = text;
			if (text.name == "V_EXPNEXT") text_ExpNext = text;
			if (text.name == "V_HP") text_HP = text;
			if (text.name == "V_ATTACK") text_ATK = text;
			if (text.name == "V_MAGICPT") text_MagicPt = text;
			if (text.name == "V_SKILLNAME_0") text_Skill0 = text;
			if (text.name == "V_SKILLDESC_0") text_SkillDesc0 = text;
			if (text.name == "SK_T_TEXT_TNUM") text_SkillTurnNum = text;
			if (text.name == "V_SKILLLEVEL_0") text_SkillLevel0 = text;
			if (text.name == "V_SKILLNAME_AUTO") text_SkillLeader = text;
			if (text.name == "V_SKILLDESC_AUTO") text_SkillDescLeader = text;
			if (text.name == "V_SKILLNAME_PUZZLE") text_SkillPuzzle = text;
			if (text.name == "V_SKILLDESC_PUZZLE") text_SkillDescPuzzle = text;
			if (text.name == "V_MTYPE") text_MonsType = text;
			if (text.name == "V_MDESC") text_MonsDesc = text;
			if (text.name == "V_SKILLNAME_1") text_Skill1 = text;
			if (text.name == "V_SKILLDESC_1") text_SkillDesc1 = text;
			if (text.name == "V_SKILLCHARGE_1") text_SkillCharge1 = text;
		}
		// Iterating a Transform visits direct children only, so these names must sit directly
		// under the dialog root, apart from the nested searches written below.
		foreach(Transform child in this.transform)
		{
			if(child.name == "SKILLLevelUP_1st_ssa")
			{
				goSkillLevelUp_SSAX_1st = child.gameObject;
				SsSkillLevelUp_SSAX_1st = goSkillLevelUp_SSAX_1st.GetComponent<SsSprite>();
			}
			if(child.name == "GenkaiUP_ssa")
			{
				goGenkaiUP = child.gameObject;
				SsGenkaiUP = goGenkaiUP.GetComponent<SsSprite>();
			}
			if(child.name == "RarityStar_0")
			{
				m_pRarity[0] = child.gameObject;
			}
			if(child.name == "RarityStar_1")
			{
				m_pRarity[1] = child.gameObject;
			}
			if(child.name == "RarityStar_2")
			{
				m_pRarity[2] = child.gameObject;
			}
			if(child.name == "RarityStar_3")
			{
				m_pRarity[3] = child.gameObject;
			}
			if(child.name == "RarityStar_4")
			{
				m_pRarity[4] = child.gameObject;
			}
			if(child.name == "RarityStar_5")
			{
				m_pRarity[5] = child.gameObject;
			}
			if(child.name == "RarityStar_6")
			{
				m_pRarity[6] = child.gameObject;
			}
			if(child.name == "RarityIcon")
			{
				goRarity = child.gameObject;
				if(goRarity != null)
				{
					spRarity = goRarity.GetComponent<exSprite>();
				}
			}
			if(child.name == "AttributeICON_0")
			{
				if(child.gameObject != null)
				{
					sprAttr2 = child.gameObject.GetComponent<exSprite>();
				}
			}
			
			if(child.name == "INVISIBLE_BUTTON")
			{
				goTUTO_TOP = child.gameObject;
				if(goTUTO_TOP != null)
				{
					// Three levels deep: INVISIBLE_BUTTON, then TUTO_EVOCOMP_WIN, then the title
					// and explain texts. The tutorial in Show runs only if all three are found.
					foreach(Transform childItem in goTUTO_TOP.transform)
					{
						if(childItem.name == "TUTO_EVOCOMP_WIN")
						{
							goTUTO_WIN = childItem.gameObject;
							if(goTUTO_WIN != null)
							{
								foreach(Transform childItem2 in goTUTO_WIN.transform)
								{
									if(childItem2.name == "TUTO_TITLE")
									{
										if(childItem2.gameObject != null)
										{
											gsfTUTO_TITLE = childItem2.gameObject.GetComponent<GameStringsFont>();
										}
									}
									if(childItem2.name == "TUTO_EXPLAIN")
									{
										if(childItem2.gameObject != null)
										{
											gsfTUTO_EXPLAIN = childItem2.gameObject.GetComponent<GameStringsFont>();
										}
									}
								}
							}
						}
					}
				}
			}
			
			if(child.name == "MidIllust")
			{
				m_MidIllust = child.gameObject;
			}
			if(child.name == "BG_ROCK")
			{
				foreach(Transform childItem in child)
				{
					if(childItem.name == "ATR_SPR")
					{
						goAttr = childItem.gameObject;
						if(childItem.gameObject != null)
						{
							sprAttr = childItem.gameObject.GetComponent<exSprite>();
						}
					}
				}
			}
			
			if(child.name == "SPR_TITLE")
			{
				if(child.gameObject != null)
				{
					sprTitle = child.gameObject.GetComponent<exSprite> ();
				}
			}
			
			if(child.name == "topPanel")
			{
				foreach(Transform childItem in child)
				{
					if(childItem.name == "SPR_TRIBE")
					{
						sprTribe = childItem.gameObject.GetComponent<exSprite> ();
					}
					if(childItem.name == "SPRF_TRIBE")
					{
						gsfTribe = childItem.gameObject.GetComponent<GameStringsFont>();
					}
				}
			}
			if(child.name == "LowMenu_1")
			{
				foreach(Transform childItem in child)
				{
					if(childItem.name == "SPR_TRIBE")
					{
						sprTribeHelp = childItem.gameObject.GetComponent<exSprite> ();
					}
				}
			}
			
			if(child.name == "Strengthen_Btn")
			{
				goBtnCompoTop = child.gameObject;
			}
			
			if(child.name == "LEADER")
			{
				foreach(Transform childItem in child)
				{
					if(childItem.name == "BtnLeaderOn")
					{
						goLeaderOn = childItem.gameObject;
						// Leader-on shows for a non-leader and leader-off for the current leader.
						// Both also need a non-material tribe, a loaded UIMonsterList and the
						// inspector switch. Example: the current leader, with the list loaded,
						// shows only BtnLeaderOff.
						goLeaderOn.SetActive(!m_isCantSetLeader && ! m_isLeader && m_isEnabledLeaderFavoriteButton && ENABLE_LEADER_FAVORITE_BUTTON);
					}
					else if(childItem.name == "BtnLeaderOff")
					{
						goLeaderOff = childItem.gameObject;
						goLeaderOff.SetActive(!m_isCantSetLeader &&   m_isLeader && m_isEnabledLeaderFavoriteButton && ENABLE_LEADER_FAVORITE_BUTTON);
					}
				}
			}

			if(child.name == "FAVORITE")
			{
				foreach(Transform childItem in child)
				{
					if(childItem.name == "BtnFavoriteOn")
					{
						goFavoriteOn = childItem.gameObject;
						// Same pattern for favorite: On when the monster is not a favorite, Off
						// when it is, so at most one of the pair is visible.
						goFavoriteOn.SetActive(!m_isFavorite && m_isEnabledLeaderFavoriteButton && ENABLE_LEADER_FAVORITE_BUTTON);
					}
					else if(childItem.name == "BtnFavoriteOff")
					{
						goFavoriteOff = childItem.gameObject;
						goFavoriteOff.SetActive(m_isFavorite && m_isEnabledLeaderFavoriteButton && ENABLE_LEADER_FAVORITE_BUTTON);
					}
				}
			}

			if(child.name == "S_SKILLBUTTON_AUTO")
			{
				button_SkillAuto = child.gameObject.GetComponent<exSprite>();
			}

			if(child.name == "PuzzleSkillMenu")
			{
				puzzleSkillMenu = child.gameObject;
			}

			if(child.name == "BtnPuzzleSkill")
			{
				button_SkillPuzzle = child.gameObject;
			}
		}
		if(lowPanel0 != null)
		{
			foreach (Transform child in lowPanel0.transform)
			{
				if(child.name == "ExpBar_IN")
				{
					m_ExpBar = child.GetComponent<exSprite>();
				}
				if(child.name == "LowMenu_01")
				{
					// FindChild returns null for an absent name, so every one of these children
					// must exist, or the following .gameObject access throws.
					GameObject tmpSkillGrp = child.FindChild("_SKILLLEVEL").gameObject;
					goButtonSkill_ON = tmpSkillGrp.transform.FindChild("Btn_Skill").gameObject;
					goButtonSkill_OFF = tmpSkillGrp.transform.FindChild("Btn_Off").gameObject;
					goButtonSkill_CLOSE = tmpSkillGrp.transform.FindChild("Btn_Close").gameObject;
					goSkillLevelDesc = tmpSkillGrp.transform.FindChild("SkillLevelDesc").gameObject;
					V_SLNAME = goSkillLevelDesc.transform.FindChild("V_SLNAME").GetComponent<GameStringsFont>();
					goSkillTurnBase = child.FindChild("SK_TURN_BASE").gameObject;
				}
			}
		}
		if(lowPanel1 != null)
		{
			foreach (Transform child in lowPanel1.transform)
			{
			}
		}
		if(topPanel != null)
		{
			foreach (Transform child in topPanel.transform)
			{
				// Slot 1 also holds EX_EVOLVE_BASE, which Show either moves away or keeps, and
				// which the cleanup before drawing the tree never destroys.
				if(child.name == "MonsterEvo_0")
				{
					m_pEvoList[0] = child.gameObject;
				}
				if(child.name == "MonsterEvo_1")
				{
					m_pEvoList[1] = child.gameObject;
					if(m_pEvoList[1] != null)
					{
						foreach (Transform child2 in m_pEvoList[1].transform)
						{
							if(child2.name == "EX_EVOLVE_BASE")
							{
								goExEvoBase = child2.gameObject;
							}
						}
					}
				}
				if(child.name == "MonsterEvo_2")
				{
					m_pEvoList[2] = child.gameObject;
				}
				if(child.name == "MonsterEvo_3")
				{
					m_pEvoList[3] = child.gameObject;
				}
				if(child.name == "EvolutionBar")
				{
					goEvolutionBar = child.gameObject;
					if(goEvolutionBar != null)
					{
						gageEvolutionBar = goEvolutionBar.GetComponent<exSpriteBorderGaugeBar>();
					}
				}
			}
		}
		
		if(changePage_Btn != null)
		{
			foreach(Transform child in changePage_Btn.transform)
			{
				if(child.name == "BUT_CHANGEPAGE")
				{
					sprChangePage = child.gameObject.GetComponent<exSprite>();
				}
			}
		}
		
		// While the tutorial gacha is playing, the strengthen button is moved to y 12000.
		if(GUITutorialGachaMain.IsTutorialGachaPlaying)
		{
			foreach(Transform child in base.transform)
			{
				if(child.name == "Strengthen_Btn")
				{
					child.gameObject.transform.localPosition = new Vector3(0.0f, 12000.0f, 0.0f);
				}
			}
		}
	}

	/// <summary>
	/// Clears the statics so a later dialog does not read this monster; callers must set
	/// monsterView again before the next open.
	/// </summary>
	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		monsterView = null;
		userMonsterOther = null;
	}

	/// <summary>
	/// Fills every section and then defers the real open. The scale is forced to zero, the
	/// arguments are stored, and Update calls base.Show with them on its third frame.
	/// </summary>
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT) {
		MonsterParameter param = MonsterManager.GetMonsterParamByMID(monsterView.monsterId);
		// Sale-material monsters never get the leader-on button, whatever Awake decided.
		if(param != null && param.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
		{
			goLeaderOn.SetActive(false);
		}

		// A PartsPlusEgg badge is loaded as a child on every call and given monsterView.plus; its
		// y follows GUIMain.VerticalSpaceSize.
		GameObject item_plus = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg", this.gameObject);
		item_plus.transform.localPosition = new Vector3(-64.0f, 79.0f - GUIMain.VerticalSpaceSize, -20.0f);
		item_plus.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GUIPartsPlusEgg PlusEggScript = item_plus.GetComponent<GUIPartsPlusEgg>();
		PlusEggScript.Plus = monsterView.plus;

		// Both effects start paused at frame 0 and hidden; WindowOpened starts them when needed.
		if(SsSkillLevelUp_SSAX_1st != null)
		{
			SsSkillLevelUp_SSAX_1st.AnimFrame = 0.0f;
			SsSkillLevelUp_SSAX_1st.Pause();
			goSkillLevelUp_SSAX_1st.SetActive(false);
		}
		if(SsGenkaiUP != null)
		{
			SsGenkaiUP.AnimFrame = 0.0f;
			SsGenkaiUP.Pause();
			goGenkaiUP.SetActive(false);
		}

		mMasterData = masterDataManager.Instance.getMonsterMasterData(monsterView.monsterId);
		
		goBtnCompoTop.transform.localPosition = new Vector3(0.0f, 0.0f, 120.0f);
		m_ePageNow = GUIScreenMonsterInfoDLG.eMonsterInfoPage.PAGE_0;
		ShowPage(m_ePageNow);

		string texName = string.Empty;
		// The tribe picks one texture for both tribe sprites. An empty name (tribe none or any
		// unlisted value) clears both sprites and leaves gsfTribe's text unchanged.
		switch((monsterMasterData.MONSTER_TRIBE)mMasterData.Tribe)
		{
		case monsterMasterData.MONSTER_TRIBE.TRIBE_NONE:
			texName = string.Empty;
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_GOD:
			texName = "CommonUI01_zokusei_god";
			break;
			
		case monsterMasterData.MONSTER_TRIBE.TRIBE_DEVIL:
			texName = "CommonUI01_zokusei_evel";
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_HUMAN:
			texName = "CommonUI01_zokusei_human";
			break;
			
		case monsterMasterData.MONSTER_TRIBE.TRIBE_BEAST:
			texName = "CommonUI01_zokusei_beast";
			break;
			
		case monsterMasterData.MONSTER_TRIBE.TRIBE_IMMORTALITY:
			texName = "CommonUI01_zokusei_undead";
			break;
			
		case monsterMasterData.MONSTER_TRIBE.TRIBE_DRAGON:
			texName = "CommonUI01_zokusei_dragon";
			break;
			
		case monsterMasterData.MONSTER_TRIBE.TRIBE_NATURE:
			texName = "CommonUI01_zokusei_shizen";
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:
			texName = "CommonUI01_zokusei_shinka";
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:
			texName = "CommonUI01_zokusei_kyoka";
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:
			texName = "CommonUI01_zokusei_sozai";
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:
			texName = "CommonUI01_zokusei_kyoka";//スキル素材用
			break;

		case monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT:
			texName = "CommonUI01_zokusei_LimitBreak";//限界突破素材用
			break;

		default:
			texName = string.Empty;
			break;
		}
		if(texName != string.Empty)
		{
			Ex2DUtil.ChangeSpriteExSprite (sprTribe, texName);
			Ex2DUtil.ChangeSpriteExSprite (sprTribeHelp, texName);
			gsfTribe.text = masterDataManager.Instance.monsterTribeName[mMasterData.Tribe];
		}
		else
		{
			sprTribe.Clear ();
			sprTribeHelp.Clear ();
		}

		if (sprTitle != null) {
			string title_en_name = string.Empty;
			// The title sprite depends only on GUIScreenMonsterAlbum4.IsMine.
			if (GUIScreenMonsterAlbum4.IsMine) {
				title_en_name = "Album01_txt_mymons_detail";
			} else {
				title_en_name = "Album01_txt_mons_detail";
			}
			Ex2DUtil.ChangeSpriteExSprite (sprTitle, title_en_name);
		}

		if(monsterView != null && monsterView.MonsterPrefab != null )
		{
			if(monsterIcon != null)
			{
				// Removes the previous icon. Destroy is deferred to the end of the frame, so the
				// children can still be iterated here.
				foreach (Transform child in monsterIcon.transform)
				{
					GameObject.Destroy(child.gameObject);
				}
				GameObject newItem = GameObject.Instantiate(monsterView.MonsterPrefab) as GameObject;
				newItem.transform.parent = monsterIcon.transform;
				newItem.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
				newItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				// The header copy gets no touch input; the evolution-tree copies below keep their
				// colliders enabled.
				newItem.collider.enabled = false;
				newItem.SetActive(true);
				
				// With a title sprite present, the icon is reduced to 0.85 after the 1.0 scale set
				// above.
				if (sprTitle != null) {
	                newItem.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
				}

				exSprite sprite = newItem.GetComponent<exSprite>();
				sprite.color = Color.white;

				GUIListPartMonster script = newItem.GetComponent<GUIListPartMonster>();
				if(script != null)
				{
					script.numberSelect = -1;
				}
			}
			
			param = MonsterManager.GetMonsterParamByMID(monsterView.monsterId);
			int monsterExp = monsterView.exp;
			int monsterLevelExp = MonsterManager.GetLvExp((int)(monsterView.monsterId),(int)monsterView.level);
			
			if(text_MonsName != null)
			{
				text_MonsName.text = param.name;
			}
			if(text_MonsId != null)
			{
				text_MonsId.text = param.monsterCollectionId.ToString();
			}
			if(text_Level != null)
			{
				text_Level.text = monsterView.level.ToString();
			}
			
			userMonsterData data = null;
			
			// userMonsterOther takes precedence over a lookup by uniqueID.
			if(userMonsterOther != null)
			{
				data = userMonsterOther;
			}
			else
			{
				data = MonsterManager.GetUserMonsterDataByUnique(monsterView.uniqueID);
			}

			// No owned record: the level cap is master MaxLevel plus monsterView.plus (for example
			// 50 + 3 shows "53"). A temporary level-1 record supplies ExpForNextLevel and the
			// action skill, and the skill level always shows "Lv.1".
			if(data == null)
			{
				if(text_LevelMax != null)
				{
					text_LevelMax.text = (mMasterData.MaxLevel + monsterView.plus).ToString();
				}

				userMonsterData newData = new userMonsterData();
				newData.MonsterId = monsterView.monsterId;
				newData.Level = 1;
				newData.ActionSkillLevel = 1;
				monsterMasterData monsData = masterDataManager.Instance.getMonsterMasterData(newData.MonsterId);
				if(monsData != null)
				{
					// Only a positive master ActionSkillId is copied; otherwise the temporary
					// record keeps its default.
					if(monsData.ActionSkillId > 0) {
						newData.ActionSkillId = monsData.ActionSkillId;
					}
				}

				if(text_ExpNext != null)
				{
					text_ExpNext.text = newData.ExpForNextLevel.ToString();
				}
				if(text_SkillLevel0 != null)
				{
					text_SkillLevel0.text = "Lv.1";
				}
				if(text_Skill0 != null)
				{
					text_Skill0.text = MonsterManager.GetActionSkillName(newData.ActionSkillId);
				}
				if(text_SkillDesc0 != null)
				{
					text_SkillDesc0.text = MonsterManager.GetActionSkillExplain(newData.ActionSkillId, false);
				}
				if(goSkillTurnBase != null)
				{
					// The turn count here comes from monsterView.skillId. The turn panel is hidden
					// when that skill has no master data or its effect is CHARGE_DOWN.
					actionSkillMasterData aSkillData0 = masterDataManager.Instance.getActionSkillMasterData(monsterView.skillId);
					if(aSkillData0 == null)
					{
						goSkillTurnBase.SetActive(false);
					}
					else
					{
						if(aSkillData0.Effect == (int)skillConst.ID_EFF.CHARGE_DOWN)
						{
							goSkillTurnBase.SetActive(false);
						}
						else
						{
							string skillTurnNum = aSkillData0.ChargeTime.ToString();
							if(text_SkillTurnNum != null)
							{
								text_SkillTurnNum.text = skillTurnNum;
							}
						}
					}
				}
				
				if(text_SkillLeader != null)
				{
					text_SkillLeader.text = MonsterManager.GetAutoSkillName(monsterView.autoSkillId);
				}
				if(text_SkillDescLeader != null)
				{
					text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(monsterView.autoSkillId, false);
				}
				
				if(button_SkillAuto != null)
				{
					autoSKillIndex = 0;
					button_SkillAuto.scale = new Vector2(1.0f, 1.0f);
					// The auto-skill toggle shows only if a second auto skill exists. Index and
					// sprite flip are reset so a reopened dialog starts on the first skill.
					if(masterDataManager.Instance.getAutoSkillMasterData(monsterView.autoSkillId2) != null)
					{
						button_SkillAuto.gameObject.SetActive(true);
					}
					else
					{
						button_SkillAuto.gameObject.SetActive(false);
					}
				}
				
				if(text_Skill1 != null)
				{
					text_Skill1.text = MonsterManager.GetSkillName(monsterView.skillId);
				}
				if(text_SkillDesc1 != null)
				{
					text_SkillDesc1.text = MonsterManager.GetSkillExplain(monsterView.skillId);
				}
				
				if(text_SkillPuzzle != null)
				{
					text_SkillPuzzle.text = MonsterManager.GetPuzzleSkillName(monsterView.puzzleSkillId);
				}
				if(text_SkillDescPuzzle != null)
				{
					text_SkillDescPuzzle.text = MonsterManager.GetPuzzleSkillExplain(monsterView.puzzleSkillId, false);
				}
				if(button_SkillPuzzle != null)
				{
					if(masterDataManager.Instance.getPuzzleSkillMasterData(monsterView.puzzleSkillId) != null)
					{
						button_SkillPuzzle.SetActive(true);
					}
					else
					{
						button_SkillPuzzle.SetActive(false);
					}
				}
			}
			else
			{
				// Owned record: the level cap, exp and skills all come from data. An ActionSkillId
				// of 0 leaves the skill level blank.
				if(text_LevelMax != null)
				{
					text_LevelMax.text = data.LevelMax.ToString();
				}
				if(text_ExpNext != null)
				{
					text_ExpNext.text = data.ExpForNextLevel.ToString();
				}
				if(text_SkillLevel0 != null)
				{
					if(data.ActionSkillId == 0) {
						text_SkillLevel0.text = string.Empty;
					} else {
						text_SkillLevel0.text = "Lv." + data.ActionSkillLevel.ToString();
					}
				}
				if(text_Skill0 != null)
				{
					text_Skill0.text = MonsterManager.GetActionSkillName(data.ActionSkillId);
				}
				if(text_SkillDesc0 != null)
				{
					text_SkillDesc0.text = MonsterManager.GetActionSkillExplain(data.ActionSkillId, false);
				}
				if(goSkillTurnBase != null)
				{
					actionSkillMasterData aSkillData0 = masterDataManager.Instance.getActionSkillMasterData(data.ActionSkillId);
					if(aSkillData0 == null)
					{
						goSkillTurnBase.SetActive(false);
					}
					else
					{
						if(aSkillData0.Effect == (int)skillConst.ID_EFF.CHARGE_DOWN)
						{
							goSkillTurnBase.SetActive(false);
						}
						else
						{
							string skillTurnNum = aSkillData0.ChargeTime.ToString();
							if(text_SkillTurnNum != null)
							{
								text_SkillTurnNum.text = skillTurnNum;
							}
						}
					}
				}
				
				if(text_SkillLeader != null)
				{
					text_SkillLeader.text = MonsterManager.GetAutoSkillName(data.AutoSkillId);
				}
				if(text_SkillDescLeader != null)
				{
					text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(data.AutoSkillId, false);
				}
				
				if(button_SkillAuto != null)
				{
					autoSKillIndex = 0;
					button_SkillAuto.scale = new Vector2(1.0f, 1.0f);
					if(masterDataManager.Instance.getAutoSkillMasterData(data.AutoSkillId2) != null)
					{
						button_SkillAuto.gameObject.SetActive(true);
					}
					else
					{
						button_SkillAuto.gameObject.SetActive(false);
					}
				}
				
				if(text_Skill1 != null)
				{
					text_Skill1.text = MonsterManager.GetSkillName(data.ActionSkillId);
				}
				if(text_SkillDesc1 != null)
				{
					text_SkillDesc1.text = MonsterManager.GetSkillExplain(data.ActionSkillId);
				}
				
				if(text_SkillPuzzle != null)
				{
					text_SkillPuzzle.text = MonsterManager.GetPuzzleSkillName(data.PuzzleSkillId);
				}
				if(text_SkillDescPuzzle != null)
				{
					text_SkillDescPuzzle.text = MonsterManager.GetPuzzleSkillExplain(data.PuzzleSkillId, false);
				}
				if(button_SkillPuzzle != null)
				{
					if(masterDataManager.Instance.getPuzzleSkillMasterData(data.PuzzleSkillId) != null)
					{
						button_SkillPuzzle.SetActive(true);
					}
					else
					{
						button_SkillPuzzle.SetActive(false);
					}
				}
			}

			// Cost, HP, attack, MP, type and description come from monsterView and its master
			// parameter, whichever branch ran above.
			if(text_Cost != null)
			{
				text_Cost.text = param.cost.ToString();
			}
			if(text_HP != null)
			{
				text_HP.text = MonsterManager.GetHPBy(monsterView.monsterId, monsterView.level).ToString();
			}
			if(text_ATK != null)
			{
				text_ATK.text = MonsterManager.GetAttackBy(monsterView.monsterId, monsterView.level).ToString();
			}
			if(text_MagicPt != null)
			{
				text_MagicPt.text = MonsterManager.GetMPBy(monsterView.monsterId, monsterView.level).ToString();
			}
			
			if(text_MonsType != null)
			{
				text_MonsType.text = masterDataManager.Instance.monsterTribeName[param.race];
			}
			
			if(text_MonsDesc != null)
			{
				text_MonsDesc.text = param.monsterExplain;
			}
			
			if(text_SkillCharge1 != null)
			{
				text_SkillCharge1.text = "チャージ40";
			}
			// Attribute icons are set only for attr 1 to 6. z is set to -0.5 first and changed to
			// 1.0 below when the attribute has no main icon name.
			if(param.attr > 0 && param.attr < 7)
			{
				Vector3 attrPos = goAttr.transform.localPosition;
				attrPos.z = -0.5f;
				goAttr.transform.localPosition = attrPos;
				texName = "Info01_atl_fire";
				string texNameToolTip = "CommonUI01_att_tag_fire";
				switch(param.attr)
				{
				case (int)skillConst.ID_ATR.FIRE:
					texName = "Info01_atl_fire";
					break;
				case (int)skillConst.ID_ATR.WATER:
					texName = "Info01_atl_water";
					break;
				case (int)skillConst.ID_ATR.THUNDER:
					texName = "Info01_atl_wind";
					break;
				case (int)skillConst.ID_ATR.LIGHT:
					texName = "Info01_atl_light";
					break;
				case (int)skillConst.ID_ATR.DARKNESS:
					texName = "Info01_atl_darkness";
					break;
				case (int)skillConst.ID_ATR.NEUTRAL:
					texName = string.Empty;
					break;
				}

				// Tooltip names are chosen separately, so NEUTRAL gets a tooltip but an empty main
				// icon name.
				switch(param.attr)
				{
				case (int)skillConst.ID_ATR.FIRE:
					texNameToolTip = "CommonUI01_att_tag_fire";
					break;
				case (int)skillConst.ID_ATR.WATER:
					texNameToolTip = "CommonUI01_att_tag_water";
					break;
				case (int)skillConst.ID_ATR.THUNDER:
					texNameToolTip = "CommonUI01_att_tag_thunder";
					break;
				case (int)skillConst.ID_ATR.LIGHT:
					texNameToolTip = "CommonUI01_att_tag_light";
					break;
				case (int)skillConst.ID_ATR.DARKNESS:
					texNameToolTip = "CommonUI01_att_tag_darkness";
					break;
				case (int)skillConst.ID_ATR.NEUTRAL:
					texNameToolTip = "CommonUI01_att_tag_neutral";
					break;
				}

				if(sprAttr != null)
				{
					if(texName == string.Empty)
					{
						attrPos = goAttr.transform.localPosition;
						attrPos.z = 1.0f;
						goAttr.transform.localPosition = attrPos;
					}
					else
					{
						// The main icon is loaded from Resources and set as the material's
						// mainTexture; if the load returns null, the previous texture stays.
						texName = "LocalRes/Images/IconAttr/" + texName;
						Texture tex = Resources.Load(texName, typeof(Texture)) as Texture;
						if(tex != null)
						{
							Material mat = goAttr.renderer.material;
							if(mat != null)
							{
								mat.mainTexture = tex;
							}
						}
					}
				}
				if(sprAttr2 != null)
				{
					Ex2DUtil.ChangeSpriteExSprite(sprAttr2, texNameToolTip);
				}
			}
			// Stars start at x -240 in 42-unit steps, shifted by the rarity sprite's width minus
			// 32. Example: width 96, star 2 gives -240 + 84 + 64 = -92. Without a rarity sprite
			// the shift is 0.
			float rarityHalfW = 0.0f;
			float xoffset_rarity = 0.0f;
			if(spRarity != null)
			{
				xoffset_rarity = 32.0f;
				string tex = rarityTexName[param.rarity-1];
				Ex2DUtil.ChangeSpriteExSprite (spRarity, tex);
				rarityHalfW = spRarity.width - xoffset_rarity;
			}
			// All seven star objects must have been found in Awake, since both branches use each
			// entry.
			for(int ii = 0; ii < 7; ii++)
			{
				if(ii < param.rarity)
				{
					m_pRarity[ii].SetActive(true);
					Vector3 pos = m_pRarity[ii].transform.localPosition;
					pos.x = -240.0f + 42.0f * ii;
					pos.x += rarityHalfW;
					m_pRarity[ii].transform.localPosition = pos;
				}
				else
				{
					m_pRarity[ii].SetActive(false);
				}
			}
			
			// 進化情報の保存
			MonsterData mdSelectionMem = MonsterManager.monsterDataSelection;
			// SetAllEvolveDatas is run with monsterView as the selection so that
			// monsterDataSelectionTrees holds this monster's tree. The caller's selection is then
			// put back, leaving other screens' selection unchanged.
			MonsterManager.monsterDataSelection = monsterView;
			MonsterManager.SetAllEvolveDatas();
			MonsterManager.monsterDataSelection = mdSelectionMem;
			
			// 最終進化モンスターは名前がずれるので微調整
			float offsetYName = 0.0f;
			// Needs at least one tree entry. A non-final first entry sends EX_EVOLVE_BASE to x
			// 8000; a final one shifts slot 1 down by 24.
			MonsterParameter mnParamFirst = MonsterManager.GetMonsterParamByMID(MonsterManager.monsterDataSelectionTrees[0].monsterId);
			if (mnParamFirst.evolutionType != monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION) {
				if(goExEvoBase != null)
				{
					goExEvoBase.transform.localPosition = new Vector3(8000.0f, 0.0f, 0.0f);
				}
			}
			else
			{
				offsetYName = -24.0f;
			}

			// 進化ゲージ
			if(gageEvolutionBar != null)
			{
				// The gauge is always full. Copies named EvoBar from an earlier Show are destroyed
				// before new ones are made.
				gageEvolutionBar.barValue = 1.0f;
				
				int nEvo = MonsterManager.monsterDataSelectionTrees.Count;

				// 前回複製したゲージを削除
				foreach (Transform child in goEvolutionBar.transform.parent)
				{
					if(child.name == "EvoBar")
					{
						GameObject.Destroy(child.gameObject);
					}
				}
				// Tree size to gauge: 0 or 1 hides it, 2 shows the original, 3 adds one copy 90
				// lower, and 4 adds copies 90 and 180 lower. Any other count leaves the gauge's
				// active state as it was.
				switch(nEvo)
				{
				case 0:
				case 1:		
					goEvolutionBar.SetActive(false);
					break;
					
				case 2:		
					goEvolutionBar.SetActive(true);
					break;
					
				case 3:		
					goEvolutionBar.SetActive(true);
					{
						GameObject goEvoBar = GameObject.Instantiate(goEvolutionBar) as GameObject;
						goEvoBar.name = "EvoBar";
						goEvoBar.transform.parent = goEvolutionBar.transform.parent;
						Vector3 posLo = goEvolutionBar.transform.localPosition;
						posLo.y -= 90.0f;
						goEvoBar.transform.localPosition = posLo;
						goEvoBar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}
					break;
					
				case 4:		
					goEvolutionBar.SetActive(true);
					{
						GameObject goEvoBar = GameObject.Instantiate(goEvolutionBar) as GameObject;
						goEvoBar.name = "EvoBar";
						goEvoBar.transform.parent = goEvolutionBar.transform.parent;
						Vector3 posLo = goEvolutionBar.transform.localPosition;
						posLo.y -= 90.0f;
						goEvoBar.transform.localPosition = posLo;
						goEvoBar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}		
					{
						GameObject goEvoBar = GameObject.Instantiate(goEvolutionBar) as GameObject;
						goEvoBar.name = "EvoBar";
						goEvoBar.transform.parent = goEvolutionBar.transform.parent;
						Vector3 posLo = goEvolutionBar.transform.localPosition;
						posLo.y -= 90.0f * 2.0f;
						goEvoBar.transform.localPosition = posLo;
						goEvoBar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}		
					break;
				}
			}

			// 進化ツリー
			bool dim = false;
			// Removes the monsters drawn by the previous Show from every slot, keeping
			// EX_EVOLVE_BASE.
			for(int ii = 0; ii < 4; ii++)
			{
				// 前回のアイテムを消せ
				foreach (Transform child in m_pEvoList[ii].transform)
				{
					if(child.name != "EX_EVOLVE_BASE")
					{
						GameObject.Destroy(child.gameObject);
					}
				}
			}
			
			for(int ii = 0; ii < 4; ii++)
			{
				exSprite spr = m_pEvoList[ii].GetComponent<exSprite>();
				if(spr != null)
				{
					// Slot sprites start fully transparent; only the future-evolution placeholder
					// below is made opaque white.
					spr.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				}
				if(ii < MonsterManager.monsterDataSelectionTrees.Count)
				{
					m_pEvoList[ii].SetActive(true);
					
					Vector3 posLo = m_pEvoList[ii].transform.localPosition;
					// 最終進化モンスターは名前がずれるので微調整
					if (ii == 1) {
						posLo.y += offsetYName;
						m_pEvoList[ii].transform.localPosition = posLo;
					}

					MonsterData mData = MonsterManager.monsterDataSelectionTrees[ii];

					MonsterData mData_before = null;
					if (ii > 0) {
						mData_before = MonsterManager.monsterDataSelectionTrees [ii - 1];
					}

					mData.dimmedMonster = false;
					
					// Instantiates the entry's prefab, destroys the old object and stores the new
					// instance back in the tree entry.
					GameObject goMonster = GameObject.Instantiate(mData.MonsterPrefab) as GameObject;
					GameObject.Destroy(mData.MonsterPrefab);
					mData.MonsterPrefab = goMonster;
					goMonster.transform.parent = m_pEvoList[ii].transform;
					goMonster.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
					goMonster.collider.enabled = true;
					GUIListPartMonster goScript = goMonster.GetComponent<GUIListPartMonster>();
					goScript.disableInformation = true;
					
					GUICollider gCol = goMonster.GetComponent<GUICollider>();
					// Only slots after the first get a touch handler; the first slot's collider is
					// deactivated. mData and mData_before are declared inside the loop body, so
					// each closure captures its own pair, which is handed to Info/EvolveMaterial
					// on a touch with flag set.
					if(0 < ii && ii < MonsterManager.monsterDataSelectionTrees.Count)
					{
						gCol.onTouchEnded += (Touch touch,Vector2 pos,bool flag)=>{
							if(flag)
							{
								GUIInfoEvolveMaterial.monsterData = mData;
								GUIInfoEvolveMaterial.monsterData_before = mData_before;
								goInfoEvolveMaterial = GUIManager.LoadCommonGUI("Info/EvolveMaterial", this.gameObject);
							}
						};
					} else {
						gCol.activeCollider = false;
					}

					goMonster.SetActive(true);
					goMonster.transform.localScale = new Vector3(0.86f, 0.86f, 1.0f);
					// originalScale is updated to the reduced 0.86 so that the collider's stored
					// scale matches the new size.
					gCol.originalScale = goMonster.transform.localScale;

					exSprite sprite = goMonster.GetComponent<exSprite>();
					sprite.color = Color.white;
					
					{
						MonsterParameter paramTemp = MonsterManager.GetMonsterParamByMID((int)mData.monsterId);
						// Entries flagged isEvolutionFuture skip dimming and the album check.
						if(!paramTemp.isEvolutionFuture)
						{
							if(dim == true)
							{
								// Linear search of the album for this monster with status GET. If
								// none is found, the icon is marked kakuseiMonster when
								// EvolutionStep is 4 or more, otherwise unknownMonster.
								UserMonster userMonster = masterDataManager.Instance.userMonster;
								int fIdx = 0;
								for(; fIdx < userMonster.monsterAlbumDataList.Count; fIdx++)
								{
									if(userMonster.monsterAlbumDataList[fIdx].MonsterId == mData.monsterId &&
									   userMonster.monsterAlbumDataList[fIdx].Status == monsterAlbumData.STATUS.GET)
									{
										break;
									}
								}
								if(fIdx >= userMonster.monsterAlbumDataList.Count)
								{
									monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData(mData.monsterId);
									if(mmd != null && mmd.EvolutionStep >= 4)
									{
										goMonster.GetComponent<GUIListPartMonster>().kakuseiMonster = true;
									}
									else {
										goMonster.GetComponent<GUIListPartMonster>().unknownMonster = true;
									}
								}
							}
							goMonster.GetComponent<GUIListPartMonster>().SetDimmed(dim);
						}
					}
					
					// dim is set after the current monster is drawn, so it stays lit and only the
					// entries after it dim. Example: tree A, B, C while viewing B leaves A and B
					// lit and dims C.
					if(mData.monsterId == monsterView.monsterId)
					{
						dim = true;
					}

				}
				else
				{
					// The slot right after the last entry is shown as an opaque placeholder only
					// when the last entry is flagged isEvolutionFuture.
					if(ii == (MonsterManager.monsterDataSelectionTrees.Count))
					{
						MonsterData mData = MonsterManager.monsterDataSelectionTrees[ii-1];
						param = MonsterManager.GetMonsterParamByMID((int)mData.monsterId);
						if(param.isEvolutionFuture)
						{
							m_pEvoList[ii].SetActive(true);
							
							if(spr != null)
							{
								spr.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							}
						}
						else
						{
							m_pEvoList[ii].SetActive(false);
							if(spr != null)
							{
								spr.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
							}
						}

					}
					else
					{
						m_pEvoList[ii].SetActive(false);
						if(spr != null)
						{
							spr.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
						}
					}
				}
			}
			// Fill ratio clamped to 0..1 and scaled to a full width of 3.05. Example: 50 of 200
			// exp gives 0.25 and a width of about 0.76.
			if(m_ExpBar != null)
			{
				float expFromLevel = 0.0f;
				float expForNext = 0.0f;
				if(data != null)
				{
					expFromLevel = (float)data.ExpFromLevel;
					expForNext = (float)data.ExpBaseForNextLevel;
				}
				else
				{
					expFromLevel = 0.0f;
					expForNext = 0.0f;
				}
				// The small constant keeps the division defined when both values are 0 (no
				// record), which gives a ratio of 0.
				float ratio = expFromLevel/(expForNext+0.00001f);
				ratio = Mathf.Min(1.0f, ratio);
				ratio = Mathf.Max(0.0f, ratio);
				float baseWidth = 3.05f;
				float barWidth = ratio * baseWidth;
				m_ExpBar.scale = new Vector2(barWidth, m_ExpBar.scale.y);
			}
		}
		
		if(m_MidIllust != null)
		{
			// The large illustration's texture is set on its material from monsterView.monsterId.
			MonsterManager.SetMonsterTexture(m_MidIllust.GetComponent<Renderer>().material, monsterView.monsterId);
		}

		if(m_MidIllust != null)
		{
			Debug.Log("--[ILLUSTRATION OFFSET] IMPLEMENTED!!!");
			exSprite spr = m_MidIllust.GetComponent<exSprite>();
			monsterScaleMasterData.TYPE _type = monsterScaleMasterData.TYPE.DETAIL;
			int mid = monsterView.monsterId;
			if(spr != null)
			{	
				float x = 0.0f;
				float y = 0.0f;
				float scale = 1.0f;
				// The DETAIL scale entry gives the illustration's offset and a uniform scale.
				masterDataManager.Instance.GetMonsterScaleForScreen(mid, _type, out x, out y, out scale);

				Vector2 pivot = new Vector2();
				pivot.x = x;
				pivot.y = y;
				spr.offset = pivot;

				Vector2 scaleV2 = new Vector2(scale, scale);
				spr.scale = scaleV2;
			}
		}

		// The three clip objects are created on the first Show only and reused on later calls.
		if(goUPClip == null)
		{
			goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
			goUPClip.name = "CLIP_UP";
			csUPClip = goUPClip.GetComponent<DrawClip>();
			csUPClip.SetUpUDRLParamLocal(DrawClip.STATE.CLIP_UP, 391.0f + GUIMain.VerticalSpaceSize, 2.0f , 16.0f);
		}
		if(goRIClip == null)
		{
			goRIClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
			goRIClip.name = "CLIP_RI";
			csRIClip = goRIClip.GetComponent<DrawClip>();
			csRIClip.SetUpUDRLParamLocal(DrawClip.STATE.CLIP_RI, 302.5f, 2.0f , 16.0f);
		}
		if(goLEClip == null)
		{
			goLEClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
			goLEClip.name = "CLIP_LE";
			csLEClip = goLEClip.GetComponent<DrawClip>();
			csLEClip.SetUpUDRLParamLocal(DrawClip.STATE.CLIP_LE, -304.5f, 2.0f , 16.0f);
		}

		//強制的に0にする
		this.gameObject.transform.localScale = new Vector3(0, 0, 1);
		f_bak = f;
		sizeX_bak = sizeX;
		sizeY_bak = sizeY;
		aT_bak = aT;
		openCt = 0;
		// Runs only when all three tutorial objects were found. An evolution or enhance monster
		// whose tutorial flag is unset moves goTUTO_TOP to z -600 and fills its texts;
		// TutoReturnButton sets the flag, so each tutorial appears until it is dismissed once.
		if(goTUTO_TOP != null && gsfTUTO_TITLE != null && gsfTUTO_EXPLAIN != null)
		{
			if(mMasterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
			{
				if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_EVOLUTION) == false)
				{
					Vector3 pos = goTUTO_TOP.transform.localPosition;
					pos.z = -600.0f;
					goTUTO_TOP.transform.localPosition = pos;
					gsfTUTO_TITLE.text = "進化用モンスター獲得！";
					gsfTUTO_EXPLAIN.text = "このモンスターは進化合成の素材に、\n\r使用することができます！";
				}
			}
			else if(mMasterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
			{
				if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_POWER_UP) == false)
				{
					Vector3 pos = goTUTO_TOP.transform.localPosition;
					pos.z = -600.0f;
					goTUTO_TOP.transform.localPosition = pos;
					gsfTUTO_TITLE.text = "強化用モンスター獲得！";
					gsfTUTO_EXPLAIN.text = "このモンスターは強化合成の素材に、\n\r使用することができます！";
				}
			}
		}
		// The skill panel state is reset here and resolved by the next ProcessSkillLevelDesc; the
		// puzzle skill menu starts hidden.
		m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_OFF;
		base.GetComponent<SetSortingOrder>().SettingSortingOrder();
		if(null != puzzleSkillMenu) {
			puzzleSkillMenu.SetActive(false);
		}
	}

	/// <summary>
	/// Dismisses the tutorial: sets the client flag matching the monster's tribe, if not already
	/// set, and moves goTUTO_TOP back to z 10000.
	/// </summary>
	public void TutoReturnButton()
	{
		if(goTUTO_TOP != null)
		{
			monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData(monsterView.monsterId);
			if(mmd.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
			{
				if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_EVOLUTION) == false)
				{
					ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_EVOLUTION, true);
				}
			}
			else if(mmd.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
			{
				if(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_POWER_UP) == false)
				{
					ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_POWER_UP, true);
				}
			}

			Vector3 pos = goTUTO_TOP.transform.localPosition;
			pos.z = 10000.0f;
			goTUTO_TOP.transform.localPosition = pos;
		}
	}

	protected override void Update() 
	{
		// Pre-increment: the third Update after Show calls base.Show once, and later frames pass 3
		// without calling it again.
		if(++openCt == 3) {
			base.Show(f_bak, sizeX_bak, sizeY_bak, aT_bak);
		}
		base.Update();
		// Each effect is stopped, rewound and hidden when it reaches frame 59, so it plays once
		// per trigger.
		if(SsSkillLevelUp_SSAX_1st != null && SsSkillLevelUp_SSAX_1st.AnimFrame >= 59.0f)
		{
			SsSkillLevelUp_SSAX_1st.AnimFrame = 0.0f;
			SsSkillLevelUp_SSAX_1st.Pause();
			goSkillLevelUp_SSAX_1st.SetActive(false);
		}
		if(SsGenkaiUP != null && SsGenkaiUP.AnimFrame >= 59.0f)
		{
			SsGenkaiUP.AnimFrame = 0.0f;
			SsGenkaiUP.Pause();
			goGenkaiUP.SetActive(false);
		}
		
		ProcessSkillLevelDesc();
	}

	/// <summary>
	/// Runs every frame. A monster at max skill rank is forced to SHOW_OFF; otherwise SHOW_OFF
	/// becomes SHOW_ON. ButtonSkillOpen moves to SHOW_CLOSE and ButtonSkillClose back to SHOW_ON.
	/// Each state shows exactly one of the three buttons, and the description panel appears only in
	/// SHOW_CLOSE.
	/// </summary>
	public void ProcessSkillLevelDesc()
	{
		bool skillRankMax = CheckData.CheckActionSkillRankMax(monsterView.uniqueID);
		if(skillRankMax)
		{
			m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_OFF;
		}
		else if (m_eSkillDesc == GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_OFF)
		{
			m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_ON;
		}

		if(V_SLNAME != null && text_Skill0 != null)
		{
			// Copies the current action skill name into the panel each frame, so it follows
			// whatever Show put in text_Skill0.
			V_SLNAME.text = text_Skill0.text;
		}
		if(m_eSkillDesc == GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_ON)
		{
			if(goButtonSkill_ON != null)
			{
				goButtonSkill_ON.SetActive(true);
			}
			if(goButtonSkill_OFF != null)
			{
				goButtonSkill_OFF.SetActive(false);
			}
			if(goButtonSkill_CLOSE != null)
			{
				goButtonSkill_CLOSE.SetActive(false);
			}
			if(goSkillLevelDesc != null)
			{
				goSkillLevelDesc.SetActive(false);
			}
		}
		else if (m_eSkillDesc == GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_OFF)
		{
			if(goButtonSkill_ON != null)
			{
				goButtonSkill_ON.SetActive(false);
			}
			if(goButtonSkill_OFF != null)
			{
				goButtonSkill_OFF.SetActive(true);
			}
			if(goButtonSkill_CLOSE != null)
			{
				goButtonSkill_CLOSE.SetActive(false);
			}
			if(goSkillLevelDesc != null)
			{
				goSkillLevelDesc.SetActive(false);
			}
		}
		else if (m_eSkillDesc == GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_CLOSE)
		{
			if(goButtonSkill_ON != null)
			{
				goButtonSkill_ON.SetActive(false);
			}
			if(goButtonSkill_OFF != null)
			{
				goButtonSkill_OFF.SetActive(false);
			}
			if(goButtonSkill_CLOSE != null)
			{
				goButtonSkill_CLOSE.SetActive(true);
			}
			if(goSkillLevelDesc != null)
			{
				goSkillLevelDesc.SetActive(true);
			}
		}
	}

	public override void ClosePanel(bool animation = true)
	{
		// The cancel sound is played after the base close.
		base.ClosePanel(animation);
		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
	}

	/// <summary>
	/// Clears userMonsterOther before closing so that the next dialog falls back to the uniqueID
	/// lookup.
	/// </summary>
	private void OnClose()
	{
		userMonsterOther = null;
		this.ClosePanel();
	}

	public void ButtonSkillOpen()
	{
		m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_CLOSE;
	}

	public void ButtonSkillClose()
	{
		m_eSkillDesc = GUIScreenMonsterInfoDLG.eSkillDescType.SHOW_ON;
	}

	/// <summary>
	/// Reacts only to the BUT_CHANGEPAGE collider: page 0 to 1 plays the OK sound and page 1 to 0
	/// the cancel sound.
	/// </summary>
	public void ButtonMonsterInfoChangePage(GUICollider _push)
	{
		if(_push.name == "BUT_CHANGEPAGE")
		{
			if(m_ePageNow == GUIScreenMonsterInfoDLG.eMonsterInfoPage.PAGE_0)
			{
				m_ePageNow = GUIScreenMonsterInfoDLG.eMonsterInfoPage.PAGE_1;
					GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			}
			else
			{
				m_ePageNow = GUIScreenMonsterInfoDLG.eMonsterInfoPage.PAGE_0;
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
			}
			ShowPage(m_ePageNow);
		}
	}

	/// <summary>
	/// Reacts only to BUT_STRENGTHENPAGE: hands monsterView to MonsterManager as the composition
	/// target and requests the confirmation screen.
	/// </summary>
	public void ButtonMonsterStrengthen(GUICollider _push)
	{
		if(_push.name == "BUT_STRENGTHENPAGE")
		{
			MonsterManager.monsterDataComposition = monsterView;
			GUIMain.ReqScreen ("UIMonsterCompositionConfirmation", true);
		}
	}

	/// <summary>
	/// Needs both lower panels. Page 0 shows the description button and moves lowPanel1 to z 120;
	/// page 1 shows the close button and moves lowPanel1 to z -30. Either panel missing only logs a
	/// message.
	/// </summary>
	private void ShowPage(GUIScreenMonsterInfoDLG.eMonsterInfoPage ePage)
	{
		if(lowPanel0 != null && lowPanel1 != null)
		{
			if(ePage == GUIScreenMonsterInfoDLG.eMonsterInfoPage.PAGE_0)
			{
				if(sprChangePage != null)
				{
					Ex2DUtil.ChangeSpriteExSprite (sprChangePage, "CommonUI01_btn_description");
				}
				Vector3 lowPanelPos = lowPanel1.transform.localPosition;
				lowPanelPos.z = 120.0f;
				lowPanel1.transform.localPosition = lowPanelPos;
			}
			else
			{
				if(sprChangePage != null)
				{
					Ex2DUtil.ChangeSpriteExSprite (sprChangePage, "CommonUI01_btn_close4");
				}
				Vector3 lowPanelPos = lowPanel1.transform.localPosition;
				lowPanelPos.z = -30.0f;
				lowPanel1.transform.localPosition = lowPanelPos;
			}
		}
		else
		{
			Debug.Log("--[TORTADOR] GUIScreenMonsterInfoPage::panel is null!! ");
		}
	}

	// リターン系
	public void Return()
	{
		if(IsBackFromKyouka())
		{
			GUIMain.DisposeScreen("UIMonsterTop");
			GUIMain.ReqScreen("UIMonsterTop", true);
		}
		else if(IsBackFromShinka())
		{
			GUIMain.ReqScreen("UIMonsterTop", true);
		}
		else if(IsBackFromGacha())
		{
			GUIMain.ReqScreenGacha(false);
		}
		else
		{
			GUIMain.BackScreen(true);
		}
		ResetBackFlag();
	}

	private void ResetBackFlag()
	{
		m_bIsBackFromKyouka = false;
		m_bIsBackFromShinka = false;
		m_bIsBackFromGacha = false;
	}

	public void SetBackFromKyouka(bool bON)
	{
		m_bIsBackFromKyouka = bON;
	}
	public bool IsBackFromKyouka()
	{
		return m_bIsBackFromKyouka;
	}
	
	public void SetBackFromShinka(bool bON)
	{
		m_bIsBackFromShinka = bON;
	}
	public bool IsBackFromShinka()
	{
		return m_bIsBackFromShinka;
	}

	public void SetBackFromGacha(bool bON)
	{
		m_bIsBackFromGacha = bON;
	}
	public bool IsBackFromGacha()
	{
		return m_bIsBackFromGacha;
	}

	/// <summary>
	/// Marks the monster as leader before the reply and blocks the leader-on collider until one of
	/// the callbacks re-enables it. The callbacks are found by name on instance.
	/// </summary>
	private void OnLeaderSelectAccept()
	{
		m_isLeader = true;
		goLeaderOn.GetComponent<GUICollider>().activeCollider = false;
		APIAccessParameter _param = new APIAccessParameter();
		_param.m_nProfileTargetMonsterId = monsterView.uniqueID;
		APIAgent.Instance.Access(APIAccessId.PROFILE_SET_LEADER_MONSTER, instance, "CB_SetLeader_OK", "CB_SetLeader_NG", _param, false, false);
	}

	private void OnLeaderOn()
	{
		MonsterLeaderDialog.monsterId = monsterView.monsterId;
		// Any answer other than NO, including values beyond yes and no, accepts the change.
		GUIMain.ShowCommonDialog(new Action<int> ((int x) => {
			Debug.Log ("SelectAlert[Y:0, N:1] =" + x);
			if(x != (int)CommonDialog.SELECT_TYPE.NO)
			{
				OnLeaderSelectAccept ();
			}
		}), "MonsterLeaderAlertDialog", true);
	}
	
	/// <summary>
	/// Only clears the local flag; no server request is made here.
	/// </summary>
	private void OnLeaderOff()
	{
		m_isLeader = false;
	}

	/// <summary>
	/// Success: swaps the leader buttons to match m_isLeader, re-enables both colliders, and
	/// refreshes the monster list state if that screen is loaded.
	/// </summary>
	private void CB_SetLeader_OK()
	{
		goLeaderOn.SetActive(!m_isLeader);
		goLeaderOff.SetActive(m_isLeader);
		goLeaderOn.GetComponent<GUICollider>().activeCollider = true;
		goLeaderOff.GetComponent<GUICollider>().activeCollider = true;
		if (GUIManager.IsLoadedGUI("UIMonsterList")) {
			GUIScreenMonsterList.InitMonsterDataState();
		}
	}

	private void CB_SetLeader_NG()
	{
		// Failure: flips m_isLeader back and re-enables the colliders; button visibility is left
		// as it was.
		m_isLeader = !m_isLeader;
		goLeaderOn.GetComponent<GUICollider>().activeCollider = true;
		goLeaderOff.GetComponent<GUICollider>().activeCollider = true;
	}

	/// <summary>
	/// Stores the new flag before the reply and blocks both favorite colliders until a callback
	/// runs; the flag is sent as 1 or 0.
	/// </summary>
	private void OnFavoriteSelectAccept(bool _flag)
	{
		m_isFavorite = _flag;
		goFavoriteOn.GetComponent<GUICollider>().activeCollider = false;
		goFavoriteOff.GetComponent<GUICollider>().activeCollider = false;

		APIAccessParameter _param = new APIAccessParameter();
		_param.m_nMonsterTargetId = monsterView.uniqueID;
		_param.m_nMonsterFavoriteFlag = _flag ? 1 : 0;
		APIAgent.Instance.Access(APIAccessId.MONSTER_SET_FAVORITE, instance, "CB_SetFavorite_OK", "CB_SetFavorite_NG", _param, false, false);
	}
	
	private void OnFavoriteOn()
	{
		OnFavoriteSelectAccept (true);
	}
	
	private void OnFavoriteOff()
	{
		OnFavoriteSelectAccept (false);
	}
	
	/// <summary>
	/// Success: shows the button opposite to the new flag, re-enables input and refreshes the list
	/// if it is loaded.
	/// </summary>
	private void CB_SetFavorite_OK()
	{
		goFavoriteOn.SetActive(!m_isFavorite);
		goFavoriteOff.SetActive(m_isFavorite);
		goFavoriteOn.GetComponent<GUICollider>().activeCollider = true;
		goFavoriteOff.GetComponent<GUICollider>().activeCollider = true;
		if (GUIManager.IsLoadedGUI("UIMonsterList")) {
			GUIScreenMonsterList.InitMonsterDataState();
		}
	}
	
	private void CB_SetFavorite_NG()
	{
		// Failure: flips the optimistic flag back and re-enables input; button visibility is left
		// as it was.
		m_isFavorite = !m_isFavorite;
		goFavoriteOn.GetComponent<GUICollider>().activeCollider = true;
		goFavoriteOff.GetComponent<GUICollider>().activeCollider = true;
	}

	/// <summary>
	/// Toggles the leader skill texts between the master AutoSkillId and AutoSkillId2, mirroring
	/// the button horizontally (scale x -1) while the second skill is shown.
	/// </summary>
	public void BtnAutoSKill()
	{
		if(autoSKillIndex == 0)
		{
			autoSKillIndex = 1;
			if(text_SkillLeader != null)
			{
				text_SkillLeader.text = MonsterManager.GetAutoSkillName(mMasterData.AutoSkillId2);
			}
			if(text_SkillDescLeader != null)
			{
				text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(mMasterData.AutoSkillId2, false);
			}
			if(button_SkillAuto != null)
			{
				button_SkillAuto.scale = new Vector2(-1.0f, 1.0f);
			}
		}
		else
		{
			autoSKillIndex = 0;
			if(text_SkillLeader != null)
			{
				text_SkillLeader.text = MonsterManager.GetAutoSkillName(mMasterData.AutoSkillId);
			}
			if(text_SkillDescLeader != null)
			{
				text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(mMasterData.AutoSkillId, false);
			}
			if(button_SkillAuto != null)
			{
				button_SkillAuto.scale = new Vector2(1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// Toggles the puzzle skill menu. The menu must have been found in Awake, since it is used here
	/// without a null check.
	/// </summary>
	public void BtnPuzzleSkill()
	{
		if(puzzleSkillPage == 0)
		{
			puzzleSkillPage = 1;
			puzzleSkillMenu.SetActive(true);
		}
		else
		{
			puzzleSkillPage = 0;
			puzzleSkillMenu.SetActive(false);
		}
	}
}
