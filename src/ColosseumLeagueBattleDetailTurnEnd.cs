/// <summary>
/// Holds the end-of-turn state of both sides, User and TargetUser. The constructor fills each one,
/// so each starts with an empty monster list and a default auto skill instead of null.
/// </summary>
public class ColosseumLeagueBattleDetailTurnEnd
{
	private ColosseumLeagueBattleDetailTurnEndUser user;

	private ColosseumLeagueBattleDetailTurnEndUser targetUser;

	public ColosseumLeagueBattleDetailTurnEndUser User
	{
		get
		{
			return user;
		}
		set
		{
			user = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEndUser TargetUser
	{
		get
		{
			return targetUser;
		}
		set
		{
			targetUser = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEnd()
	{
		user = new ColosseumLeagueBattleDetailTurnEndUser();
		targetUser = new ColosseumLeagueBattleDetailTurnEndUser();
	}

	public void DumpLog()
	{
	}
}
