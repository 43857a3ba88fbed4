/*
 * Holds one deck's number, stats and monster list for an endless ranking row;
 * DungeonEndlessRankingListItem keeps an array of these.
 */
using UnityEngine;

/**
 * エンドレスダンジョンランキングデッキアイテムデータ
 * @class DungeonEndlessRankingListItemDeck
 */
public class DungeonEndlessRankingListItemDeck {
	private int deckNum;
	private int hp;
	private int attack;
	private int magic;
	/// <summary>
	/// Monster id list; it starts as an empty array, not null, so enumerating a new deck yields
	/// nothing.
	/// </summary>
	private int[ ] monsterList;

	/**
	 * コンストラクタ
	 * @method DungeonEndlessRankingListItemDeck
	 */
	public DungeonEndlessRankingListItemDeck( ) {
		deckNum = 0;
		hp = 0;
		attack = 0;
		magic = 0;
		monsterList = new int[ 0 ];
	}

	public int DeckNum {
		get{ return deckNum; }
		set{ deckNum = value; }
	}
	public int Hp {
		get{ return hp; }
		set{ hp = value; }
	}
	public int Attack {
		get{ return attack; }
		set{ attack = value; }
	}
	public int Magic {
		get{ return magic; }
		set{ magic = value; }
	}
	public int[ ] MonsterList {
		get{ return monsterList; }
		set{ monsterList = value; }
	}

	/**
	 * 文字列化
	 * @method DumpLog
	 */
	public void DumpLog( int id ) {
	}
}
