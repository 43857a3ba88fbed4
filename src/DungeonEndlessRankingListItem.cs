/*
 * Carries one endless dungeon ranking row: the player's id, name, score, rank, level, leader
 * monster and a list of decks. It is a plain property bag; values are set from outside and nothing
 * is derived.
 */
using UnityEngine;

/**
 * エンドレスダンジョンランキングアイテムデータ
 * @class DungeonEndlessRankingListItem
 */
public class DungeonEndlessRankingListItem {
	private int userId;
	private string userName;
	private int score;
	private int rank;
	private int level;
	private int leaderMonsterId;
	/// <summary>
	/// Per-deck details for this row, one DungeonEndlessRankingListItemDeck per entry.
	/// </summary>
	private DungeonEndlessRankingListItemDeck[ ] decks;

	/**
	 * コンストラクタ
	 * @method DungeonEndlessRankingListItem
	 */
	public DungeonEndlessRankingListItem( ) {
		userId = 0;
		// Strings and arrays start empty rather than null, so a freshly built item can be read
		// without null checks.
		userName = string.Empty;
		score = 0;
		rank = 0;
		level = 0;
		leaderMonsterId = 0;
		decks = new DungeonEndlessRankingListItemDeck[ 0 ];
	}

	public int UserId {
		get{ return userId; }
		set{ userId = value; }
	}
	public string UserName {
		get{ return userName; }
		set{ userName = value; }
	}
	public int Score {
		get{ return score; }
		set{ score = value; }
	}
	public int Rank {
		get{ return rank; }
		set{ rank = value; }
	}
	public int Level {
		get{ return level; }
		set{ level = value; }
	}
	public int LeaderMonsterId {
		get{ return leaderMonsterId; }
		set{ leaderMonsterId = value; }
	}
	public DungeonEndlessRankingListItemDeck[ ] Decks {
		get{ return decks; }
		set{ decks = value; }
	}

	/**
	 * 文字列化
	 * @method DumpLog
	 */
	public void DumpLog( int id ) {
	}
}
