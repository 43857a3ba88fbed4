/// <summary>
/// Holds the outcome data of a dungeon: the clear type, bonus monsters, star-collection progress,
/// puzzle rank change, endless rewards, score and an added gacha monster id. The constructor
/// creates one DungeonResultStarCollectionData and one DungeonResultPuzzleRankData for the result
/// to own. None of the classes here derive from LocalBaseData, so none has text serialization. The
/// constructor fills every array and object, so readers see empty values rather than null until a
/// caller replaces them.
/// </summary>
public class DungeonResultData
{
	/// <summary>
	/// NONE is the first member, so an unset ClearType has the int value zero.
	/// </summary>
	public enum _QUEST_CLEAR_TYPE
	{
		_QUEST_CLEAR_TYPE_NONE,			//クリア種別「なし」
		_QUEST_CLEAR_TYPE_DUNGEON,		//クリア種別「ダンジョン」
		_QUEST_CLEAR_TYPE_STAGE,		//クリア種別「ステージ」
		_QUEST_CLEAR_TYPE_AREA,			//クリア種別「エリア」
		_QUEST_CLEAR_TYPE_WORLD,		//クリア種別「ワールド」
	}

	private _QUEST_CLEAR_TYPE		clear_type;
	private userMonsterData			clear_bonus_monster;
	private int[]					clear_bonus_monster_ids;
	private DungeonResultStarCollectionData starCollection;
	private DungeonResultPuzzleRankData puzzleRank;
	private EndlessDungeonReward[]  endlessRewards;
	private int score;	// 単純なスコア
	private int[] score_detail;	// RT用に分解した詳細なスコア
	private int addGachaMonsterId;	// 追加されたガチャ景品のモンスターID

	public DungeonResultData()
	{
		clear_type = _QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE;
		clear_bonus_monster = new userMonsterData();
		clear_bonus_monster_ids = new int[0];
		starCollection = new DungeonResultStarCollectionData();
		puzzleRank = new DungeonResultPuzzleRankData();
		endlessRewards = new EndlessDungeonReward[0];
		score = 0;
		score_detail = new int[0];
		addGachaMonsterId  = 0;
	}

	//デバッグ用メンバ表示
	public void DumpLog()
	{
	}

	public _QUEST_CLEAR_TYPE ClearType
	{
		get { return clear_type; }
		set { clear_type = value; }
	}

	public userMonsterData ClearBonusMonster
	{
		get { return clear_bonus_monster; }
		set { clear_bonus_monster = value; }
	}

	/// <summary>
	/// Requires ClearBonusMonster to be non-null; the constructor supplies one, but the setter
	/// accepts any value.
	/// </summary>
	public bool IsClearBonusMonsterValid
	{
		get { return clear_bonus_monster.UserMonsterId > 0; }
	}

	/// <summary>
	/// This and ClearBonusUserMonsterId read through to the current ClearBonusMonster, so replacing
	/// that object changes both.
	/// </summary>
	public int ClearBonusMonsterId
	{
		get { return clear_bonus_monster.MonsterId; }
	}

	public int ClearBonusUserMonsterId
	{
		get { return clear_bonus_monster.UserMonsterId; }
	}

	public int[] ClearBonusMonsterIds
	{
		get { return clear_bonus_monster_ids; }
		set { clear_bonus_monster_ids = value; }
	}
	
	public DungeonResultStarCollectionData StarCollection
	{
		get { return starCollection; }
		set { starCollection = value; }
	}
	
	public DungeonResultPuzzleRankData PuzzleRank
	{
		get { return puzzleRank; }
		set { puzzleRank = value; }
	}
	
	public EndlessDungeonReward[] EndlessRewards
	{
		get { return endlessRewards; }
		set { endlessRewards = value; }
	}

	public int Score
	{
		get { return score; }
		set { score = value; }
	}

	public int[] ScoreDetail
	{
		get { return score_detail; }
		set { score_detail = value; }
	}

	public int AddGachaMonsterId
	{
		get { return addGachaMonsterId; }
		set { addGachaMonsterId = value; }
	}

