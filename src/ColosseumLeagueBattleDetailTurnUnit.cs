/// <summary>
/// Wraps the array of actions in one part of a turn. It starts as an empty array, so a part with no
/// actions has length 0 rather than null.
/// </summary>
public class ColosseumLeagueBattleDetailTurnUnit
{
	private ColosseumLeagueBattleDetailTurnAction[] actions;

	public ColosseumLeagueBattleDetailTurnAction[] Actions
	{
		get
		{
			return actions;
		}
		set
		{
			actions = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnUnit()
	{
		actions = new ColosseumLeagueBattleDetailTurnAction[0];
	}

	public void DumpLog()
	{
	}
}
