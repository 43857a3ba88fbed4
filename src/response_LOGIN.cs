/// <summary>
/// ログイン. The tutorial state, the recent fellow history, the branch to switch the API root to
/// and the push / collection flags (each only when the server sends it).
/// </summary>
public class response_LOGIN : responseBase
{
	public int tutorialStatus;
	public int tutorialStep;
	public int tutorialGachaThemeId;
	public string appBranchName;			// null のときはブランチ変更なし
	public int fellowCount;
	public int friendPoint;
	public WorldFellowHistoryListItem[] fellows;

	/// <summary>
	/// Key order fixes the index behind the accessors below: index 0 is pushFlag1 for IsFlag1Valid
	/// and GetFlag1, index 4 is collectionViewFlag for IsFlag5Valid and GetFlag5.
	/// </summary>
	private static readonly string[] FLAG_KEYS = { "pushFlag1", "pushFlag2", "pushFlag3", "pushFlag4", "collectionViewFlag" };
	/// <summary>
	/// flagValid records whether the server sent each key at all; flag holds its value, true for
	/// any non-zero int.
	/// </summary>
	private bool[] flagValid = new bool[FLAG_KEYS.Length];
	private bool[] flag = new bool[FLAG_KEYS.Length];

	public response_LOGIN(JSONObject json)
	{
		// STATUS.NONE is passed as an int and the stored value is cast back to the enum in
		// GetTutorialStatus.
		this.tutorialStatus = json.GetInt("tutorialStatus", (int)TutorialData.STATUS.NONE);
		this.tutorialStep = json.GetInt("tutorialStep");
		this.tutorialGachaThemeId = json.GetInt("tutorialGachaThemeId");

		string branch = json.GetString("appBranchName");
		// An empty string is folded into null, so callers need only one null check for no branch
		// change.
		this.appBranchName = string.IsNullOrEmpty(branch) ? null : branch;

		for (int i = 0; i < FLAG_KEYS.Length; i++) {
			// HasField is read separately so callers can tell an absent key from one that was
			// sent, whatever GetInt gives in the absent case.
			this.flagValid[i] = json.HasField(FLAG_KEYS[i]);
			this.flag[i] = (json.GetInt(FLAG_KEYS[i]) != 0);
		}

		// worldFellowHistory: {fellowCount, friendPoint, fellowList:[...]} or the bare list.
		JSONObject history = json.GetJSONObject("worldFellowHistory");
		JSONObject list = null;
		if (history != null) {
			list = history.IsArray ? history : history.GetJSONObject("fellowList");
			this.friendPoint = history.GetInt("friendPoint");
		}
		// A missing history, a missing fellowList or a non-array value all give count 0 and an
		// empty fellows array, never null.
		int count = (list != null && list.IsArray) ? list.Count : 0;
		this.fellows = new WorldFellowHistoryListItem[count];
		for (int i = 0; i < count; i++) {
			JSONObject item = list[i];
			WorldFellowHistoryListItem fellow = new WorldFellowHistoryListItem();
			fellow.UserId = item.GetInt("userId");
			fellow.Name = item.GetString("nickname");
			fellow.Level = item.GetInt("level");
			fellow.FellowTime = item.GetString("fellowTime");
			fellow.LeaderMonsterId = item.GetInt("leaderMonsterId");
			this.fellows[i] = fellow;
		}
		// The server's own fellowCount wins when present; otherwise the number of listed fellows
		// is used: with no fellowCount key and 3 list entries, fellowCount is 3.
		this.fellowCount = (history != null && history.HasField("fellowCount")) ? history.GetInt("fellowCount") : count;
	}

	public TutorialData.STATUS GetTutorialStatus()	{ return (TutorialData.STATUS)this.tutorialStatus; }
	public int GetTutorialStep()					{ return this.tutorialStep; }
	public int GetTutorialGachaThemeId()			{ return this.tutorialGachaThemeId; }

	public WorldFellowHistory CreateWorldFellowHistory()
	{
		WorldFellowHistory history = new WorldFellowHistory();
		history.FellowCount = this.fellowCount;
		history.FriendPoint = this.friendPoint;
		// The fellows array is shared with the returned history, not copied.
		history.Fellows = this.fellows;
		return history;
	}

	// Push通知: 1 アップデート情報 2 イベント情報 3 フレンド申請 4 プロフィールコメント, 5 ドロップアイテム表示
	public bool IsFlag1Valid() { return flagValid[0]; }
	public bool IsFlag2Valid() { return flagValid[1]; }
	public bool IsFlag3Valid() { return flagValid[2]; }
	public bool IsFlag4Valid() { return flagValid[3]; }
	public bool IsFlag5Valid() { return flagValid[4]; }
	public bool GetFlag1() { return flag[0]; }
	public bool GetFlag2() { return flag[1]; }
	public bool GetFlag3() { return flag[2]; }
	public bool GetFlag4() { return flag[3]; }
	public bool GetFlag5() { return flag[4]; }
}
