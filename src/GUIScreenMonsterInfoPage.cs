/*
 * Shows a detail screen for one monster, which callers pass in through the static monsterView
 * field before the screen is shown. Awake finds the child text labels and sprites by their
 * GameObject names and caches them. ShowGUI reads master data and, when present, the player's own
 * copy of the monster. It then fills every label and places the icon, tribe and attribute sprites,
 * the rarity stars and the illustration. Buttons slide a second info panel and a puzzle-skill menu
 * in and out and swap between two auto skills. Return picks its destination from back flags that
 * other screens set beforehand, then clears them.
 */
using UnityEngine;

public class GUIScreenMonsterInfoPage : GUIScreen
{
    //-----------------------------------------------
    private enum eMonsterInfoPage
    {
        /// <summary>
        /// PAGE_0 keeps lowPanel1 moved off to x -700; PAGE_1 brings it to x 0 so it covers the
        /// first panel.
        /// </summary>
        PAGE_0 = 0, PAGE_1
    }

    //-----------------------------------------------
    public static GUIScreenMonsterInfoPage instance;

	public GameObject topPanel;
	/// <summary>
	/// Both panels must be assigned for ShowPage to do anything, but only lowPanel1 is ever moved.
	/// </summary>
	public GameObject lowPanel0 = null;
	public GameObject lowPanel1 = null;
	/// <summary>
	/// Parent of the BUT_CHANGEPAGE sprite, which Awake looks up so the button texture can be
	/// swapped on each page change.
	/// </summary>
	public GameObject changePage_Btn = null;
	/// <summary>
	/// Container whose children are destroyed and replaced with a fresh icon clone on every
	/// ShowGUI.
	/// </summary>
	public GameObject monsterIcon = null;
	/// <summary>
	/// Slots for the seven stars named RarityStar_0 to RarityStar_6; ShowGUI indexes all seven, so
	/// each must exist as a direct child of the screen.
	/// </summary>
	private GameObject[] m_pRarity= new GameObject[7];
	/// <summary>
	/// Indexed by rarity minus one, so rarity 1 maps to "Album01_rare_N" and rarity 7 maps to
	/// "Album01_rare_LR".
	/// </summary>
	private string[] rarityTexName = new string[]{
		"Album01_rare_N",
		"Album01_rare_NN",
		"Album01_rare_R",
		"Album01_rare_RR",
		"Album01_rare_SR",
		"Album01_rare_SSR",
		"Album01_rare_LR",
	};
		
	/// <summary>
	/// Reset to PAGE_0 on every ShowGUI and flipped by ButtonMonsterInfoChangePage.
	/// </summary>
	private eMonsterInfoPage m_ePageNow = eMonsterInfoPage.PAGE_0;
	
	private int m_sMonsId = 1;
	
	// モンスター情報
	public static MonsterData monsterView = null;

	private GameStringsFont text_MonsName = null;
	private GameStringsFont text_MonsId = null;
	private GameStringsFont text_Level = null;
	private GameStringsFont text_LevelMax = null;
	private GameStringsFont text_Cost = null;
	private GameStringsFont text_Exp = null;
	private GameStringsFont text_ExpNext = null;
	private GameStringsFont text_HP = null;
	private GameStringsFont text_ATK = null;
	private GameStringsFont text_REC = null;
	private GameStringsFont text_MagicPt = null;
	private GameStringsFont text_Skill0 = null;
	private GameStringsFont text_SkillDesc0 = null;
	private GameStringsFont text_SkillLevel0 = null;
	private GameStringsFont text_SkillLeader = null;
	private GameStringsFont text_SkillDescLeader = null;
	private exSprite button_SkillAuto = null;
	/// <summary>
	/// 0 means the label shows AutoSkillId and 1 means it shows AutoSkillId2; BtnAutoSKill flips
	/// between them.
	/// </summary>
	private int autoSKillIndex = 0;

