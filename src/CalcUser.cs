/*
 * Static user-side formulas: level and experience from a user experience table, capacity limits
 * built from base constants plus enhance-table additions, clamps for currencies, and recovery
 * countdown arithmetic. Both tables and the friend-based cost bonus live in static fields shared
 * by every caller. The tables start empty until their setters run, which makes LevelMax 1 and
 * every experience lookup 0. Nothing is cached, so each call scans the current tables again.
 */
using System;
using System.Text;

/// <summary>
/// ユーザーのパラメータ計算.
/// Level values come from the experience and enhance tables handed over by
/// APIAccessForMaster / APILocalData; recovery intervals are those LocalUserData counts down
/// (stamina 5 min, BP 10 min, duel point 1 min per point).
/// </summary>
public static class CalcUser
{
	public const int STAMINA_RECOVERY_SEC		= 5 * 60;		// スタミナ1回復の秒数
	public const int BP_RECOVERY_SEC			= 10 * 60;		// BP1回復の秒数
	public const int DUEL_POINT_RECOVERY_SEC	= 1 * 60;		// デュエルポイント1回復の秒数

	// レベル1の値 (強化テーブルはレベル2からの加算分)
	public const int STAMINA_MAX_BASE			= 20;
	public const int COST_MAX_BASE				= 30;
	public const int FRIEND_MAX_BASE			= 20;
	public const int MONSTER_MAX_BASE			= 50;
	public const int BP_MAX						= 5;
	public const int DUEL_POINT_MAX				= 5;

	public const int MAGIC_STONE_MAX			= 99999;
	public const int GAME_MONEY_MAX				= 9999999;
	public const int FRIEND_POINT_MAX			= 10000;		// 10000で満タン(GameBattle2のFP画面スキップ条件)

	/// <summary>
	/// The setters turn a null argument into an empty array, so the scans never see a null table.
	/// </summary>
	private static UserExperienceMasterData[] userExperienceMaster = new UserExperienceMasterData[0];
	private static UserEnhanceMasterData[] userEnhanceMaster = new UserEnhanceMasterData[0];
	/// <summary>
	/// UpdateCostMaxBonus or SetCostMaxBonus sets this value, and every CalcCostMax result includes
	/// it.
	/// </summary>
	private static int costMaxBonus = 0;						// フレンド数によるコスト加算

	public static void SetUserExperienceMaster(UserExperienceMasterData[] master)
	{
		userExperienceMaster = master ?? new UserExperienceMasterData[0];
	}

	public static void SetUserEnhanceMaster(UserEnhanceMasterData[] master)
	{
		userEnhanceMaster = master ?? new UserEnhanceMasterData[0];
	}

	//------------------------------------------------------------
	// レベル・経験値
	//------------------------------------------------------------

	public static int LevelMax
	{
		get {
			// Starting at 1 means an empty table still reports level 1 as the cap.
			int max = 1;
			foreach (UserExperienceMasterData data in userExperienceMaster) {
				if (data != null && data.Level > max) {
					max = data.Level;
				}
			}
			return max;
		}
	}

	public static int LimitLevel(int level)
	{
		return Math.Max(1, Math.Min(level, LevelMax));
	}

	public static bool IsLevelMax(int level)
	{
		return level >= LevelMax;
	}

	/// <summary>
	/// そのレベルに到達するための累計経験値. Levels past the table give the last level's value.
	/// </summary>
	public static int CalcExp(int level)
	{
		// Clamping first makes a request above the table answer with the top level's total. A
		// level with no row, even one inside the range, gives 0.
		level = LimitLevel(level);
		foreach (UserExperienceMasterData data in userExperienceMaster) {
			if (data != null && data.Level == level) {
				return data.TotalExp;
			}
		}
		return 0;
	}

	public static int LimitExp(int exp)
	{
		// The upper bound is the cumulative experience at LevelMax.
		return Math.Max(0, Math.Min(exp, CalcExp(LevelMax)));
	}

	//------------------------------------------------------------
	// 上限値
	//------------------------------------------------------------

	public static int CalcStaminaMax(int level)
	{
		int v = STAMINA_MAX_BASE;
		foreach (UserEnhanceMasterData data in userEnhanceMaster) {
			// Every row at or below the level adds its bonus, in any order: rows of +1 at level 2
			// and +2 at level 3 give 23 at level 3.
			if (data != null && data.Level <= level) v += data.StaminaAdd;
		}
		return v;
	}

