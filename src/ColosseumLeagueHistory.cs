/// <summary>
/// Wraps the array of league history items. It starts empty, so a new history loops over nothing.
/// </summary>
public class ColosseumLeagueHistory
{
	private ColosseumLeagueHistoryItem[] items;

	public ColosseumLeagueHistoryItem[] Items
	{
		get
		{
			return items;
		}
		set
		{
			items = value;
		}
	}

	public ColosseumLeagueHistory()
	{
		items = new ColosseumLeagueHistoryItem[0];
	}

	public void DumpLog()
	{
	}
}
