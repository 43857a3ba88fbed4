/// <summary>
/// Holds what a finished league battle returns: the match result, league point totals before and
/// after, promotion and demotion thresholds, rewards, streak and turn counts, the rank before and
/// after, the rank move, detail records for both players and for the battle, a history id, and each
/// side's win and lose counts before and after. Every property is a plain get/set with no checks,
/// so nothing keeps the after values consistent with the before values. The constructor creates
/// every nested object and an empty rewards array, so a fresh result can be read without null
/// checks.
/// </summary>
public class ColosseumLeagueBattleResult
{
	/// <summary>
	/// The constructor sets this to LOSE, so a result that is never filled in reads as a loss.
	/// </summary>
	private ColosseumQuestData.MATCH_RESULT result;

	/// <summary>
	/// The constructor does not set leaguePoint, winPointForPromotion, losePointForDemotion or
	/// movePoint, so they take the C# default of 0, the same value it gives the fields it does set.
	/// </summary>
	private int leaguePoint;

	private int beforeLeaguePoint;

	private int sumWinLeaguePoint;

	private int beforeSumWinLeaguePoint;

	private int nextSumWinLeaguePoint;

	private int winPointForPromotion;

	private int losePointForDemotion;

	/// <summary>
	/// Starts as an empty array, so code can count or loop over the rewards before any are
	/// assigned.
	/// </summary>
	private AssetData[] rewards;

	private int consecutiveWinNum;

	private int turn;

	private int movePoint;

	private int beforeRank;

	private int afterRank;

	private ColosseumLeagueRankMove rankMove;

	private ColosseumLeagueResultUserDetail detailOwn;

	private ColosseumLeagueResultUserDetail detailOpponent;

	private ColosseumLeagueBattleDetail detailBattle;

	private int battle_history_id;

	/// <summary>
	/// The eight counters from here down pair up by side and by outcome, each as a before value and
	/// an after value. For example, BeforeOwnWinNum 4 could sit beside AfterOwnWinNum 5. The class
	/// stores both numbers and never derives one from the other.
	/// </summary>
	private int beforeOwnWinNum;

	private int afterOwnWinNum;

	private int beforeOwnLoseNum;

	private int afterOwnLoseNum;

	private int beforeOpponentWinNum;

	private int afterOpponentWinNum;

	private int beforeOpponentLoseNum;

	private int afterOpponentLoseNum;

