/// <summary>
/// Splits one battle turn into the First and Post units of actions and the End of the turn. The
/// constructor creates all three, so a fresh turn has empty action arrays instead of null, though
/// any setter can still store null.
/// </summary>
public class ColosseumLeagueBattleDetailTurn
{
	private ColosseumLeagueBattleDetailTurnUnit first;

	private ColosseumLeagueBattleDetailTurnUnit post;

	private ColosseumLeagueBattleDetailTurnEnd end;

	public ColosseumLeagueBattleDetailTurnUnit First
	{
		get
		{
			return first;
		}
		set
		{
			first = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnUnit Post
	{
		get
		{
			return post;
		}
		set
		{
			post = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEnd End
	{
		get
		{
			return end;
		}
		set
		{
			end = value;
		}
	}

	public ColosseumLeagueBattleDetailTurn()
	{
		first = new ColosseumLeagueBattleDetailTurnUnit();
		post = new ColosseumLeagueBattleDetailTurnUnit();
		end = new ColosseumLeagueBattleDetailTurnEnd();
	}

	public void DumpLog(int id)
	{
	}
}
