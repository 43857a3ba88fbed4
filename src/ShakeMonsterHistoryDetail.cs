// ふるふる履歴詳細
public class ShakeMonsterHistoryDetail : ShakeMonsterUserStatus
{
	private int playerUserId;
	private string playerName;
	private int playerLeaderMonsterId;
	private int partnerUserId;
	private string partnerName;
	private int partnerLeaderMonsterId;
	private string shakeDate;
	private int totalShakeCount;
	private int shakeMonsterId;
	private int shakeMonsterLv;
	private int clearQuestId;

	/// <summary>
	/// The countdown inherited from ShakeMonsterUserStatus is advanced each frame through
	/// ShakeData.UpdateOnClient, both for the single history detail and for each result detail.
	/// </summary>
	public ShakeMonsterHistoryDetail()
	{
		playerUserId = 0;
		playerName = string.Empty;
		playerLeaderMonsterId = 0;
		partnerUserId = 0;
		partnerName = string.Empty;
		partnerLeaderMonsterId = 0;
		shakeDate = string.Empty;
		totalShakeCount = 0;
		shakeMonsterId = 0;
		shakeMonsterLv = 0;
		clearQuestId = 0;
	}

	public int PlayerUserId
	{
		get { return playerUserId; }
		set { playerUserId = value; }
	}

	public string PlayerName
	{
		get { return playerName; }
		set { playerName = value; }
	}

	public int PlayerLeaderMonsterId
	{
		get { return playerLeaderMonsterId; }
		set { playerLeaderMonsterId = value; }
	}

	/// <summary>
	/// The name is resolved from monster master data on every read, not cached, so it follows
	/// whatever playerLeaderMonsterId currently holds.
	/// </summary>
	public string PlayerLeaderMonsterName
	{
		get
		{
			monsterMasterData monsterMaster = masterDataManager.Instance.getMonsterMasterData(playerLeaderMonsterId);
			return monsterMaster.MonsterName;
		}
	}

	public int PartnerUserId
	{
		get { return partnerUserId; }
		set { partnerUserId = value; }
	}

	public string PartnerName
	{
		get { return partnerName; }
		set { partnerName = value; }
	}

	public int PartnerLeaderMonsterId
	{
		get { return partnerLeaderMonsterId; }
		set { partnerLeaderMonsterId = value; }
	}

	/// <summary>
	/// The same per-read master lookup, done for the partner's leader monster.
	/// </summary>
	public string PartnerLeaderMonsterName
	{
		get
		{
			monsterMasterData monsterMaster = masterDataManager.Instance.getMonsterMasterData(partnerLeaderMonsterId);
			return monsterMaster.MonsterName;
		}
	}

	/// <summary>
	/// The date is kept as the string that was assigned; it is not parsed here.
	/// </summary>
	public string ShakeDate
	{
		get { return shakeDate; }
		set { shakeDate = value; }
	}

	public int TotalShakeCount
	{
		get { return totalShakeCount; }
		set { totalShakeCount = value; }
	}

	public int ShakeMonsterId
	{
		get { return shakeMonsterId; }
		set { shakeMonsterId = value; }
	}

	public int ShakeMonsterLv
	{
		get { return shakeMonsterLv; }
		set { shakeMonsterLv = value; }
	}

	public int ClearQuestId
	{
		get { return clearQuestId; }
		set { clearQuestId = value; }
	}

	public void DumpLog()
	{
	}

	//報酬をチェックして返す
	public ShakeMonsterRewardListItem CheckReward()
	{
		//報酬を受け取ります(クリアだけ特別対応)
		if (0 < clearQuestId)
		{
			// No monsterId is passed, so only the quest's own reward assets are copied in.
			ShakeMonsterRewardListItem ret = new ShakeMonsterRewardListItem(clearQuestId, ShakeMonsterRewardListItem.STATUS.CLEAR);
			return ret;
		}
		return null;
	}
}
