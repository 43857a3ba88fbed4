/// <summary>
/// Holds a monster's AI as two lists, patterns and then skills, and serializes each as a string
/// array of nested records, with "|" as the separator at this level. LoadDataString rebuilds both
/// arrays from the popped strings, patterns first, matching the push order in GetDataString. Each
/// element is parsed by DungeonFloorMonsterAIPattern or DungeonFloorMonsterAISkill. Both element
/// types carry a WorldEnemyAiSkillId field, but this class does not link them.
/// </summary>
public class DungeonFloorMonsterAI : LocalBaseData
{
	private DungeonFloorMonsterAIPattern[] patterns;
	private DungeonFloorMonsterAISkill[] skills;

	public DungeonFloorMonsterAI()
	{
		patterns = new DungeonFloorMonsterAIPattern[0];
		skills = new DungeonFloorMonsterAISkill[0];
		
		SetSepVal("|");
	}

	public DungeonFloorMonsterAIPattern[] Patterns
	{
		get { return patterns; }
		set { patterns = value; }
	}

	public DungeonFloorMonsterAISkill[] Skills
	{
		get { return skills; }
		set { skills = value; }
	}

	public void DumpLog()
	{
	}

	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);

		{
			// Each block scopes its own _aData; the two PopStringArray calls must stay in this
			// order to match GetDataString.
			string[] _aData = PopStringArray();
			patterns = new DungeonFloorMonsterAIPattern[_aData.Length];
			for (int i=0; i<_aData.Length; ++i)
			{
				patterns[i] = new DungeonFloorMonsterAIPattern();
				patterns[i].LoadDataString(_aData[i]);
			}
		}

		{
			string[] _aData = PopStringArray();
			skills = new DungeonFloorMonsterAISkill[_aData.Length];
			for (int i=0; i<_aData.Length; ++i)
			{
				skills[i] = new DungeonFloorMonsterAISkill();
				skills[i].LoadDataString(_aData[i]);
			}
		}

		return true;
	}

	public override string GetDataString()
	{
		ResetWork();

		//ネスト
		int nNum = patterns.Length;
		string[] contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = patterns[i].GetDataString();
		}
		PushData(contents);

		//ネスト
		nNum = skills.Length;
		contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = skills[i].GetDataString();
		}
		PushData(contents);

		return m_oStrData;
	}
}
