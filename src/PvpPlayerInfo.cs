//  ゲームバランスダミー入力用　プレイヤーのPVP情報
public class PvpPlayerInfo
{
	private int battlePoint;
	private int duelPoint;
	private int duelPointMax;
	private int leagueId;
	private string leagueName;
	private string leagueDescription;
	private int seasonId;
	private int seasonTotalPoint;	// そのシーズンにおける全プレイヤー合計対戦ポイント (今月期の強さ)
	private int recoverySec;		// 対戦ポイント回復にかかる時間(in seconds)
	/// <summary>
	/// The absolute time, in whole seconds of UnityEngine.Time.realtimeSinceStartup, at which duel
	/// points become full; 0 means no recovery is running and UpdateOnClient does nothing.
	/// </summary>
	private int timeForDuelPointRecoveryFull;
	/// <summary>
	/// Seconds left as computed by CalcUser.CalcDuelPointRestTime; it is read only by
	/// DuelPointRecovery for display.
	/// </summary>
	private int restTimeForDuelPointRecovery;

	/// <summary>
	/// The two recovery timers are not set here; they keep the int default 0 until
	/// FixTimeForDuelPointRecovery runs.
	/// </summary>
	public PvpPlayerInfo()
	{
		battlePoint = 0;
		duelPoint = 0;
		duelPointMax = 0;
		leagueId = 0;
		leagueName = string.Empty;
		leagueDescription = string.Empty;
		seasonId = 0;
		seasonTotalPoint = 0;
		recoverySec = 0;
	}

	public int BattlePoint
	{
		get { return battlePoint; }
		set { battlePoint = value; }
	}

	public int DuelPoint
	{
		get { return duelPoint; }
		set { duelPoint = value; }
	}

	public int DuelPointMax
	{
		get { return duelPointMax; }
		set { duelPointMax = value; }
	}

	public int LeagueId
	{
		get { return leagueId; }
		set { leagueId = value; }
	}

	public string LeagueName
	{
		get { return leagueName; }
		set { leagueName = value; }
	}

	public string LeagueDescription
	{
		get { return leagueDescription; }
		set { leagueDescription = value; }
	}

	public int SeasonId
	{
		get { return seasonId; }
		set { seasonId = value; }
	}

	public int SeasonTotalPoint
	{
		get { return seasonTotalPoint; }
		set { seasonTotalPoint = value; }
	}

	public int RecoverySec
	{
		get { return recoverySec; }
		set { recoverySec = value; }
	}

	/// <summary>
	/// Empty once duelPoint reaches duelPointMax; otherwise the rest seconds are formatted as
	/// zero-padded minutes and seconds. For example, 125 gives あと02:05. Minutes are not capped, so
	/// 3725 gives あと62:05.
	/// </summary>
	public string DuelPointRecovery
	{
		get
		{
			if (duelPoint >= duelPointMax)
			{
				return string.Empty;
			}

			int min = this.restTimeForDuelPointRecovery / 60;
			int sec = this.restTimeForDuelPointRecovery % 60;
			string str = "あと" + min.ToString("00") + ":" + sec.ToString("00");

			return str;
		}
	}

	public void DumpLog()
	{
	}

	/// <summary>
	/// Call this after recoverySec is set, to anchor the countdown to the current real time; a
	/// value of 0 or less clears both timers.
	/// </summary>
	public void FixTimeForDuelPointRecovery()
	{
		if(recoverySec <= 0)
		{
			timeForDuelPointRecoveryFull = 0;
			restTimeForDuelPointRecovery = 0;
		}
		else
		{
			timeForDuelPointRecoveryFull = (int)UnityEngine.Time.realtimeSinceStartup + recoverySec;
			restTimeForDuelPointRecovery = CalcUser.CalcDuelPointRestTime(recoverySec);
		}
	}

	//毎フレーム更新で呼ばれると思ってる
	//現在時刻と次回回復時間を元に回復ポイント/残り時間を更新しています
	public void UpdateOnClient(float deltaTime)
	{
		if(timeForDuelPointRecoveryFull > 0)
		{
			// deltaTime is not used: the remaining time is recomputed from realtimeSinceStartup on
			// every call.
			int restTimeRealTime = timeForDuelPointRecoveryFull - (int)UnityEngine.Time.realtimeSinceStartup;
			int lostDuelPoint = CalcUser.CalcLostDuelPoint(restTimeRealTime);
			// Once nothing is missing, points are set to the maximum and both timers are zeroed,
			// which stops further updates.
			if(lostDuelPoint <= 0)
			{
				duelPoint = duelPointMax;
				timeForDuelPointRecoveryFull = 0;
				restTimeForDuelPointRecovery = 0;
			}
			else
			{
				duelPoint = duelPointMax - lostDuelPoint;
				restTimeForDuelPointRecovery = CalcUser.CalcDuelPointRestTime(restTimeRealTime);
			}
		}
	}
}
