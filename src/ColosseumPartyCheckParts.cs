/*
 * Drives one row of the party check list. While the list part sets up its children, it finds the
 * monster icon, action skill and auto skill objects. SetMonsterData then builds a monster icon and
 * shows the name and short explanation of either the action skill or the auto skill.
 * SetMonsterData needs InitChild to have found all three children first.
 */
using UnityEngine;

public class ColosseumPartyCheckParts : GUIListPart {
	private GameObject m_ActionSkillObj = null;
	private GameObject m_AutoSkillObj = null;
	private GameObject m_MosterIconObj = null;

	private MonsterData m_MyMonsterData = null;
	private GUIListPartMonster lpmonster = null;

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Each slot keeps the first child with the matching name; later children with the same
		// name are ignored because the slot is no longer null.
		if (m_MosterIconObj == null && tran.name == "MonsterIcon")
		{
			m_MosterIconObj = tran.gameObject;
		}
		else if( m_ActionSkillObj == null && tran.name == "ActionSkill" )
		{
			m_ActionSkillObj = tran.gameObject;
		}
		else if( m_AutoSkillObj == null && tran.name =="AutoSkill" )
		{
			m_AutoSkillObj = tran.gameObject;
		}
	}
	public void SetMonsterData( MonsterData MonsData , int AutoSkill )
	{
		MonsterData mondata = MonsData;
		userMonsterData mDat = MonsterManager.GetUserMonsterDataByUnique(mondata.uniqueID);

		{
			m_MyMonsterData = MonsterManager.CreateMonsterIcon(mondata,
			                                                   m_MosterIconObj.transform,
			                                                   true, true, true);

			m_MyMonsterData.MonsterPrefab.transform.localPosition += new Vector3(0,0,-10.0f);

			int iSkill;

			// An AutoSkill of 0 hides the auto skill block and shows the action skill. Any other
			// value, such as the 1 the list panel passes, hides the action skill block and shows
			// the auto skill.
			if( AutoSkill == 0 )
			{
				m_AutoSkillObj.SetActive( false );

				iSkill = mDat.ActionSkillId;
				
				m_ActionSkillObj.transform.FindChild("Name").GetComponent<exSpriteFont>().text = 
					MonsterManager.GetActionSkillName(iSkill);
				
				m_ActionSkillObj.transform.FindChild("Explain").GetComponent<GameStringsFont>().text = 
					MonsterManager.GetActionSkillShortExplain(iSkill);
			}
			else
			{
				m_ActionSkillObj.SetActive( false );

				iSkill = mDat.AutoSkillId;

				m_AutoSkillObj.transform.FindChild("Name").GetComponent<exSpriteFont>().text = 
					MonsterManager.GetAutoSkillName(iSkill);
				
				m_AutoSkillObj.transform.FindChild("Explain").GetComponent<GameStringsFont>().text = 
					MonsterManager.GetAutoSkillShortExplain(iSkill);
			}
		}
	}
}
