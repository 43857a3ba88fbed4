/*
 * Holds one fellow entry: user id, name, level, the time as a string and the leader monster id.
 * All start at zero or empty and are stored by the setters without checks.
 */
using UnityEngine;

/// <summary>
/// 最近助けてくれたほかのユーザー
/// </summary>
public class WorldFellowHistoryListItem
{
	private int    user_id;    			// ユーザーID
	private string name;       			// ユーザー名
	private int    level;      			// ユーザーレベル
	private string fellow_time;         // ポイントをもらった日時
	private int    leader_monster_id;  // リーダーモンスターID

	#region Method

	public WorldFellowHistoryListItem ()
	{
		user_id    = 0;
		name       = string.Empty;
		level      = 0;
		fellow_time= string.Empty;
		leader_monster_id = 0;
	}

	public int UserId {
		get {
			return user_id;
		}
		set {
			user_id = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public string FellowTime {
		get {
			return fellow_time;
		}
		set {
			fellow_time = value;
		}
	}

	/// <summary>
	/// Only the id is kept; no monster data is looked up here, unlike in GachaHistoryListItem.
	/// </summary>
	public int LeaderMonsterId {
		get {
			return leader_monster_id;
		}
		set {
			leader_monster_id = value;
		}
	}

	#endregion


	#region Folk
	//釘付け
	public void DumpLog(int id)
	{
		
	}
	#endregion
}
