// ふるふる履歴リスト要素
public class ShakeMonsterHistoryListItem
{
	private int historyId;
	private int monsterId;
	private string shakeDate;

	public ShakeMonsterHistoryListItem()
	{
		historyId = 0;
		monsterId = 0;
		shakeDate = string.Empty;
	}

	public int HistoryId
	{
		get { return historyId; }
		set { historyId = value; }
	}

	public int MonsterId
	{
		get { return monsterId; }
		set { monsterId = value; }
	}

	public string ShakeDate
	{
		get { return shakeDate; }
		set { shakeDate = value; }
	}

	/// <summary>
	/// Read from monster master data on each access. An ID with no master entry yields 0 instead of
	/// a rarity, which keeps list sorting or display from needing a separate null check.
	/// </summary>
	public int Rarity
	{
		get
		{
			monsterMasterData monsterMaster = masterDataManager.Instance.getMonsterMasterData(monsterId);
			if (monsterMaster != null)
			{
				return monsterMaster.Rare;
			}
			return 0;
		}
	}

	public void DumpLog()
	{
	}
}
