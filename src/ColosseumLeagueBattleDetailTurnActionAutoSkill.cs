/// <summary>
/// Names one auto skill triggered during an action by its id, which starts at 0 and is stored
/// without checks.
/// </summary>
public class ColosseumLeagueBattleDetailTurnActionAutoSkill : ColosseumLeagueBattleDetailMonsterBase
{
	private int autoSkillId;

	public int AutoSkillId
	{
		get
		{
			return autoSkillId;
		}
		set
		{
			autoSkillId = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnActionAutoSkill()
	{
		autoSkillId = 0;
	}

	public void DumpLog(int id)
	{
	}
}
