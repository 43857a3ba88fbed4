/// <summary>
/// Plain holder for one monster's ranking entry, with all four ints zero until set; it does not
/// derive from LocalBaseData and has no text serialization.
/// </summary>
public class DungeonMonsterRankingListItem
{
	private int monsterId;
	private int rank;
	private int score;
	private int useRate;

	public DungeonMonsterRankingListItem() 
	{
		monsterId = 0;
		rank = 0;
		score = 0;
		useRate = 0;
	}

	public int MonsterId
	{
		get { return monsterId; }
		set { monsterId = value; }
	}

	public int Rank
	{
		get { return rank; }
		set { rank = value; }
	}

	public int Score
	{
		get { return score; }
		set { score = value; }
	}

	public int UseRate
	{
		get { return useRate; }
		set { useRate = value; }
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}
}