	private GameStringsFont text_SkillPuzzle = null;
	private GameStringsFont text_SkillDescPuzzle = null;
	/// <summary>
	/// 0 keeps puzzleSkillMenu at local x -700 and 1 puts it at 175; ShowGUI does not reset it, so
	/// the menu keeps its position between showings.
	/// </summary>
	private int puzzleSkillPage = 0;
	private GameObject puzzleSkillMenu = null;
	private GameObject button_SkillPuzzle = null;

	private GameStringsFont text_MonsType = null;
	private GameStringsFont text_MonsDesc = null;
	private GameStringsFont text_Skill1 = null;
	private GameStringsFont text_SkillDesc1 = null;
	private GameStringsFont text_SkillCharge1 = null;

	/// <summary>
	/// Loaded in ShowGUI and read later by BtnAutoSKill, so that button only works once the screen
	/// has been shown.
	/// </summary>
	private monsterMasterData mMasterData;

	private	exSprite	sprTitle		= null;	// タイトル
    
    GameObject goRarity = null;

    exSprite spRarity = null;

    exSpriteBorderGaugeBar gageEvolutionBar = null;

    exSprite sprTribe = null;
    exSprite sprTribeHelp = null;
    GameStringsFont gsfTribe;
    
    GameObject m_MidIllust = null;

    exSprite sprChangePage = null;

	exSprite sprAttr2 = null;

	/// <summary>
	/// Set by other screens before this one opens; Return checks them in the order Kyouka, Shinka,
	/// Gacha and then clears all three.
	/// </summary>
	private bool m_bIsBackFromKyouka = false;
	private bool m_bIsBackFromShinka = false;
	private bool m_bIsBackFromGacha = false;
    
    

