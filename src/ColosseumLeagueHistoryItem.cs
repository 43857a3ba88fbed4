/*
 * Holds one league battle history entry: the result, ids, point change, time texts, int flags,
 * whether this side attacked, and two user detail records, Detail and DetailOwn. Derived
 * properties turn the int flags into bools and give the own result. ColosseumUserSelectSet
 * overwrites this entry from another one. Reading MatchResultOwn or IsRevengeEnabledBool writes to
 * the Unity debug log each time.
 */
using UnityEngine;

public class ColosseumLeagueHistoryItem
{
	private ColosseumQuestData.MATCH_RESULT matchResult;

	private int historyId;

	private int resultPoint;

	private string time;

	private int targetNowRate;

	/// <summary>
	/// isRevengeEnabled, isReplayEnabled and isWinBattle use 1 for yes. In the derived properties,
	/// any other value counts as no, not only 0.
	/// </summary>
	private int isRevengeEnabled;

	private int isReplayEnabled;

	private int isWinBattle;

	private bool isAttackFlg;

	private string agoTime;

	private ColosseumLeagueUserDetail detail;

	private ColosseumLeagueUserDetail detailOwn;

	public ColosseumQuestData.MATCH_RESULT MatchResult
	{
		get
		{
			return matchResult;
		}
		set
		{
			matchResult = value;
		}
	}

	public int HistoryId
	{
		get
		{
			return historyId;
		}
		set
		{
			historyId = value;
		}
	}

	public int ResultPoint
	{
		get
		{
			return resultPoint;
		}
		set
		{
			resultPoint = value;
		}
	}

	public string Time
	{
		get
		{
			return time;
		}
		set
		{
			time = value;
		}
	}

	public int TargetNowRate
	{
		get
		{
			return targetNowRate;
		}
		set
		{
			targetNowRate = value;
		}
	}

	public int IsRevengeEnabled
	{
		get
		{
			return isRevengeEnabled;
		}
		set
		{
			isRevengeEnabled = value;
		}
	}

	public bool IsRevengeEnabledBool
	{
		get
		{
			// True only when this side did not attack, MatchResultOwn equals LOSE and
			// IsRevengeEnabled is 1. Reading MatchResultOwn here adds a second log line.
			bool isAttackFlg = this.isAttackFlg;
			Debug.Log("isAttacker = " + isAttackFlg + ", IsRevengeEnabled =" + IsRevengeEnabled + ", MatchResultOwn=" + MatchResultOwn);
			return (!isAttackFlg && MatchResultOwn == ColosseumQuestData.MATCH_RESULT.LOSE && IsRevengeEnabled == 1) ? true : false;
		}
	}

	public int IsReplayEnabled
	{
		get
		{
			return isReplayEnabled;
		}
		set
		{
			isReplayEnabled = value;
		}
	}

	public bool IsReplayEnabledBool
	{
		get
		{
			return (IsReplayEnabled == 1) ? true : false;
		}
	}

	public int IsWinBattle
	{
		get
		{
			return isWinBattle;
		}
		set
		{
			isWinBattle = value;
		}
	}

	public ColosseumQuestData.MATCH_RESULT MatchResultOwn
	{
		get
		{
			Debug.Log("IsWinBattle = " + IsWinBattle);
			// Maps IsWinBattle 1 to the MATCH_RESULT with value 1 and every other value to the one
			// with value 0. It ignores the stored matchResult field.
			return (ColosseumQuestData.MATCH_RESULT)((IsWinBattle == 1) ? 1 : 0);
		}
	}

	public bool IsAttackFlg
	{
		get
		{
			return isAttackFlg;
		}
		set
		{
			isAttackFlg = value;
		}
	}

	public string AgoTime
	{
		get
		{
			return agoTime;
		}
		set
		{
			agoTime = value;
		}
	}

	public ColosseumLeagueUserDetail Detail
	{
		get
		{
			return detail;
		}
		set
		{
			detail = value;
		}
	}

	public ColosseumLeagueUserDetail DetailOwn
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

	public ColosseumLeagueHistoryItem()
	{
		matchResult = ColosseumQuestData.MATCH_RESULT.LOSE;
		historyId = 0;
		resultPoint = 0;
		time = string.Empty;
		targetNowRate = 0;
		isRevengeEnabled = 0;
		isReplayEnabled = 0;
		isWinBattle = 0;
		isAttackFlg = false;
		agoTime = string.Empty;
		detail = new ColosseumLeagueUserDetail();
		detailOwn = new ColosseumLeagueUserDetail();
	}

	public void DumpLog(int id)
	{
	}

	/// <summary>
	/// Assigns each of the twelve fields from _item, overwriting every value this item held. A null
	/// _item throws NullReferenceException on the first read.
	/// </summary>
	public void ColosseumUserSelectSet(ColosseumLeagueHistoryItem _item)
	{
		matchResult = _item.MatchResult;
		historyId = _item.HistoryId;
		resultPoint = _item.ResultPoint;
		time = _item.Time;
		targetNowRate = _item.TargetNowRate;
		isRevengeEnabled = _item.IsRevengeEnabled;
		isReplayEnabled = _item.IsReplayEnabled;
		isWinBattle = _item.IsWinBattle;
		isAttackFlg = _item.isAttackFlg;
		agoTime = _item.AgoTime;
		detail = _item.Detail;
		detailOwn = _item.DetailOwn;
	}
}
