using System;
using System.Globalization;

/// <summary>
/// 時刻文字列・残り時間の表示計算.
/// Times travel as "yyyy-MM-dd HH:mm:ss" (the server's and LocalPresentData's form).
/// </summary>
public static class CalcTimeString
{
	public const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

	/// <summary>
	/// 現在時刻の文字列.
	/// </summary>
	public static string GetTimeString()
	{
		return DateTime.Now.ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reads a time string; false when it is empty or not a time.
	/// </summary>
	public static bool TryParse(string time, out DateTime value)
	{
		value = DateTime.MinValue;
		if (string.IsNullOrEmpty(time)) return false;
		if (DateTime.TryParseExact(time, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)) return true;
		return DateTime.TryParse(time, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
	}

	public static int GetYear(string time)		{ DateTime t; return TryParse(time, out t) ? t.Year : 0; }
	public static int GetMonth(string time)		{ DateTime t; return TryParse(time, out t) ? t.Month : 0; }
	public static int GetDay(string time)		{ DateTime t; return TryParse(time, out t) ? t.Day : 0; }
	public static int GetHour(string time)		{ DateTime t; return TryParse(time, out t) ? t.Hour : 0; }
	public static int GetMinute(string time)	{ DateTime t; return TryParse(time, out t) ? t.Minute : 0; }

	/// <summary>
	/// 今がその時刻より前か. An empty or unreadable time counts as passed.
	/// </summary>
	public static bool IsBefore(string time)
	{
		DateTime t;
		if (!TryParse(time, out t)) return false;
		return DateTime.Now < t;
	}

	/// <summary>
	/// シェイク履歴の日時: "MM/dd HH:mm".
	/// </summary>
	public static string GetTimeStringForMShake(string time)
	{
		DateTime t;
		if (!TryParse(time, out t)) return string.Empty;
		return t.ToString("MM/dd HH:mm", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 残り秒 "hh:mm:ss" (負は0). 3725 gives "01:02:05".
	/// </summary>
	public static string GetTimeStringFromSecond(int second)
	{
		if (second < 0) second = 0;
		return (second / 3600).ToString("00") + ":" + (second / 60 % 60).ToString("00") + ":" + (second % 60).ToString("00");
	}

	/// <summary>
	/// 残り秒 "mm:ss" (負は0); minutes are not capped, so 3725 gives "62:05".
	/// </summary>
	public static string GetTimeMinutesSecondStringFromSecond(int second)
	{
		if (second < 0) second = 0;
		return (second / 60).ToString("00") + ":" + (second % 60).ToString("00");
	}

	/// <summary>
	/// 降臨ボス情報の残り時間 "hh:mm:ss".
	/// </summary>
	public static string GetTimeStringForBossInfo(int second)
	{
		return GetTimeStringFromSecond(second);
	}

	/// <summary>
	/// クエスト一覧の残り時間: 1日以上は "N日", 1分未満は "N秒", その間は "hh:mm".
	/// GUIListPartsStageSummon splits off the 日 / 秒 unit into its own label.
	/// </summary>
	public static string GetTimeStringForQuestList(int second)
	{
		if (second < 0) second = 0;
		if (second >= 24 * 3600) return (second / (24 * 3600)).ToString() + "日";
		if (second < 60) return second.ToString() + "秒";
		return (second / 3600).ToString("00") + ":" + (second / 60 % 60).ToString("00");
	}
}
