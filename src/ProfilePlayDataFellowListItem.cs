using UnityEngine;

/// <summary>
/// プロフィール情報・一緒に遊んだユーザー情報
/// </summary>
public class ProfilePlayDataFellowListItem
{
	// フレンドのユーザー番号
	private int user_id;
	// 名前
	private string name;
	// レベル
	private int level;
	// フェローシップ時間
	private string fellow_time;
	// リーダーモンスターID
	private int leader_monster_id;

	// コンストラクタ
	public ProfilePlayDataFellowListItem()
	{
		user_id				= 0;					// フレンドのユーザー番号
		// Strings start empty rather than null, so a new entry's Name and FellowTime can be read
		// without null checks.
		name				= string.Empty;			// 名前
		level				= 0;					// レベル
		fellow_time			= string.Empty;			// フェローシップ時間
		leader_monster_id	= 0;					// リーダーモンスターID
	}

	public ProfilePlayDataFellowListItem( ProfilePlayDataFellowListItem _data )
	{
		// All fields come from Copy, so a null argument throws here too.
		this.Copy( _data );
	}

	/// <summary>
	/// ユーザーID プロパティ
	/// </summary>
	public int UserId
	{
		set { this.user_id = value; }
		get { return this.user_id; }
	}

	/// <summary>
	/// 名前 プロパティ
	/// </summary>
	public string Name
	{
		set { this.name = value; }
		get { return this.name; }
	}

	/// <summary>
	/// レベル プロパティ
	/// </summary>
	public int Level
	{
		set { this.level = value; }
		get { return this.level; }
	}

	/// <summary>
	/// フェローシップ時間 プロパティ
	/// </summary>
	public string FellowTime
	{
		set { this.fellow_time = value; }
		get { return this.fellow_time; }
	}

	/// <summary>
	/// リーダーモンスターID プロパティ
	/// </summary>
	public int LeaderMonsterId
	{
		set { this.leader_monster_id = value; }
		get { return this.leader_monster_id; }
	}

	/// <summary>
	/// Overwrites every field from _data. The strings are immutable, so the two entries share no
	/// state that can change. A null _data throws NullReferenceException.
	/// </summary>
	public void Copy( ProfilePlayDataFellowListItem _data )
	{
		this.user_id			= _data.user_id;
		this.name				= _data.name;
		this.level				= _data.level;
		this.fellow_time		= _data.fellow_time;
		this.leader_monster_id	= _data.leader_monster_id;
	}

	public void DumpLog( int id )
	{
	}
}
