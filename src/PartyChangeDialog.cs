/*
 * Shows two monsters side by side before a party swap and then performs the swap. Callers set the
 * static pDataBefore, pDataAfter and act_ChangeParty before Show. Show fills both status panels
 * from MonsterManager and master data. ProcessSkill fills the shared skill page for whichever side
 * m_eSkillType selects, and ProcessFX makes changed After values blink. ButtonChangeParty runs
 * act_ChangeParty at once, except for colosseum parties, where the would-be roster first goes
 * through a check view. OnDestroy clears all three statics so a later dialog cannot reuse them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyChangeDialog : CommonDialog {

    /// <summary>
    /// Monster now in the party slot, which must be set before Show. ButtonChangeParty compares it
    /// with == against each entry of the current party.
    /// </summary>
    public static MonsterData pDataBefore = null;
    /// <summary>
    /// Monster that replaces pDataBefore. It fills the StatusAfter panel and takes pDataBefore's
    /// place in the roster that is checked.
    /// </summary>
    public static MonsterData pDataAfter = null;
    /// <summary>
    /// Callback that performs the actual change. _ButtonChangeParty runs it once after the dialog
    /// closes and then sets it to null.
    /// </summary>
    public static System.Action act_ChangeParty = null;

	/// <summary>
	/// Selects which monster's skills the shared SkillPage shows, matching the Before and After
	/// panels.
	/// </summary>
	private enum eSKILLTYPE{ BEFORE = 0, AFTER = 1, };

	/// <summary>
	/// Labels of the StatusBefore panel, captured in InitChild. Any of them may stay null, and Show
	/// skips the null ones.
	/// </summary>
	private	GameStringsFont	V_MONSTERNAME	= null;
	private	GameStringsFont	V_HP			= null;
	private	GameStringsFont	V_ATTACK		= null;
	private	GameStringsFont	V_MP			= null;
	private	GameStringsFont	V_COST			= null;
	private	GameStringsFont	V_LEVEL			= null;
	private	GameStringsFont	V_TRIBE			= null;
	private	GameStringsFont	V_RARITY		= null;

	/// <summary>
	/// Ten tribe icons, Tribe_0 to Tribe_9; SetTribe shows at most one of them.
	/// </summary>
	private	GameObject[]	pTribe			= new GameObject[10];
	private GameObject pMonsterIcon			= null;
	private GameObject pButSkill			= null;
	private GameObject pButSkillOff			= null;
	private GameObject pTriangle			= null;

	/// <summary>
	/// The same set of controls for the StatusAfter panel.
	/// </summary>
	private	GameStringsFont	V_MONSTERNAME_2	= null;
	private	GameStringsFont	V_HP_2			= null;
	private	GameStringsFont	V_ATTACK_2		= null;
	private	GameStringsFont	V_MP_2			= null;
	private	GameStringsFont	V_COST_2		= null;
	private	GameStringsFont	V_LEVEL_2		= null;
	private	GameStringsFont	V_TRIBE_2		= null;
	private	GameStringsFont	V_RARITY_2		= null;

	private	GameObject[]	pTribe_2		= new GameObject[10];
	private GameObject pMonsterIcon_2		= null;
	private GameObject pButSkill_2			= null;
	private GameObject pButSkillOff_2		= null;
	private GameObject pTriangle_2			= null;

	/// <summary>
	/// Skill page labels shared by both sides. The labels ending in 2 hold the auto skill; the
	/// others hold the action skill and its level.
	/// </summary>
	private	GameStringsFont	N_SKILLDESC		= null;
	private	GameStringsFont	N_SKILLDESC2	= null;
	private	GameStringsFont	N_SKILLLEVEL	= null;
	private	GameStringsFont	N_SKILLNAME		= null;
	private	GameStringsFont	N_SKILLNAME2	= null;
	
	/// <summary>
	/// Starts on AFTER, so the first Show lists the incoming monster's skills.
	/// </summary>
	private PartyChangeDialog.eSKILLTYPE m_eSkillType = PartyChangeDialog.eSKILLTYPE.AFTER;

	/// <summary>
	/// Colosseum party check view while it is open; both of its buttons reset this to null.
	/// </summary>
	private	GameObject	m_PartyCheckObj		= null;

	private List<MonsterData> m_MonsterDataList;

	public List<MonsterData> MonsterDataList
	{
		get{
			return this.m_MonsterDataList;
		}
		set{
			this.m_MonsterDataList = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Hides the base OnDestroy with new and calls it first. It then clears the statics, so the
	/// next dialog must be given fresh data and an old callback cannot fire.
	/// </summary>
	private new void OnDestroy()
	{
		base.OnDestroy();

		PartyChangeDialog.pDataBefore = null;
		PartyChangeDialog.pDataAfter  = null;
		PartyChangeDialog.act_ChangeParty = null;
	}
	
	/// <summary>
	/// Matches the child Transform only against the three panel names below. Inside a matched
	/// panel, every named child, and Tribe_0 to Tribe_9, must exist: FindChild returns null for a
	/// missing child, and the chained call would then throw.
	/// </summary>
	protected override void InitChild(Transform tran)
    {
		base.InitChild(tran);
		
		if (tran.name == "StatusBefore") {
			V_MONSTERNAME		= tran.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
			V_HP				= tran.FindChild("V_HP").GetComponent<GameStringsFont>();
			V_ATTACK			= tran.FindChild("V_ATTACK").GetComponent<GameStringsFont>();
			V_MP				= tran.FindChild("V_MP").GetComponent<GameStringsFont>();
			V_COST				= tran.FindChild("V_COST").GetComponent<GameStringsFont>();
			V_LEVEL				= tran.FindChild("V_LEVEL").GetComponent<GameStringsFont>();
			V_TRIBE				= tran.FindChild("V_TRIBE").GetComponent<GameStringsFont>();
			V_RARITY			= tran.FindChild("V_RARITY").GetComponent<GameStringsFont>();

			pMonsterIcon		= tran.FindChild("MonsterIcon").gameObject;

			for( int i = 0; i < 10; ++i ) {
				pTribe[i]		= tran.FindChild("Tribe_"+i).gameObject;
			}

			pTriangle			= tran.FindChild("Triangle").gameObject;
			pButSkill			= tran.FindChild("But_Skill").gameObject;
			pButSkillOff		= tran.FindChild("But_SkillOff").gameObject;
		}
		if (tran.name == "StatusAfter") {
			V_MONSTERNAME_2		= tran.FindChild("V_MONSTERNAME").GetComponent<GameStringsFont>();
			V_HP_2				= tran.FindChild("V_HP").GetComponent<GameStringsFont>();
			V_ATTACK_2			= tran.FindChild("V_ATTACK").GetComponent<GameStringsFont>();
			V_MP_2				= tran.FindChild("V_MP").GetComponent<GameStringsFont>();
			V_COST_2			= tran.FindChild("V_COST").GetComponent<GameStringsFont>();
			V_LEVEL_2			= tran.FindChild("V_LEVEL").GetComponent<GameStringsFont>();
			V_TRIBE_2			= tran.FindChild("V_TRIBE").GetComponent<GameStringsFont>();
			V_RARITY_2			= tran.FindChild("V_RARITY").GetComponent<GameStringsFont>();
			
			pMonsterIcon_2		= tran.FindChild("MonsterIcon").gameObject;
			
			for( int i = 0; i < 10; ++i ) {
				pTribe_2[i]		= tran.FindChild("Tribe_"+i).gameObject;
			}

			pTriangle_2			= tran.FindChild("Triangle").gameObject;
			pButSkill_2			= tran.FindChild("But_Skill").gameObject;
			pButSkillOff_2		= tran.FindChild("But_SkillOff").gameObject;
		}
		if (tran.name == "SkillPage") {
			N_SKILLDESC			= tran.FindChild("N_SKILLDESC").GetComponent<GameStringsFont>();
			N_SKILLDESC2		= tran.FindChild("N_SKILLDESC2").GetComponent<GameStringsFont>();
			N_SKILLLEVEL		= tran.FindChild("N_SKILLLEVEL").GetComponent<GameStringsFont>();
			N_SKILLNAME			= tran.FindChild("N_SKILLNAME").GetComponent<GameStringsFont>();
			N_SKILLNAME2		= tran.FindChild("N_SKILLNAME2").GetComponent<GameStringsFont>();
		}
    }

	/// <summary>
	/// Fills both panels, the skill page and the blink effects. If either static monster is unset,
	/// the base dialog is still shown but left unfilled.
	/// </summary>
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
		base.Show(f, sizeX, sizeY, aT);
		
		if (pDataBefore == null || pDataAfter == null) {
			Debug.Log("--[TORTADOR] PartyChangeDialog:: Data Before & After is Null!!");
			return;
		}
		
		// Before
		MonsterParameter mParam = MonsterManager.GetMonsterParamByMID(pDataBefore.monsterId);
		// mParam is used without a null check, so the Before monster id must exist in the monster
		// parameters.
		if (pMonsterIcon != null) {
            MonsterManager.SetMonsterIconTexture(pMonsterIcon.renderer.material, pDataBefore.monsterId);
		}
		// The tribe icon and the tribe name are both chosen by mParam.race. For race 3, Tribe_2 is
		// shown and monsterTribeName[3] becomes the label.
		SetTribe(pTribe, mParam.race);
		
		if (V_MONSTERNAME != null) {
			V_MONSTERNAME.text		= mParam.name;
		}
		if (V_HP != null) {
			// HP, attack and MP are computed from the id and the level, so a change of level alone
			// changes these values.
			V_HP.text				= MonsterManager.GetHPBy(pDataBefore.monsterId, pDataBefore.level).ToString();
		}
		if (V_ATTACK != null) {
			V_ATTACK.text			= MonsterManager.GetAttackBy(pDataBefore.monsterId, pDataBefore.level).ToString();
		}
		if (V_MP != null) {
			V_MP.text				= MonsterManager.GetMPBy(pDataBefore.monsterId, pDataBefore.level).ToString();
		}
		if (V_COST != null) {
			V_COST.text				= mParam.cost.ToString();
		}
		if (V_LEVEL != null) {
			V_LEVEL.text			= pDataBefore.level.ToString();
		}
		if (V_TRIBE != null) {
			V_TRIBE.text			= masterDataManager.Instance.monsterTribeName[mParam.race];
		}
		if (V_RARITY != null) {
			V_RARITY.text			= mParam.rarity.ToString();
		}
		
		
		// After
		MonsterParameter mParam2 = MonsterManager.GetMonsterParamByMID(pDataAfter.monsterId);
		if (pMonsterIcon_2 != null) {
            MonsterManager.SetMonsterIconTexture(pMonsterIcon_2.renderer.material, pDataAfter.monsterId);
		}
		// The After side repeats the Before steps, using pDataAfter and the _2 controls.
		SetTribe(pTribe_2, mParam2.race);
		
		if (V_MONSTERNAME_2 != null) {
			V_MONSTERNAME_2.text		= mParam2.name;
		}
		if (V_HP_2 != null) {
			V_HP_2.text				= MonsterManager.GetHPBy(pDataAfter.monsterId, pDataAfter.level).ToString();
		}
		if (V_ATTACK_2 != null) {
			V_ATTACK_2.text			= MonsterManager.GetAttackBy(pDataAfter.monsterId, pDataAfter.level).ToString();
		}
		if (V_MP_2 != null) {
			V_MP_2.text				= MonsterManager.GetMPBy(pDataAfter.monsterId, pDataAfter.level).ToString();
		}
		if (V_COST_2 != null) {
			V_COST_2.text				= mParam2.cost.ToString();
		}
		if (V_LEVEL_2 != null) {
			V_LEVEL_2.text			= pDataAfter.level.ToString();
		}
		if (V_TRIBE_2 != null) {
			V_TRIBE_2.text			= masterDataManager.Instance.monsterTribeName[mParam2.race];
		}
		if (V_RARITY_2 != null) {
			V_RARITY_2.text			= mParam2.rarity.ToString();
		}
		
		// Uses the current m_eSkillType, which is AFTER unless a skill button changed it.
		ProcessSkill();
		
		// Parameters are fetched again by id for the blink comparison. Only the After labels
		// blink, and each call passes the Before value first and the After value second.
		MonsterParameter mParamPrev = MonsterManager.GetMonsterParamByMID(pDataBefore.monsterId);
		MonsterParameter mParamCurr = MonsterManager.GetMonsterParamByMID(pDataAfter.monsterId);
		GUIStringFont_Blink fBlink = null;
		if( V_HP_2 != null ) {
			fBlink = V_HP_2.GetComponent<GUIStringFont_Blink>();
			this.ProcessFX(fBlink, MonsterManager.GetHPBy(pDataBefore.monsterId, pDataBefore.level), MonsterManager.GetHPBy(pDataAfter.monsterId, pDataAfter.level));
		}
		if( V_ATTACK_2 != null ) {
			fBlink = V_ATTACK_2.GetComponent<GUIStringFont_Blink>();
			this.ProcessFX(fBlink, MonsterManager.GetAttackBy(pDataBefore.monsterId, pDataBefore.level), MonsterManager.GetAttackBy(pDataAfter.monsterId, pDataAfter.level));
		}
		if( V_MP_2 != null ) {
			fBlink = V_MP_2.GetComponent<GUIStringFont_Blink>();
			this.ProcessFX(fBlink, MonsterManager.GetMPBy(pDataBefore.monsterId, pDataBefore.level), MonsterManager.GetMPBy(pDataAfter.monsterId, pDataAfter.level));
		}
		if( V_COST_2 != null ) {
			fBlink = V_COST_2.GetComponent<GUIStringFont_Blink>();
			// Example: a cost of 12 before and 15 after makes V_COST_2 blink in the rise colour;
			// equal costs stop its blink.
			this.ProcessFX(fBlink, mParamPrev.cost, mParamCurr.cost);
		}
		if( V_LEVEL_2 != null ) {
			fBlink = V_LEVEL_2.GetComponent<GUIStringFont_Blink>();
			this.ProcessFX(fBlink, pDataBefore.level, pDataAfter.level);
		}
		if( V_RARITY_2 != null ) {
			fBlink = V_RARITY_2.GetComponent<GUIStringFont_Blink>();
			this.ProcessFX(fBlink, mParamPrev.rarity, mParamCurr.rarity);
		}
    }

	protected override void Update()
    {
        base.Update();
    }

	/// <summary>
	/// Fills the shared skill page for the side in m_eSkillType and toggles the buttons and
	/// triangle markers. Whether a skill exists is decided by the monster master data. Name, level
	/// and description come from the user monster record found by uniqueID, and if that record is
	/// missing the labels keep their previous text.
	/// </summary>
	private void ProcessSkill()
	{
		if (pDataAfter == null || pDataBefore == null) {
			return;
		}
		
		// In AFTER, the Before panel's skill button is active so the user can switch. The After
		// panel shows its off button, and the triangle marks the After panel.
		if (this.m_eSkillType == PartyChangeDialog.eSKILLTYPE.AFTER) {
			if (pButSkill != null) {
				pButSkill.SetActive(true);
			}
			if (pButSkill_2 != null) {
				pButSkill_2.SetActive(false);
			}
			if (pButSkillOff != null) {
				pButSkillOff.SetActive(false);
			}
			if (pButSkillOff_2 != null) {
				pButSkillOff_2.SetActive(true);
			}
			if (pTriangle != null) {
				pTriangle.SetActive(false);
			}
			if (pTriangle_2 != null) {
				pTriangle_2.SetActive(true);
			}
			
			// md is used without a null check, so the After monster id must exist in the master
			// data.
			monsterMasterData md = masterDataManager.Instance.getMonsterMasterData(pDataAfter.monsterId);
			actionSkillMasterData actData = masterDataManager.Instance.getActionSkillMasterData(md.ActionSkillId);
			autoSkillMasterData autoData = masterDataManager.Instance.getAutoSkillMasterData(md.AutoSkillId);
			userMonsterData userMonsterData = MonsterManager.GetUserMonsterDataByUnique(pDataAfter.uniqueID);
			
			if (actData != null) {
				if (userMonsterData != null) {
					if (N_SKILLLEVEL != null) {
						N_SKILLLEVEL.text	= "Lv." + userMonsterData.ActionSkillLevel;
					}
					if (N_SKILLNAME != null) {
						N_SKILLNAME.text	= MonsterManager.GetActionSkillName(userMonsterData.ActionSkillId);
					}
					if (N_SKILLDESC != null) {
						N_SKILLDESC.text	= Misc.AdjustKeywardColorForTextMesh(MonsterManager.GetActionSkillExplain(userMonsterData.ActionSkillId, false), "FF0000");
					}
				}
			}
			else {
				// With no action skill in the master data, the level and name are blanked and the
				// description shows a fixed text.
				if (N_SKILLLEVEL != null) {
					N_SKILLLEVEL.text	= string.Empty;
				}
				if (N_SKILLNAME != null) {
					N_SKILLNAME.text	= string.Empty;
				}
				if (N_SKILLDESC != null) {
					N_SKILLDESC.text	= "スキルなし";
				}
			}
			
			// The auto skill is handled the same way, except that it has no level label.
			if (autoData != null) {
				if (userMonsterData != null) {
					if (N_SKILLNAME2 != null) {
						N_SKILLNAME2.text	= MonsterManager.GetAutoSkillName(userMonsterData.AutoSkillId);
					}
					if (N_SKILLDESC2 != null) {
						N_SKILLDESC2.text	= Misc.AdjustKeywardColorForTextMesh(MonsterManager.GetAutoSkillExplain(userMonsterData.AutoSkillId, false), "FF0000");
					}
				}
			}
			else {
				if (N_SKILLNAME2 != null) {
					N_SKILLNAME2.text	= string.Empty;
				}
				if (N_SKILLDESC2 != null) {
					N_SKILLDESC2.text	= "スキルなし";
				}
			}
		}
		else if (m_eSkillType == PartyChangeDialog.eSKILLTYPE.BEFORE) {
			// BEFORE mirrors AFTER: the buttons and triangle swap sides, and the data comes from
			// pDataBefore.
			if (pButSkill != null) {
				pButSkill.SetActive(false);
			}
			if (pButSkill_2 != null) {
				pButSkill_2.SetActive(true);
			}
			if (pButSkillOff != null) {
				pButSkillOff.SetActive(true);
			}
			if (pButSkillOff_2 != null) {
				pButSkillOff_2.SetActive(false);
			}
			if (pTriangle != null) {
				pTriangle.SetActive(true);
			}
			if (pTriangle_2 != null) {
				pTriangle_2.SetActive(false);
			}
			
			monsterMasterData md = masterDataManager.Instance.getMonsterMasterData(pDataBefore.monsterId);
			actionSkillMasterData actData = masterDataManager.Instance.getActionSkillMasterData(md.ActionSkillId);
			autoSkillMasterData autoData = masterDataManager.Instance.getAutoSkillMasterData(md.AutoSkillId);
			userMonsterData userMonsterData = MonsterManager.GetUserMonsterDataByUnique(pDataBefore.uniqueID);
			
			if (actData != null) {
				if (userMonsterData != null) {
					if (N_SKILLLEVEL != null) {
						N_SKILLLEVEL.text	= "Lv." + userMonsterData.ActionSkillLevel;
					}
					if (N_SKILLNAME != null) {
						N_SKILLNAME.text	= MonsterManager.GetActionSkillName(userMonsterData.ActionSkillId);
					}
					if (N_SKILLDESC != null) {
						N_SKILLDESC.text	= Misc.AdjustKeywardColorForTextMesh(MonsterManager.GetActionSkillExplain(userMonsterData.ActionSkillId, false), "FF0000");
					}
				}
			}
			else {
				if (N_SKILLLEVEL != null) {
					N_SKILLLEVEL.text	= string.Empty;
				}
				if (N_SKILLNAME != null) {
					N_SKILLNAME.text	= string.Empty;
				}
				if (N_SKILLDESC != null) {
					N_SKILLDESC.text	= "スキルなし";
				}
			}
			
			if (autoData != null) {
				if (userMonsterData != null) {
					if (N_SKILLNAME2 != null) {
						N_SKILLNAME2.text	= MonsterManager.GetAutoSkillName(userMonsterData.AutoSkillId);
					}
					if (N_SKILLDESC2 != null) {
						N_SKILLDESC2.text	= Misc.AdjustKeywardColorForTextMesh(MonsterManager.GetAutoSkillExplain(userMonsterData.AutoSkillId, false), "FF0000");
					}
				}
			}
			else {
				if (N_SKILLNAME2 != null) {
					N_SKILLNAME2.text	= string.Empty;
				}
				if (N_SKILLDESC2 != null) {
					N_SKILLDESC2.text	= "スキルなし";
				}
			}
		}
	}
	
	/// <summary>
	/// Hides all ten tribe icons, then shows the one at index race - 1 for races 1 to 10; a race of
	/// 0 or lower leaves them all hidden. Example: race 7 gives nIdx 6, so Tribe_6 is shown.
	/// </summary>
	private void SetTribe(GameObject[] pGoTribe, int sRace)
	{
		for( int i = 0; i < 10; ++i ) {
			// Null entries are skipped through Unity's conversion of objects to bool.
			if (pGoTribe[i]) {
				pGoTribe[i].SetActive(false);
			}
		}
		
		int nIdx = 0;
		if(sRace == 1){ nIdx = 0; }
		if(sRace == 2){ nIdx = 1; }
		if(sRace == 3){ nIdx = 2; }
		if(sRace == 4){ nIdx = 3; }
		if(sRace == 5){ nIdx = 4; }
		if(sRace == 6){ nIdx = 5; }
		if(sRace == 7){ nIdx = 6; }
		if(sRace == 8){ nIdx = 7; }
		if(sRace == 9){ nIdx = 8; }
		if(sRace == 10){ nIdx = 9; }
		if (sRace > 0 && pGoTribe[nIdx]) {
			pGoTribe[nIdx].SetActive(true);
		}
	}

	/// <summary>
	/// Sets the blink colour from the direction of change and plays the blink only when the values
	/// differ. sParamA is the Before value and sParamB the After value.
	/// </summary>
	private void ProcessFX(GUIStringFont_Blink pBlink, int sParamA, int sParamB)
	{
		if (pBlink == null) {
			return;
		}
		
		Color blinkColor = pBlink.color_blink;
		
		// A drop (Before greater) uses r 1, g 0x6C/255 (about 0.42), b 0. A rise or no change uses
		// r 0, g 1, b 0x72/255 (about 0.45). Alpha keeps the component's current value.
		if (sParamA > sParamB) {
			blinkColor.r	= 1.0f;
			blinkColor.g	= 0x6C/255f;
			blinkColor.b	= 0.0f;
		}
		else {
			blinkColor.r	= 0.0f;
			blinkColor.g	= 1.0f;
			blinkColor.b	= 0x72/255f;
		}
		
		pBlink.color_blink = blinkColor;
		
		// Example: a level going from 10 to 10 stops the blink, while 10 to 12 plays it.
		if (sParamA == sParamB) {
			pBlink.IsPlay = false;
		}
		else {
			pBlink.IsPlay = true;
		}
	}
	
	/// <summary>
	/// Skill button handlers: each records the side and refills the skill page.
	/// </summary>
	public void ButtonSkillBefore()
	{
		m_eSkillType = PartyChangeDialog.eSKILLTYPE.BEFORE;
		ProcessSkill();
	}
	
	public void ButtonSkillAfter()
	{
		m_eSkillType = PartyChangeDialog.eSKILLTYPE.AFTER;
		ProcessSkill();
	}

	/// <summary>
	/// Colosseum attack and defence parties are checked before the change is made. A normal party,
	/// or a colosseum type whose current party lookup returns null, changes at once.
	/// </summary>
	public void ButtonChangeParty()
	{
		MonsterParty party = null;

		switch( GUIScreenPartyBase.PartyType ) {
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:			// 通常パーティー
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:// コロシアム
			party = MonsterManager.GetCurrentMonsterPartyAtack();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:// コロシアム
			party = MonsterManager.GetCurrentMonsterPartyDefence();
			break;
		}
		
		// 通常以外の場合は編成チェック
		if( party != null && GUIScreenPartyBase.PartyType != GUIScreenPartyBase.PARTY_TYPE.NORMAL ) {
			// Builds the roster as it would be after the swap, replacing every entry equal to
			// pDataBefore with pDataAfter. Example: [A, B, C] with B as pDataBefore becomes [A,
			// After, C].
			List<MonsterData> Datalist = new List<MonsterData>();
			for(int i = 0; i < party.monsterData.Count; ++i) {
				if( party.monsterData[i] == PartyChangeDialog.pDataBefore ){
					Datalist.Add(PartyChangeDialog.pDataAfter);
				}else{
					Datalist.Add(party.monsterData[i]);
				}
			}
			
			if( Datalist != null ){
				// The check view is parented to this dialog and then moved by -500 on the local z
				// axis.
				this.m_PartyCheckObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", this.gameObject);
				
				// 少し前に出す
				this.m_PartyCheckObj.transform.localPosition += new Vector3(0.0f, 0.0f, -500.0f);
				
				ColosseumPartyCheckView logic = this.m_PartyCheckObj.GetComponent<ColosseumPartyCheckView>();
				// OK runs the change through _ButtonChangeParty. Cancel only drops the reference
				// and leaves this dialog open.
				logic.GetComponent<ColosseumPartyCheckView>().SetButtonAction( ()=>{
					// 編成変更OK
					
					this.m_PartyCheckObj = null;
					
					this._ButtonChangeParty();
				} ,()=>{
					// 編成キャンセル
					this.m_PartyCheckObj = null;
				});
				
				// 編成チェック開始
				logic.CheckMonsterList( ColosseumPartyCheckView.TYPE.CHANGE, Datalist );
			}
		}else{
			// 通常編成の場合はチェックしない
			Debug.Log("Changed Normal Party Member!");
			this._ButtonChangeParty();
		}
	}
	
	/// <summary>
	/// Closes the dialog first, then runs the callback once and clears it. A second call therefore
	/// does nothing until a new callback is set.
	/// </summary>
	private void _ButtonChangeParty()
	{
		this.ClosePanel(true);
		
		if (PartyChangeDialog.act_ChangeParty != null) {
			PartyChangeDialog.act_ChangeParty();
		}

		PartyChangeDialog.act_ChangeParty = null;
	}
}
