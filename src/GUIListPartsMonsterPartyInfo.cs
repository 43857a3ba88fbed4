/*
 * A list row that shows one monster's party details. InitChild caches named children: five element
 * icons, ten race icons, an icon anchor, and the stat and skill texts. Build fills them from a
 * MonsterData: it clones the monster's prefab under ICON_LOCATER as a display-only icon, looks up
 * its MonsterParameter, shows only the matching race and element icons, and writes the name,
 * attack, cost, HP, MP and three skill descriptions. BtnAutoSkill then toggles the auto-skill
 * texts between the first and second auto skill using the MonsterData kept by Build, so Build must
 * run first.
 */
using UnityEngine;

public class GUIListPartsMonsterPartyInfo : GUIListPart {

    /// <summary>
    /// Slot i holds the child named RACE0i (for example, RACE03 sits at index 3), and a race value
    /// r shows slot r-1.
    /// </summary>
    private GameObject[]    RACE_ICON = new GameObject[10];
	private Transform		ICON_LOCATER;

	
	private GameStringsFont	MONSTER_NAME;
	private GameStringsFont	ACSKILL_NAME;
	private GameStringsFont	ACSKILLINFO_NAME;
	private GameStringsFont	AUSKILL_NAME;
	private GameStringsFont	AUSKILLINFO_NAME;
	private exSprite		AUSKILL_BUTTON;
	/// <summary>
	/// Holds 0 while the first auto skill is shown and 1 while the second is. Build resets it to 0
	/// only when the button exists.
	/// </summary>
	private int				autoSKillIndex;
	private GameStringsFont	PUZLLESKILL_NAME;
	private GameStringsFont	PUZLLESKILLINFO_NAME;
	private GameStringsFont	ATTACK_NUM;
	private GameStringsFont	COST_NUM;
	private GameStringsFont	HP_NUM;
	private GameStringsFont	MAGIC_NUM;
	
	private GameObject	RED_ICON;
	private GameObject	GREEN_ICON;
	private GameObject	BLUE_ICON;
	private GameObject	YELLOW_ICON;
	private GameObject	PURPLE_ICON;

	private MonsterData	md;

    /// <summary>
    /// Exposes the protected InitChild so code outside the class hierarchy can register a child
    /// Transform.
    /// </summary>
    public void ResetInitChild(Transform tran)
    {
        InitChild(tran);
    }

	/// <summary>
	/// Unlike the other rows, name matching runs before base.InitChild. Each name replaces its
	/// field every time it is seen, so the last child with a given name wins. A name outside this
	/// list sets nothing here.
	/// </summary>
	protected override void InitChild(Transform tran){
        if (tran.name == "RED_ICON")
        {
			RED_ICON = tran.gameObject;
		}
        else if (tran.name == "GREEN_ICON")
        {
			GREEN_ICON = tran.gameObject;
		}
        else if (tran.name == "BLUE_ICON")
        {
			BLUE_ICON = tran.gameObject;
		}
        else if (tran.name == "YELLOW_ICON")
        {
			YELLOW_ICON = tran.gameObject;
		}
        else if (tran.name == "PURPLE_ICON")
        {
			PURPLE_ICON = tran.gameObject;
		}
        else if (tran.name == "ICON_LOCATER")
        {
			ICON_LOCATER = tran;
		}
        else if (tran.name == "RACE00")
        {
			RACE_ICON[0] = tran.gameObject;
		}
        else if (tran.name == "RACE01")
        {
			RACE_ICON[1] = tran.gameObject;
		}
        else if (tran.name == "RACE02")
        {
			RACE_ICON[2] = tran.gameObject;
		}
        else if (tran.name == "RACE03")
        {
			RACE_ICON[3] = tran.gameObject;
		}
        else if (tran.name == "RACE04")
        {
			RACE_ICON[4] = tran.gameObject;
		}
        else if (tran.name == "RACE05")
        {
			RACE_ICON[5] = tran.gameObject;
		}
        else if (tran.name == "RACE06")
        {
			RACE_ICON[6] = tran.gameObject;
		}
        else if (tran.name == "RACE07")
        {
			RACE_ICON[7] = tran.gameObject;
		}
        else if (tran.name == "RACE08")
        {
			RACE_ICON[8] = tran.gameObject;
		}
        else if (tran.name == "RACE09")
        {
			RACE_ICON[9] = tran.gameObject;
		}
        else if (tran.name == "MONSTER_NAME")
        {
			MONSTER_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "ACSKILL_NAME")
        {
			ACSKILL_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "ACSKILLINFO_NAME")
        {
			ACSKILLINFO_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "AUSKILL_NAME")
        {
			AUSKILL_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "AUSKILLINFO_NAME")
        {
			AUSKILLINFO_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "AUSKILL_BUTTON")
        {
			AUSKILL_BUTTON = tran.GetComponent<exSprite>();
		}
        else if (tran.name == "PUZLLESKILL_NAME")
        {
			PUZLLESKILL_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "PUZLLESKILLINFO_NAME")
        {
			PUZLLESKILLINFO_NAME = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "ATTACK_NUM")
        {
			ATTACK_NUM = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "COST_NUM")
        {
			COST_NUM = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "HP_NUM")
        {
			HP_NUM = tran.GetComponent<GameStringsFont>();
		}
        else if (tran.name == "MAGIC_NUM")
        {
			MAGIC_NUM = tran.GetComponent<GameStringsFont>();
		}
		base.InitChild(tran);
	}