    //-----------------------------------------------
    protected override void Awake()
	{
        // The static instance is assigned before base.Awake so that code reached from the base
        // class can already find this screen.
        instance = this;
		base.Awake();

        // テキスト情報入手
        GameStringsFont[] texts = transform.GetComponentsInChildren<GameStringsFont>();
        // Matching is by exact object name anywhere below the screen, and a later duplicate
        // overwrites an earlier one. GetComponentsInChildren without arguments skips inactive
        // objects, so a label inactive at Awake stays null; that is why every later write is
        // null-checked.
        foreach(GameStringsFont t in texts)
        {
            if(t.name == "V_MNAME")      { text_MonsName = t;}
            if(t.name == "V_MNO")        { text_MonsId = t; }
            if(t.name == "V_LEVEL")      { text_Level = t; }
            if(t.name == "V_LEVELMAX")   { text_LevelMax = t; }
            if(t.name == "V_COST")       { text_Cost = t; }
            if(t.name == "V_EXP")        { text_Exp = t; }
            if(t.name == "V_EXPNEXT")    { text_ExpNext = t; }
            if(t.name == "V_HP")         { text_HP = t; }
            if(t.name == "V_ATTACK")     { text_ATK = t; }
            if(t.name == "V_RECOVER")    { text_REC = t; }
            if(t.name == "V_MAGICPT")    { text_MagicPt = t; }
            if(t.name == "V_SKILLNAME_0"){ text_Skill0 = t; }
            if(t.name == "V_SKILLDESC_0"){ text_SkillDesc0 = t; }
                if(t.name == "V_SKILLLEVEL_0"){ text_SkillLevel0 = t; }
            if (t.name == "V_SKILLNAME_AUTO") { text_SkillLeader = t; }
            if (t.name == "V_SKILLDESC_AUTO") { text_SkillDescLeader = t; }
            if (t.name == "V_SKILLNAME_PUZZLE") { text_SkillPuzzle = t; }
            if (t.name == "V_SKILLDESC_PUZZLE") { text_SkillDescPuzzle = t; }
            if(t.name == "V_MTYPE")      { text_MonsType = t; }
            if(t.name == "V_MDESC")      { text_MonsDesc = t; }
            if(t.name == "V_SKILLNAME_1"){ text_Skill1 = t; }
            if(t.name == "V_SKILLDESC_1"){ text_SkillDesc1 = t; }
            if(t.name == "V_SKILLCHARGE_1"){ text_SkillCharge1 = t; }
        }


		// Iterating a Transform visits only direct children, so stars, icons, title and buttons
		// must sit directly under the screen. The tribe sprites are searched one level deeper,
		// under topPanel and LowMenu_1.
		foreach (Transform t in transform)
		{
            if(t.name == "RarityStar_0"){ m_pRarity[0] = t.gameObject; }
            if(t.name == "RarityStar_1"){ m_pRarity[1] = t.gameObject; }
            if(t.name == "RarityStar_2"){ m_pRarity[2] = t.gameObject; }
            if(t.name == "RarityStar_3"){ m_pRarity[3] = t.gameObject; }
            if(t.name == "RarityStar_4"){ m_pRarity[4] = t.gameObject; }
            if(t.name == "RarityStar_5"){ m_pRarity[5] = t.gameObject; }
            if(t.name == "RarityStar_6"){ m_pRarity[6] = t.gameObject; }
            if(t.name == "RarityIcon") {
                
                goRarity = t.gameObject;
                if( goRarity != null )
                {
                    spRarity = goRarity.GetComponent<exSprite>();
                }
            }
            if(t.name == "AttributeICON_0"){
				if(t.gameObject != null){
					sprAttr2 = t.gameObject.GetComponent<exSprite>();	
				}
			}
            if( t.name == "MidIllust" )
            {
                m_MidIllust = t.gameObject;
            }
			if(t.name == "SPR_TITLE"){
				if(t.gameObject != null){
					sprTitle = t.gameObject.GetComponent<exSprite>();	
				}
			}
            // The child is found by name here, not through the topPanel inspector field.
            if( t.name == "topPanel" )
            {
                foreach(Transform t2 in t )
                {
                    if( t2.name == "SPR_TRIBE" )
                    {
                        sprTribe = t2.gameObject.GetComponent<exSprite>();
                    }
                    if( t2.name == "SPRF_TRIBE" )
                    {
                        gsfTribe = t2.gameObject.GetComponent<GameStringsFont>();
                    }
                }
            }
            if( t.name == "LowMenu_1" ) {
                foreach(Transform t2 in t) {
                    if( t2.name == "SPR_TRIBE") {
                        sprTribeHelp = t2.gameObject.GetComponent<exSprite>();
                    }
                }
            }
            if( t.name == "S_SKILLBUTTON_AUTO" ) {
                button_SkillAuto = t.gameObject.GetComponent<exSprite>();
            }
            if (t.name == "PuzzleSkillMenu") {
                puzzleSkillMenu = t.gameObject;
            }
            if (t.name == "BtnPuzzleSkill") {
                button_SkillPuzzle = t.gameObject;
            }
		}

        if( lowPanel1 != null )
        {
            foreach(Transform t in lowPanel1.transform)
            {
            }
        }

        // The page button sprite is looked up one level below changePage_Btn; if it is missing,
        // page changes still work but play no sound and swap no texture.
        if( changePage_Btn != null )
        {
            foreach(Transform t in changePage_Btn.transform)
            {
                if(t.name == "BUT_CHANGEPAGE")
                {
                    sprChangePage = t.gameObject.GetComponent<exSprite>();
                    
                }
            }
        }

	}




	public void OnDestroy()
	{
		// Clearing the static reference stops other screens from reaching a destroyed component.
		base.OnDestroy ();

		instance = null;
	}

