/// <summary>
/// Gives one monster's state at turn end: its RestTurn counter and its HP before and after. All
/// three start at 0 and are stored without range checks.
/// </summary>
public class ColosseumLeagueBattleDetailTurnEndMonster : ColosseumLeagueBattleDetailMonsterBase
{
	private int restTurn;

	private int beforeHp;

	private int afterHp;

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

	public int BeforeHp
	{
		get
		{
			return beforeHp;
		}
		set
		{
			beforeHp = value;
		}
	}

	public int AfterHp
	{
		get
		{
			return afterHp;
		}
		set
		{
			afterHp = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEndMonster()
	{
		restTurn = 0;
		beforeHp = 0;
		afterHp = 0;
	}

	public void DumpLog(int id)
	{
	}
}
