/// <summary>
/// Describes one monster at battle setup: its id, its maximum HP, the ids of its action skill and
/// auto skill, and the RestTurn and MaxRestTurn counters. Every property stores its value as given.
/// Nothing checks that RestTurn stays at or below MaxRestTurn, or that MaxHp is positive.
/// </summary>
public class ColosseumLeagueBattleDetailSetupMonster : ColosseumLeagueBattleDetailMonsterBase
{
	private int monsterId;

	private int maxHp;

	private int actionSkillId;

	private int autoSkillId;

	private int restTurn;

	private int maxRestTurn;

	public int MonsterId
	{
		get
		{
			return monsterId;
		}
		set
		{
			monsterId = value;
		}
	}

	public int MaxHp
	{
		get
		{
			return maxHp;
		}
		set
		{
			maxHp = value;
		}
	}

	public int ActionSkillId
	{
		get
		{
			return actionSkillId;
		}
		set
		{
			actionSkillId = value;
		}
	}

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

	public int RestTurn
	{
		get
		{
			return restTurn;
		}
		set
		{
			restTurn = value;
		}
	}

	public int MaxRestTurn
	{
		get
		{
			return maxRestTurn;
		}
		set
		{
			maxRestTurn = value;
		}
	}

	public ColosseumLeagueBattleDetailSetupMonster()
	{
		monsterId = 0;
		maxHp = 0;
		actionSkillId = 0;
		autoSkillId = 0;
		restTurn = 0;
		maxRestTurn = 0;
	}

	public void DumpLog(int id)
	{
	}
}
