//  ゲームバランスダミー入力用　対戦相手探索結果
public class PvpSearchResult
{
	private int searchId;

	public PvpSearchResult()
	{
		// Stays 0 until a caller assigns it through SearchId.
		searchId = 0;
	}

	public int SearchId
	{
		get { return searchId; }
		set { searchId = value; }
	}

	public void DumpLog()
	{
	}
}