	public void Build(MonsterData monster) {
		md = monster;

        // A new copy of the prefab is made on each call, and nothing here removes an earlier one,
        // so calling Build twice on one row leaves two icons under ICON_LOCATER.
        GameObject go = Instantiate(monster.MonsterPrefab) as GameObject;
		go.SetActive(true);

		// The copy must carry a GUIListPartMonster. It is set up as a display-only icon:
		// information disabled, not dimmed, and numberSelect set to -1.
		GUIListPartMonster parts = go.GetComponent<GUIListPartMonster>();
		parts.disableInformation = true;
        parts.SetDimmed(false);
        parts.numberSelect = -1;
		// The copy's collider, if it has one, is switched off so that touches are not caught by
		// the icon.
		if(go.collider != null) {
			go.collider.enabled = false;
		}
        // Parenting happens first, so the localPosition and localScale that follow place the icon
        // at the anchor's origin at 70% size relative to ICON_LOCATER.
        go.transform.parent = ICON_LOCATER;
		go.transform.localPosition = new Vector3(0,0,0);
		go.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		MonsterParameter param = MonsterManager.GetMonsterParamByMID(monster.monsterId);

		if(MONSTER_NAME != null) {
			MONSTER_NAME.text = param.name;
		}
        // All race icons are hidden first, so a row rebuilt for another monster does not keep the
        // previous race showing.
        foreach(GameObject icon in RACE_ICON)
        {
            if(icon!=null)
            {
                icon.SetActive(false);
            }
        }
        // race is 1-based: it must be from 1 to 10, and its slot must be filled. Example: race 4
        // shows RACE_ICON[3] (the child RACE03), while race 0 or 11 shows nothing.
        if(param.race>0 && param.race<=RACE_ICON.Length && RACE_ICON[param.race-1]!=null)
        {
            RACE_ICON[param.race - 1].gameObject.SetActive(true);
        }
        // Every element icon is hidden here, and only the one matching the monster's element is turned back on.
        if(RED_ICON != null) {
			RED_ICON.SetActive(false);
            // attr maps 1 to red, 2 to blue, 3 to green, 4 to yellow and 5 to purple. Any other
            // value leaves every element icon hidden.
            if (param.attr == 1)
            {
				RED_ICON.SetActive(true);
			}
		}
		if(GREEN_ICON != null) {
			GREEN_ICON.SetActive(false);
            if (param.attr == 3)
            {
				GREEN_ICON.SetActive(true);
            }
        }
        if(BLUE_ICON != null) {
			BLUE_ICON.SetActive(false);
            if (param.attr == 2)
            {			
				BLUE_ICON.SetActive(true);
			}
        }
        if(YELLOW_ICON != null) {
			YELLOW_ICON.SetActive(false);
            if (param.attr == 4)
            {
				YELLOW_ICON.SetActive(true);
			}
        }
        if(PURPLE_ICON != null) {
			PURPLE_ICON.SetActive(false);
            if (param.attr == 5)
            {
				PURPLE_ICON.SetActive(true);
			}
		}
		if(MONSTER_NAME != null) {
			MONSTER_NAME.text = param.name;
		}
		if(ATTACK_NUM != null) {
            // Attack and HP come from MonsterManager for the monster's id at its current level.
            // Cost is read from the shared parameter, and MP from the MonsterData itself.
            ATTACK_NUM.text = MonsterManager.GetAttackBy(monster.monsterId,monster.level).ToString();
		}
		if(COST_NUM != null) {
			COST_NUM.text = param.cost.ToString();
		}
		if(HP_NUM != null) {
            HP_NUM.text = MonsterManager.GetHPBy(monster.monsterId, monster.level).ToString();
		}
		if(MAGIC_NUM != null) {
			MAGIC_NUM.text = monster.mp.ToString();
		}
		if(ACSKILL_NAME != null) {
			ACSKILL_NAME.text = MonsterManager.GetActionSkillName(monster.skillId);
		}
		if(ACSKILLINFO_NAME != null) {
            ACSKILLINFO_NAME.text = MonsterManager.GetActionSkillShortExplain(monster.skillId,false);
		}
		if(AUSKILL_NAME != null) {
			AUSKILL_NAME.text = MonsterManager.GetAutoSkillName(monster.autoSkillId);
		}
		if(AUSKILLINFO_NAME != null) {
            AUSKILLINFO_NAME.text = MonsterManager.GetAutoSkillShortExplain(monster.autoSkillId,false);
		}
		if (AUSKILL_BUTTON != null) {
			// The toggle button appears only when the master data has an entry for autoSkillId2.
			// The index returns to 0 to match the first auto skill written just below.
			autoSKillIndex = 0;
			if (masterDataManager.Instance.getAutoSkillMasterData(monster.autoSkillId2) != null){
				AUSKILL_BUTTON.gameObject.SetActive(true);
			}
			else{
				AUSKILL_BUTTON.gameObject.SetActive(false);
			}
		}
		if(PUZLLESKILL_NAME != null) {
			PUZLLESKILL_NAME.text = MonsterManager.GetPuzzleSkillName(monster.puzzleSkillId);
		}
		if(PUZLLESKILLINFO_NAME != null) {
            PUZLLESKILLINFO_NAME.text = MonsterManager.GetPuzzleSkillShortExplain(monster.puzzleSkillId,false);
        }
    }

