//  ふるふる報酬一覧リスト要素
public class ShakeMonsterRewardListItem
{
	public enum STATUS
	{
		LOCK,//受けっとっていない
		OPEN,//受けっとっていない
		CLEAR,//受けっとった
	}

	private int shake_quest_id;
	private int shake_quest_priority;
	private STATUS shake_quest_status;
	private string shake_quest_name;
	private string shake_quest_release_name;
	private AssetData[] assets;

	/// <summary>
	/// With LOCK status and no assets, MonsterId, MonsterRare and NumStarPiece all return 0.
	/// </summary>
	public ShakeMonsterRewardListItem()
	{
		shake_quest_id = 0;
		shake_quest_priority = 0;
		shake_quest_status = STATUS.LOCK;
		shake_quest_name = string.Empty;
		shake_quest_release_name = string.Empty;
		assets = new AssetData[0];
	}

	/// <summary>
	/// Priority, names and assets are copied from the quest master. If no master entry exists for
	/// id, only id and status are set: priority stays 0, and the names and assets stay null.
	/// </summary>
	public ShakeMonsterRewardListItem(int id, STATUS status, int monsterId=0)
	{
		shake_quest_id = id;
		shake_quest_status = status;
		
		ShakeMonsterQuestMasterData data = masterDataManager.Instance.getShakeMonsterQuestMasterData(id);
		if(data!=null)
		{
			shake_quest_priority = data.ShakeQuestPriority;
			shake_quest_name = data.ShakeQuestName;
			shake_quest_release_name = data.ShakeQuestReleaseName;

			// The extra monster is added only when the quest's own rewards hold no MONSTER asset;
			// otherwise monsterId is zeroed, so at most one extra monster is appended. For
			// example, a quest with only star pieces and monsterId 12 gives two assets: the star
			// pieces, then monster 12 with count 1.
			if(monsterId>0) {
				for(int i=0; i<data.ShakeQuestReward.Length; ++i) {
					if(data.ShakeQuestReward[i].AssetCategoryId == AssetData.CATEGORY.MONSTER) {
						monsterId = 0;
					}
				}
			}
			
			assets = new AssetData[data.ShakeQuestReward.Length + ((monsterId>0)?1:0)];
			
			int index = 0;
			for(; index<data.ShakeQuestReward.Length; ++index) {
				assets[index] = new AssetData(data.ShakeQuestReward[index]);
			}
			if(monsterId>0) {
				assets[index] = new AssetData(AssetData.CATEGORY.MONSTER, monsterId, 1);
			}
		}
	}

	public int ShakeQuestId
	{
		get { return shake_quest_id; }
		set { shake_quest_id = value; }
	}

	public int ShakeQuestPriority
	{
		get { return shake_quest_priority; }
		set { shake_quest_priority = value; }
	}

	public STATUS ShakeQuestStatus
	{
		get { return shake_quest_status; }
		set { shake_quest_status = value; }
	}

	public string ShakeQuestName
	{
		get { return shake_quest_name; }
		set { shake_quest_name = value; }
	}

	public string ShakeQuestReleaseName
	{
		get { return shake_quest_release_name; }
		set { shake_quest_release_name = value; }
	}

	public AssetData[] Assets
	{
		get { return assets; }
		set { assets = value; }
	}

	/// <summary>
	/// Returns the AssetValue of the first MONSTER asset in array order, or 0 when there is none.
	/// </summary>
	public int MonsterId
	{
		get {
			for(int i=0; i<assets.Length; ++i) {
				if(assets[i].AssetCategoryId == AssetData.CATEGORY.MONSTER) {
					return assets[i].AssetValue;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Checks MONSTER assets in order and returns the rarity of the first one that has a master
	/// entry; if none has one, it returns 0.
	/// </summary>
	public int MonsterRare
	{
		get {
			for (int i = 0; i < assets.Length; ++i)
			{
				if (assets[i].AssetCategoryId == AssetData.CATEGORY.MONSTER)
				{
					monsterMasterData monsterMaster = masterDataManager.Instance.getMonsterMasterData(assets[i].AssetValue);
					if (monsterMaster != null)
					{
						return monsterMaster.Rare;
					}
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Returns the count of the first STAR_PIECE asset only, not a sum over several.
	/// </summary>
	public int NumStarPiece
	{
		get
		{
			for (int i = 0; i < assets.Length; ++i)
			{
				if (assets[i].AssetCategoryId == AssetData.CATEGORY.STAR_PIECE)
				{
					return assets[i].AssetNum;
				}
			}
			return 0;
		}
	}

	public void DumpLog(int id)
	{
	}
}
