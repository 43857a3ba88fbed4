/*
 * Holds one deck of a history entry: deck number, hp, attack, magic and an int array of monster
 * ids, all zero by default, with MonsterList a zero-length array rather than null.
 */
using UnityEngine;

public class EndlessDungeonHistoryListItemDeck
{
	
	private int deckNum;
	private int hp;
	private int attack;
	private int magic;
	private int[] monsterList;
	
	public EndlessDungeonHistoryListItemDeck ()
	{
		deckNum		= 0;
		hp			= 0;
		attack		= 0;
		magic		= 0;
		
		monsterList = new int[0];
	}
	
	public int DeckNum
	{
		get { return deckNum; }
		set { deckNum = value; }
	}
	
	public int Hp
	{
		get { return hp; }
		set { hp = value; }
	}
	
	public int Attack
	{
		get { return attack; }
		set { attack = value; }
	}
	
	public int Magic
	{
		get { return magic; }
		set { magic = value; }
	}
	
	public int[] MonsterList
	{
		get { return monsterList; }
		set { monsterList = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
}
