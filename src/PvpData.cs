/// <summary>
/// Collects the whole PvP state in public fields: the player and deck info, attack and defense
/// histories, search and matching results, three ranking lists each with the player's rank in it,
/// and the current battle start and result. The constructor fills every reference with a new object
/// or an empty array.
/// </summary>
public class PvpData
{
	public PvpPlayerInfo playerInfo;
	public PvpDeckInfo deckInfo;
	public PvpBattleHistory[] attackHistorys;
	public PvpBattleHistory[] defenseHistorys;
	public PvpSearchResult searchResult;
	public PvpMatchingListItem[] matchingListItems;
	public PvpRankingListItem[] rankingListItemsForAll;
	/// <summary>
	/// Each ranking list has its own player rank field, and all three ranks start at 0.
	/// </summary>
	public int playerRankForAll;
	public PvpRankingListItem[] rankingListItemsForLeague;
	public int playerRankForLeague;
	public PvpRankingListItem[] rankingListItemsForFriend;
	public int playerRankForFriend;
	public PvpBattleStart battleStart;
	public PvpBattleResult battleResult;

	public PvpData()
	{
		playerInfo = new PvpPlayerInfo();
		deckInfo = new PvpDeckInfo();
		// Empty arrays rather than null, so callers can iterate any list before data arrives.
		attackHistorys = new PvpBattleHistory[] {};
		defenseHistorys = new PvpBattleHistory[] {};
		searchResult = new PvpSearchResult();
		matchingListItems = new PvpMatchingListItem[] {};
		rankingListItemsForAll = new PvpRankingListItem[] {};
		playerRankForAll = 0;
		rankingListItemsForLeague = new PvpRankingListItem[] {};
		playerRankForLeague = 0;
		rankingListItemsForFriend = new PvpRankingListItem[] {};
		playerRankForFriend = 0;
		battleStart = new PvpBattleStart();
		battleResult = new PvpBattleResult();
	}

	/// <summary>
	/// Passes deltaTime only to playerInfo; the other fields are not advanced. playerInfo must be
	/// non-null, and because the field is public it can be reassigned.
	/// </summary>
	public void UpdateOnClient(float deltaTime)
	{
		playerInfo.UpdateOnClient(deltaTime);
	}
}
