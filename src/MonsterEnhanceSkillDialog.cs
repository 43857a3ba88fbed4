/*
 * On Start, shows the current skill name of MonsterManager.monsterDataComposition, and the name of
 * the next rank skill from master data, or empty text if master data returns none.
 */
using UnityEngine;

public class MonsterEnhanceSkillDialog : CommonDialog {

	//--------------
	//Prefab参照
	//--------------
	public GameStringsFont TEXT_SKILL_NOW;
	public GameStringsFont TEXT_SKILL_NEW;
	//---------------
	//---------------
	// Use this for initialization
	void Start () {
		
		TEXT_SKILL_NOW.text = MonsterManager.GetSkillName(MonsterManager.monsterDataComposition.skillId);
		
		actionSkillMasterData nextSkill = masterDataManager.Instance.getActionSkillMasterDataForNextRank(MonsterManager.monsterDataComposition.skillId);
		if(nextSkill != null) {
			TEXT_SKILL_NEW.text = nextSkill.SkillName;
		} else {
			TEXT_SKILL_NEW.text = string.Empty;
		}
		
		
	}
}