	public ColosseumQuestData.MATCH_RESULT Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}

	public int LeaguePoint
	{
		get
		{
			return leaguePoint;
		}
		set
		{
			leaguePoint = value;
		}
	}

	public int BeforeLeaguePoint
	{
		get
		{
			return beforeLeaguePoint;
		}
		set
		{
			beforeLeaguePoint = value;
		}
	}

	public int SumWinLeaguePoint
	{
		get
		{
			return sumWinLeaguePoint;
		}
		set
		{
			sumWinLeaguePoint = value;
		}
	}

	public int BeforeSumWinLeaguePoint
	{
		get
		{
			return beforeSumWinLeaguePoint;
		}
		set
		{
			beforeSumWinLeaguePoint = value;
		}
	}

	public int NextSumWinLeaguePoint
	{
		get
		{
			return nextSumWinLeaguePoint;
		}
		set
		{
			nextSumWinLeaguePoint = value;
		}
	}

	public int WinPointForPromotion
	{
		get
		{
			return winPointForPromotion;
		}
		set
		{
			winPointForPromotion = value;
		}
	}

	public int LosePointForDemotion
	{
		get
		{
			return losePointForDemotion;
		}
		set
		{
			losePointForDemotion = value;
		}
	}

	public AssetData[] Rewards
	{
		get
		{
			return rewards;
		}
		set
		{
			rewards = value;
		}
	}

	public int ConsecutiveWinNum
	{
		get
		{
			return consecutiveWinNum;
		}
		set
		{
			consecutiveWinNum = value;
		}
	}

	public int Turn
	{
		get
		{
			return turn;
		}
		set
		{
			turn = value;
		}
	}

	public int MovePoint
	{
		get
		{
			return movePoint;
		}
		set
		{
			movePoint = value;
		}
	}

	/// <summary>
	/// Unlike AfterRank, this property is private, so only code inside this class can read or set
	/// the rank from before the battle.
	/// </summary>
	private int BeforeRank
	{
		get
		{
			return beforeRank;
		}
		set
		{
			beforeRank = value;
		}
	}

	public int AfterRank
	{
		get
		{
			return afterRank;
		}
		set
		{
			afterRank = value;
		}
	}

	public ColosseumLeagueRankMove RankMove
	{
		get
		{
			return rankMove;
		}
		set
		{
			rankMove = value;
		}
	}

	public ColosseumLeagueResultUserDetail DetailOwn
	{
		get
		{
			return detailOwn;
		}
		set
		{
			detailOwn = value;
		}
	}

	public ColosseumLeagueResultUserDetail DetailOpponent
	{
		get
		{
			return detailOpponent;
		}
		set
		{
			detailOpponent = value;
		}
	}

	public ColosseumLeagueBattleDetail DetailBattle
	{
		get
		{
			return detailBattle;
		}
		set
		{
			detailBattle = value;
		}
	}

	public int BattleHistoryId
	{
		get
		{
			return battle_history_id;
		}
		set
		{
			battle_history_id = value;
		}
	}

	public int BeforeOwnWinNum
	{
		get
		{
			return beforeOwnWinNum;
		}
		set
		{
			beforeOwnWinNum = value;
		}
	}

	public int AfterOwnWinNum
	{
		get
		{
			return afterOwnWinNum;
		}
		set
		{
			afterOwnWinNum = value;
		}
	}

	public int BeforeOwnLoseNum
	{
		get
		{
			return beforeOwnLoseNum;
		}
		set
		{
			beforeOwnLoseNum = value;
		}
	}

	public int AfterOwnLoseNum
	{
		get
		{
			return afterOwnLoseNum;
		}
		set
		{
			afterOwnLoseNum = value;
		}
	}

	public int BeforeOpponentWinNum
	{
		get
		{
			return beforeOpponentWinNum;
		}
		set
		{
			beforeOpponentWinNum = value;
		}
	}

	public int AfterOpponentWinNum
	{
		get
		{
			return afterOpponentWinNum;
		}
		set
		{
			afterOpponentWinNum = value;
		}
	}

	public int BeforeOpponentLoseNum
	{
		get
		{
			return beforeOpponentLoseNum;
		}
		set
		{
			beforeOpponentLoseNum = value;
		}
	}

	public int AfterOpponentLoseNum
	{
		get
		{
			return afterOpponentLoseNum;
		}
		set
		{
			afterOpponentLoseNum = value;
		}
	}

	public ColosseumLeagueBattleResult()
	{
		result = ColosseumQuestData.MATCH_RESULT.LOSE;
		rewards = new AssetData[0];
		sumWinLeaguePoint = 0;
		nextSumWinLeaguePoint = 0;
		consecutiveWinNum = 0;
		// Every nested object is created up front. A caller that replaces one through its setter
		// can still store null, and later reads will then return null.
		rankMove = new ColosseumLeagueRankMove();
		detailOwn = new ColosseumLeagueResultUserDetail();
		detailOpponent = new ColosseumLeagueResultUserDetail();
		detailBattle = new ColosseumLeagueBattleDetail();
		turn = 0;
		afterRank = 0;
		beforeRank = 0;
		beforeLeaguePoint = 0;
		beforeSumWinLeaguePoint = 0;
		battle_history_id = 0;
		beforeOwnWinNum = 0;
		afterOwnWinNum = 0;
		beforeOwnLoseNum = 0;
		afterOwnLoseNum = 0;
		beforeOpponentWinNum = 0;
		afterOpponentWinNum = 0;
		beforeOpponentLoseNum = 0;
		afterOpponentLoseNum = 0;
	}

	public void DumpLog()
	{
	}
}
