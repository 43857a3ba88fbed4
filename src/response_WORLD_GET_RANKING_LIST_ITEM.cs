/*
 * Holds one ranking row, read either from a server JSON object or, with the parameterless
 * constructor, from the local user's profile in masterDataManager with score and rank 0.
 * CreateDungeonRankingListItem copies the six values into a DungeonRankingListItem, mapping
 * nickname to UserName.
 */
using JsonFx.Json;

/**
 *	@brief	ランキング一覧のレスポンスデータ
 */
public class response_WORLD_GET_RANKING_LIST_ITEM : responseBase
{
	public response_WORLD_GET_RANKING_LIST_ITEM( JSONObject json )
	{
		this.userId				= json.GetInt( "userId" );
		this.level				= json.GetInt( "level" );
		this.nickname			= json.GetString( "nickname" );
		this.score				= json.GetInt( "score" );
		this.rank				= json.GetInt( "rank" );
		this.leaderMonsterId	= json.GetInt( "leaderMonsterId" );
	}

	/// <summary>
	/// Needs masterDataManager.Instance.userDataInfo to be loaded, since its fields are read
	/// without a null check.
	/// </summary>
	public response_WORLD_GET_RANKING_LIST_ITEM() {
		var userData		= masterDataManager.Instance.userDataInfo;
		this.userId			= userData.UserId;
		this.nickname		= userData.Name;
		this.score			= 0;
		this.rank			= 0;
		this.level			= userData.Lv;
		this.leaderMonsterId	= userData.LeaderMasterMonsterId;
	}

	// ---------------------------------------------------------------------------
	// external interface

	public DungeonRankingListItem CreateDungeonRankingListItem()
	{
		return new DungeonRankingListItem {
			UserId			= this.userId,
			UserName		= this.nickname,
			Score			= this.score,
			Rank			= this.rank,
			Level			= this.level,
			LeaderMonsterId	= this.leaderMonsterId
		};
	}

	// ---------------------------------------------------------------------------
	// server response implement
	
	public int			userId;
	public int			level;
	public string		nickname;
	public int			score;
	public int			rank;
	public int			leaderMonsterId;
}
