/// <summary>
/// Deck list for display, one entry per monster.
/// </summary>
public class ColosseumLeagueDisplayMonsterDeck
{
	private ColosseumLeagueDeckMonster[] monsters;

	public ColosseumLeagueDeckMonster[] Monsters
	{
		get
		{
			return monsters;
		}
		set
		{
			monsters = value;
		}
	}

	/// <summary>
	/// Starts empty so iteration needs no null check.
	/// </summary>
	public ColosseumLeagueDisplayMonsterDeck()
	{
		monsters = new ColosseumLeagueDeckMonster[0];
	}

	public void DumpLog()
	{
	}
}