	//-----------------------------------------------
	public override void ShowGUI()
	{
		base.ShowGUI();

		// monsterView must be set before this call, and the master data lookup must succeed,
		// because mMasterData.Tribe is read below without a check.
		mMasterData = masterDataManager.Instance.getMonsterMasterData(monsterView.monsterId);

		// The screen always opens on the first page, whatever page was showing when it was last
		// hidden.
		m_ePageNow = eMonsterInfoPage.PAGE_0;
		ShowPage(m_ePageNow);

		string tribeTex = string.Empty;
		// Maps the tribe id to a tag sprite. TRIBE_ENHANCE and TRIBE_SKILL share the kyoka
		// texture, and TRIBE_NONE or any unknown id gives an empty name.
		switch(mMasterData.Tribe){
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_NONE : 		tribeTex = string.Empty; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_GOD : 				tribeTex = "CommonUI01_zokusei_god"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_DEVIL : 			tribeTex = "CommonUI01_zokusei_evel"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_HUMAN : 			tribeTex = "CommonUI01_zokusei_human"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_BEAST : 			tribeTex = "CommonUI01_zokusei_beast"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_IMMORTALITY :		tribeTex = "CommonUI01_zokusei_undead"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_DRAGON : 			tribeTex = "CommonUI01_zokusei_dragon"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_NATURE : 			tribeTex = "CommonUI01_zokusei_shizen"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION : 		tribeTex = "CommonUI01_zokusei_shinka"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE : 			tribeTex = "CommonUI01_zokusei_kyoka"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE : 				tribeTex = "CommonUI01_zokusei_sozai"; break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL : 			tribeTex = "CommonUI01_zokusei_kyoka"; break;
            case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT:
                tribeTex = "CommonUI01_zokusei_LimitBreak"; break;
            default:
                tribeTex = string.Empty; break;
		}
		// With no texture, both tribe sprites are cleared, but gsfTribe keeps whatever text it had
		// before; otherwise the label is taken from monsterTribeName, indexed by tribe.
		if(tribeTex != string.Empty)
		{
			Ex2DUtil.ChangeSpriteExSprite(sprTribe, tribeTex);
			Ex2DUtil.ChangeSpriteExSprite(sprTribeHelp, tribeTex);
			gsfTribe.text = masterDataManager.Instance.monsterTribeName[mMasterData.Tribe];
		}
		else
		{
			sprTribe.Clear ();
			sprTribeHelp.Clear ();
		}

		// タイトル
		if(sprTitle != null){
			string tex_mons_info = string.Empty;
			// The title texture depends on whether the album screen is listing the player's own
			// monsters.
			if(GUIScreenMonsterAlbum4.IsMine){
				tex_mons_info = "Album01_txt_mymons_detail";
			}else{
				tex_mons_info = "Album01_txt_mons_detail";
			}
			Ex2DUtil.ChangeSpriteExSprite(sprTitle, tex_mons_info);
		}

		// 自モンスター情報を持っていない場合、リソースロード
		bool sFlag = false;
		// If no icon prefab exists yet, one is created and monsterView is replaced by the returned
		// data. sFlag records this so the created prefab can be deactivated at the end.
		if(monsterView.MonsterPrefab == null) {
			monsterView = MonsterManager.CreateMonsterIcon(monsterView, transform, false, true, true);
			sFlag = true;
		}

		// モンスター情報を設定
		if(monsterView != null
		   && monsterView.uniqueID > 0
		   && monsterView.MonsterPrefab != null )
		{
			// MonsterIcon
			if(monsterIcon != null)
			{
				// The old icon is removed before cloning the new one. Destroy takes effect at the
				// end of the frame, so both briefly coexist.
				foreach (Transform child in monsterIcon.transform)
				{
					Destroy(child.gameObject);
				}
				// The clone sits at z -5 under monsterIcon, with its collider off so it ignores
				// taps. It is shrunk to 0.85 when a title sprite is present, and its tint is reset
				// to white.
				mobjIcon = Instantiate(monsterView.MonsterPrefab) as GameObject;
				mobjIcon.transform.parent = monsterIcon.transform;
			    mobjIcon.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
				mobjIcon.collider.enabled = false;
				mobjIcon.SetActive (true);
				if(sprTitle != null){
					mobjIcon.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
				}
				exSprite sprIcon = mobjIcon.GetComponent<exSprite>();
				sprIcon.color = Color.white;
			}

			MonsterParameter param = MonsterManager.GetMonsterParamByMID(monsterView.monsterId);
			int exp   = monsterView.exp;

			int nLvExp   = MonsterManager.GetLvExp(monsterView.monsterId, monsterView.level);

			// PAGE-0
			if(text_MonsName != null) { text_MonsName.text     = param.name; }
			if(text_MonsId != null) {   text_MonsId.text       = param.monsterCollectionId.ToString(); }
			if(text_Level != null) {    text_Level.text        = monsterView.level.ToString(); }
			// A null result means the monster is not in the player's box. Max level and skills
			// then come from master data; otherwise the owned copy's max level, next-level exp and
			// skill ids are used.
			userMonsterData userMonster = MonsterManager.GetUserMonsterDataByUnique(monsterView.uniqueID);
            if (userMonster == null) {
                if (text_LevelMax != null){ text_LevelMax.text = mMasterData.MaxLevel.ToString(); }
                if (text_ExpNext != null) {
                    text_ExpNext.text = string.Empty;
                }
                if (text_SkillLevel0 != null) {
                    text_SkillLevel0.text = string.Empty;
                }
                if (text_Skill0 != null) {
                    text_Skill0.text = MonsterManager.GetActionSkillName(mMasterData.ActionSkillId);
                }
                if (text_SkillDesc0 != null) {
                    text_SkillDesc0.text = MonsterManager.GetActionSkillExplain(mMasterData.ActionSkillId, false);
                }

                if (text_SkillLeader != null) {
                    text_SkillLeader.text = MonsterManager.GetAutoSkillName(mMasterData.AutoSkillId);
                }
                if (text_SkillDescLeader != null) {
                    text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(mMasterData.AutoSkillId, false);
                }
                // The auto-skill toggle starts on the first skill in normal orientation, and it is
                // shown only when AutoSkillId2 resolves to master data.
                if (button_SkillAuto != null) {
                    autoSKillIndex = 0;
                    button_SkillAuto.scale = new Vector2(1.0f, 1.0f);
                    if (masterDataManager.Instance.getAutoSkillMasterData(mMasterData.AutoSkillId2) != null) {
                        button_SkillAuto.gameObject.SetActive(true);
                    } else {
                        button_SkillAuto.gameObject.SetActive(false);
                    }
                }

                if (text_Skill1 != null) {
                    text_Skill1.text = MonsterManager.GetSkillName(mMasterData.ActionSkillId);
                }
                if (text_SkillDesc1 != null) {
                    text_SkillDesc1.text = MonsterManager.GetSkillExplain(mMasterData.ActionSkillId);
                }

			if (text_SkillPuzzle != null) {
				text_SkillPuzzle.text = MonsterManager.GetPuzzleSkillName(mMasterData.PuzzleSkillId);
			}
			if (text_SkillDescPuzzle != null) {
				text_SkillDescPuzzle.text = MonsterManager.GetPuzzleSkillExplain(mMasterData.PuzzleSkillId, false);
			}
			// The puzzle skill button is shown only when PuzzleSkillId resolves to master data.
			if (button_SkillPuzzle != null) {
				if (masterDataManager.Instance.getPuzzleSkillMasterData(mMasterData.PuzzleSkillId) != null) {
					button_SkillPuzzle.SetActive(true);
				} else { 
					button_SkillPuzzle.SetActive(false);
				}
			}
            } else {
                if (text_LevelMax != null){ text_LevelMax.text = userMonster.LevelMax.ToString(); }
                if (text_ExpNext != null) { text_ExpNext.text = userMonster.ExpForNextLevel.ToString(); }
                if (text_SkillLevel0 != null) {
                    // A skill id of 0 means the monster has no action skill, so no "Lv.N" text is
                    // shown.
                    if (userMonster.ActionSkillId != 0) {
                        text_SkillLevel0.text = "Lv."+userMonster.ActionSkillLevel.ToString();
                    } else {
                        text_SkillLevel0.text = string.Empty;
                    }
                }
                if (text_Skill0 != null) { text_Skill0.text = MonsterManager.GetActionSkillName(userMonster.ActionSkillId); }
                if (text_SkillDesc0 != null) { text_SkillDesc0.text = MonsterManager.GetActionSkillExplain(userMonster.ActionSkillId, false); }

                if (text_SkillLeader != null) { text_SkillLeader.text = MonsterManager.GetAutoSkillName(userMonster.AutoSkillId); }
                if (text_SkillDescLeader != null) { text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(userMonster.AutoSkillId, false); }

                if (text_Skill1 != null) { text_Skill1.text = MonsterManager.GetSkillName(userMonster.ActionSkillId); }
                if (text_SkillDesc1 != null) { text_SkillDesc1.text = MonsterManager.GetSkillExplain(userMonster.ActionSkillId); }
            }
			// Cost and current exp are filled the same way whether or not the monster is owned.
			if(text_Cost != null)      { text_Cost.text        = param.cost.ToString(); }
			if(text_Exp != null)       { text_Exp.text         = monsterView.exp.ToString(); }


			// PAGE-1
			if(text_HP != null)        { text_HP.text          = MonsterManager.GetHPBy( monsterView.monsterId, monsterView.level ).ToString(); }
			if(text_ATK != null)       { text_ATK.text         = MonsterManager.GetAttackBy( monsterView.monsterId, monsterView.level ).ToString(); }
			if(text_REC != null)       { text_REC.text         = MonsterManager.GetMPBy( monsterView.monsterId, monsterView.level ).ToString(); }
			if(text_MagicPt != null)   { text_MagicPt.text     = MonsterManager.GetMPBy( monsterView.monsterId, monsterView.level ).ToString(); }
			if(text_MonsType != null)  { text_MonsType.text    = masterDataManager.Instance.monsterTribeName[param.race];  }
			if(text_MonsDesc != null)  { text_MonsDesc.text    = param.monsterExplain; }

			if(text_SkillCharge1 != null){ text_SkillCharge1.text = "チャージ40"; }


			// Attr
            if (param.attr > 0 && param.attr < 7) {
                string attrname = "CommonUI01_att_tag_fire";
                switch (param.attr) {
                case 1:  attrname = "CommonUI01_att_tag_fire"; break;
                case 2:  attrname = "CommonUI01_att_tag_water"; break;
                case 3:  attrname = "CommonUI01_att_tag_thunder"; break;
                case 4:  attrname = "CommonUI01_att_tag_light"; break;
                case 5:  attrname = "CommonUI01_att_tag_darkness"; break;
                case 6:  attrname = "CommonUI01_att_tag_neutral"; break;
                }
			if(sprAttr2 != null){
				Ex2DUtil.ChangeSpriteExSprite(sprAttr2, attrname);
			}
            }

            // Stars start at x -230 with a 42 spacing and are shifted right by the rarity sprite
            // width minus 32. For example, width 96 gives a shift of 64, so rarity 3 puts stars at
            // -166, -124 and -82. Stars at index rarity and above are hidden.
            float offsetStar = 0;
            float rarOffsetLarge = 0;
            if( spRarity != null )
            {
                rarOffsetLarge = 32.0f;

                // Rarity 1 selects index 0; the value must be 1 to 7 to stay inside the seven
                // texture names.
                string texname = rarityTexName[param.rarity-1];
                Ex2DUtil.ChangeSpriteExSprite( spRarity, texname );

                offsetStar = (float)(spRarity.width - rarOffsetLarge);
            }

			for (int i = 0; i < 7; i++) {
				if (i < param.rarity) {
	                m_pRarity[i].SetActive(true);
	                Vector3 rpos = m_pRarity[i].transform.localPosition;
	                rpos.x = -230.0f + 42.0f * i;
	                rpos.x += offsetStar;
	                m_pRarity[i].transform.localPosition = rpos;
	            } else {
	                m_pRarity[i].SetActive(false);
				}
			}
		}

        // The illustration texture is loaded into the renderer material for this monster id and
        // scaled to 0.9.
        if( m_MidIllust != null )
        {
            // ２次絵
			MonsterManager.SetMonsterTexture(m_MidIllust.renderer.material, monsterView.monsterId);
            m_MidIllust.transform.localScale    = new Vector3(0.9f, 0.9f, 1.0f);
        }

    // The illustration sprite then gets its offset and a uniform scale from the album entry in the
    // monster scale master data.
    if( m_MidIllust != null ) {
        Debug.Log("--[ILLUSTRATION OFFSET] IMPLEMENTED!!!");
        exSprite spr = m_MidIllust.GetComponent<exSprite>();
        monsterScaleMasterData.TYPE stype = monsterScaleMasterData.TYPE.ALBUM;
        int mId = monsterView.monsterId;
        if(spr != null) {
            float sox = 0.0f;
            float soy = 0.0f;
            float sscale = 1.0f;
            masterDataManager.Instance.GetMonsterScaleForScreen(mId, stype, out sox, out soy, out sscale);

            Vector2 offset = new Vector2();
            offset.x = sox; offset.y = soy;
            spr.offset = offset;

            Vector2 scale = new Vector2(sscale, sscale);
            spr.scale = scale;
           }
        }

		// mobjIcon holds the icon cloned in this or an earlier ShowGUI. Its list overlays are
		// hidden and its data cleared, so only the picture shows.
		GUIListPartMonster listPartMonster = mobjIcon.GetComponent<GUIListPartMonster>();
		if(listPartMonster != null){
			listPartMonster.AllHideInfo();
			listPartMonster.ClearMonsterData();
		}
		// Only a prefab created by this call is deactivated; a prefab that already existed keeps
		// its state.
		if(sFlag){ 
			monsterView.MonsterPrefab.SetActive(false); 
		}
	}

