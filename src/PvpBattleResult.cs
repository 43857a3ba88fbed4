/// <summary>
/// Holds the outcome of one battle: win, rank up and rank down flags, plus a change in BP and a
/// change in game money. All are settable.
/// </summary>
public class PvpBattleResult
{
	private bool isWin;
	private bool isRankUp;
	private bool isRankDown;
	/// <summary>
	/// A signed change, so a loss can be stored as a negative value.
	/// </summary>
	private int deltaBP;
	private int deltaGameMoney;

	/// <summary>
	/// The defaults describe no win, no rank change, and 0 for both changes.
	/// </summary>
	public PvpBattleResult()
	{ 
		this.isWin = false;
		this.isRankUp = false;
		this.isRankDown = false;
		this.deltaBP = 0;
		this.deltaGameMoney = 0;
	}

	public bool IsWin{
		get{ return this.isWin; }
		set{ this.isWin = value; }
	}

	public bool IsRankUp{
		get{ return this.isRankUp; }
		set{ this.isRankUp = value; }
	}

	public bool IsRankDown{
		get{ return this.isRankDown; }
		set{ this.isRankDown = value; }
	}

	public int DeltaBP{
		get{ return this.deltaBP; }
		set{ this.deltaBP = value; }
	}

	public int DeltaGameMoney{
		get{ return this.deltaGameMoney; }
		set{ this.deltaGameMoney = value; }
	}

	public void DumpLog()
	{
	}
}
