/*
 * Holds one endless dungeon history entry: world dungeon id, floor reached, clear time text and
 * its decks, starting as zero, an empty string and a zero-length deck array rather than null.
 */
using UnityEngine;

public class EndlessDungeonHistoryListItem
{
	
	private int				world_dungeon_id;
	private int 			arrival_floor;
	private string			clear_time;
	
	private EndlessDungeonHistoryListItemDeck[]		decks;

	public EndlessDungeonHistoryListItem ()
	{
		world_dungeon_id = 0;
		arrival_floor = 0;
		clear_time = string.Empty;
		
		decks = new EndlessDungeonHistoryListItemDeck[0];
	}
	
	public int WorldDungeonId
	{
		get { return world_dungeon_id; }
		set { world_dungeon_id = value; }
	}
	
	public int ArrivalFloor
	{
		get { return arrival_floor; }
		set { arrival_floor = value; }
	}
	
	public string ClearTime
	{
		get { return clear_time; }
		set { clear_time = value; }
	}
	
	public EndlessDungeonHistoryListItemDeck[] Decks
	{
		get { return decks; }
		set { decks = value; }
	}
	
	// ラッパー
	public string Time
	{
		// Reads the same field as ClearTime, read-only; Floor below likewise returns
		// arrival_floor.
		get { return clear_time; }
	}
	
	public int Floor
	{
		get { return arrival_floor; }
	}
	
	public void	DumpLog( int id )
	{

	}
	
}