	/// <summary>
	/// Each press switches the texts between autoSkillId and autoSkillId2. The button is mirrored
	/// horizontally (x scale -1) while the second skill is shown and restored to 1 for the first.
	/// md must already have been set by Build.
	/// </summary>
	public void BtnAutoSkill(){
		if(autoSKillIndex == 0){	//はじめて2つ目のリボルカ
			autoSKillIndex = 1;
			if(AUSKILL_NAME!=null) {
				AUSKILL_NAME.text = MonsterManager.GetAutoSkillName(md.autoSkillId2);
			}
			if(AUSKILLINFO_NAME!=null) {
				AUSKILLINFO_NAME.text = MonsterManager.GetAutoSkillShortExplain(md.autoSkillId2,false);
			}
			if(AUSKILL_BUTTON!=null) {
				AUSKILL_BUTTON.scale = new Vector2(-1,1);
			}
		}
		else{
			autoSKillIndex = 0;
			if(AUSKILL_NAME!=null) {
				AUSKILL_NAME.text = MonsterManager.GetAutoSkillName(md.autoSkillId);
			}
			if(AUSKILLINFO_NAME!=null) {
				AUSKILLINFO_NAME.text = MonsterManager.GetAutoSkillShortExplain(md.autoSkillId,false);
			}
			if(AUSKILL_BUTTON!=null) {
				AUSKILL_BUTTON.scale = new Vector2(1,1);
			}
		}
	}
}
