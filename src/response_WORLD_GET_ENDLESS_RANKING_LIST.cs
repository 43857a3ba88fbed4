/// <summary>
/// Parses an endless-dungeon ranking response that holds two rankings, one over all players and one
/// over friends. Each ranking has a list of entries and the current user's own entry. The caller
/// passes the JSON key of each section. Entries carry user, score, rank and leader monster data
/// plus a deck list, and the Create methods convert list, entry and deck into
/// DungeonEndlessRankingListItem objects. When a section or its own-rank part is missing, a
/// placeholder built from the local user's master data, with score and rank 0, takes its place.
/// </summary>
public class response_WORLD_GET_ENDLESS_RANKING_LIST : responseBase
{
		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[] allItems;
		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM mineForAll;

		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[] friendItems;
		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM mineForFriend;

		public response_WORLD_GET_ENDLESS_RANKING_LIST( JSONObject json, string nameForAll, string nameForFriend )
		{
				JSONObject jsonRankingForAll = json.GetJSONObject( nameForAll );
				// A section counts only if it exists and has a "ranking" field; otherwise its list
				// becomes empty and its own entry becomes the placeholder.
				if ( jsonRankingForAll != null && jsonRankingForAll.HasField( "ranking" ) ) {
						JSONObject jsonRanking = jsonRankingForAll.GetJSONObject( "ranking" );
						if ( jsonRanking.IsProperArray( "userId" ) ) {
								allItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[jsonRanking.Count];
								for ( int i = 0; i < jsonRanking.Count; ++i ) {
										allItems[i] = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM( jsonRanking[i] );
								}
						} else {
								allItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[0];
						}

						JSONObject jsonMyRank = jsonRankingForAll.GetJSONObject( "myrank" );
						// A "myrank" object whose keys list is null falls back to the placeholder
						// built from local user data.
						if ( ( jsonMyRank.keys != null ) ) {
								mineForAll = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM( jsonMyRank );
						} else {
								mineForAll = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM();
						}
				} else {
						allItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[0];
						mineForAll = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM();
				}

				// The friend section repeats the same steps as the all-players section, using its
				// own key.
				JSONObject jsonRankingForFriend = json.GetJSONObject( nameForFriend );
				if ( jsonRankingForFriend != null && jsonRankingForFriend.HasField( "ranking" ) ) {
						JSONObject jsonRanking = jsonRankingForFriend.GetJSONObject( "ranking" );
						if ( jsonRanking.IsProperArray( "userId" ) ) {
								friendItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[jsonRanking.Count];
								for ( int i = 0; i < jsonRanking.Count; ++i ) {
										friendItems[i] = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM( jsonRanking[i] );
								}
						} else {
								friendItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[0];
						}

						JSONObject jsonMyRank = jsonRankingForFriend.GetJSONObject( "myrank" );
						if ( ( jsonMyRank.keys != null ) ) {
								mineForFriend = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM( jsonMyRank );
						} else {
								mineForFriend = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM();
						}
				} else {
						friendItems = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM[0];
						mineForFriend = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM();
				}
		}

		public DungeonEndlessRankingListItem[] CreateEndlessDungeonRankingListItemsForAll()
		{
				var items = new DungeonEndlessRankingListItem[allItems.Length];
				for ( int i = 0; i < allItems.Length; ++i ) {
						items[i] = allItems[i].CreateDungeonEndlessRankingListItem();
				}
				return items;
		}

		public DungeonEndlessRankingListItem[] CreateEndlessDungeonRankingListItemsForFriend()
		{
				var items = new DungeonEndlessRankingListItem[friendItems.Length];
				for ( int i = 0; i < friendItems.Length; ++i ) {
						items[i] = friendItems[i].CreateDungeonEndlessRankingListItem();
				}
				return items;
		}

