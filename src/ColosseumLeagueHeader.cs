/*
 * Holds the league status shown in a header: rank, league points, promotion and demotion
 * thresholds, open status, texts, rank info, and attack win and lose counts. The remaining time is
 * kept as a deadline on Unity's realtimeSinceStartup clock, so RemainingTime counts down by itself
 * and RemainingTimeText formats it.
 */
using UnityEngine;

public class ColosseumLeagueHeader
{
	public enum OPEN_STATUS
	{
		NONE,
		OPEN,
		OPEN_RANKING,
		CLOSE,
		PREPARATION
	}

	private int rank;

	private int sumWinLeaguePoint;

	private int leaguePoint;

	private int needWinLeaguePoint;

	/// <summary>
	/// Stores the deadline in whole seconds of realtimeSinceStartup, not the time left. Because the
	/// field is public, writing it directly skips the conversion that the RemainingTime setter
	/// performs.
	/// </summary>
	public int remainingTime;

	public float remainingTimeGetTime;

	private ColosseumQuestData.LEAGUE_RANK league;

	private int winPointForPromotion;

	private int losePointForDemotion;

	private OPEN_STATUS openStatus;

	private string message;

	private string openTime;

	private ProfilePlayDataLeague rankInfo;

	private int attackWinCount;

	private int attackLoseCount;

	public int Rank
	{
		get
		{
			return rank;
		}
		set
		{
			rank = value;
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

	public int NeedWinLeaguePoint
	{
		get
		{
			return needWinLeaguePoint;
		}
		set
		{
			needWinLeaguePoint = value;
		}
	}

	/// <summary>
	/// The setter turns a countdown into a deadline and the getter turns it back. Setting 3600 at
	/// 100.7 s stores 3700, and reading at 250.2 s gives 3700 - 250 = 3450. Truncating the clock to
	/// int makes a reading differ from the exact time left by under a second. Once the deadline has
	/// passed, the value goes negative.
	/// </summary>
	public int RemainingTime
	{
		get
		{
			return remainingTime - (int)Time.realtimeSinceStartup;
		}
		set
		{
			remainingTime = value + (int)Time.realtimeSinceStartup;
		}
	}

	public string RemainingTimeText
	{
		get
		{
			// Clamps a passed deadline to 0, then takes off whole hours and then minutes. For
			// example, 3725 gives 1 hour with 125 left, then 2 minutes with 5 left, shown as
			// 01:02:05 after a fixed prefix. The 00 format pads to two digits but does not cap
			// them, so 100 hours prints as 100.
			int remaining = (RemainingTime >= 0) ? RemainingTime : 0;
			int hours = remaining / 3600;
			if (hours < 0)
			{
				hours = 0;
			}
			remaining -= hours * 3600;
			int minutes = remaining / 60;
			if (minutes < 0)
			{
				minutes = 0;
			}
			remaining -= minutes * 60;
			int seconds = remaining;
			if (seconds < 0)
			{
				seconds = 0;
			}
			string hoursText = hours.ToString("00");
			string minutesText = minutes.ToString("00");
			string secondsText = seconds.ToString("00");
			return "あと　" + hoursText + ":" + minutesText + ":" + secondsText;
		}
	}

	public float RemainingTimeGetTime
	{
		get
		{
			return remainingTimeGetTime;
		}
		set
		{
			remainingTimeGetTime = value;
		}
	}

	public ColosseumQuestData.LEAGUE_RANK League
	{
		get
		{
			return league;
		}
		set
		{
			league = value;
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

	public OPEN_STATUS OpenStatus
	{
		get
		{
			return openStatus;
		}
		set
		{
			openStatus = value;
		}
	}

	public string Message
	{
		get
		{
			return message;
		}
		set
		{
			message = value;
		}
	}

	public string OpenTime
	{
		get
		{
			return openTime;
		}
		set
		{
			openTime = value;
		}
	}

	/// <summary>
	/// Returns the same fixed text every time, whatever the fields hold.
	/// </summary>
	public string PreparationTimeText
	{
		get
		{
			return "準備中";
		}
	}

	public ProfilePlayDataLeague RankInfo
	{
		get
		{
			return rankInfo;
		}
		set
		{
			rankInfo = value;
		}
	}

	public int AttackWinCount
	{
		get
		{
			return attackWinCount;
		}
		set
		{
			attackWinCount = value;
		}
	}

	public int AttackLoseCount
	{
		get
		{
			return attackLoseCount;
		}
		set
		{
			attackLoseCount = value;
		}
	}

	public ColosseumLeagueHeader()
	{
		rank = 0;
		sumWinLeaguePoint = 0;
		leaguePoint = 0;
		needWinLeaguePoint = 0;
		remainingTime = 0;
		remainingTimeGetTime = 0f;
		league = ColosseumQuestData.LEAGUE_RANK.RANK_1;
		winPointForPromotion = 0;
		losePointForDemotion = 0;
		openStatus = OPEN_STATUS.NONE;
		message = string.Empty;
		openTime = string.Empty;
		rankInfo = new ProfilePlayDataLeague();
		attackWinCount = 0;
		attackLoseCount = 0;
	}

	public void DumpLog()
	{
	}
}
