/// <summary>
/// Collects one side's turn-end data: an array of its monsters' end states and a single turn-end
/// auto skill. The constructor supplies an empty array and a new auto skill, so no value is null
/// until a setter stores null.
/// </summary>
public class ColosseumLeagueBattleDetailTurnEndUser
{
	private ColosseumLeagueBattleDetailTurnEndMonster[] monsterList;

	private ColosseumLeagueBattleDetailTurnEndAutoSkill autoSkill;

	public ColosseumLeagueBattleDetailTurnEndMonster[] MonsterList
	{
		get
		{
			return monsterList;
		}
		set
		{
			monsterList = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEndAutoSkill AutoSkill
	{
		get
		{
			return autoSkill;
		}
		set
		{
			autoSkill = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEndUser()
	{
		monsterList = new ColosseumLeagueBattleDetailTurnEndMonster[0];
		autoSkill = new ColosseumLeagueBattleDetailTurnEndAutoSkill();
	}

	public void DumpLog()
	{
	}
}
