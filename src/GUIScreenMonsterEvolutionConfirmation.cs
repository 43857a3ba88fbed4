/*
 * Drives the confirmation screen shown before a monster evolves. It has two modes: a normal
 * evolution that uses up to five material monsters, and a final evolution that fuses the selected
 * monster with one partner of a given species. Awake reads the selected monster's evolution type
 * to pick a layout, then finds UI parts by child name. ShowGUI fills the base, result and partner
 * panels, counts owned materials, checks gold, and sets the failure flags that ShowEvoEnability
 * and ShowPost turn into visible state. A tap runs OnClickedEvolve, its warning dialogs,
 * OnClickedEvolveStart and Evolve, which sends the server request; EvolveSuccess waits for the
 * gold animation before ProcessGoldAnimation opens the animation screen. Nearly all input comes
 * from static MonsterManager selections, so those must be set before this screen is created.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Panel A holds the selected monster before evolution and panel B the result. Panel C is built
/// from the nodes under evmonster; in final mode it shows the fusion partner. The same field names
/// point at different scene objects in the two layouts, as chosen in Awake.
/// </summary>
public class GUIScreenMonsterEvolutionConfirmation : GUIScreen
{

	/// <summary>
	/// Which skill page is open. SKILL_A and SKILL_B use the plain page of the normal layout; the
	/// _FINAL values use the two final pages, and SKILL_C_FINAL shows the partner. NONE closes
	/// every page and shows only the open buttons.
	/// </summary>
	public enum eSKILLPAGE
	{
		NONE,
		SKILL_A,
		SKILL_B,
		SKILL_A_FINAL,
		SKILL_B_FINAL,
		SKILL_C_FINAL,

	};


	Vector3 v3tmp = new Vector3(0f,0f,0f);
	/// <summary>
	/// Set in the inspector. Shown by ShowGUI in final mode when more than one owned copy of the
	/// partner species exists; setUltEvoMonsterParam hides it again once a single partner is
	/// settled.
	/// </summary>
	[SerializeField]
	GameObject ultimateEvoMultipleMonsterText;
	/// <summary>
	/// Inspector-set button that leads to the partner selection list. ShowGUI hides it first, then
	/// shows it when several partner candidates exist or when the screen is rebuilt after returning
	/// from that list.
	/// </summary>
	[SerializeField]
	GameObject ultimateEvoSelectMonsterBtn;
	
	/// <summary>
	/// True while the final-evolution partner is still ambiguous. ShowEvoEnability reads it to keep
	/// the partner stats hidden and the evolve button untappable; setUltEvoMonsterParam clears it.
	/// </summary>
	bool isUltimateEvoMultipleMonster = false;
	/// <summary>
	/// Static, so it keeps its value across screen changes. When true, ShowGUI skips the
	/// owned-monster search, takes ultEvoPartner as the partner and resets this to false.
	/// </summary>
	public static bool isSelectMonsterReturn = false;
	/// <summary>
	/// Owned copies of the partner species, listed by ShowGUI for the first selection in final
	/// mode. Static, so it stays readable after this screen is gone.
	/// </summary>
	public static List<MonsterData> has_mds;
	/// <summary>
	/// Partner used only on the return path of ShowGUI, when isSelectMonsterReturn is true; it must
	/// be set and non-null at that point.
	/// </summary>
	public static MonsterData ultEvoPartner;
	
	/// <summary>
	/// Current skill page. Awake resets it to NONE and the skill buttons change it before calling
	/// ShowGUISkill; BtnAutoSkill reads it to choose the species and the label set.
	/// </summary>
	private eSKILLPAGE m_eSKillPage = eSKILLPAGE.NONE;

	//=========================================================== PARTS
	GameObject goSkillPage;
	GameObject goSkillPageFinal;
	GameObject goSkillPageFinal2;
	GameStringsFont N_SKILLNAME;
	GameStringsFont N_SKILLNAME2;
	GameStringsFont N_SKILLNAME3;
	GameStringsFont N_SKILLDESC;
	GameStringsFont N_SKILLDESC2;
	GameStringsFont N_SKILLDESC3;
	GameStringsFont N_SKILLLEVEL;
	GameStringsFont N_SKILLNAME_FINAL;
	GameStringsFont N_SKILLNAME2_FINAL;
	GameStringsFont N_SKILLNAME3_FINAL;
	GameStringsFont N_SKILLDESC_FINAL;
	GameStringsFont N_SKILLDESC2_FINAL;
	GameStringsFont N_SKILLDESC3_FINAL;
	GameStringsFont N_SKILLLEVEL_FINAL;
	GameStringsFont N_SKILLNAME_FINAL2;
	GameStringsFont N_SKILLNAME2_FINAL2;
	GameStringsFont N_SKILLNAME3_FINAL2;
	GameStringsFont N_SKILLDESC_FINAL2;
	GameStringsFont N_SKILLDESC2_FINAL2;
	GameStringsFont N_SKILLDESC3_FINAL2;
	GameStringsFont N_SKILLLEVEL_FINAL2;

	/// <summary>
	/// Second-auto-skill toggles, one per skill page. Their x scale is flipped to -1 while the page
	/// shows AutoSkillId2 and set back to 1 for AutoSkillId.
	/// </summary>
	exSprite S_SKILLAUTOBUTTON;
	exSprite S_SKILLAUTOBUTTON_FINAL;
	exSprite S_SKILLAUTOBUTTON_FINAL2;
	/// <summary>
	/// 0 while the open page shows AutoSkillId, 1 while it shows AutoSkillId2. Opening any page
	/// resets it to 0, so BtnAutoSkill always starts by moving to the second skill.
	/// </summary>
	int autoSKillIndex = 0;




	/// <summary>
	/// Outcome flags of ShowGUI. m_bEnableToEvolve starts true and is lowered by material and gold
	/// checks. At the end of ShowGUI it is recomputed as true only when the five failure flags
	/// below are all false.
	/// </summary>
	private bool m_bEnableToEvolve = false;
	private bool m_bBaseMonsterInsuff = false;
	private bool m_bMonsterInsuff = false;
	private bool m_bBaseMonsterInDeck = false;
	private bool m_bMonsterInDeck = false;
	private bool m_bGoldInsuff = false;
	GameObject goEvoDesc;

	/// <summary>
	/// Index 0 is the skill button, 1 its close state and 2 its disabled state, matching But_Skill,
	/// But_SkillClose and But_SkillOff in Awake. The C entries are only found in final mode, so
	/// they may be null.
	/// </summary>
	GameObject[] goButSKillA = new GameObject[3];
	/// <summary>
	/// Attribute icons and their background rocks per panel, five slots each. ShowGUI lights
	/// exactly one slot per panel after mapping the master attr value.
	/// </summary>
	GameObject[] goAttr_A = new GameObject[5];
	GameObject[] goAttrBG_A = new GameObject[5];
	/// <summary>
	/// Rarity marks rarity_0..6 per panel. The first `rarity` marks are active; ShowParamBlink
	/// makes B's extra marks blink.
	/// </summary>
	GameObject[] goRareA = new GameObject[7];
	/// <summary>
	/// Tribe icons Tribe_0..9 per panel. Missing icons stay null and are checked before use.
	/// </summary>
	GameObject[] goTribeA = new GameObject[10];

	GameObject[] goButSKillB = new GameObject[3];
	GameObject[] goAttr_B = new GameObject[5];
	GameObject[] goAttrBG_B = new GameObject[5];
	GameObject[] goRareB = new GameObject[7];
	GameObject[] goTribeB = new GameObject[10];

	GameObject[] goButSKillC = new GameObject[3];
	GameObject[] goAttr_C = new GameObject[5];
	GameObject[] goAttrBG_C = new GameObject[5];
	GameObject[] goRareC = new GameObject[7];
	GameObject[] goTribeC = new GameObject[10];


	/// <summary>
	/// Per material slot: a flash effect turned on when enough copies are owned, and the tap
	/// collider Update polls to open the material info dialog.
	/// </summary>
	GameObject[] goItemFx = new GameObject[5];
	GUIColliderEvoDesc[] goColliderEvoDesc = new GUIColliderEvoDesc[5];
	bool[] bActiveColliderEvoDesc = new bool[5];

	GameObject goTextMons;
	GameObject goTextGold;
	GameObject goEvoText;
	GameObject goEvoText2;



	//----------------------

	public static GUIScreenMonsterEvolutionConfirmation instance;
	
	static bool bIsMonsterListInit = false;
	
	/// <summary>
	/// Fusion partners that Evolve, OnClickedEvolve and EatMonster read. Only final mode fills it:
	/// with the first unused owned copy, with a linked partner, or with ultEvoPartner on return. In
	/// normal mode it stays empty, so every foodMonsters[0] read belongs to final mode.
	/// </summary>
	List<MonsterData> foodMonsters;
    /// <summary>
    /// Material monster ids in selection order, handed to the evolve animation screen after
    /// success. Selections beyond the available slots are still listed.
    /// </summary>
    List<int> evolveItemIds;

	/// <summary>
	/// Per-slot snapshot from ShowGUI for the info dialog in Update: the material entry, the owned
	/// count, and the cumulative needed count for that species up to this slot.
	/// </summary>
	MonsterData[]		cache_FoodMons = new MonsterData[5];
	int[]				cache_HaveNum = new int[5];
	int[]				cache_NeedNum = new int[5];
	
	/// <summary>
	/// Fixed in Awake from the selected monster's evolution type. It selects the child layout, the
	/// price formula, the API call, the warning checks and the animation screen.
	/// </summary>
	bool IsFinalEvolve = false;
    /// <summary>
    /// Set true in ShowGUI when the result species has EvolutionStep 4 or more. It switches the
    /// title, the button text and the charge icons, and is passed to the animation screen.
    /// </summary>
    bool IsKakusei = false;

	GameObject goBottomPanel;
	GameObject goEvolutionButton;
	exSpriteFont sprfEvolutionButton;

	GameObject goBasePanel;
	GameObject goBasePanelA;
	GameObject goMonsterA;
	exSpriteFont sprfTitleA;
	exSpriteFont sprfCostA;
	exSpriteFont sprfAttackA;
	exSpriteFont sprfRecoverA;
	exSpriteFont sprfHPA;
	exSpriteFont sprfMPA;
	exSpriteFont sprfLevelA;
	exSpriteFont sprfNameA;
	exSpriteFont sprfLevelMaxA;

	GameObject goBasePanelB;
	GameObject goMonsterB;
	exSpriteFont sprfTitleB;
	exSpriteFont sprfCostB;
	exSpriteFont sprfAttackB;
	exSpriteFont sprfRecoverB;
	exSpriteFont sprfHPB;
	exSpriteFont sprfMPB;
	exSpriteFont sprfLevelB;
	exSpriteFont sprfLevelMaxB;
	exSpriteFont sprfNameB;
	GameObject goResultWrapper;
	GameObject goResultHide;
	GameObject goChargeShinka;
	GameObject goChargeKakusei;
	exSpriteFont sprfLevelDivB;

	GameObject goBasePanelC;
	GameObject goMonsterC;
	exSpriteFont sprfCostC;
	exSpriteFont sprfAttackC;
	exSpriteFont sprfRecoverC;
	exSpriteFont sprfHPC;
	exSpriteFont sprfMPC;
	exSpriteFont sprfLevelC;
	exSpriteFont sprfLevelMaxC;
	exSpriteFont sprfNameC;
	GameObject goWrapper;
	GameObject goMonHide;
	GameObject goStatHide;
	GameObject goStatHideBase;
	exSpriteFont sprfLevelDivC;

	/// <summary>
	/// Material slot objects in hierarchy order, not name order, because Awake appends item0..item4
	/// as it meets them while walking children.
	/// </summary>
	List<GameObject> goMatMonsters;

	GameObject goPartsExceed;
	GameObject goPartsPipe;
	GameObject goPartsRare;
	GameObject goPartsArrowR;
	GameObject goPartsArrowD;
	GameObject goPartsPlus;
	GameObject goPartsEqual;
	GameObject goTopPanel;
	GameObject goGold;
	GameObject goNumGold;
	exSpriteFont sprfNeedGold;
	exSpriteFont sprfHasMoney;
	GameObject goTreeRoot;
	GameObject goButSkillFx;
	GameObject goExtremeEvoTmp;
	GameObject goEvoNORMAL;
	GameObject goEvoRESULT;

	bool finalPartnerUsed = false;
	/// <summary>
	/// Count of owned monsters just before the request is sent, logged after success next to the
	/// new count.
	/// </summary>
	int hasMonsterCT = 0;

	/// <summary>
	/// Needs MonsterManager.monsterDataSelection to be set. The evolution type is read before the
	/// child walk because the lookups differ per layout: normal mode takes panel A from the NORMAL
	/// parts and B from RESULT; final mode takes A, B and C from the FINAL parts.
	/// </summary>
	protected override void Awake()
	{
		m_eSKillPage = eSKILLPAGE.NONE;
		MonsterManager.monsterIconTouchEnded = null;

		int monsterId = MonsterManager.monsterDataSelection.monsterId;
		MonsterParameter monsterParam = MonsterManager.GetMonsterParamByMID( monsterId );

		if(monsterParam.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION)
		{
			IsFinalEvolve = true;
		}
		else
		{
			IsFinalEvolve = false;
		}


		if( !bIsMonsterListInit )
		{
			bIsMonsterListInit = true;
		}

		instance = this;
		base.Awake();

		goMatMonsters = new List<GameObject>();

        // Only direct children are matched by name, and inner loops go one or two levels deeper. A
        // renamed node leaves its fields null; later code tolerates that only where it tests for
        // null.
        foreach (Transform child in transform)
        {

			if(child.name == "EvoDesc")
			{
				goEvoDesc = child.gameObject;
			}

			if(child.name == "PageSkill")
			{
				goSkillPage = child.gameObject;

				foreach(Transform trChild in child)
				{					
					if(trChild.name == "N_SKILLNAME")					N_SKILLNAME = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME2")					N_SKILLNAME2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME3")					N_SKILLNAME3 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC")					N_SKILLDESC = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC2")					N_SKILLDESC2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC3")					N_SKILLDESC3 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLLEVEL")					N_SKILLLEVEL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "S_SKILLAUTOBUTTON")				S_SKILLAUTOBUTTON = trChild.GetComponent<exSprite>();
				}
			}


			// The two final skill pages have the same child names as the plain page, so each gets
			// its own field set.
			if(child.name == "PageSkillFINAL1")
			{
				goSkillPageFinal = child.gameObject;

				foreach(Transform trChild in goSkillPageFinal.transform)
				{
					if(trChild.name == "N_SKILLNAME")					N_SKILLNAME_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME2")					N_SKILLNAME2_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME3")					N_SKILLNAME3_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC")					N_SKILLDESC_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC2")					N_SKILLDESC2_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC3")					N_SKILLDESC3_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLLEVEL")					N_SKILLLEVEL_FINAL = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "S_SKILLAUTOBUTTON")				S_SKILLAUTOBUTTON_FINAL = trChild.GetComponent<exSprite>();
				}
			}

			if(child.name == "PageSkillFINAL2")
			{
				goSkillPageFinal2 = child.gameObject;
				
				foreach(Transform trChild in goSkillPageFinal2.transform)
				{
					if(trChild.name == "N_SKILLNAME")					N_SKILLNAME_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME2")					N_SKILLNAME2_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLNAME3")					N_SKILLNAME3_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC")					N_SKILLDESC_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC2")					N_SKILLDESC2_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLDESC3")					N_SKILLDESC3_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "N_SKILLLEVEL")					N_SKILLLEVEL_FINAL2 = trChild.GetComponent<GameStringsFont>();
					if(trChild.name == "S_SKILLAUTOBUTTON")				S_SKILLAUTOBUTTON_FINAL2 = trChild.GetComponent<exSprite>();
				}
			}

			// Bottom panel: the evolve button with its two label variants, the cost labels, and
			// the gold and monster shortage messages.
			if(child.name == "MonsterBottomEvolutionConfirmation")
			{
				goBottomPanel = child.gameObject;

                foreach (Transform trChild in goBottomPanel.transform)
                {
					if(trChild.name == "But_Evolution")
					{
						goEvolutionButton = trChild.gameObject;

                        foreach (Transform obChild in goEvolutionButton.transform)
                        {
							if(obChild.name == "EVOLUTION_TEXT")
							{
								sprfEvolutionButton = obChild.gameObject.GetComponent<exSpriteFont>();
								goEvoText = obChild.gameObject;
							}

							if(obChild.name == "EVOLUTION_TEXT2")
							{
								goEvoText2 = obChild.gameObject;
							}
						}
					}

					//==================================================================
					if(trChild.name == "EvoCost")
					{
                        foreach (Transform evoCostChild in trChild.gameObject.transform)
                        {
							if(evoCostChild.name == "needpriceN")
							{
								sprfNeedGold = evoCostChild.gameObject.GetComponent<exSpriteFont>();
							}
							if(evoCostChild.name == "hasmoneyN")
							{
								sprfHasMoney = evoCostChild.gameObject.GetComponent<exSpriteFont>();
							}
						}
					}
					//===================================================================

					if(trChild.name == "T_GOLD")
					{
						goTextGold = trChild.gameObject;
					}

					if(trChild.name == "T_NORMAL")
					{
						goTextMons = trChild.gameObject;
					}

				}

			}

			// The base panel holds the parts for both layouts. In normal mode the FINAL parts are
			// only recorded so ShowGUI can hide them.
			if(IsFinalEvolve == false)
			{
				if(child.name == "MonsterConfirmationBasePanel")
				{
					goBasePanel = child.gameObject;

					foreach(Transform trChild in goBasePanel.transform)
					{
						if(trChild.name == "MonsterConfirmationBasePartsFINAL")
						{
							goExtremeEvoTmp = trChild.gameObject;
						}

						if(trChild.name == "MonsterConfirmationBasePartsNORMAL")	
						{
							goBasePanelA = trChild.gameObject;

							goEvoNORMAL = trChild.gameObject;
							foreach(Transform oChild in goBasePanelA.transform)
							{
								if(oChild.name == "sozaipanel")
								{
									// Expects FX_ThumbFlash_0..4 and But_Desc_0..4 under
									// sozaipanel. FindChild returns null for a missing child, and
									// the following .gameObject or GetComponent call then throws.
									for(int itmIter = 0; itmIter < 5; itmIter++)
									{
										goItemFx[itmIter] = oChild.FindChild("FX_ThumbFlash_"+itmIter.ToString()).gameObject;
										goColliderEvoDesc[itmIter] = oChild.FindChild("But_Desc_"+itmIter.ToString()).GetComponent<GUIColliderEvoDesc>();
									}
								}
								
								if(oChild.name == "MonsterPic")			goMonsterA = oChild.gameObject;
								if(oChild.name == "CONFIRMATION_TEXT")	sprfTitleA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_0COST")			sprfCostA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_1ATTACK")			sprfAttackA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_2RECOVER")			sprfRecoverA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_3HP")				sprfHPA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_4MP")				sprfMPA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_5LEVEL")			sprfLevelA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_5LEVELMAX")		sprfLevelMaxA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_6MONSTERNAME")		sprfNameA = oChild.gameObject.GetComponent<exSpriteFont>();

								if(oChild.name == "Attribute_0")		goAttr_A[0] = oChild.gameObject;
								if(oChild.name == "Attribute_1")		goAttr_A[1] = oChild.gameObject;
								if(oChild.name == "Attribute_2")		goAttr_A[2] = oChild.gameObject;
								if(oChild.name == "Attribute_3")		goAttr_A[3] = oChild.gameObject;
								if(oChild.name == "Attribute_4")		goAttr_A[4] = oChild.gameObject;

								if(oChild.name == "Attr_Rock_0")		goAttrBG_A[0] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_1")		goAttrBG_A[1] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_2")		goAttrBG_A[2] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_3")		goAttrBG_A[3] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_4")		goAttrBG_A[4] = oChild.gameObject;

								if(oChild.name == "rarity_0")			goRareA[0] = oChild.gameObject;
								if(oChild.name == "rarity_1")			goRareA[1] = oChild.gameObject;
								if(oChild.name == "rarity_2")			goRareA[2] = oChild.gameObject;
								if(oChild.name == "rarity_3")			goRareA[3] = oChild.gameObject;
								if(oChild.name == "rarity_4")			goRareA[4] = oChild.gameObject;
								if(oChild.name == "rarity_5")			goRareA[5] = oChild.gameObject;
								if(oChild.name == "rarity_6")			goRareA[6] = oChild.gameObject;

								// Tribe icons are matched by building each name Tribe_0..Tribe_9
								// and comparing it with the current child.
								for(int i2=0;i2<10;i2++)
								{
									string tname = "Tribe_"+i2.ToString();
									if(oChild.name == tname)				goTribeA[i2] = oChild.gameObject;
								}

								if(oChild.name == "But_Skill")			goButSKillA[0] = oChild.gameObject;
								if(oChild.name == "But_SkillClose")		goButSKillA[1] = oChild.gameObject;
								if(oChild.name == "But_SkillOff")		goButSKillA[2] = oChild.gameObject;

								// Each item node is appended as it is met, which fixes the slot
								// order used by ShowGUI.
								if(oChild.name == "item0")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item1")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item2")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item3")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item4")				goMatMonsters.Add(oChild.gameObject);
								
								// In normal mode the evmonster node supplies the panel C picture
								// and stats.
								if( oChild.name == "evmonster" )
								{
									foreach(Transform gChild in oChild.transform)
									{
										Debug.Log( "add evmonster "+ gChild.name );
										
										if(gChild.name == "EVOMonster0")	goMonsterC = gChild.gameObject;
										if(gChild.name == "EVON_0COST")		sprfCostC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_1ATTACK")	sprfAttackC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_2RECOVER")	sprfRecoverC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_3HP")		sprfHPC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_4MP")		sprfMPC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVEL")	sprfLevelC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVELMAX")	sprfLevelMaxC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVELDIV")	sprfLevelDivC = gChild.gameObject.GetComponent<exSpriteFont>();
									}
								}
							}
						}

						if(trChild.name == "MonsterConfirmationBasePartsRESULT")	
						{
							goBasePanelB = trChild.gameObject;
							goEvoRESULT = trChild.gameObject;
							foreach(Transform oChild in goBasePanelB.transform)
							{
								// The result cover starts hidden; ShowEvoEnability hides it again
								// on each call.
								if(oChild.name == "ResultHide")
								{
									goResultHide = oChild.gameObject;
									goResultHide.SetActive(false);
								}

								if(oChild.name == "ResultWrapper")
								{
									goResultWrapper = oChild.gameObject;

									// Unlike panel A, the result wrapper is read with direct
									// FindChild calls, so all of these children must exist or
									// Awake throws.
									goMonsterB = oChild.FindChild ("MonsterPic").gameObject;
									sprfCostB = oChild.FindChild("N_0COST").GetComponent<exSpriteFont>();
									sprfAttackB = oChild.FindChild("N_1ATTACK").GetComponent<exSpriteFont>();
									sprfRecoverB = oChild.FindChild("N_2RECOVER").GetComponent<exSpriteFont>();
									sprfHPB = oChild.FindChild("N_3HP").GetComponent<exSpriteFont>();
									sprfMPB = oChild.FindChild("N_4MP").GetComponent<exSpriteFont>();
									sprfLevelB = oChild.FindChild("N_5LEVEL").GetComponent<exSpriteFont>();
									sprfLevelMaxB = oChild.FindChild("N_5LEVELMAX").GetComponent<exSpriteFont>();
									sprfLevelDivB = oChild.FindChild("N_5LEVELDIV").GetComponent<exSpriteFont>();
									sprfNameB = oChild.FindChild("N_6MONSTERNAME").GetComponent<exSpriteFont>();

									for(int i3=0;i3<5;i3++)
									{
										goAttr_B[i3] = oChild.FindChild("Attribute_"+i3.ToString()).gameObject;
										goAttrBG_B[i3] = oChild.FindChild("Attr_Rock_"+i3.ToString()).gameObject;
									}
									for(int i4=0;i4<7;i4++)
									{
										goRareB[i4] = oChild.FindChild("rarity_"+i4.ToString()).gameObject;
									}

									goButSKillB[0] = oChild.FindChild("But_Skill").gameObject;
									goButSKillB[1] = oChild.FindChild("But_SkillClose").gameObject;
									goButSKillB[2] = oChild.FindChild("But_SkillOff").gameObject;

									// The skill effect sits on the result panel's skill button;
									// ShowGUI lights it when a material shares the base's action
									// skill.
									goButSkillFx = goButSKillB[0].transform.FindChild("But_SkillFX").gameObject;

									goChargeShinka = oChild.FindChild("Charge_Shinka").gameObject;
									goChargeKakusei = oChild.FindChild("Charge_Kakusei").gameObject;
								}

								if(oChild.name == "CONFIRMATION_TEXT")	sprfTitleB = oChild.gameObject.GetComponent<exSpriteFont>();

								for(int i2=0;i2<10;i2++)
								{
									string tname = "Tribe_"+i2.ToString();
									if(oChild.name == tname)				goTribeB[i2] = oChild.gameObject;
								}
							}
						}
					}
				}
			}else if(IsFinalEvolve == true)
			{

				if(child.name == "MonsterConfirmationBasePanel")
				{
					goBasePanel = child.gameObject;
					
					foreach(Transform trChild in goBasePanel.transform)
					{

						if(trChild.name == "MonsterConfirmationBasePartsRESULT")	
						{
							goEvoRESULT = trChild.gameObject;
						}
						
						// Recorded only so ShowGUI can hide the normal-layout parts in final mode.
						if(trChild.name == "MonsterConfirmationBasePartsNORMAL")	goEvoNORMAL = trChild.gameObject;
						
						if(trChild.name == "MonsterConfirmationBasePartsFINAL")	
						{
							goBasePanelA = trChild.gameObject;
							goExtremeEvoTmp = trChild.gameObject;
							foreach(Transform oChild in goBasePanelA.transform)
							{
								if(oChild.name == "MonsterPic")			goMonsterA = oChild.gameObject;
								if(oChild.name == "CONFIRMATION_TEXT")	sprfTitleA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_0COST")			sprfCostA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_1ATTACK")			sprfAttackA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_2RECOVER")			sprfRecoverA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_3HP")				sprfHPA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_4MP")				sprfMPA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_5LEVEL")			sprfLevelA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_5LEVELMAX")		sprfLevelMaxA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "N_6MONSTERNAME")		sprfNameA = oChild.gameObject.GetComponent<exSpriteFont>();
								if(oChild.name == "Attribute_0")		goAttr_A[0] = oChild.gameObject;
								if(oChild.name == "Attribute_1")		goAttr_A[1] = oChild.gameObject;
								if(oChild.name == "Attribute_2")		goAttr_A[2] = oChild.gameObject;
								if(oChild.name == "Attribute_3")		goAttr_A[3] = oChild.gameObject;
								if(oChild.name == "Attribute_4")		goAttr_A[4] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_0")		goAttrBG_A[0] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_1")		goAttrBG_A[1] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_2")		goAttrBG_A[2] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_3")		goAttrBG_A[3] = oChild.gameObject;
								if(oChild.name == "Attr_Rock_4")		goAttrBG_A[4] = oChild.gameObject;
								if(oChild.name == "rarity_0")			goRareA[0] = oChild.gameObject;
								if(oChild.name == "rarity_1")			goRareA[1] = oChild.gameObject;
								if(oChild.name == "rarity_2")			goRareA[2] = oChild.gameObject;
								if(oChild.name == "rarity_3")			goRareA[3] = oChild.gameObject;
								if(oChild.name == "rarity_4")			goRareA[4] = oChild.gameObject;
								if(oChild.name == "rarity_5")			goRareA[5] = oChild.gameObject;
								if(oChild.name == "rarity_6")			goRareA[6] = oChild.gameObject;
								
								for(int i2=0;i2<10;i2++)
								{
									string tname = "Tribe_"+i2.ToString();
									if(oChild.name == tname)				goTribeA[i2] = oChild.gameObject;
								}
								
								if(oChild.name == "But_Skill")			goButSKillA[0] = oChild.gameObject;
								if(oChild.name == "But_SkillClose")		goButSKillA[1] = oChild.gameObject;
								if(oChild.name == "But_SkillOff")		goButSKillA[2] = oChild.gameObject;
								
								
								if(oChild.name == "item0")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item1")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item2")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item3")				goMatMonsters.Add(oChild.gameObject);
								if(oChild.name == "item4")				goMatMonsters.Add(oChild.gameObject);
								
								if( oChild.name == "resultmonster" )
								{
									foreach(Transform gChild in oChild.transform)
									{
										if(gChild.name == "MonsterPic")		goMonsterB = gChild.gameObject;
										if(gChild.name == "EVON_0COST")		sprfCostB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_1ATTACK")	sprfAttackB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_2RECOVER")	sprfRecoverB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_3HP")		sprfHPB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_4MP")		sprfMPB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVEL")	sprfLevelB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVELMAX")	sprfLevelMaxB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_5LEVELDIV")	sprfLevelDivB = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "EVON_6MONSTERNAME")	sprfNameB = gChild.gameObject.GetComponent<exSpriteFont>();
										
										if(gChild.name == "Attribute_0")		goAttr_B[0] = gChild.gameObject;
										if(gChild.name == "Attribute_1")		goAttr_B[1] = gChild.gameObject;
										if(gChild.name == "Attribute_2")		goAttr_B[2] = gChild.gameObject;
										if(gChild.name == "Attribute_3")		goAttr_B[3] = gChild.gameObject;
										if(gChild.name == "Attribute_4")		goAttr_B[4] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_0")		goAttrBG_B[0] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_1")		goAttrBG_B[1] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_2")		goAttrBG_B[2] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_3")		goAttrBG_B[3] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_4")		goAttrBG_B[4] = gChild.gameObject;
										if(gChild.name == "rarity_0")			goRareB[0] = gChild.gameObject;
										if(gChild.name == "rarity_1")			goRareB[1] = gChild.gameObject;
										if(gChild.name == "rarity_2")			goRareB[2] = gChild.gameObject;
										if(gChild.name == "rarity_3")			goRareB[3] = gChild.gameObject;
										if(gChild.name == "rarity_4")			goRareB[4] = gChild.gameObject;
										if(gChild.name == "rarity_5")			goRareB[5] = gChild.gameObject;
										if(gChild.name == "rarity_6")			goRareB[6] = gChild.gameObject;
										
										for(int i2=0;i2<10;i2++)
										{
											string tname = "Tribe_"+i2.ToString();
											if(gChild.name == tname)				goTribeB[i2] = gChild.gameObject;
										}
										
										if(gChild.name == "But_Skill")			goButSKillB[0] = gChild.gameObject;
										if(gChild.name == "But_SkillClose")		goButSKillB[1] = gChild.gameObject;
										if(gChild.name == "But_SkillOff")		goButSKillB[2] = gChild.gameObject;
									}
								}
								
								if( oChild.name == "evmonster" )
								{
									foreach(Transform gChild in oChild.transform)
									{
										Debug.Log( "add evmonster "+ gChild.name );

										if(gChild.name == "MonsterPic")		goMonsterC = gChild.gameObject;
										
										// Partner stats and skill buttons sit under
										// _StatusWrapper, which ShowEvoEnability hides while the
										// partner is missing or ambiguous.
										if(gChild.name == "_StatusWrapper")		
										{
											goWrapper = gChild.gameObject;
											foreach(Transform eChild in goWrapper.transform)
											{
												if(eChild.name == "EVON_0COST")		sprfCostC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_1ATTACK")	sprfAttackC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_2RECOVER")	sprfRecoverC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_3HP")		sprfHPC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_4MP")		sprfMPC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_5LEVEL")	sprfLevelC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_5LEVELMAX")	sprfLevelMaxC = eChild.gameObject.GetComponent<exSpriteFont>();
												if(eChild.name == "EVON_5LEVELDIV")	sprfLevelDivC = eChild.gameObject.GetComponent<exSpriteFont>();
												
												if(eChild.name == "EVON_6MONSTERNAME")	sprfNameC = eChild.gameObject.GetComponent<exSpriteFont>();
												
												if(eChild.name == "But_Skill")			goButSKillC[0] = eChild.gameObject;
												if(eChild.name == "But_SkillClose")		goButSKillC[1] = eChild.gameObject;
												if(eChild.name == "But_SkillOff")		goButSKillC[2] = eChild.gameObject;
												
												if(eChild.name == "rarity_0")			goRareC[0] = eChild.gameObject;
												if(eChild.name == "rarity_1")			goRareC[1] = eChild.gameObject;
												if(eChild.name == "rarity_2")			goRareC[2] = eChild.gameObject;
												if(eChild.name == "rarity_3")			goRareC[3] = eChild.gameObject;
												if(eChild.name == "rarity_4")			goRareC[4] = eChild.gameObject;
												if(eChild.name == "rarity_5")			goRareC[5] = eChild.gameObject;
												if(eChild.name == "rarity_6")			goRareC[6] = eChild.gameObject;
											}
										}
										
										if(gChild.name == "MonsterHide")		goMonHide = gChild.gameObject;
										// Cover drawn over the partner when it is missing or in
										// use. Update writes its labels and copies panel C's
										// rarity onto HideRarity each frame.
										if(gChild.name == "StatusHide")
										{
											goStatHide = gChild.gameObject;
											if(goStatHide != null)
											{
												HideMonstername = goStatHide.transform.Find("HIDE_6MONSTERNAME").gameObject;
												
												HideMonsnow = goStatHide.transform.Find("V_MONSNOW").gameObject;
												HideTMonsnow = goStatHide.transform.Find("T_MONSNOW").gameObject;
												HideInParty = goStatHide.transform.Find("T_INPARTY").gameObject;
												
												
												HIDE_MONSTERNAME = HideMonstername.GetComponent<GameStringsFont>();
												HIDE_MONSNOW = HideMonsnow.GetComponent<GameStringsFont>();
												HIDE_T_MONSNOW = HideTMonsnow.GetComponent<GameStringsFont>();
												HIDE_INPARTY = HideInParty.GetComponent<GameStringsFont>();
												for(int i5=0;i5<7;i5++)
												{
													// Find with a missing child returns null and the
													// .gameObject access then throws, so rarity_0..6
													// must all exist under StatusHide.
													HideRarity[i5] = goStatHide.transform.Find("rarity_"+i5).gameObject;
												}
											}
										}
										
										// Cover for the base monster, shown by ShowPost when the
										// base is in a party.
										if(gChild.name == "StatusHideBase")			
										{
											goStatHideBase = gChild.gameObject;
											if(goStatHideBase != null)
											{
												HideBaseInParty = goStatHideBase.transform.Find("T_INPARTY").gameObject;
											}												
										}
										
										if(gChild.name == "_StatusWrapper")		goWrapper = gChild.gameObject;
										if(gChild.name == "EVON_6MONSTERNAME")	sprfNameC = gChild.gameObject.GetComponent<exSpriteFont>();
										if(gChild.name == "Attribute_0")		goAttr_C[0] = gChild.gameObject;
										if(gChild.name == "Attribute_1")		goAttr_C[1] = gChild.gameObject;
										if(gChild.name == "Attribute_2")		goAttr_C[2] = gChild.gameObject;
										if(gChild.name == "Attribute_3")		goAttr_C[3] = gChild.gameObject;
										if(gChild.name == "Attribute_4")		goAttr_C[4] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_0")		goAttrBG_C[0] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_1")		goAttrBG_C[1] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_2")		goAttrBG_C[2] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_3")		goAttrBG_C[3] = gChild.gameObject;
										if(gChild.name == "Attr_Rock_4")		goAttrBG_C[4] = gChild.gameObject;

										for(int i2=0;i2<10;i2++)
										{
											string tname = "Tribe_"+i2.ToString();
											if(gChild.name == tname)				goTribeC[i2] = gChild.gameObject;
										}

									}
								}
							}
						}
					}
				}

			}
        }

	}
	[SerializeField]
	private void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI("UIMonsterEvolutionConfirmation"))
		{
		}
	}

	/// <summary>
	/// Turns the flags into visibility and expects them to be set already. ShowGUI calls it before
	/// the deck checks, so ShowPost and Update refine the final-mode state afterwards. Does nothing
	/// unless both the evolve button and the EvoDesc node were found.
	/// </summary>
	public void ShowEvoEnability(){
	Debug.Log("<><><><><><><><><> ENABLE TO EVOLVE : "+m_bEnableToEvolve);
		if( goEvolutionButton && goEvoDesc )
		{
			if(goResultHide != null)
			{
				goResultHide.SetActive(false);
			}

			// Both cost labels must exist here. The needed-gold blink is always stopped, and only
			// a gold shortage starts the owned-gold blink.
			GUIStringFont_Blink cmp_SprNeedGold = sprfNeedGold.GetComponent<GUIStringFont_Blink>();
			GUIStringFont_Blink cmp_SprHasGold  = sprfHasMoney.GetComponent<GUIStringFont_Blink>();
			if(cmp_SprNeedGold != null)cmp_SprNeedGold.IsPlay = false;

			if( m_bEnableToEvolve )
			{
				goEvoDesc.SetActive(false);
				goEvolutionButton.SetActive(true);
				if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay	= false;

				// One settled partner: every cover is removed and the partner is drawn at full
				// colour.
				if(IsFinalEvolve == true && isUltimateEvoMultipleMonster == false)
				{
					if(goMonHide != null)goMonHide.SetActive(false);
					if(goStatHide != null)goStatHide.SetActive(false);
					if(goStatHideBase != null)goStatHideBase.SetActive(false);
					if(goWrapper != null)goWrapper.SetActive(true);
					if(goMonsterC)
					{
						exSprite newMonSpriteC = goMonsterC.GetComponent<exSprite>();
						newMonSpriteC.color = Color.white;
					}
				}else if(IsFinalEvolve == true && isUltimateEvoMultipleMonster == true)
				{
					if(goMonHide != null)goMonHide.SetActive(false);
					if(goStatHide != null)goStatHide.SetActive(false);
					if(goStatHideBase != null)goStatHideBase.SetActive(false);
					if(goWrapper != null)goWrapper.SetActive(false);
					
					if(goTextGold != null)goTextGold.SetActive(false);
					if(goTextMons != null)goTextMons.SetActive(false);
					if(goEvoText2 != null)goEvoText2.SetActive(true);
					if(goMonsterC)
					{
						exSprite newMonSpriteC = goMonsterC.GetComponent<exSprite>();
						newMonSpriteC.color = Color.white;
					}
					goEvolutionButton.renderer.enabled = false;
					goEvolutionButton.GetComponent<GUICollider>().activeCollider = false;
				}

			}
			else
			{
				Debug.Log("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
				// Final mode, blocked: the partner is covered and drawn black unless only gold is
				// short, in which case it is restored below.
				if(IsFinalEvolve){

					if(goMonHide != null)goMonHide.SetActive(true);
					if(goWrapper != null)goWrapper.SetActive(false);
					if(goMonsterC)
					{
						exSprite newMonSpriteC = goMonsterC.GetComponent<exSprite>();
						newMonSpriteC.color = Color.black;
					}
					goEvolutionButton.SetActive(false);

					// Gold and monsters both short: the monster message wins over the gold one,
					// while the owned-gold label still blinks.
					if(m_bGoldInsuff && m_bMonsterInsuff)
					{
						goTextGold.SetActive(false);
						goTextMons.SetActive(true);

						goStatHide.SetActive(true);
						goStatHideBase.SetActive(false);

						HideInParty.SetActive(false);
						HideTMonsnow.SetActive(true);
						HideMonsnow.SetActive(true);

						goEvolutionButton.SetActive(false);

						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = true;
					}else
					if( m_bMonsterInsuff )
					{
						goTextGold.SetActive(false);
						goTextMons.SetActive(true);
						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = false;
						
						goStatHide.SetActive(true);
						goStatHideBase.SetActive(false);
						
						HideInParty.SetActive(false);
						HideTMonsnow.SetActive(true);
						HideMonsnow.SetActive(true);
						
						goEvolutionButton.SetActive(false);
					} else 
					if( m_bGoldInsuff ){
						goWrapper.SetActive(true);
						goTextGold.SetActive(true);
						goMonHide.SetActive(false);
						goStatHide.SetActive(false);
						goStatHideBase.SetActive(false);
						goTextMons.SetActive(false);
                        if (goMonsterC)
                        {
							exSprite newMonSpriteC = goMonsterC.GetComponent<exSprite>();
							newMonSpriteC.color = Color.white;
						}

						if(isUltimateEvoMultipleMonster == true)
						{
							goWrapper.SetActive(false);
						}
						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = true;

						HideInParty.SetActive(false);
						HideTMonsnow.SetActive(true);
						HideMonsnow.SetActive(true);
						
						goEvolutionButton.SetActive(false);
						
					}
				}else
				{
					// Normal mode: the button is hidden, and the message follows the same
					// priority, monsters before gold.
					goEvolutionButton.SetActive(false);
					
					if( m_bGoldInsuff && m_bMonsterInsuff )
					{
						goTextGold.SetActive(false);
						goTextMons.SetActive(true);
						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = true;
					}else
					if( m_bMonsterInsuff )
					{
						goTextGold.SetActive(false);
						goTextMons.SetActive(true);
						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = false;
					} else 
					if( m_bGoldInsuff )
					{
						goEvoDesc.SetActive(false);
						goTextGold.SetActive(true);
						goTextMons.SetActive(false);
						
						if(goMonsterC)
						{
							exSprite newMonSpriteC = goMonsterC.GetComponent<exSprite>();
							newMonSpriteC.color = Color.white;
						}
						if(cmp_SprHasGold != null)cmp_SprHasGold.IsPlay = true;
					}else
					{
						goTextGold.SetActive(false);
						goTextMons.SetActive(false);
					}
				}


			}
		}
	}
	/// <summary>
	/// Shows the buttons and page for m_eSKillPage and fills the labels from master data. Does
	/// nothing until Awake has found all six A and B button states and the plain page. The C
	/// buttons may be null and are checked per use.
	/// </summary>
	public void ShowGUISkill(){
		if(
			goButSKillA[0]
			&&
			goButSKillA[1]
			&&
			goButSKillA[2]
			&&
			goButSKillB[0]
			&&
			goButSKillB[1]
			&&
			goButSKillB[2]
			&&
			goSkillPage
			)
		{
			// Material flashes are hidden whenever the page changes, closing included. ShowGUI
			// calls this before its material loop, which turns them on again.
			for(int itmIter = 0 ; itmIter < 5 ; itmIter++)
			{
				if(goItemFx[itmIter] != null)
				{
					goItemFx[itmIter].SetActive(false);
				}
			}
			// Closed: only the open buttons show, and every page is hidden.
			if(m_eSKillPage == eSKILLPAGE.NONE){
				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}

				goButSKillA[0].SetActive(true);
				goButSKillB[0].SetActive(true);
				if(goButSKillC[0] != null)goButSKillC[0].SetActive(true);

				goSkillPage.SetActive(false);
				goSkillPageFinal.SetActive(false);
				goSkillPageFinal2.SetActive(false);
			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_A){
				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}
				
				goButSKillA[1].SetActive(true);
				goButSKillB[2].SetActive(true);
				
				goSkillPage.SetActive(true);
				goSkillPageFinal.SetActive(false);
				goSkillPageFinal2.SetActive(false);

				// Names come from the base species' master record; the action skill level comes
				// from the owned copy found by uniqueID.
				monsterMasterData mmd_A = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelection.monsterId );
				actionSkillMasterData asmd_A = masterDataManager.Instance.getActionSkillMasterData( mmd_A.ActionSkillId );
				autoSkillMasterData amd_A = masterDataManager.Instance.getAutoSkillMasterData( mmd_A.AutoSkillId );
				puzzleSkillMasterData psmd_A = masterDataManager.Instance.getPuzzleSkillMasterData( mmd_A.PuzzleSkillId );

				userMonsterData umdA = MonsterManager.GetUserMonsterDataByUnique( MonsterManager.monsterDataSelection.uniqueID );

				// A missing skill leaves name and level empty and puts a fixed placeholder text in
				// the description. Keywords in real descriptions are coloured by
				// AdjustKeywardColorForTextMesh.
				if(asmd_A != null)
				{
					if(N_SKILLLEVEL != null)N_SKILLLEVEL.text = "Lv." + umdA.ActionSkillLevel;
					if(N_SKILLNAME != null)N_SKILLNAME.text = asmd_A.SkillName;
					if(N_SKILLDESC != null)N_SKILLDESC.text = Misc.AdjustKeywardColorForTextMesh( asmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLLEVEL != null)N_SKILLLEVEL.text = string.Empty;
					if(N_SKILLNAME != null)N_SKILLNAME.text = string.Empty;
					if(N_SKILLDESC != null)N_SKILLDESC.text = "スキルなし";
				}


				if(amd_A != null)
				{
					if(N_SKILLNAME2 != null)N_SKILLNAME2.text = amd_A.SkillName;
					if(N_SKILLDESC2 != null)N_SKILLDESC2.text = Misc.AdjustKeywardColorForTextMesh( amd_A.SkillDescription, "FF0000" );
				
				}else
				{
					if(N_SKILLNAME2 != null)N_SKILLNAME2.text = string.Empty;
					if(N_SKILLDESC2 != null)N_SKILLDESC2.text = "スキルなし";

				}


				// The toggle appears only when the species has a second auto skill. Resetting the
				// index and scale makes BtnAutoSkill start from the first skill.
				if(null != S_SKILLAUTOBUTTON)
				{
					autoSkillMasterData auSK = masterDataManager.Instance.getAutoSkillMasterData(mmd_A.AutoSkillId2);
					if(auSK != null)
					{
						S_SKILLAUTOBUTTON.gameObject.SetActive(true);
					}else
					{
						S_SKILLAUTOBUTTON.gameObject.SetActive(false);
					}

					autoSKillIndex = 0;
					S_SKILLAUTOBUTTON.scale = new Vector2(1.0f,1.0f);
					
				}

				// The puzzle skill uses a different placeholder text from the action and auto
				// skills.
				if(psmd_A != null)
				{
					if(N_SKILLNAME3 != null)N_SKILLNAME3.text = psmd_A.SkillName;
					if(N_SKILLDESC3 != null)N_SKILLDESC3.text = Misc.AdjustKeywardColorForTextMesh( psmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLNAME3 != null)N_SKILLNAME3.text = string.Empty;
					if(N_SKILLDESC3 != null)N_SKILLDESC3.text = "アビリティなし";
				}

			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_B){

				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}
				
				goButSKillA[2].SetActive(true);
				goButSKillB[1].SetActive(true);
				
				goSkillPage.SetActive(true);
				goSkillPageFinal.SetActive(false);
				goSkillPageFinal2.SetActive(false);


				monsterMasterData mmd_B = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelectionAfter.monsterId );
				actionSkillMasterData asmd_B = masterDataManager.Instance.getActionSkillMasterData( mmd_B.ActionSkillId );
				autoSkillMasterData amd_B = masterDataManager.Instance.getAutoSkillMasterData( mmd_B.AutoSkillId );

				puzzleSkillMasterData psmd_B = masterDataManager.Instance.getPuzzleSkillMasterData( mmd_B.PuzzleSkillId );

				if(asmd_B != null)
				{
					if(N_SKILLLEVEL != null)N_SKILLLEVEL.text = "Lv." + 1;
					if(N_SKILLNAME != null)N_SKILLNAME.text = asmd_B.SkillName;
					if(N_SKILLDESC != null)N_SKILLDESC.text = Misc.AdjustKeywardColorForTextMesh( asmd_B.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLLEVEL != null)N_SKILLLEVEL.text = string.Empty;
					if(N_SKILLNAME != null)N_SKILLNAME.text = string.Empty;
					if(N_SKILLDESC != null)N_SKILLDESC.text = "スキルなし";
				}
				
				
				if(amd_B != null)
				{
					if(N_SKILLNAME2 != null)N_SKILLNAME2.text = amd_B.SkillName;
					if(N_SKILLDESC2 != null)N_SKILLDESC2.text = Misc.AdjustKeywardColorForTextMesh( amd_B.SkillDescription, "FF0000" );
					
				}else
				{
					if(N_SKILLNAME2 != null)N_SKILLNAME2.text = string.Empty;
					if(N_SKILLDESC2 != null)N_SKILLDESC2.text = "スキルなし";
					
				}
				
				
				if(null != S_SKILLAUTOBUTTON)
				{
					autoSkillMasterData auSK = masterDataManager.Instance.getAutoSkillMasterData(mmd_B.AutoSkillId2);
					if(auSK != null)
					{
						S_SKILLAUTOBUTTON.gameObject.SetActive(true);
					}else
					{
						S_SKILLAUTOBUTTON.gameObject.SetActive(false);
					}
					
					autoSKillIndex = 0;
					S_SKILLAUTOBUTTON.scale = new Vector2(1.0f,1.0f);
					
				}
				
				if(psmd_B != null)
				{
					if(N_SKILLNAME3 != null)N_SKILLNAME3.text = psmd_B.SkillName;
					if(N_SKILLDESC3 != null)N_SKILLDESC3.text = Misc.AdjustKeywardColorForTextMesh( psmd_B.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLNAME3 != null)N_SKILLNAME3.text = string.Empty;
					if(N_SKILLDESC3 != null)N_SKILLDESC3.text = "アビリティなし";
				}

			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_A_FINAL){
				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}
				
				goButSKillA[1].SetActive(true);
				goButSKillB[2].SetActive(true);
				goButSKillC[2].SetActive(true);
				
				goSkillPage.SetActive(false);
				goSkillPageFinal.SetActive(true);
				goSkillPageFinal2.SetActive(false);

				
				monsterMasterData mmd_A = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelection.monsterId );
	
				actionSkillMasterData asmd_A = masterDataManager.Instance.getActionSkillMasterData( MonsterManager.monsterDataSelection.skillId );
				puzzleSkillMasterData psmd_A = masterDataManager.Instance.getPuzzleSkillMasterData( MonsterManager.monsterDataSelection.puzzleSkillId );
				autoSkillMasterData amd_A = masterDataManager.Instance.getAutoSkillMasterData( MonsterManager.monsterDataSelection.autoSkillId  );	
				
				userMonsterData umd_A = MonsterManager.GetUserMonsterDataByUnique( MonsterManager.monsterDataSelection.uniqueID );
				
				if(asmd_A != null)
				{
					if(N_SKILLLEVEL_FINAL != null)N_SKILLLEVEL_FINAL.text = "Lv." + umd_A.ActionSkillLevel;
					if(N_SKILLNAME_FINAL != null)N_SKILLNAME_FINAL.text = asmd_A.SkillName;
					if(N_SKILLDESC_FINAL != null)N_SKILLDESC_FINAL.text = Misc.AdjustKeywardColorForTextMesh( asmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLLEVEL_FINAL != null)N_SKILLLEVEL_FINAL.text = string.Empty;
					if(N_SKILLNAME_FINAL != null)N_SKILLNAME_FINAL.text = string.Empty;
					if(N_SKILLDESC_FINAL != null)N_SKILLDESC_FINAL.text = "スキルなし";
				}
				
				
				if(amd_A != null)
				{
					if(N_SKILLNAME2_FINAL != null)N_SKILLNAME2_FINAL.text = amd_A.SkillName;
					if(N_SKILLDESC2_FINAL != null)N_SKILLDESC2_FINAL.text = Misc.AdjustKeywardColorForTextMesh( amd_A.SkillDescription, "FF0000" );
					
				}else
				{
					if(N_SKILLNAME2_FINAL != null)N_SKILLNAME2_FINAL.text = string.Empty;
					if(N_SKILLDESC2_FINAL != null)N_SKILLDESC2_FINAL.text = "スキルなし";
					
				}
				
				
				if(null != S_SKILLAUTOBUTTON_FINAL)
				{
					autoSkillMasterData auSK = masterDataManager.Instance.getAutoSkillMasterData(mmd_A.AutoSkillId2);
					if(auSK != null)
					{
						S_SKILLAUTOBUTTON_FINAL.gameObject.SetActive(true);
					}else
					{
						S_SKILLAUTOBUTTON_FINAL.gameObject.SetActive(false);
					}
					
					autoSKillIndex = 0;
					S_SKILLAUTOBUTTON_FINAL.scale = new Vector2(1.0f,1.0f);
					
				}
				
				if(psmd_A != null)
				{
					if(N_SKILLNAME3_FINAL != null)N_SKILLNAME3_FINAL.text = psmd_A.SkillName;
					if(N_SKILLDESC3_FINAL != null)N_SKILLDESC3_FINAL.text = Misc.AdjustKeywardColorForTextMesh( psmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLNAME3_FINAL != null)N_SKILLNAME3_FINAL.text = string.Empty;
					if(N_SKILLDESC3_FINAL != null)N_SKILLDESC3_FINAL.text = "アビリティなし";
				}
			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_B_FINAL){
				
				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}
				
				goButSKillA[2].SetActive(true);
				goButSKillB[1].SetActive(true);
				goButSKillC[2].SetActive(true);
				
				goSkillPage.SetActive(false);
				goSkillPageFinal.SetActive(false);
				goSkillPageFinal2.SetActive(true);


				monsterMasterData mmd_B = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelectionAfter.monsterId );
				actionSkillMasterData asmd_B = masterDataManager.Instance.getActionSkillMasterData( MonsterManager.monsterDataSelection.skillId );
				puzzleSkillMasterData psmd_B = masterDataManager.Instance.getPuzzleSkillMasterData( MonsterManager.monsterDataSelection.puzzleSkillId );
				autoSkillMasterData amd_B = masterDataManager.Instance.getAutoSkillMasterData( MonsterManager.monsterDataSelection.autoSkillId );	

				if(asmd_B != null)
				{
					if(N_SKILLLEVEL_FINAL2 != null)N_SKILLLEVEL_FINAL2.text = "Lv." + 1;
					if(N_SKILLNAME_FINAL2 != null)N_SKILLNAME_FINAL2.text = asmd_B.SkillName;
					if(N_SKILLDESC_FINAL2 != null)N_SKILLDESC_FINAL2.text = Misc.AdjustKeywardColorForTextMesh( asmd_B.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLLEVEL_FINAL2 != null)N_SKILLLEVEL_FINAL2.text = string.Empty;
					if(N_SKILLNAME_FINAL2 != null)N_SKILLNAME_FINAL2.text = string.Empty;
					if(N_SKILLDESC_FINAL2 != null)N_SKILLDESC_FINAL2.text = "スキルなし";
				}
				
				
				if(amd_B != null)
				{
					if(N_SKILLNAME2_FINAL2 != null)N_SKILLNAME2_FINAL2.text = amd_B.SkillName;
					if(N_SKILLDESC2_FINAL2 != null)N_SKILLDESC2_FINAL2.text = Misc.AdjustKeywardColorForTextMesh( amd_B.SkillDescription, "FF0000" );
					
				}else
				{
					if(N_SKILLNAME2_FINAL2 != null)N_SKILLNAME2_FINAL2.text = string.Empty;
					if(N_SKILLDESC2_FINAL2 != null)N_SKILLDESC2_FINAL2.text = "スキルなし";
					
				}
				
				
				if(null != S_SKILLAUTOBUTTON_FINAL2)
				{
					autoSkillMasterData auSK = masterDataManager.Instance.getAutoSkillMasterData(mmd_B.AutoSkillId2);
					if(auSK != null)
					{
						S_SKILLAUTOBUTTON_FINAL2.gameObject.SetActive(true);
					}else
					{
						S_SKILLAUTOBUTTON_FINAL2.gameObject.SetActive(false);
					}
					
					autoSKillIndex = 0;
					S_SKILLAUTOBUTTON_FINAL2.scale = new Vector2(1.0f,1.0f);
					
				}
				
				if(psmd_B != null)
				{
					if(N_SKILLNAME3_FINAL2 != null)N_SKILLNAME3_FINAL2.text = psmd_B.SkillName;
					if(N_SKILLDESC3_FINAL2 != null)N_SKILLDESC3_FINAL2.text = Misc.AdjustKeywardColorForTextMesh( psmd_B.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLNAME3_FINAL2 != null)N_SKILLNAME3_FINAL2.text = string.Empty;
					if(N_SKILLDESC3_FINAL2 != null)N_SKILLDESC3_FINAL2.text = "アビリティなし";
				}
			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_C_FINAL){
				for(int i=0;i<3;i++){
					goButSKillA[i].SetActive(false);
					goButSKillB[i].SetActive(false);
					if(goButSKillC[i] != null)goButSKillC[i].SetActive(false);
				}
				
				goButSKillA[2].SetActive(true);
				goButSKillB[2].SetActive(true);
				goButSKillC[1].SetActive(true);
				
				goSkillPage.SetActive(false);
				goSkillPageFinal.SetActive(true);
				goSkillPageFinal2.SetActive(false);
				
				monsterMasterData mmd_A = masterDataManager.Instance.getMonsterMasterData( foodMonsters[0].monsterId );
				
				actionSkillMasterData asmd_A = masterDataManager.Instance.getActionSkillMasterData( foodMonsters[0].skillId );
				puzzleSkillMasterData psmd_A = masterDataManager.Instance.getPuzzleSkillMasterData( MonsterManager.monsterDataSelection.puzzleSkillId );
				autoSkillMasterData amd_A = masterDataManager.Instance.getAutoSkillMasterData( foodMonsters[0].autoSkillId  );	
				
				userMonsterData umd_A = MonsterManager.GetUserMonsterDataByUnique( foodMonsters[0].uniqueID );
				
				if(asmd_A != null)
				{
					if(N_SKILLLEVEL_FINAL != null)N_SKILLLEVEL_FINAL.text = "Lv." + umd_A.ActionSkillLevel;
					if(N_SKILLNAME_FINAL != null)N_SKILLNAME_FINAL.text = asmd_A.SkillName;
					if(N_SKILLDESC_FINAL != null)N_SKILLDESC_FINAL.text = Misc.AdjustKeywardColorForTextMesh( asmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLLEVEL_FINAL != null)N_SKILLLEVEL_FINAL.text = string.Empty;
					if(N_SKILLNAME_FINAL != null)N_SKILLNAME_FINAL.text = string.Empty;
					if(N_SKILLDESC_FINAL != null)N_SKILLDESC_FINAL.text = "スキルなし";
				}
				
				
				if(amd_A != null)
				{
					if(N_SKILLNAME2_FINAL != null)N_SKILLNAME2_FINAL.text = amd_A.SkillName;
					if(N_SKILLDESC2_FINAL != null)N_SKILLDESC2_FINAL.text = Misc.AdjustKeywardColorForTextMesh( amd_A.SkillDescription, "FF0000" );
					
				}else
				{
					if(N_SKILLNAME2_FINAL != null)N_SKILLNAME2_FINAL.text = string.Empty;
					if(N_SKILLDESC2_FINAL != null)N_SKILLDESC2_FINAL.text = "スキルなし";
					
				}
				
				
				if(null != S_SKILLAUTOBUTTON_FINAL2)
				{
					autoSkillMasterData auSK = masterDataManager.Instance.getAutoSkillMasterData(mmd_A.AutoSkillId2);
					if(auSK != null)
					{
						S_SKILLAUTOBUTTON_FINAL2.gameObject.SetActive(true);
					}else
					{
						S_SKILLAUTOBUTTON_FINAL2.gameObject.SetActive(false);
					}
					
					autoSKillIndex = 0;
					S_SKILLAUTOBUTTON_FINAL2.scale = new Vector2(1.0f,1.0f);
					
				}
				
				if(psmd_A != null)
				{
					if(N_SKILLNAME3_FINAL2 != null)N_SKILLNAME3_FINAL2.text = psmd_A.SkillName;
					if(N_SKILLDESC3_FINAL2 != null)N_SKILLDESC3_FINAL2.text = Misc.AdjustKeywardColorForTextMesh( psmd_A.SkillDescription, "FF0000" );
				}else
				{
					if(N_SKILLNAME3_FINAL2 != null)N_SKILLNAME3_FINAL2.text = string.Empty;
					if(N_SKILLDESC3_FINAL2 != null)N_SKILLDESC3_FINAL2.text = "アビリティなし";
				}	
			}
			
		}
	}

	/// <summary>
	/// Normal mode only: blinks whatever changes between base and result. Rarity marks on panel B
	/// blink from index rarityA upward; for A rarity 3 and B rarity 5, marks 3 and 4 blink and 0 to
	/// 2 stay still.
	/// </summary>
	public void ShowParamBlink()
	{
		if(IsFinalEvolve == false)
		{
			MonsterParameter MonPramA = MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataSelection.monsterId );
			MonsterParameter MonPramB = MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataSelectionAfter.monsterId );

			MonsterData md_A = MonsterManager.monsterDataSelection;
			MonsterData md_B = MonsterManager.monsterDataSelectionAfter;
			
			int rarityA = MonPramA.rarity;
			int rarityB = MonPramB.rarity;
			
			//====================  RARITY  ========================================
			for (int ir = 0 ; ir < rarityB ; ir++) {
				if( ir >= rarityA)
				{
					goRareB[ir].GetComponent<GUISprite_Blink>().IsPlay = true;
				}
				else
				{					
					goRareB[ir].GetComponent<GUISprite_Blink>().IsPlay = false;
				}
			}
			//=======================================================================
			
			CheckParameterFontBlink(sprfHPB, MonsterManager.GetHPBy( md_A.monsterId, md_A.level ), MonsterManager.GetHPBy( md_B.monsterId, md_B.level));
			CheckParameterFontBlink(sprfCostB, MonPramA.cost, MonPramB.cost);
			CheckParameterFontBlink(sprfAttackB, MonsterManager.GetAttackBy( md_A.monsterId, md_A.level ), MonsterManager.GetAttackBy( md_B.monsterId, md_B.level ) );
			CheckParameterFontBlink(sprfMPB, MonsterManager.GetMPBy( md_A.monsterId, md_A.level ), MonsterManager.GetMPBy( md_B.monsterId, md_B.level ));
		}		
	}
	/// <summary>
	/// Stops the blink when the values match. Otherwise it picks a tint only when a blink is
	/// starting: orange (1, 108/255, 0) when the before value is larger, green (0, 1, 114/255) when
	/// the after value is larger. A blink already running keeps its tint. The font must carry a
	/// GUIStringFont_Blink.
	/// </summary>
	private void CheckParameterFontBlink(exSpriteFont pFont, int sParamA, int sParamB)
	{
		if(sParamA == sParamB)
		{
			pFont.GetComponent<GUIStringFont_Blink>().IsPlay = false;
		}
		else
		{
			if(pFont.GetComponent<GUIStringFont_Blink>().IsPlay == false)
			{
				Color blinkColor = pFont.GetComponent<GUIStringFont_Blink>().color_blink;
				if(sParamA > sParamB)
				{
					blinkColor.r = 1;
					blinkColor.g = (float)108 / 255;
					blinkColor.b = 0;
				}
				else
				{
					blinkColor.r = 0;
					blinkColor.g = 1;
					blinkColor.b = (float)114 / 255;
				}
				pFont.GetComponent<GUIStringFont_Blink>().color_blink = blinkColor;
				pFont.GetComponent<GUIStringFont_Blink>().color_base = Color.white;
			}
			pFont.GetComponent<GUIStringFont_Blink>().IsPlay = true;
		}
	}
	
	
	/// <summary>
	/// Builds the whole screen and decides whether evolution is possible. Order matters:
	/// m_bEnableToEvolve is assumed true, lowered by the material and gold checks, shown through
	/// ShowEvoEnability, then recomputed from all five failure flags before ShowPost.
	/// </summary>
	public override void ShowGUI()
	{
		SetCommonUI();
		GUIFaceIndicator.ShowReturnButton();

		base.ShowGUI();

		ultimateEvoSelectMonsterBtn.SetActive(false);
		
		// Tracks only material shortage. A gold shortage does not clear it, so it decides just the
		// greyed, untappable button near the end.
		bool isEnable = true;

		if(IsFinalEvolve == false)
		{
			// The two button labels swap depth: normal mode puts EVOLUTION_TEXT at z -50 and
			// EVOLUTION_TEXT2 at 50, and final mode the reverse.
			if(goEvoText != null)
			{
				Vector3 pos = goEvoText.transform.localPosition;
				pos.z = -50;
				goEvoText.transform.localPosition = pos;
			}
			if(goEvoText2 != null)
			{
				Vector3 pos = goEvoText2.transform.localPosition;
				pos.z = 50;
				goEvoText2.transform.localPosition = pos;
			}

			if(goExtremeEvoTmp != null)
			{
				goExtremeEvoTmp.SetActive(false);
			}
		}else
		{
			GUIFaceIndicator.instance.TitleText = "究極進化";
			//===========================================
			Vector3 panelPos = goBasePanelA.transform.localPosition;
			panelPos.x = 0;
			goBasePanelA.transform.localPosition = panelPos;
			//===========================================
			if(goEvoText != null)
			{
				Vector3 pos = goEvoText.transform.localPosition;
				pos.z = 50;
				goEvoText.transform.localPosition = pos;
			}
			if(goEvoText2 != null)
			{
				Vector3 pos = goEvoText2.transform.localPosition;
				pos.z = -50;
				goEvoText2.transform.localPosition = pos;
			}
			//=========================================
			if(goEvoNORMAL != null)
			{
				goEvoNORMAL.SetActive(false);
			}
			if(goEvoRESULT != null)
			{
				goEvoRESULT.SetActive(false);
			}			
		}


		// Runs with the page left by Awake, NONE, so pages are closed and flashes hidden before
		// the material loop turns them back on.
		ShowGUISkill();
		
		m_bEnableToEvolve = true;
		
		// Collider flags are cleared here and set again per slot below.
		for(int actvEvoColIter = 0; actvEvoColIter < 5 ; actvEvoColIter++)
		{
			bActiveColliderEvoDesc[actvEvoColIter] = false;
		}

		if(goButSkillFx != null)goButSkillFx.SetActive(false);

		if(goMonsterA != null)
		{
			MonsterManager.SetMonsterTexture(goMonsterA.renderer.material, MonsterManager.monsterDataSelection.monsterId);
		}
			
		if (goMonsterA != null) {
			exSprite spr = goMonsterA.GetComponent<exSprite>();
			
			// Offset and uniform scale for the picture come from the master scale table for the
			// evolution screen type.
			monsterScaleMasterData.TYPE type = monsterScaleMasterData.TYPE.EVOLUTION;
			int				monster_id = MonsterManager.monsterDataSelection.monsterId;
			
			if (spr != null) {
				float			scaleX = 0;
				float			scaleY = 0;
				float			scale = 1.0f;
				masterDataManager.Instance.GetMonsterScaleForScreen(
					monster_id, type,
					out scaleX, out scaleY, out scale);
				
				Vector2 offset; 
				offset = new Vector2();
				offset.x = scaleX;
				offset.y = scaleY;
				spr.offset = offset;
				Vector2		vScale = new Vector2(scale, scale);
				spr.scale = vScale;
			}
		}
		
		for(int k = 0 ; k < 5 ; k++)
		{
			goAttr_A[k].SetActive(false);
			goAttrBG_A[k].SetActive(false);
		}

		// Master attr values 1..5 become 0..4 after minus one and clamping; out-of-range values
		// land on 0 or 4. Values 4 and 5 swap slots, so attr 5 lights slot 3 and attr 4 lights
		// slot 4.
		int attr = MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataSelection.monsterId ).attr - 1;
		attr = Mathf.Clamp(attr , 0 , 4);

		int attrNum = 0;

		if(attr == 0)
			attrNum = 0;			// FIRE
		if(attr == 1)
			attrNum = 1;			//   WATER
		if(attr == 2)
			attrNum = 2;		// WOOD
		if(attr == 4)				// HEAL
			attrNum = 3;
		if(attr == 3)				// DARKNESS
			attrNum = 4;
		
		goAttr_A[attrNum].SetActive(true);
		goAttrBG_A[attrNum].SetActive(true);
		
		for(int ir = 0 ; ir < 7 ; ir ++){
			if(ir < MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataSelection.monsterId ).rarity){
				goRareA[ir].SetActive(true);
			}else{
				goRareA[ir].SetActive(false);
			}
		}
		for(int k = 0 ; k < 10 ; k++)
		{
			if(goTribeA[k])goTribeA[k].SetActive(false);
		}
		
		// Races 1..10 light Tribe_0..9. Any other race value leaves tribeNum at 0 and lights
		// Tribe_0.
		int tribe = MonsterManager.GetMonsterParamByMID( MonsterManager.monsterDataSelection.monsterId ).race;

		int tribeNum = 0;

		if(tribe == 1)
			tribeNum = 0;
		if(tribe == 2)
			tribeNum = 1;
		if(tribe == 3)
			tribeNum = 2;
		if(tribe == 4)
			tribeNum = 3;
		if(tribe == 5)
			tribeNum = 4;
		if(tribe == 6)
			tribeNum = 5;
		if(tribe == 7)
			tribeNum = 6;
		if(tribe == 8)
			tribeNum = 7;
		if(tribe == 9)
			tribeNum = 8;
		if(tribe == 10)
			tribeNum = 9;

		if(tribeNum >= 0 && goTribeA[tribeNum])goTribeA[tribeNum].SetActive(true);
		
		userMonsterData umdA = null;
		int monsterId = MonsterManager.monsterDataSelection.monsterId;
		int level = MonsterManager.monsterDataSelection.level;

		MonsterParameter MonPramA = MonsterManager.GetMonsterParamByMID( monsterId);
		umdA = MonsterManager.GetUserMonsterDataByUnique(MonsterManager.monsterDataSelection.uniqueID);	


		//モンスター　情報表示部
		if(sprfCostA != null)sprfCostA.text = MonPramA.cost.ToString();
		if(sprfAttackA != null )sprfAttackA.text = MonsterManager.GetAttackBy(monsterId, level).ToString();
		if(sprfRecoverA != null)sprfRecoverA.text = MonsterManager.GetRecoverBy(monsterId, level).ToString();
		if(sprfHPA != null )sprfHPA.text = MonsterManager.GetHPBy(monsterId, level).ToString();
		if(sprfMPA != null )sprfMPA.text = MonsterManager.GetMPBy(monsterId, level).ToString();
		
		if(sprfLevelA != null )
		{
			sprfLevelA.text = level.ToString();
		}
		
		// Level max prefers the owned copy's LevelMax and falls back to the species maximum when
		// no user record is found.
		if( sprfLevelMaxA != null )
		{
			if(umdA!=null)
			{
				sprfLevelMaxA.text = umdA.LevelMax.ToString();
			}else
			{
				sprfLevelMaxA.text = MonPramA.level_max.ToString();
			}
		}
		
		if(sprfNameA != null )
		{
			sprfNameA.text = MonPramA.name;
		}

		// Both lists are rebuilt on every ShowGUI, so a second call does not append to old
		// entries.
		foodMonsters = new List<MonsterData>();
        evolveItemIds = new List<int>();
		if( isSelectMonsterReturn == false)
		{
			
			Debug.Log("** judge start");
			
			int user_mon_used = 0;
			// cnt[m] records the monster id of slot m, so later slots can find earlier slots of
			// the same species.
			int[] cnt = new int[MonsterManager.monsterDataSelections.Count];
			for(int m=0;m<MonsterManager.monsterDataSelections.Count;m++)
			{
				Debug.Log("MonsterManager.monsterDataSelections["+m+"] uid="+MonsterManager.monsterDataSelections[m].uniqueID+" mid="+MonsterManager.monsterDataSelections[m].monsterId);
				cnt[m] = 0;
			}
			
			for(int m=0;m<MonsterManager.monsterDataSelections.Count;m++)
			{
				Debug.Log("** judge start m = "+m);
				
				int _monsterId = MonsterManager.monsterDataSelections [m].monsterId;
				int numNeed = MonsterManager.monsterDataSelections [m].numNeed;
				
				if(IsFinalEvolve == false)
				{
					Debug.Log("** judge start m = "+m+" no final");
					evolveItemIds.Add(_monsterId);
				
					// Selections beyond the slots found in Awake are logged and skipped, but their
					// ids are still in evolveItemIds.
					if(m < goMatMonsters.Count)
					{
						//----- サムネイル画像初期化
						exSpriteBorder cmp_sprBorder =  goMatMonsters[m].GetComponent<exSpriteBorder>();
						cmp_sprBorder.Clear();
						
						// A temporary MonsterData with a fixed uniqueID is built only to obtain an
						// icon prefab. The prefab is copied into the slot and the source is
						// destroyed.
						MonsterData _md	= new MonsterData();
						_md.uniqueID	= 28437923;// dummy
						_md.monsterId	= _monsterId;
						
						//カードの作成と仮配置
						_md = MonsterManager.CreateMonsterIcon(_md, this.transform, true, true, true);
						
						GameObject goMonsterC;
						goMonsterC = UnityEngine.Object.Instantiate(_md.MonsterPrefab) as GameObject;
						goMonsterC.transform.parent = goMatMonsters[m].transform;
						// The copy sits at local (0, 2, -2) at 80% scale, with its collider off so
						// the icon itself takes no touches.
						goMonsterC.transform.localPosition = new Vector3(0,2,-2);
						goMonsterC.transform.localScale = Vector3.one*0.8f;
						
						goMonsterC.transform.collider.enabled=false;
						
						UnityEngine.Object.Destroy(_md.MonsterPrefab);
						
						int MonsterHaveNum = MonsterManager.GetMonsterCountByID(_monsterId);

						exSpriteFont sprfTmpHold = goMatMonsters[m].transform.FindChild("HOLDN").GetComponent<exSpriteFont>() as exSpriteFont;
						sprfTmpHold.text = MonsterHaveNum+"体所持";
						
						// The need label shows this slot's own count, before the cumulative sum
						// below.
						exSpriteFont sprfTmpNeed = goMatMonsters[m].transform.FindChild("NEEDN").GetComponent<exSpriteFont>() as exSpriteFont;
						sprfTmpNeed.text = "x"+numNeed;
						
						// Adds the needs of earlier slots with the same id, so the owned count is
						// checked against a running total. Example: slots 0 and 1 both need 1 of
						// id 100 and 1 is owned; slot 0 checks 1 against 1 and passes, slot 1
						// checks 1 against 2 and fails.
						for(int k = 0 ; k<m ; k++)
						{
							if(cnt[k] == _monsterId)
							{
								numNeed += MonsterManager.monsterDataSelections [k].numNeed;
							}
						}
						cnt[m] = _monsterId;
						
						cache_FoodMons[m] = MonsterManager.monsterDataSelections[m];
						cache_HaveNum[m] = MonsterHaveNum;
						cache_NeedNum[m] = numNeed;
						
						// Short: the icon is greyed to 0.3, evolution is blocked through
						// m_bMonsterInsuff, and both count labels blink.
						if(MonsterHaveNum < numNeed)
						{
							isEnable = false;						
							//----- グレー表示化
							exSprite spr_Tmp = goMonsterC.GetComponent<exSprite>();
							spr_Tmp.color = new Color(0.3f, 0.3f, 0.3f, 1);
							
							m_bEnableToEvolve = false;
							m_bMonsterInsuff = true;						
							bActiveColliderEvoDesc[m] = true;
							
							GUIStringFont_Blink cmp_MCT = sprfTmpHold.GetComponent<GUIStringFont_Blink>();
							if(cmp_MCT != null)cmp_MCT.IsPlay = true;
							
							GUIStringFont_Blink cmp_NCT = sprfTmpNeed.GetComponent<GUIStringFont_Blink>();
							if(cmp_NCT != null)cmp_NCT.IsPlay = true;
							
						}
						else
						{
							// Enough: the slot's flash effect is enabled and both count labels
							// stop blinking.
							if(goItemFx[m] != null)
							{
								goItemFx[m].GetComponent<exSprite>().enabled = true;
								goItemFx[m].SetActive(true);

								bActiveColliderEvoDesc[m] = false;
							}
						
							GUIStringFont_Blink cmp_MCT = sprfTmpHold.GetComponent<GUIStringFont_Blink>();
							if(cmp_MCT != null)cmp_MCT.IsPlay = false;
							
							GUIStringFont_Blink cmp_NCT = sprfTmpNeed.GetComponent<GUIStringFont_Blink>();
							if(cmp_NCT != null)cmp_NCT.IsPlay = false;
						}
						
									
						// Lights the skill effect when this material has the same nonzero action
						// skill as the base. Each slot overwrites the previous result, so the last
						// processed slot decides.
						monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData( _monsterId );
						monsterMasterData my_mmd = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelection.monsterId );
						
						if(my_mmd.ActionSkillId == mmd.ActionSkillId && my_mmd.ActionSkillId != 0)
						{
							goButSkillFx.SetActive(true);
						}else
						{
							if(goButSkillFx.activeSelf)goButSkillFx.SetActive(false);
						}

					}else
					{
						Debug.Log("Count over "+m+" "+goMatMonsters.Count);
					}
					
				}else
				{
					Debug.Log("** judge start m = "+m+" final");
					if(m == 0)
					{
						_monsterId = MonsterManager.monsterDataSelections[m].monsterId;
						MonsterManager.getMonsterListMonsterID = _monsterId;
						
						has_mds = MonsterManager.GetHasMonsterListByID(_monsterId);
						
						Debug.Log("** judge start m = "+m+" final[0] uid="+MonsterManager.monsterDataSelections[m].uniqueID+" mid="+MonsterManager.monsterDataSelections[m].monsterId);
						user_mon_used = 0;
						bool aleady_add = false;

						// Walks the owned copies. Copies in use are counted and may set the
						// nikotama flag; the first unused copy not already listed becomes the
						// partner, and aleady_add stops further additions.
						for(int got=0 ; got < has_mds.Count ; got++)
						{
							if(MonsterManager.IsMonsterUsed(has_mds[got].uniqueID) == true)
							{
								if(has_mds[got].isNikotama)
								{
									m_bNikotamaInParty = true;
								}

								user_mon_used ++;							
								
								if(IsFinalEvolve == true)
								{
									finalPartnerUsed = true;
								}
							}else
							{
								if(aleady_add == false)
								{
									int f;
									for(f=0;f<foodMonsters.Count;f++)
									{
										if(foodMonsters[f].uniqueID == has_mds[got].uniqueID)
										{
											break;
										}
									}
									if(f == foodMonsters.Count)
									{
										foodMonsters.Add(has_mds[got]);
										aleady_add = true;
									}
								}
							}
						}
						
						for(int c=0;c<has_mds.Count;c++)
						{
							Debug.Log("has_mds["+c+"] id="+has_mds[c].uniqueID);
						}
						for(int c=0;c<foodMonsters.Count;c++)
						{
							Debug.Log("food["+c+"] id="+foodMonsters[c].uniqueID);
						}
						
						Debug.Log("usedCount="+user_mon_used);
						
						// Evolution is blocked when no copy is owned, when every copy is in use,
						// or when no partner was added.
						if(has_mds.Count > 0)
						{
							if(has_mds.Count == user_mon_used)
							{
								isEnable = false;
								
								m_bEnableToEvolve = false;
								m_bMonsterInsuff = true;
								Debug.Log("<><><><><><><><><>has_mds.Count: "+has_mds.Count);
							}
							else if( aleady_add == false )
							{
								isEnable = false;
								
								m_bEnableToEvolve = false;
								m_bMonsterInsuff = true;
							}
						}else
						{
							isEnable = false;
							
							m_bEnableToEvolve = false;
							m_bMonsterInsuff = true;
						}
						
						// With no usable partner the selection entry itself is displayed;
						// otherwise the chosen copy.
						MonsterData mdTmpA = null;
						if(!isEnable)
						{
							mdTmpA = MonsterManager.monsterDataSelections[m];
						}else
						{
							mdTmpA = foodMonsters[0];
						}
						// One owned copy or none is shown directly. With several, the player must
						// pick, unless a linked nikotama partner exists (npm above 0) and is taken
						// instead.
						if(has_mds.Count <= 1)
						{
							setUltEvoMonsterParam(mdTmpA);
						}else
						{
							isUltimateEvoMultipleMonster = true;
							ultimateEvoSelectMonsterBtn.SetActive(true);
							ultimateEvoMultipleMonsterText.SetActive(true);
							int npm = CheckData.CheckNikotamaPartnerMonsterForFusion( MonsterManager.monsterDataSelection.uniqueID );
							if(npm > 0)
							{
								MonsterData mdPartner = MonsterManager.GetMonsterDataByUniqueID( npm );
								// setUltEvoMonsterParam clears isUltimateEvoMultipleMonster and
								// hides the message again. This branch therefore ends in the
								// single-partner layout, with the select button still visible.
								setUltEvoMonsterParam( mdPartner );
								foodMonsters.Clear();
								foodMonsters.Add( mdPartner );

							}else
							{
								// No linked partner: panel C is filled here by hand from mdTmpA,
								// with picture, name, attribute, rarity and tribe but no stat
								// values.
								MonPramA = MonsterManager.GetMonsterParamByMID( mdTmpA.monsterId );
								
								setMonsterTex(mdTmpA.monsterId);
								if(sprfNameC != null )sprfNameC.text = MonPramA.name;
								
								for(int k2 = 0 ; k2 < 5 ; k2++)
								{
									goAttr_C[k2].SetActive(false);
									goAttrBG_C[k2].SetActive(false);
								}
								
								attr = MonsterManager.GetMonsterParamByMID( mdTmpA.monsterId ).attr - 1;
								attr = Mathf.Clamp(attr , 0 , 4);
								
								attrNum = 0;
								
								if(attr == 0)
									attrNum = 0;			// FIRE
								if(attr == 1)
									attrNum = 1;			//   WATER
								if(attr == 2)
									attrNum = 2;		// WOOD
								if(attr == 4)				// HEAL
									attrNum = 3;
								if(attr == 3)				// DARKNESS
									attrNum = 4;
								
								goAttr_C[attrNum].SetActive(true);
								goAttrBG_C[attrNum].SetActive(true);
								
								int rariity = MonsterManager.GetMonsterParamByMID( mdTmpA.monsterId ).rarity;
								for(int ir = 0 ; ir < 7 ; ir ++){
									if(ir < rariity){
										goRareC[ir].SetActive(true);
									}else{
										goRareC[ir].SetActive(false);
									}
								}
								
								for(int k2 = 0 ; k2 < 10 ; k2++)
								{
									if(goTribeC[k2] != null)goTribeC[k2].SetActive(false);
								}
								
								tribe = MonsterManager.GetMonsterParamByMID( mdTmpA.monsterId ).race;

								tribeNum = 0;
								
								if(tribe == 1)
									tribeNum = 0;
								if(tribe == 2)
									tribeNum = 1;
								if(tribe == 3)
									tribeNum = 2;
								if(tribe == 4)
									tribeNum = 3;
								if(tribe == 5)
									tribeNum = 4;
								if(tribe == 6)
									tribeNum = 5;
								if(tribe == 7)
									tribeNum = 6;
								if(tribe == 8)
									tribeNum = 7;
								if(tribe == 9)
									tribeNum = 8;
								if(tribe == 10)
									tribeNum = 9;
								
								if(tribeNum >= 0 && goTribeC[tribeNum] != null)goTribeC[tribeNum].SetActive(true);

								// m_bInPartyOrFave makes Update hide the evolve button every
								// frame. The m_bEnableToEvolve value set here is overwritten by
								// the flag recomputation later in ShowGUI.
								m_bInPartyOrFave = true;
								m_bEnableToEvolve = true;
								// npm of -1 selects the party-related message; any other value
								// that is not positive selects the favourite-related one.
								if(npm == -1)
								{
									ultimateEvoMultipleMonsterText.GetComponent<GameStringsFont>().text = "このモンスターをパーティ\nから外してください";
								}else
								{
									ultimateEvoMultipleMonsterText.GetComponent<GameStringsFont>().text = "このモンスターをお気に入り\nから外してください";
								}
							}
						}
					}					
				}
				
			}
			
			// Slots after the last selection have all their children hidden; with 2 selections,
			// slots 2 to 4 are emptied.
			for(int m=MonsterManager.monsterDataSelections.Count;m<5;m++)
			{
				if(IsFinalEvolve == false && m < goMatMonsters.Count)
				{
					for(int i=0;i<goMatMonsters[m].transform.childCount;i++)
					{
						goMatMonsters[m].transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}

		}else
		{
			// Returning from the partner list: ultEvoPartner becomes the only partner, and a
			// partner in use blocks evolution through m_bMonsterInDeck.
			isSelectMonsterReturn = false;
			ultimateEvoSelectMonsterBtn.SetActive(true);
			foodMonsters.Add(ultEvoPartner);
			setUltEvoMonsterParam(foodMonsters[0]);
			if(MonsterManager.IsMonsterUsed(ultEvoPartner.uniqueID) == true)
			{
				m_bEnableToEvolve = false;
				m_bMonsterInDeck = true;
			}else
			{
				m_bEnableToEvolve = true;
				m_bMonsterInDeck = false;
			}
		}
		userData _userData = masterDataManager.Instance.userDataInfo;
		
		monsterId = MonsterManager.monsterDataSelection.monsterId;
		level = MonsterManager.monsterDataSelection.level;
		
		int needgold = 0;

		// Normal evolution is priced from the base id and level. Fusion also passes the partner's
		// id and level.
		if(IsFinalEvolve == false)
		{
			needgold = MonsterManager.GetEvolutionPrice(monsterId, level);
		}else
		{
			int foodMonsterId = 0;
			int foodMonsterLevel = 0;
			
			// Without a partner the fusion price is asked with partner id 0 and level 0.
			if(	foodMonsters != null &&
				foodMonsters.Count > 0 &&
				foodMonsters [0] != null
			   )
			{
				foodMonsterId = foodMonsters[0].monsterId;// fus from
				foodMonsterLevel = foodMonsters[0].level;// fus from lv
			}
			
			needgold = MonsterManager.GetFusionPrice(monsterId, level, foodMonsterId, foodMonsterLevel);
		}
		
		 //=========================================================
		 // G  チェック
		if( _userData.Gamemoney < needgold ){
			m_bGoldInsuff = true;
			m_bEnableToEvolve = false;
		}
		
		monsterId = MonsterManager.monsterDataSelection.monsterId;
		MonPramA = MonsterManager.GetMonsterParamByMID( monsterId );
		// The cost is shown negated, so a price of 5000 reads -5000.
		sprfNeedGold.text = (needgold*(-1)).ToString();
		sprfHasMoney.text = _userData.Gamemoney.ToString();

		// At this point only the material and gold flags are set; the deck checks follow, and
		// ShowPost applies them.
		ShowEvoEnability();
		ShowParamBlink();

		v3tmp = goBasePanelA.transform.localPosition;
		v3tmp.y = v3tmp.y - 280;
	
		MonsterData mdTmp = null;
		// Panel B shows monsterDataSelectionAfter, which must be set before this screen opens.
		mdTmp = MonsterManager.monsterDataSelectionAfter;

		if(goMonsterB != null)
		{
			MonsterManager.SetMonsterTexture(goMonsterB.renderer.material, mdTmp.monsterId);
		}
		
		if (goMonsterB != null) {
			exSprite spr = goMonsterB.GetComponent<exSprite>();
			
			monsterScaleMasterData.TYPE type = monsterScaleMasterData.TYPE.EVOLUTION;
			int				monster_id = mdTmp.monsterId;
			
			if (spr != null) {
				float			scaleX = 0;
				float			scaleY = 0;
				float			scale = 1.0f;
				masterDataManager.Instance.GetMonsterScaleForScreen(
					monster_id, type,
					out scaleX, out scaleY, out scale);
				
				Vector2 offset; 
				offset = new Vector2();
				offset.x = scaleX;
				offset.y = scaleY;
				spr.offset = offset;
				Vector2		vScale = new Vector2(scale, scale);
				spr.scale = vScale;
				
			}
		}

		for(int k = 0 ; k < 5 ; k++)
		{
			goAttr_B[k].SetActive(false);
			goAttrBG_B[k].SetActive(false);
		}
		
		attr = MonsterManager.GetMonsterParamByMID( mdTmp.monsterId ).attr - 1;
		attr = Mathf.Clamp(attr , 0 , 4);
		
		attrNum = 0;
		
		if(attr == 0)
			attrNum = 0;			// FIRE
		if(attr == 1)
			attrNum = 1;			//   WATER
		if(attr == 2)
			attrNum = 2;		// WOOD
		if(attr == 4)				// HEAL
			attrNum = 3;
		if(attr == 3)				// DARKNESS
			attrNum = 4;
		
		goAttr_B[attrNum].SetActive(true);
		goAttrBG_B[attrNum].SetActive(true);

		int _rarity = MonsterManager.GetMonsterParamByMID( mdTmp.monsterId ).rarity;
		for(int ir = 0 ; ir < 7 ; ir ++){
			if(ir < _rarity){
				goRareB[ir].SetActive(true);
			}else{
				goRareB[ir].SetActive(false);
			}
		}
		
		for(int k = 0 ; k < 10 ; k++)
		{
			if(goTribeB[k] != null)goTribeB[k].SetActive(false);
		}
		
		tribe = MonsterManager.GetMonsterParamByMID( mdTmp.monsterId ).race;

		tribeNum = 0;
		
		if(tribe == 1)
			tribeNum = 0;
		if(tribe == 2)
			tribeNum = 1;
		if(tribe == 3)
			tribeNum = 2;
		if(tribe == 4)
			tribeNum = 3;
		if(tribe == 5)
			tribeNum = 4;
		if(tribe == 6)
			tribeNum = 5;
		if(tribe == 7)
			tribeNum = 6;
		if(tribe == 8)
			tribeNum = 7;
		if(tribe == 9)
			tribeNum = 8;
		if(tribe == 10)
			tribeNum = 9;
		
		if(tribeNum >= 0 && goTribeB[tribeNum] != null)goTribeB[tribeNum].SetActive(true);
		
		// Material shortage greys the button to 0.5 and turns off its collider. A gold-only
		// shortage leaves it alone here and relies on ShowEvoEnability hiding the button.
		if( !isEnable && goEvolutionButton != null ) {
			goEvolutionButton.GetComponent<exSprite>().color = new Color(0.5f,0.5f,0.5f,1.0f);
			goEvolutionButton.GetComponent<GUICollider>().activeCollider = false;
		}
		
		monsterId = mdTmp.monsterId;
		level = mdTmp.level;
		MonPramA = MonsterManager.GetMonsterParamByMID( monsterId );
		
		if(sprfCostB != null)sprfCostB.text = MonPramA.cost.ToString();
		if(sprfAttackB != null)sprfAttackB.text = MonsterManager.GetAttackBy(monsterId, level).ToString();
		if(sprfRecoverB != null) sprfRecoverB.text = MonsterManager.GetRecoverBy(monsterId, level).ToString();
		if(sprfHPB != null)sprfHPB.text = MonsterManager.GetHPBy(monsterId, level).ToString();
		if(sprfMPB != null)sprfMPB.text = MonsterManager.GetMPBy(monsterId, level).ToString();
		
		// Result level max is the species maximum plus the base's plus value; for level_max 99 and
		// plus 5 it reads 104.
		if(sprfLevelMaxB != null )
		{
			sprfLevelMaxB.text = (MonPramA.level_max + MonsterManager.monsterDataSelection.plus)
				.ToString();
		}
		
		// The result level always shows 1.
		if(sprfLevelB != null )sprfLevelB.text = "1";
		if(sprfNameB != null )sprfNameB.text = MonPramA.name;
		GameObject gpp = null;
		GUIPartsPlusEgg _cmp = null;

		// Each call loads a fresh plus badge under this screen. Normal mode places one for the
		// base at (-112, 394) at 80% scale.
		if(IsFinalEvolve == false)
		{
			gpp = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg",gameObject);
			Vector3 vv = new Vector3(-112, +394, -30);
			gpp.transform.localPosition = vv;
			Vector3 vs = new Vector3(0.8f, 0.8f, 1);
			gpp.transform.localScale = vs;
			_cmp = gpp.GetComponent<GUIPartsPlusEgg>();
			_cmp.Plus = MonsterManager.monsterDataSelection.plus;
					
		}else
		{
			// Final mode places the base badge at (-160, 135) and, when a partner exists, a second
			// badge at (160, 135) with the partner's plus.
			gpp = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg",gameObject);
			Vector3 vv = new Vector3(-160, +135, -30);
			gpp.transform.localPosition = vv;
			Vector3 vs = new Vector3(0.8f, 0.8f, 1);
			gpp.transform.localScale = vs;
			_cmp = gpp.GetComponent<GUIPartsPlusEgg>();
			_cmp.Plus = MonsterManager.monsterDataSelection.plus;


			if(	foodMonsters != null &&
				foodMonsters.Count > 0
			   )
			{
				gpp = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg",gameObject);
				vv = new Vector3(160, +135, -30);
				gpp.transform.localPosition = vv;
				vs = new Vector3(0.8f, 0.8f, 1);
				gpp.transform.localScale = vs;
				_cmp = gpp.GetComponent<GUIPartsPlusEgg>();
				_cmp.Plus = foodMonsters[0].plus;
			}

			// Only final mode checks whether the base itself is in use; normal mode leaves
			// m_bBaseMonsterInDeck false.
			if(MonsterManager.IsMonsterUsed(MonsterManager.monsterDataSelection.uniqueID) == true)
			{
				m_bBaseMonsterInDeck = true;
				Debug.Log("busy");
			}else
			{
				m_bBaseMonsterInDeck = false;
				Debug.Log("none");
			}
		}

		// Final decision: any failure flag blocks evolution, and this result overwrites every
		// earlier value of m_bEnableToEvolve.
		if(	!m_bBaseMonsterInDeck &&
			!m_bMonsterInDeck	 &&
			!m_bBaseMonsterInsuff &&
			!m_bMonsterInsuff &&
			!m_bGoldInsuff
		   )
		{
			m_bEnableToEvolve = true;
			Debug.Log(">>>>> NO ERROR");
		}else
		{
			m_bEnableToEvolve = false;
			Debug.Log(">>>>> ERROR NG");
		}

		ShowPost();

		//=================================================== 覚醒進化かどうか
		monsterMasterData mmdAfter = masterDataManager.Instance.getMonsterMasterData(MonsterManager.monsterDataSelectionAfter.monsterId);
		if (mmdAfter != null)
		{
			if(mmdAfter.EvolutionStep >= 4)
			{
				IsKakusei = true;
			}
		}
		if(IsKakusei == true)
		{
                    GUIFaceIndicator.instance.TitleText = "覚醒進化";
                    if (null != sprfEvolutionButton)
                    {
                        sprfEvolutionButton.text = "覚醒進化";
                    }
                    if (null != goChargeKakusei)
                    {
                        goChargeKakusei.SetActive(true);
                    }
                    if (null != goChargeShinka)
                    {
                        goChargeShinka.SetActive(false);
                    }
		}else
		{
                    if (null != goChargeKakusei)
                    {
                        goChargeKakusei.SetActive(false);
                    }
                    if (null != goChargeShinka)
                    {
                        goChargeShinka.SetActive(true);
                    }
		}
	}

	/// <summary>
	/// Final mode only: applies the deck and shortage flags to the button, covers and messages.
	/// Gold shortage is handled last, so it wins the message choice and hides both in-party labels.
	/// Update also calls this every frame, so it must stay cheap and give the same result on
	/// repeated calls.
	/// </summary>
	private void ShowPost()
	{
		if(IsFinalEvolve == true)
		{
			if(m_bEnableToEvolve)
			{
				goEvolutionButton.SetActive(true);
			}else
			{
				goEvolutionButton.SetActive(false);
			}
			
			// Base in a party: its cover shows, the monster message replaces the gold one, and
			// panel A's skill buttons are hidden.
			if(m_bBaseMonsterInDeck)
			{
				goStatHideBase.SetActive(true);
				
				goTextGold.SetActive(false);
				goTextMons.SetActive(true);
				for(int i=0;i<3;i++)
				{
					goButSKillA[i].SetActive(false);
				}
			}else
			if(m_bBaseMonsterInsuff)
			{
				goStatHideBase.SetActive(true);
				goTextMons.SetActive(true);
			}
			
			// Partner in a party: the in-party label replaces the owned-count labels on the cover.
			if(m_bMonsterInDeck)
			{
				goStatHide.SetActive(true);
				
				goTextGold.SetActive(false);
				goTextMons.SetActive(true);
				
				HideMonsnow.SetActive(false);
				HideTMonsnow.SetActive(false);
				
				HideInParty.SetActive(true);
			}else
			if(m_bMonsterInsuff)
			{
				goStatHide.SetActive(true);
				goTextMons.SetActive(true);
			}
			if(m_bGoldInsuff)
			{
				goTextGold.SetActive(true);
				goTextMons.SetActive(false);
				
				HideBaseInParty.SetActive(false);
				HideInParty.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Loads the given species' texture into panel C's picture and applies that species' screen
	/// offset and scale. It does nothing when panel C's picture was not found.
	/// </summary>
	private void setMonsterTex(int _monsterId)
	{
		if(goMonsterC != null)
		{
			MonsterManager.SetMonsterTexture(goMonsterC.renderer.material, _monsterId);
		}
		
		if (goMonsterC != null) {
			exSprite spr = goMonsterC.GetComponent<exSprite>();
			monsterScaleMasterData.TYPE type = monsterScaleMasterData.TYPE.EVOLUTION;
			int				monster_id = _monsterId;
			if (spr != null) {
				float			scaleX = 0;
				float			scaleY = 0;
				float			scale = 1.0f;
				masterDataManager.Instance.GetMonsterScaleForScreen(
					monster_id, type,
					out scaleX, out scaleY, out scale);
				
				Vector2 offset; 
				offset = new Vector2();
				offset.x = scaleX;
				offset.y = scaleY;
				spr.offset = offset;
				Vector2		vScale = new Vector2(scale, scale);
				spr.scale = vScale;
			}
		}
		
	}

	//fusionMonster is monsterData for foodMonsters
	private void setUltEvoMonsterParam(MonsterData fusionMonster)
	{
		// Fills panel C from the chosen partner and marks the partner as settled by clearing the
		// multiple flag and hiding its message. Stats use the partner's own level; level max
		// prefers the owned copy's LevelMax. Attribute, rarity and tribe follow the same mappings
		// as panel A.
		Debug.Log("setUltEvoMonsterParam id="+fusionMonster.uniqueID);
		isUltimateEvoMultipleMonster = false;
		ultimateEvoMultipleMonsterText.SetActive(false);
		
		if(fusionMonster != null)
		{
			setMonsterTex(fusionMonster.monsterId);
			
			int _monsterId = fusionMonster.monsterId;
			int _level = fusionMonster.level;
			MonsterParameter _MonPram = MonsterManager.GetMonsterParamByMID( _monsterId);
			userMonsterData _umdA = MonsterManager.GetUserMonsterDataByUnique(fusionMonster.uniqueID);	
			
			
			//モンスター　情報表示部
			if(sprfCostC != null)sprfCostC.text = _MonPram.cost.ToString();
			if(sprfAttackC != null )sprfAttackC.text = MonsterManager.GetAttackBy(_monsterId, _level).ToString();
			if(sprfRecoverC != null)sprfRecoverC.text = MonsterManager.GetRecoverBy(_monsterId, _level).ToString();
			if(sprfHPC != null )sprfHPC.text = MonsterManager.GetHPBy(_monsterId, _level).ToString();
			if(sprfMPC != null )sprfMPC.text = MonsterManager.GetMPBy(_monsterId, _level).ToString();
			
			if( sprfLevelMaxC != null )
			{
				if(_umdA!=null)
				{
					sprfLevelMaxC.text = _umdA.LevelMax.ToString();
				}else
				{
					sprfLevelMaxC.text = _MonPram.level_max.ToString();
				}
			}
			
			
			if(sprfLevelC != null )
			{
				sprfLevelC.text = fusionMonster.level.ToString();
			}
			
			if(sprfNameC != null )
			{
				sprfNameC.text = _MonPram.name;
			}
			for(int k2 = 0 ; k2 < 5 ; k2++)
			{
				goAttr_C[k2].SetActive(false);
				goAttrBG_C[k2].SetActive(false);
			}
			
			int attr = MonsterManager.GetMonsterParamByMID( fusionMonster.monsterId ).attr - 1;
			attr = Mathf.Clamp(attr , 0 , 4);
			
			int attrNum = 0;
			
			if(attr == 0)
				attrNum = 0;			// FIRE
			if(attr == 1)
				attrNum = 1;			//   WATER
			if(attr == 2)
				attrNum = 2;		// WOOD
			if(attr == 4)				// HEAL
				attrNum = 3;
			if(attr == 3)				// DARKNESS
				attrNum = 4;
			
			goAttr_C[attrNum].SetActive(true);
			goAttrBG_C[attrNum].SetActive(true);
			
			int rariity = MonsterManager.GetMonsterParamByMID( fusionMonster.monsterId ).rarity;
			for(int ir = 0 ; ir < 7 ; ir ++){
				if(ir < rariity){
					goRareC[ir].SetActive(true);
				}else{
					goRareC[ir].SetActive(false);
				}
			}
			
			for(int k2 = 0 ; k2 < 10 ; k2++)
			{
				if(goTribeC[k2] != null)goTribeC[k2].SetActive(false);
			}
			
			int tribe = MonsterManager.GetMonsterParamByMID( fusionMonster.monsterId ).race;

			int tribeNum = 0;
			
			if(tribe == 1)
				tribeNum = 0;
			if(tribe == 2)
				tribeNum = 1;
			if(tribe == 3)
				tribeNum = 2;
			if(tribe == 4)
				tribeNum = 3;
			if(tribe == 5)
				tribeNum = 4;
			if(tribe == 6)
				tribeNum = 5;
			if(tribe == 7)
				tribeNum = 6;
			if(tribe == 8)
				tribeNum = 7;
			if(tribe == 9)
				tribeNum = 8;
			if(tribe == 10)
				tribeNum = 9;
			
			if(tribeNum >= 0 && goTribeC[tribeNum] != null)goTribeC[tribeNum].SetActive(true);
		}
	}
	
	//-----
	public bool CanEvolve()
	{
		// Checks gold only; materials and deck state are not considered. The price uses the same
		// formula as ShowGUI, so both agree on the amount.
		int monsterId = MonsterManager.monsterDataSelection.monsterId;
		int level = MonsterManager.monsterDataSelection.level;

		MonsterParameter MonPramA = MonsterManager.GetMonsterParamByMID( monsterId );
		
		//進化に必要なゴールドを取得
		userData _userData = masterDataManager.Instance.userDataInfo;
		
		int needgold = 0;	
		if(IsFinalEvolve == false)
		{
			needgold = MonsterManager.GetEvolutionPrice(monsterId, level);
		}else
		{
			int foodMonsterId = 0;
			int foodMonsterLevel = 0;
			
			if(	foodMonsters != null &&
				foodMonsters.Count > 0 &&
				foodMonsters [0] != null)
			{
				foodMonsterId = foodMonsters[0].monsterId;// fus from
				foodMonsterLevel = foodMonsters[0].level;// fus from lv
			}
			
			needgold = MonsterManager.GetFusionPrice(monsterId, level, foodMonsterId, foodMonsterLevel);

		}
		
		//　チェック
		if( _userData.Gamemoney >= needgold)
		{		
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Recomputes the evolution or fusion price with the same formula as CanEvolve, and only when
	/// CanEvolve passes.
	/// </summary>
	public void UseEvolveGold()
	{
		if( CanEvolve() == true)
		{
			int monsterId = MonsterManager.monsterDataSelection.monsterId;
			int level = MonsterManager.monsterDataSelection.level;
			MonsterParameter MonPramA = MonsterManager.GetMonsterParamByMID( monsterId );
			
			//進化に必要なゴールドを取得
			int needgold = 0;
			if(IsFinalEvolve == false)
			{
				needgold = MonsterManager.GetEvolutionPrice(monsterId, level);
			}else
			{
				int foodMonsterId = 0;
				int foodMonsterLevel = 0;
				
				if(	foodMonsters != null &&
					foodMonsters.Count > 0 &&
					foodMonsters [0] != null)
				{
					foodMonsterId = foodMonsters[0].monsterId;// fus from
					foodMonsterLevel = foodMonsters[0].level;// fus from lv
				}

				needgold = MonsterManager.GetFusionPrice(monsterId, level, foodMonsterId, foodMonsterLevel);
			}
		}
	}
	
	/// <summary>
	/// Sends the evolution or fusion request when gold suffices, and returns whether it was sent.
	/// The success and error handlers are passed by method name, so renaming EvolveSuccess or
	/// EvolveError breaks the callback. Fusion also needs foodMonsters[0].
	/// </summary>
	public bool Evolve() {
		
		
		if( CanEvolve() == false)
		{
			return false;
		}

		// The count before the request is kept for the log in ProcessGoldAnimation.
		hasMonsterCT = masterDataManager.Instance.userMonster.monsterDataList.Count;

		APIAccessParameter apiAccessParameter = new APIAccessParameter();
		apiAccessParameter.m_nMonsterTargetId = MonsterManager.monsterDataSelection.uniqueID;
        //=========================================================
        //ダイアログを開かずに処理を進める
		if(IsFinalEvolve == false)
		{
			APIAgent.Instance.Access(APIAccessId.MONSTER_EVOLUTION, this, "EvolveSuccess", "EvolveError", apiAccessParameter, false, false);
			
		}else
		{
			apiAccessParameter.m_nMonsterIdForFusionPartner = foodMonsters[0].uniqueID;
			APIAgent.Instance.Access(APIAccessId.MONSTER_FUSION, this, "EvolveSuccess", "EvolveError", apiAccessParameter, false, false);
		}

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
		return true;
	}

	/// <summary>
	/// Returns true as soon as any normal, endless, league attack or league defence party would go
	/// over its cost limit after this monster evolves. A non-null error item marks the overflow.
	/// </summary>
	public bool CheckEvoCostOver( int sUniqueId ){
		CheckDataErrorItem cdei;
		foreach(userMonsterPartyData pdata in masterDataManager.Instance.userMonster.monsterPartyDataList){
			cdei = CheckData.CheckPartyCostOverByEvolution( sUniqueId , pdata.DeckId );
			if( cdei != null )
			{
				return true;
			}
		}
		foreach(userMonsterPartyData pdata in masterDataManager.Instance.userMonster.monsterEndlessPartyDataList){
			cdei = CheckData.CheckEndlessPartyCostOverByEvolution( sUniqueId , pdata.DeckId );
			if( cdei != null )
			{
				return true;
			}
		}

		cdei = CheckData.CheckLeagueAttackPartyCostOverByEvolution( sUniqueId );
		if( cdei != null )
		{
			return true;
		}
		cdei = CheckData.CheckLeagueDefensePartyCostOverByEvolution( sUniqueId );
		if( cdei != null )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same check as CheckEvoCostOver, using the fusion variants of each party cost test.
	/// </summary>
	public bool CheckEvoCostOverEX( int sUniqueId ){
		CheckDataErrorItem cdei;
		foreach(userMonsterPartyData pdata in masterDataManager.Instance.userMonster.monsterPartyDataList){			
			cdei = CheckData.CheckPartyCostOverByFusion( sUniqueId , pdata.DeckId );
			
			if( cdei != null )
			{
				return true;
			}
		}
		foreach(userMonsterPartyData pdata in masterDataManager.Instance.userMonster.monsterEndlessPartyDataList){
			cdei = CheckData.CheckEndlessPartyCostOverByFusion( sUniqueId , pdata.DeckId );
			
			if( cdei != null )
			{
				return true;
			}
		}
		

		cdei = CheckData.CheckLeagueAttackPartyCostOverByFusion( sUniqueId );
		if( cdei != null )
		{
			return true;
		}
		cdei = CheckData.CheckLeagueDefensePartyCostOverByFusion( sUniqueId );
		if( cdei != null )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Runs the warnings before evolution in priority order: favourites, then endless parties, then
	/// a plus-value notice, and only then OnClickedEvolveStart. The favourite and endless paths
	/// only open their dialogs and return, so the flow continues from those dialogs.
	/// </summary>
	public void OnClickedEvolve(){
		List<MonsterData> fav_monsters = new List<MonsterData>();
		
		// Favourites are collected by species id, so any favourite owned copy of a material's
		// species flags that material, whichever copy would be used.
		List<MonsterData> hasmonsterdatas = MonsterManager.GetMonsterDataS();
		List<int> favID = new List<int>();
		for(int m = 0 ; m < hasmonsterdatas.Count ; m++){
			userMonsterData umd = MonsterManager.GetUserMonsterDataByUnique(hasmonsterdatas[m].uniqueID);
			if(umd.IsFavoriteFlag == 1){
				favID.Add( hasmonsterdatas[m].monsterId );
			}
		}

		
		
        //=========================================================
        // D セット
		if(IsFinalEvolve == false)
		{
			for(int m=0;m<cache_FoodMons.Length;m++)
			{
				if(m >= MonsterManager.monsterDataSelections.Count)continue;
				
				// A material is added once per matching favourite id, so two favourite copies of
				// one species add it twice.
				for(int m2 = 0 ; m2 < favID.Count ; m2++){
					if(cache_FoodMons[m].monsterId == favID[m2]){
						fav_monsters.Add(cache_FoodMons[m]);
					}
				}
			}
		}else
		{
			for(int m2 = 0 ; m2 < favID.Count ; m2++){
				if(foodMonsters[0].monsterId == favID[m2]){
					fav_monsters.Add(foodMonsters[0]);
				}
			}
		}
		
		List<MonsterData> end_monsters = new List<MonsterData>();
		List< MonsterParty > monsterListEndless = MonsterManager.GetMonsterPartyEndless();
		
		// Endless parties are matched by species id for normal materials and by uniqueID for the
		// fusion partner.
		if(IsFinalEvolve == false)
		{
			for(int m=0;m<cache_FoodMons.Length;m++)
			{
				if(m >= MonsterManager.monsterDataSelections.Count)continue;
				
				foreach (var party in monsterListEndless)
				{
					for( int i = 0; i < party.monsterData.Count; i ++ ) {
						if( party.monsterData[ i ] != null) {
							if(cache_FoodMons[m].monsterId == party.monsterData[i].monsterId){
								end_monsters.Add( cache_FoodMons[m] );
							}
						}
					}
				}
			}

		}else
		{
			foreach (var party in monsterListEndless)
			{
				for( int i = 0; i < party.monsterData.Count; i ++ ) {
					if( party.monsterData[ i ] != null) {
						if(foodMonsters[0].uniqueID == party.monsterData[i].uniqueID){
							end_monsters.Add( foodMonsters[0] );
						}
					}
				}
			}
		}
		
		
		if(fav_monsters.Count>0)
		{
			MonsterData[] fav_monsters_r = new MonsterData[fav_monsters.Count];
			for(int i=0;i<fav_monsters.Count;i++)
			{
				fav_monsters_r[i]=fav_monsters[i];
			}
			EvolveWithFavoriteAlertDialog.SetAlertMonsterList(fav_monsters_r);
			GUIMain.ShowCommonDialog(null, "EvolveWithFavoriteAlertDialog",true);
		}else if(end_monsters.Count > 0)
		{
			string dummyString = "ENDLESS PARTY : ";
			Debug.Log(dummyString);
			EvolveWithEndlessAlertDialog.SetAlertMonsterList(end_monsters);
			GUIMain.ShowCommonDialog(null, "EvolveWithEndlessAlertDialog",true);
		}else
		{
			// Only foodMonsters count, and they are filled in final mode only, so normal
			// evolutions skip this dialog. Example: partner plus 3 and base plus 2 give plusTotal
			// 3 and a dialog total of 5.
			int plusTotal = 0;
			for(int m = 0 ; m < foodMonsters.Count ; m++){
				if(foodMonsters[m] != null){
					plusTotal += foodMonsters[m].plus;
				}
			}
			
			if(plusTotal > 0)
			{
				MonsterEnhancePlusDialog.plusTotal = plusTotal + MonsterManager.monsterDataSelection.plus;
				// Only dialog choice 0 starts the evolution.
				GUIMain.ShowCommonDialog( (i) => {
					if( i == 0 ) {
						OnClickedEvolveStart();
					}
				}, "MonsterEvolvePlusDialog", true );
			}else
			{
				OnClickedEvolveStart();
			}
		}
	}

	/// <summary>
	/// Warns when the evolved monster would push a party over its cost limit; choice 0 in that
	/// dialog proceeds. After a request is sent the button collider is turned off so it cannot be
	/// sent twice, and EvolveError turns it back on.
	/// </summary>
	public void OnClickedEvolveStart()
	{
		bool isOver = false;
		if(IsFinalEvolve == false)
		{
			isOver = CheckEvoCostOver(MonsterManager.monsterDataSelection.uniqueID);
		}else
		{
			
			isOver = CheckEvoCostOverEX(MonsterManager.monsterDataSelection.uniqueID);
		}
		if( isOver )
		{
			GUIMain.ShowCommonDialog((i) => {
				if( i == 0 ) {
					
					if( Evolve() == false ) {
						Debug.Log ("========================= BEFORE CHECK ERROR");
						return;
					}
					goEvolutionButton.GetComponent<GUICollider>().activeCollider = false;
				}
			}, "EvoCostCheckDialog", true );
			
		}else
		{
			if( Evolve() == false ) {
				Debug.Log ("========================= BEFORE CHECK ERROR");
				return;
			}
			goEvolutionButton.GetComponent<GUICollider>().activeCollider = false;
		}
	}

	/// <summary>
	/// Defers the rest to the gold animation: ProcessGoldAnimation runs when GoldAnimeControl calls
	/// goldAnimeCB.
	/// </summary>
	public void EvolveSuccess()
	{
		GoldAnimeControl.instance.goldAnimeCB = delegate() {
			ProcessGoldAnimation();
		};
	}

	/// <summary>
	/// Refreshes monster and party data, sets the after-evolution selection from the id stored in
	/// userTemporary, and hands ids to the matching animation screen.
	/// </summary>
	public void ProcessGoldAnimation()
	{
		Debug.Log ("========================= BEFORE MCT ="+hasMonsterCT.ToString());
		
		Debug.Log ("========================= AFTER  MCT ="+masterDataManager.Instance.userMonster.monsterDataList.Count.ToString());
		
		MonsterManager.UpdateMonsterData();
		MonsterManager.UpdateMonsterParty();
		
		if(IsFinalEvolve == true)
		{
			// The fusion screen gets the base species, the partner species and the resulting
			// species.
			GUIScreenUltimateEvolveSSAnimation.mainMonsterID = MonsterManager.monsterDataSelection.monsterId;
			
			MonsterManager.monsterDataSelectionAfter = MonsterManager.GetMonsterData( masterDataManager.Instance.userTemporary.m_nUserMonsterIdAfterFusion );
			
			List<int> ids = new List<int>();
			ids.Add(foodMonsters[0].monsterId);
			GUIScreenUltimateEvolveSSAnimation.haigouMonsterID =  ids[0];
			GUIScreenUltimateEvolveSSAnimation.changeMonsterID =  MonsterManager.monsterDataSelectionAfter.monsterId;
			
			GUIMain.ReqScreen("UIMonsterUltimateEvolveSSAnimation",true);
			
		}else
		{
			
			// The normal screen gets the base species, all material ids in slot order, the
			// resulting species and the IsKakusei flag.
			MonsterManager.monsterDataSelectionAfter = MonsterManager.GetMonsterData( masterDataManager.Instance.userTemporary.m_nUserMonsterIdAfterEvolution );
			GUIScreenEvolveSSAnimation.mainMonsterID = MonsterManager.monsterDataSelection.monsterId;
			GUIScreenEvolveSSAnimation.monsterIDs = evolveItemIds;
			GUIScreenEvolveSSAnimation.changeMonsterID =  MonsterManager.monsterDataSelectionAfter.monsterId;
            GUIScreenEvolveSSAnimation.isKakusei = IsKakusei;
			
			GUIMain.ReqScreen("UIMonsterEvolveSSAnimation",true);
			
		}
	}

	public void EvolveError()
	{
		Debug.Log ("=========================ERROR EVOLUTION");
		// Re-enables the button collider turned off in OnClickedEvolveStart so the player can try
		// again.
		goEvolutionButton.GetComponent<GUICollider>().activeCollider = true;
	}

	public void ReturnToEvolveSelect(int i)
	{
		
		// Goes back to the evolution list screen.
		GUIMain.ReqScreen("UIMonsterEvolution",true);
	}
	
	public void EatMonster()
	{
		// Removes the partners in foodMonsters from local monster data; in normal mode the list is
		// empty.
		MonsterManager.RemoveMonsterDatas( foodMonsters );
	}
	
	public static void ReturnToShopItems()
	{
		GUIMain.ReqScreen("UIMenu",true);
	}

	public void ButtonChangeMonster()
    {
		// Runs one step of panel A's fade before leaving for the evolution list.
		AnimateMonsterPicA();
		GUIMain.ReqScreen("UIMonsterEvolution",true);
	}

	private void selectMonsterButton(){
		// Opens the partner selection list.
		GUIMain.ReqScreen("UIMonsterEvolutionSelectList",true);
	}

	public void ButtonSkillA()
    {
		// Each skill button sets the page and redraws; the close button sets NONE.
		m_eSKillPage = eSKILLPAGE.SKILL_A;
		ShowGUISkill();
	}
	
	public void ButtonSkillB()
    {
		m_eSKillPage = eSKILLPAGE.SKILL_B;
		ShowGUISkill();
	}
	
	public void ButtonSkillClose()
    {
		m_eSKillPage = eSKILLPAGE.NONE;
		ShowGUISkill();
	}
	
	public void ButtonSkillA_Final()
    {
		m_eSKillPage = eSKILLPAGE.SKILL_A_FINAL;
		ShowGUISkill();
	}
	
	public void ButtonSkillB_Final()
    {
		m_eSKillPage = eSKILLPAGE.SKILL_B_FINAL;
		ShowGUISkill();
	}
	
	public void ButtonSkillC_Final()
    {
		m_eSKillPage = eSKILLPAGE.SKILL_C_FINAL;
		ShowGUISkill();
	}
	
	//-------
	GameObject HideMonstername;
	/// <summary>
	/// Partner cover labels, found in Awake in final mode only. Update writes their text and
	/// visibility each frame.
	/// </summary>
	GameObject HideMonsnow;
	GameObject HideTMonsnow;
	GameObject HideInParty;
	GameObject HideBaseInParty;
	//
	GameObject[] HideRarity = new GameObject[7];
	
	GameStringsFont HIDE_MONSTERNAME;
	GameStringsFont HIDE_MONSNOW;
	GameStringsFont HIDE_T_MONSNOW;
	GameStringsFont HIDE_INPARTY;
	
	/// <summary>
	/// Set when several partner candidates exist and no linked partner was found; Update then hides
	/// the evolve button every frame.
	/// </summary>
	bool m_bInPartyOrFave = false;
	
	/// <summary>
	/// Set in ShowGUI when an owned partner copy in use is a nikotama; Update then shows the
	/// in-party label instead of the owned-count labels.
	/// </summary>
	bool m_bNikotamaInParty = false;
	/// <summary>
	/// In final mode, copies the partner name, linked-partner name and rarity onto the cover each
	/// frame. In both modes it then resets the info colliders and EvoDesc, and in normal mode opens
	/// the material info dialog for a pressed slot. It ends with ShowPost, which re-applies the
	/// final-mode flags every frame.
	/// </summary>
	public void Update() {

		if(IsFinalEvolve == true)
		{
			if(HIDE_MONSTERNAME != null)HIDE_MONSTERNAME.text = sprfNameC.text;

			int monsterId = MonsterManager.monsterDataSelection.monsterId;
			int uniqueId = MonsterManager.monsterDataSelection.uniqueID;
			MonsterParameter MonPramA = MonsterManager.GetMonsterParamByMID( monsterId);
			
			// A positive uid names a linked partner, whose species name goes on the cover.
			int npmUid = CheckData.CheckNikotamaPartnerMonsterForEnhance( uniqueId , true );

			if(npmUid > 0)
			{
				MonsterData md = MonsterManager.GetMonsterDataByUniqueID(npmUid);
				if(md!=null)
				{
					MonsterParameter mp = MonsterManager.GetMonsterParamByMID(md.monsterId);
					if(HIDE_MONSNOW != null)HIDE_MONSNOW.text = mp.name;
				}
			}

			if(m_bNikotamaInParty)
			{
				HIDE_T_MONSNOW.gameObject.SetActive(false);
				HIDE_MONSNOW.gameObject.SetActive(false);
				HIDE_INPARTY.gameObject.SetActive(true);
			}else
			{
				HIDE_T_MONSNOW.gameObject.SetActive(true);
				HIDE_MONSNOW.gameObject.SetActive(true);
				HIDE_INPARTY.gameObject.SetActive(false);
			}

			// The cover's rarity marks follow panel C's marks.
			for(int i=0 ; i < 7 ; i++){
				if(HideRarity[i] != null){
					HideRarity[i].SetActive( goRareC[i].activeSelf );

				}
			}
			
			if(m_bInPartyOrFave)
			{

				goEvolutionButton.SetActive(false);
				goTextMons.SetActive(true);
			}
		}
		
		if(goEvoDesc == null) return;

		// Info colliders are active in normal mode and hidden in final mode.
		for(int i=0;i<5;i++)
		{
			if(goColliderEvoDesc[i] != null)
			{
				if(IsFinalEvolve == false)
				{
					goColliderEvoDesc[i].gameObject.SetActive(true);
				}else
				{
					goColliderEvoDesc[i].gameObject.SetActive(false);
				}
			}
		}
		
		
		goEvoDesc.SetActive(false);
		if(IsFinalEvolve == true)
		{
			GUIFaceIndicator.instance.TitleText = "究極進化";
		}
		if(IsFinalEvolve == false)
		{
			for(int i=0;i<5;i++)
			{
				// Only slots with a selection are checked. The dialog data comes from the cache
				// filled by ShowGUI.
				if(i >= MonsterManager.monsterDataSelections.Count)continue;

				if( goColliderEvoDesc[i] != null && goColliderEvoDesc[i].IsPressedPush() )
				{
					MonsterParameter _MonPram = MonsterManager.GetMonsterParamByMID( cache_FoodMons[i].monsterId );
					CheckEvolutionMaterialMonsterInfo cemmi = CheckData.CheckEvolutionMaterialMonster(cache_FoodMons[i].monsterId);
					
					string dayname = string.Empty;
					string islandname = string.Empty;
					EvoDescDialog.s_isNone = false;
					// Daily dungeon types 1 to 6 map to a day label, 7 to a sealed dungeon with no
					// day, and anything else marks the material as having no source.
					if(cemmi.DailyDungeonType == 1){dayname = "月曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 2){dayname = "火曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 3){dayname = "水曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 4){dayname = "木曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 5){dayname = "金曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 6){dayname = "土曜日";islandname = cemmi.StageName;
					}else if(cemmi.DailyDungeonType == 7){dayname = string.Empty;islandname = cemmi.StageName;
					}else{
						EvoDescDialog.s_isNone = true;
					}
					
					EvoDescDialog.s_monsterId = cache_FoodMons[i].monsterId;
					EvoDescDialog.s_monsterHave = cache_HaveNum[i];
					EvoDescDialog.s_rarity = _MonPram.rarity;
					EvoDescDialog.s_monsterName = _MonPram.name;
					EvoDescDialog.s_DayName = dayname;
					EvoDescDialog.s_Island = islandname;
					EvoDescDialog.s_isSealDungeon = (cemmi.DailyDungeonType == 7 ? true : false);

					EvoDescDialog.s_Dungeon = cemmi.DungeonName;

					Debug.Log("----------CACHENUM["+i+"] : "+cache_HaveNum[i]+" / "+cache_NeedNum[i]);

					// CAN_GO_ZERO when the dungeon is open and the slot is short against its
					// cumulative need, CAN_GO when open and enough, SEALED_TEMPLE for type 7 when
					// not open, NO_GO otherwise.
					if(cemmi.IsDungeonEnable)
					{
						if(cache_HaveNum[i] < cache_NeedNum[i])
						{
							EvoDescDialog.s_Type = EvoDescDialog.eDESCTYPE.CAN_GO_ZERO;
						}else
						{
							EvoDescDialog.s_Type = EvoDescDialog.eDESCTYPE.CAN_GO;
						}
					}else if(cemmi.DailyDungeonType == 7)
					{
						EvoDescDialog.s_Type = EvoDescDialog.eDESCTYPE.SEALED_TEMPLE;
					}else
					{
						EvoDescDialog.s_Type = EvoDescDialog.eDESCTYPE.NO_GO;
					}

					GUIMain.ShowCommonDialog( null, "EvoDescDialog", true );

				}
			}
			
		}
		
		ShowPost();
	}





	/// <summary>
	/// One step of a fade-and-grow: alpha drops 0.025 and scale grows 0.01 per call, and when alpha
	/// reaches 0 both reset to 1. From alpha 1 this takes about 40 calls.
	/// </summary>
	public void AnimateMonsterPicA()
	{
		if(goMonsterA != null)
		{
			
			exSprite spr = goMonsterA.GetComponent<exSprite>();
			Color c = spr.color;
			c.a -= 0.025f;
			
			Vector3 vv = spr.transform.localScale;
			vv.x += 0.01f;
			vv.y += 0.01f;
			
			if(c.a <= 0)
			{
				c.a = 1;
				vv = new Vector3(1,1,1);
			}
			spr.transform.localScale = vv;
			spr.color = c;
			
		}
		
		
	}
	
	/// <summary>
	/// Toggles the open page between the species' first and second auto skill. The species is the
	/// base for SKILL_A and SKILL_A_FINAL and the result for every other page. Labels go to the
	/// plain page for SKILL_A and SKILL_B, the first final page for SKILL_A_FINAL, and the second
	/// final page otherwise.
	/// </summary>
	public void BtnAutoSkill()
	{
		
		Debug.Log("*******"+m_eSKillPage);
		
		monsterMasterData mmd_A = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelectionAfter.monsterId );
		
		if(m_eSKillPage == eSKILLPAGE.SKILL_A || m_eSKillPage == eSKILLPAGE.SKILL_A_FINAL){
			mmd_A = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelection.monsterId );
		}else{
			mmd_A = masterDataManager.Instance.getMonsterMasterData( MonsterManager.monsterDataSelectionAfter.monsterId );
		}
		
		if(mmd_A == null)return;
		
		Debug.Log("*******In"+autoSKillIndex);
		
		int newAutoId = 0;

		// Moving to the second skill flips the toggle's x scale to -1; moving back restores 1.
		if(autoSKillIndex == 0)
		{
			autoSKillIndex = 1;
			newAutoId = mmd_A.AutoSkillId2;
			
			if(m_eSKillPage == eSKILLPAGE.SKILL_A || m_eSKillPage == eSKILLPAGE.SKILL_B)
			{
				if(S_SKILLAUTOBUTTON != null)S_SKILLAUTOBUTTON.scale = new Vector2(-1.0f,1.0f);
			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_A_FINAL)
			{
				if(S_SKILLAUTOBUTTON_FINAL != null)S_SKILLAUTOBUTTON_FINAL.scale = new Vector2(-1.0f,1.0f);
			}else
			{
				if(S_SKILLAUTOBUTTON_FINAL2 != null)S_SKILLAUTOBUTTON_FINAL2.scale = new Vector2(-1.0f,1.0f);
			}
		}else{
			autoSKillIndex = 0;
			newAutoId = mmd_A.AutoSkillId;
			
			if(m_eSKillPage == eSKILLPAGE.SKILL_A || m_eSKillPage == eSKILLPAGE.SKILL_B)
			{
				if(S_SKILLAUTOBUTTON != null)S_SKILLAUTOBUTTON.scale = new Vector2(1.0f,1.0f);
			}else
			if(m_eSKillPage == eSKILLPAGE.SKILL_A_FINAL)
			{
				if(S_SKILLAUTOBUTTON_FINAL != null)S_SKILLAUTOBUTTON_FINAL.scale = new Vector2(1.0f,1.0f);
			}else
			{
				if(S_SKILLAUTOBUTTON_FINAL2 != null)S_SKILLAUTOBUTTON_FINAL2.scale = new Vector2(1.0f,1.0f);
			}
		}
		
		Debug.Log("*******Out"+autoSKillIndex);
		Debug.Log("*******tiuna"+newAutoId);
		
		// Names and descriptions come from MonsterManager by auto skill id rather than from the
		// master record used when the page opened.
		if(m_eSKillPage == eSKILLPAGE.SKILL_A || m_eSKillPage == eSKILLPAGE.SKILL_B)
		{
			if(N_SKILLNAME2 != null)N_SKILLNAME2.text = MonsterManager.GetAutoSkillName(newAutoId);
			if(N_SKILLDESC2 != null)N_SKILLDESC2.text = MonsterManager.GetAutoSkillExplain(newAutoId, false);
		}else
		if(m_eSKillPage == eSKILLPAGE.SKILL_A_FINAL)
		{
			if(N_SKILLNAME2_FINAL != null)N_SKILLNAME2_FINAL.text = MonsterManager.GetAutoSkillName(newAutoId);
			if(N_SKILLDESC2_FINAL != null)N_SKILLDESC2_FINAL.text = MonsterManager.GetAutoSkillExplain(newAutoId, false);
		}else
		{
			if(N_SKILLNAME2_FINAL2 != null)N_SKILLNAME2_FINAL2.text = MonsterManager.GetAutoSkillName(newAutoId);
			if(N_SKILLDESC2_FINAL2 != null)N_SKILLDESC2_FINAL2.text = MonsterManager.GetAutoSkillExplain(newAutoId, false);
		}
		
	}
	
	
	
}
