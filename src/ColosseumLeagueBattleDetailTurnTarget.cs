/// <summary>
/// Describes how one action hit one target: a Param value, a hit attribute, and the target's HP and
/// RestTurn before and after. Values are stored as given, and the change between before and after
/// is never computed here.
/// </summary>
public class ColosseumLeagueBattleDetailTurnTarget : ColosseumLeagueBattleDetailMonsterBase
{
	public enum ATTR
	{
		NORMAL,
		CRITICAL,
		STRONG,
		WEAK
	}

	private int param;

	/// <summary>
	/// Holds an ATTR member as an int, from NORMAL 0 to WEAK 3, so the default of 0 reads as
	/// NORMAL.
	/// </summary>
	private int attr;

	private int hpBefore;

	private int hpAfter;

	private int restTurnBefore;

	private int restTurnAfter;

	public int Param
	{
		get
		{
			return param;
		}
		set
		{
			param = value;
		}
	}

	public int Attr
	{
		get
		{
			return attr;
		}
		set
		{
			attr = value;
		}
	}

	public int HpBefore
	{
		get
		{
			return hpBefore;
		}
		set
		{
			hpBefore = value;
		}
	}

	public int HpAfter
	{
		get
		{
			return hpAfter;
		}
		set
		{
			hpAfter = value;
		}
	}

	public int RestTurnBefore
	{
		get
		{
			return restTurnBefore;
		}
		set
		{
			restTurnBefore = value;
		}
	}

	public int RestTurnAfter
	{
		get
		{
			return restTurnAfter;
		}
		set
		{
			restTurnAfter = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnTarget()
	{
		param = 0;
		attr = 0;
		hpBefore = 0;
		hpAfter = 0;
		restTurnBefore = 0;
		restTurnAfter = 0;
	}

	public void DumpLog(int id)
	{
	}
}