	public override void HideGUI ()
	{
		base.HideGUI();
	}

	//-----------------------------------------------
	// [ボタン] PAGE Change
	public void ButtonMonsterInfoChangePage(GUICollider _push)
	{
		// Only the collider named BUT_CHANGEPAGE triggers a page change; pushes from any other
		// collider are ignored.
		if( _push.name == "BUT_CHANGEPAGE" )
		{
			// Opening page 1 shows the close texture and plays the OK sound; returning to page 0
			// shows the description texture and plays the cancel sound.
			if( m_ePageNow == eMonsterInfoPage.PAGE_0 )
			{
				m_ePageNow = eMonsterInfoPage.PAGE_1;

                if( sprChangePage != null )
                {
                    Ex2DUtil.ChangeSpriteExSprite( sprChangePage, "CommonUI01_btn_close4");
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, 
                                                     false, false, GameSoundManager._COMPONENT_SE._COMPONENT_SE_03 );
                }
			}
			else
			{
				m_ePageNow = eMonsterInfoPage.PAGE_0;

                if( sprChangePage != null )
                {
                    Ex2DUtil.ChangeSpriteExSprite( sprChangePage, "CommonUI01_btn_description" );
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, 
                                                     false, false, GameSoundManager._COMPONENT_SE._COMPONENT_SE_03 );
                }
			}
			ShowPage(m_ePageNow);
		}
	}

	//-----------------------------------------------
	// 情報表示切り替え
	private void ShowPage(eMonsterInfoPage ePage)
	{
        // Moves lowPanel1 in world position, not local: x -700 hides it, and x 0 lays it over
        // lowPanel0. If either panel is unassigned, a log line is written and nothing moves.
        if( lowPanel0 != null && lowPanel1 != null )
        {
            Vector3 vct;
            if( ePage == eMonsterInfoPage.PAGE_0 )
            {
                // 表示切り替え
                vct = lowPanel1.transform.position;
                vct.x = -700.0f;
                lowPanel1.transform.position = vct;
            }
            else
            {
                // 表示切り替え
                vct = lowPanel1.transform.position;
                vct.x = 0.0f;
                lowPanel1.transform.position = vct;
            }
        }
        else 
        {
            Debug.Log("--[TORTADOR] GUIScreenMonsterInfoPage::panel is null!! ");
        }
	}

	//-----------------------------------------------
	// [ボタン]戻る
	public void ReturnButton()
	{
		Return ();
	}

	public void Return()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, 
		                                 false, false, GameSoundManager._COMPONENT_SE._COMPONENT_SE_03 );

        // After enhancement, UIMonsterTop is disposed before it is requested, so it is rebuilt
        // with fresh data. After evolution it is only requested again, after gacha the gacha
        // screen is requested, and otherwise the previous screen is restored.
        if( IsBackFromKyouka() == true ) {
            GUIMain.DisposeScreen("UIMonsterTop");
            GUIMain.ReqScreen("UIMonsterTop", true);
        } else if( IsBackFromShinka() == true ) {
			GUIMain.ReqScreen("UIMonsterTop", true);
		} else if( IsBackFromGacha() == true ) {
			GUIMain.ReqScreenGacha(false);
		} else {
		    GUIMain.BackScreen(true);
		}


        // Clearing the flags after navigating means the next opening falls back to BackScreen
        // unless a caller sets a flag again.
        ResetBackFlag();
	}

	private void ResetBackFlag()
	{
		m_bIsBackFromKyouka = false;
		m_bIsBackFromShinka = false;
		m_bIsBackFromGacha  = false;
	}
	public void SetBackFromKyouka( bool bON )
	{
		m_bIsBackFromKyouka = bON;
	}
	public bool IsBackFromKyouka()
	{
		return m_bIsBackFromKyouka;
	}
	public void SetBackFromShinka( bool bON )
	{
		m_bIsBackFromShinka = bON;
	}
	public bool IsBackFromShinka()
	{
		return m_bIsBackFromShinka;
	}

	public void SetBackFromGacha( bool bON )
	{
		m_bIsBackFromGacha = bON;
	}
	public bool IsBackFromGacha()
	{
		return m_bIsBackFromGacha;
	}

	//-----------------------------------------------
    GameObject mobjIcon;

    /// <summary>
    /// Swaps the leader-skill text between the master AutoSkillId and AutoSkillId2, even when
    /// ShowGUI filled it from the owned monster. The button is mirrored with x scale -1 to show the
    /// second skill is active.
    /// </summary>
    public void BtnAutoSKill() {
        if (autoSKillIndex == 0) {
            autoSKillIndex = 1;

            if (text_SkillLeader != null) {
                text_SkillLeader.text = MonsterManager.GetAutoSkillName(mMasterData.AutoSkillId2);
            }
            if (text_SkillDescLeader != null) {
                text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(mMasterData.AutoSkillId2, false);
            }

            if (button_SkillAuto != null) {
                button_SkillAuto.scale = new Vector2(-1.0f, 1.0f);
            }
        } else {
            autoSKillIndex = 0;

            if (text_SkillLeader != null) {
                text_SkillLeader.text = MonsterManager.GetAutoSkillName(mMasterData.AutoSkillId);
            }
            if (text_SkillDescLeader != null) {
                text_SkillDescLeader.text = MonsterManager.GetAutoSkillExplain(mMasterData.AutoSkillId, false);
            }

            if (button_SkillAuto != null) {
                button_SkillAuto.scale = new Vector2(1.0f, 1.0f);
            }
        }
    }

	/// <summary>
	/// puzzleSkillMenu must have been found in Awake. Each press toggles its local x between -700,
	/// off-screen, and 175, visible.
	/// </summary>
	public void BtnPuzzleSkill() {
		if (puzzleSkillPage == 0) {
			puzzleSkillPage = 1;
			Vector3 p = puzzleSkillMenu.transform.localPosition;
			p.x = 175.0f;
			puzzleSkillMenu.transform.localPosition = p;
		} else {
			puzzleSkillPage = 0;
			Vector3 p = puzzleSkillMenu.transform.localPosition;
			p.x = -700.0f;
			puzzleSkillMenu.transform.localPosition = p;
		}
	}
}
