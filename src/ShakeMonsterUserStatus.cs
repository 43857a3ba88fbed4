// ふるふるステータス
public class ShakeMonsterUserStatus
{
	public enum STATUS
	{
		NONE,
		FAR,
		NEAR,
		OK,
	}

	private int remainingApplication;// 残り申請可能時間
	private int maxRemainingApplication;
	/// <summary>
	/// The absolute realtimeSinceStartup second at which the countdown ends; 0 means none is
	/// running. It is left at the int default by the constructor.
	/// </summary>
	private int timeForFull;
	private int restTime;
	private bool isSelected;

	public ShakeMonsterUserStatus()
	{
		remainingApplication = 0;
		maxRemainingApplication = 0;
		restTime = 0;
		isSelected = false;
	}

	public int RemainingApplication
	{
		get { return remainingApplication; }
		set { remainingApplication = value; }
	}

	public int MaxRemainingApplication
	{
		get { return maxRemainingApplication; }
		set { maxRemainingApplication = value; }
	}

	public int RestTime
	{
		get { return restTime; }
	}

	public bool IsSelected
	{
		get { return isSelected; }
		set { isSelected = value; }
	}

	public int RestTimeInHour
	{
		get
		{
			if (restTime > 0)
			{
				return restTime / 3600;
			}
			return 0;
		}
	}

	public int RestTimeInMinute
	{
		get
		{
			if (restTime > 0)
			{
				return (restTime % 3600) / 60;
			}
			return 0;
		}
	}

	/// <summary>
	/// The share of the application time that has elapsed. For example, a maximum of 3600 with 900
	/// seconds left gives 100 * 2700 / 3600 = 75.
	/// </summary>
	public int FriendPercentage
	{
		get
		{
			if(maxRemainingApplication <= 0) // 分母は0にならないようにする
			{
				return 0;
			}
			if(restTime <= 0)
			{
				return 100;
			}
			int p = (100 * (maxRemainingApplication - restTime)) / maxRemainingApplication;
			return p;
		}
	}

	/// <summary>
	/// OK at 100 percent. Otherwise it is NEAR while the whole hours left are 0 or 1, which covers
	/// up to 7199 seconds because of integer division, and FAR beyond that.
	/// </summary>
	public STATUS Status
	{
		get
		{
			if (FriendPercentage >= 100)
			{
				return STATUS.OK;
			}
			if(RestTimeInHour <= 1)
			{
				return STATUS.NEAR;
			}
			return STATUS.FAR;
		}
	}

	public void DumpLog()
	{
	}

	/// <summary>
	/// Call this after RemainingApplication is set, to start the countdown from now; UpdateOnClient
	/// then recomputes restTime from real time.
	/// </summary>
	public void FixRestTime()
	{
		if(remainingApplication <= 0)
		{
			timeForFull = 0;
			restTime = 0;
		}
		else
		{
			timeForFull = (int)UnityEngine.Time.realtimeSinceStartup + remainingApplication;
			restTime = remainingApplication;
		}
	}

	public void UpdateOnClient(float deltaTime)
	{
		if(timeForFull > 0)
		{
			// Whole seconds are used because realtimeSinceStartup is truncated to int, and
			// deltaTime is ignored.
			restTime = timeForFull - (int)UnityEngine.Time.realtimeSinceStartup;
			if(restTime <= 0)
			{
				timeForFull = 0;
				restTime = 0;
			}
		}
	}
}