	public static int CalcCostMax(int level)
	{
		// The friend bonus is added on top of the base before the table bonuses.
		int v = COST_MAX_BASE + costMaxBonus;
		foreach (UserEnhanceMasterData data in userEnhanceMaster) {
			if (data != null && data.Level <= level) v += data.CostAdd;
		}
		return v;
	}

	public static int CalcFriendMax(int level)
	{
		int v = FRIEND_MAX_BASE;
		foreach (UserEnhanceMasterData data in userEnhanceMaster) {
			if (data != null && data.Level <= level) v += data.FriendAdd;
		}
		return v;
	}

	public static int CalcMonsterMax(int level, int additional)
	{
		// The level takes no part in the result; only the additional slots change it.
		return MONSTER_MAX_BASE + additional;
	}

	public static int CalcBpMax(int level)
	{
		return BP_MAX;
	}

	public static int CalcDuelPointMax(int level)
	{
		return DUEL_POINT_MAX;
	}

	/// <summary>
	/// フレンド1人につきコスト+1 (PlayerFriendStatus.FriendNumForCostAdd と同じ数え方).
	/// </summary>
	public static void UpdateCostMaxBonus(int friendNum)
	{
		// Negative counts clamp to 0, while SetCostMaxBonus stores its value without clamping.
		costMaxBonus = Math.Max(0, friendNum);
	}

	public static void SetCostMaxBonus(int bonus)
	{
		costMaxBonus = bonus;
	}

	public static int GetCostMaxBonus()
	{
		return costMaxBonus;
	}

	public static int LimitMagicStone(int v)	{ return Math.Max(0, Math.Min(v, MAGIC_STONE_MAX)); }
	public static int LimitGameMoney(int v)		{ return Math.Max(0, Math.Min(v, GAME_MONEY_MAX)); }
	public static int LimitFriendPoint(int v)	{ return Math.Max(0, Math.Min(v, FRIEND_POINT_MAX)); }

	//------------------------------------------------------------
	// 回復時間
	// restSec は全回復までの残り秒. Lost* は足りないポイント数, *RestTime は次の1回復までの秒.
	//------------------------------------------------------------

	private static int CalcLost(int restSec, int interval)
	{
		if (restSec <= 0) return 0;
		// This rounds up: restSec 301 with a 300-second interval means 2 points are still missing.
		return (restSec + interval - 1) / interval;
	}

	private static int CalcRestTime(int restSec, int interval)
	{
		if (restSec <= 0) return 0;
		// This gives the time to the next single point: restSec 301 gives 1 second, and restSec
		// 600 gives (599 % 300) + 1 = 300. It is never 0 while any time remains.
		return (restSec - 1) % interval + 1;
	}

	public static int CalcLostStamina(int restSec)			{ return CalcLost(restSec, STAMINA_RECOVERY_SEC); }
	public static int CalcStaminaRestTime(int restSec)		{ return CalcRestTime(restSec, STAMINA_RECOVERY_SEC); }
	public static int CalcLostBp(int restSec)				{ return CalcLost(restSec, BP_RECOVERY_SEC); }
	public static int CalcBpRestTime(int restSec)			{ return CalcRestTime(restSec, BP_RECOVERY_SEC); }
	public static int CalcLostDuelPoint(int restSec)		{ return CalcLost(restSec, DUEL_POINT_RECOVERY_SEC); }
	public static int CalcDuelPointRestTime(int restSec)	{ return CalcRestTime(restSec, DUEL_POINT_RECOVERY_SEC); }

	/// <summary>
	/// 昇格期限までの残り秒 (表示は ColosseumLeaguePromotionLimit が hh:mm:ss にする).
	/// </summary>
	public static int CalcPromotionDeadlineRestTime(int restSec)
	{
		// A negative remainder shows as 0.
		return Math.Max(0, restSec);
	}

	//------------------------------------------------------------

	/// <summary>
	/// "0000 0007" のような表示用ユーザーコードを数値にする. Non-digits are skipped; no digits give 0.
	/// </summary>
	public static long ConvUserCodeStringToLong(string code)
	{
		if (string.IsNullOrEmpty(code)) return 0;
		StringBuilder digits = new StringBuilder();
		foreach (char c in code) {
			// Only ASCII digits are kept, so "0000 0007" becomes "00000007" and parses as 7.
			if (c >= '0' && c <= '9') digits.Append(c);
		}
		long v;
		// A run of digits too long for a long fails TryParse and also gives 0.
		if (digits.Length == 0 || !long.TryParse(digits.ToString(), out v)) return 0;
		return v;
	}
}
