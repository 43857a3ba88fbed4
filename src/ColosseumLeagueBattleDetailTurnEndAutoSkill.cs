/// <summary>
/// Records an auto skill that fires at turn end: a user id, two auto skill ids and a position. The
/// constructor zeroes three fields and leaves autoSkillId2 at the C# default of 0, so a new
/// instance has every value at 0.
/// </summary>
public class ColosseumLeagueBattleDetailTurnEndAutoSkill
{
	private int userId;

	private int autoSkillId;

	private int autoSkillId2;

	private int position;

	public int UserId
	{
		get
		{
			return userId;
		}
		set
		{
			userId = value;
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

	public int AutoSkillId2
	{
		get
		{
			return autoSkillId2;
		}
		set
		{
			autoSkillId2 = value;
		}
	}

	public int Position
	{
		get
		{
			return position;
		}
		set
		{
			position = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnEndAutoSkill()
	{
		userId = 0;
		autoSkillId = 0;
		position = 0;
	}

	public void DumpLog()
	{
	}
}