	/// <summary>
	/// Returns the bonus id with the highest master-data Rare, or 0 for a null or empty array.
	/// Example: ids 10, 20 and 30 with Rare 3, 5 and 5 return 20. If no id has master data with
	/// Rare above 0, index 0 stays chosen and the first id is returned.
	/// </summary>
	public int GetHighRareMonsterIdFromClearBonusMonsterIds()
	{
		if( (clear_bonus_monster_ids != null) && (0 < clear_bonus_monster_ids.Length) )
		{
			int highRare = 0;
			int highRareIndex = 0;
			for( int i=0; i<clear_bonus_monster_ids.Length; ++i )
			{
				monsterMasterData _monster_data = masterDataManager.Instance.getMonsterMasterData( clear_bonus_monster_ids[i] );
				// Ids without master data are skipped rather than failing; the strict < keeps the
				// earliest of equal rarities.
				if( (_monster_data != null) && (highRare < _monster_data.Rare) )
				{
					highRare = _monster_data.Rare;
					highRareIndex = i;
				}
			}
			return clear_bonus_monster_ids[highRareIndex];
		}
		return 0;
	}
	
	public void ClearEndlessDungeonReward()
	{
		// Replaces the rewards with an empty array rather than null, so callers can still read
		// Length.
		endlessRewards = new EndlessDungeonReward[0];
	}
}


/// <summary>
/// Holds the puzzle rank before and after, both zero until set; it computes no difference between
/// them.
/// </summary>
public class DungeonResultPuzzleRankData
{
	private int puzzle_rank_before;
	private int puzzle_rank_after;

	public DungeonResultPuzzleRankData()
	{
		puzzle_rank_before = 0;
		puzzle_rank_after = 0;
	}

	//デバッグ用メンバ表示
	public void DumpLog()
	{
	}

	public int PuzzleRankBefore
	{
		get { return puzzle_rank_before; }
		set { puzzle_rank_before = value; }
	}

	public int PuzzleRankAfter
	{
		get { return puzzle_rank_after; }
		set { puzzle_rank_after = value; }
	}
}


/// <summary>
/// Holds star-collection progress before and after, plus its rewards; IsValid starts false.
/// </summary>
public class DungeonResultStarCollectionData
{
	private bool					is_valid;
	private int						before_need_star_num;
	private int						after_need_star_num;
	private int[]					before_star_num_detail;
	private int[]					after_star_num_detail;
	private int						before_star_num;
	private int						after_star_num;
	private DungeonResultStarCollectionReward[] rewards;

	public DungeonResultStarCollectionData()
	{
		is_valid = false;
		before_need_star_num = 0;
		after_need_star_num = 0;
		// The two detail arrays start with three zero slots, unlike the other arrays here, which
		// start empty.
		before_star_num_detail = new int[3];
		after_star_num_detail = new int[3];
		before_star_num = 0;
		after_star_num = 0;
		rewards = new DungeonResultStarCollectionReward[0];
	}

	//デバッグ用メンバ表示
	public void DumpLog()
	{
	}
	
	public bool IsValid
	{
		get { return is_valid; }
		set { is_valid = value; }
	}
	
	public int BeforeNeedStarNum
	{
		get { return before_need_star_num; }
		set { before_need_star_num = value; }
	}
	
	public int AfterNeedStarNum
	{
		get { return after_need_star_num; }
		set { after_need_star_num = value; }
	}
	
	public int[] BeforeStarNumDetail
	{
		get { return before_star_num_detail; }
		set { before_star_num_detail = value; }
	}
	
	public int[] AfterStarNumDetail
	{
		get { return after_star_num_detail; }
		set { after_star_num_detail = value; }
	}
	
	public int BeforeStarNum
	{
		get { return before_star_num; }
		set { before_star_num = value; }
	}
	
	public int AfterStarNum
	{
		get { return after_star_num; }
		set { after_star_num = value; }
	}
	
	public DungeonResultStarCollectionReward[] Rewards
	{
		get { return rewards; }
		set { rewards = value; }
	}
}


/// <summary>
/// Holds one reward threshold: its id, the star count needed and the granted asset, which starts as
/// a fresh AssetData rather than null.
/// </summary>
public class DungeonResultStarCollectionReward
{
	private int						world_star_collection_reward_id;
	private int						need_star_num;
	private AssetData				asset;

	public DungeonResultStarCollectionReward()
	{
		world_star_collection_reward_id = 0;
		need_star_num = 0;
		asset = new AssetData();
	}
	
	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}

	public int WorldStarCollectionRewardId
	{
		get { return world_star_collection_reward_id; }
		set { world_star_collection_reward_id = value; }
	}
	
	public int NeedStarNum
	{
		get { return need_star_num; }
		set { need_star_num = value; }
	}
	
	public AssetData Asset
	{
		get { return asset; }
		set { asset = value; }
	}
}
