/// <summary>
/// A monster id with a display flag.
/// </summary>
public class ColosseumLeagueDeckMonster
{
	/// <summary>
	/// DEATH is declared equal to 1, the same value as HIDDEN, so Flg cannot tell the two apart and
	/// comparing against either matches both.
	/// </summary>
	public enum FLAG
	{
		NONE,
		HIDDEN,
		DEATH = 1
	}

	private int monsterId;

	private FLAG flg;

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

	public FLAG Flg
	{
		get
		{
			return flg;
		}
		set
		{
			flg = value;
		}
	}

	public ColosseumLeagueDeckMonster()
	{
		monsterId = 0;
		flg = FLAG.NONE;
	}

	public void DumpLog(int id)
	{
	}
}