		public DungeonEndlessRankingListItem CreateEndlessDungeonRankingListItemForMineForAll()
		{
				DungeonEndlessRankingListItem item = mineForAll.CreateDungeonEndlessRankingListItem();
				// UserId is always overwritten with the id held by APIAgent, whether the entry
				// came from "myrank" or from the placeholder.
				item.UserId = APIAgent.Instance.userId;
				return item;
		}

		public DungeonEndlessRankingListItem CreateEndlessDungeonRankingListItemForMineForFriend()
		{
				DungeonEndlessRankingListItem item = mineForFriend.CreateDungeonEndlessRankingListItem();
				item.UserId = APIAgent.Instance.userId;
				return item;
		}
}

public class response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM : responseBase
{
		public int userId;
		public int level;
		public string nickname;
		public int score;
		public int rank;
		public int leaderMonsterId;
		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK[] decks;

		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM( JSONObject json )
		{
				userId = json.GetInt( "userId" );
				level = json.GetInt( "level" );
				nickname = json.GetString( "nickname" );
				score = json.GetInt( "score" );
				rank = json.GetInt( "rank" );
				leaderMonsterId = json.GetInt( "leaderMonsterId" );

				JSONObject decksJSON = json.GetJSONObject( "deck" );
				// decksJSON is tested as a bool before IsProperArray, so an entry without a "deck"
				// field gets an empty deck array.
				if ( decksJSON && decksJSON.IsProperArray( "deckNum" ) ) {
						decks = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK[decksJSON.Count];
						for ( int i = 0; i < decksJSON.Count; ++i ) {
								decks[i] = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK( decksJSON[i] );
						}
				} else {
						decks = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK[0];
				}
		}

		/// <summary>
		/// Builds the placeholder for the current user from masterDataManager's userDataInfo: id,
		/// name, level and leader monster id, with score 0, rank 0 and no decks. That data must
		/// already be loaded whenever a section or "myrank" is missing.
		/// </summary>
		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM()
		{
				userData user = masterDataManager.Instance.userDataInfo;
				userId = user.UserId;
				nickname = user.Name;
				score = 0;
				rank = 0;
				level = user.Lv;
				leaderMonsterId = user.LeaderMasterMonsterId;
				decks = new response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK[0];
		}

		public DungeonEndlessRankingListItem CreateDungeonEndlessRankingListItem()
		{
				var item = new DungeonEndlessRankingListItem();
				item.UserId = userId;
				item.UserName = nickname;
				item.Score = score;
				item.Rank = rank;
				item.Level = level;
				item.LeaderMonsterId = leaderMonsterId;
				// Decks are converted in order, so an entry without decks gets an empty Decks
				// array.
				var items = new DungeonEndlessRankingListItemDeck[decks.Length];
				for ( int i = 0; i < decks.Length; ++i ) {
						items[i] = decks[i].CreateEndlessRankingListItemDeck();
				}
				item.Decks = items;
				return item;
		}
}

/// <summary>
/// One deck shown with a ranking entry; it holds the same fields as the history deck type and
/// converts to DungeonEndlessRankingListItemDeck.
/// </summary>
public class response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK : responseBase
{
		public int deckNum;
		public int hp;
		public int attack;
		public int magic;
		public int[] monsterList;

		public response_WORLD_GET_ENDLESS_RANKING_LIST_ITEM_DECK( JSONObject json )
		{
				deckNum = json.GetInt( "deckNum" );
				hp = json.GetInt( "hp" );
				attack = json.GetInt( "attack" );
				magic = json.GetInt( "magic" );
				monsterList = json.GetIntArray( "monsterId" );
		}

		public DungeonEndlessRankingListItemDeck CreateEndlessRankingListItemDeck()
		{
				// MonsterList shares the monsterList array reference rather than a copy.
				return new DungeonEndlessRankingListItemDeck() {
						DeckNum = deckNum,
						Hp = hp,
						Attack = attack,
						Magic = magic,
						MonsterList = monsterList,
				};
		}
}
