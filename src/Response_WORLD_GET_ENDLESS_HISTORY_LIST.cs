/// <summary>
/// Turns an endless-dungeon history response into a list of past runs plus one best-score run, then
/// into display items. The constructor reads "worldEndlessDungeonHistory" into entries and
/// "worldEndlessDungeonBestScore" into one entry, and each entry reads its "deck" array into deck
/// records. The Create methods walk the same nesting (response, entry, deck), each producing its
/// EndlessDungeonHistoryListItem counterpart. Unparsed arrays become zero-length arrays, so the
/// loops never meet null.
/// </summary>
public class response_WORLD_GET_ENDLESS_HISTORY_LIST : responseBase
{
		public response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM[] historys;
		public response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM historyBest;

		public response_WORLD_GET_ENDLESS_HISTORY_LIST( JSONObject json )
		{
				JSONObject jsonHistorys = json.GetJSONObject( "worldEndlessDungeonHistory" );
				if ( jsonHistorys.IsProperArray( "worldDungeonId" ) ) {
						// The array size comes from the JSON element count, and element i of the
						// result matches element i of the response, keeping server order.
						historys = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM[jsonHistorys.Count];
						for ( int i = 0; i < jsonHistorys.Count; ++i ) {
								historys[i] = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM( jsonHistorys[i] );
						}
				} else {
						// A zero-length array rather than null lets
						// CreateEndlessDungeonHistoryListItems return an empty result.
						historys = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM[0];
				}

				JSONObject jsonHistoryBest = json.GetJSONObject( "worldEndlessDungeonBestScore" );
				if ( jsonHistorys.IsProperArray( "worldDungeonId" ) ) {
						historyBest = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM( jsonHistoryBest );
				} else {
						historyBest = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM();
				}
		}

		public EndlessDungeonHistoryListItem[] CreateEndlessDungeonHistoryListItems()
		{
				// There is one output item per parsed entry, in the same order, so a response with
				// no history returns an empty array.
				var items = new EndlessDungeonHistoryListItem[historys.Length];
				for ( int i = 0; i < historys.Length; ++i ) {
						items[i] = historys[i].CreateEndlessDungeonHistoryListItem();
				}
				return items;
		}

		public EndlessDungeonHistoryListItem CreateEndlessDungeonBestHistory()
		{
				var item = new EndlessDungeonHistoryListItem();
				item = historyBest.CreateEndlessDungeonHistoryListItem();
				return item;
		}
}

/// <summary>
/// One run: the dungeon id, the floor reached, the clear time and its decks.
/// </summary>
public class response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM : responseBase
{
		public int worldDungeonId;
		public int arriveFloor;
		public string clearTime;
		response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK[] decks;

		public response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM( JSONObject json )
		{
				worldDungeonId = json.GetInt( "worldDungeonId" );
				arriveFloor = json.GetInt( "arrivalFloor" );
				clearTime = json.GetString( "clearTime" );

				JSONObject jsonDecks = json.GetJSONObject( "deck" );
				if ( jsonDecks.IsProperArray( "deckNum" ) ) {
						decks = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK[jsonDecks.Count];
						for ( int i = 0; i < jsonDecks.Count; ++i ) {
								decks[i] = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK( jsonDecks[i] );
						}
				} else {
						decks = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK[0];
				}
		}

		/// <summary>
		/// Builds a placeholder entry with zero ids, an empty clear time and no decks, so
		/// CreateEndlessDungeonBestHistory still has an entry to convert when the best score is not
		/// parsed.
		/// </summary>
		public response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM()
		{
				worldDungeonId = 0;
				arriveFloor = 0;
				clearTime = string.Empty;
				decks = new response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK[0];
		}

		public EndlessDungeonHistoryListItem CreateEndlessDungeonHistoryListItem()
		{
				var item = new EndlessDungeonHistoryListItem();
				item.WorldDungeonId = worldDungeonId;
				item.ArrivalFloor = arriveFloor;
				item.ClearTime = clearTime;
				// Deck records are converted one for one, so a run with no decks yields an empty
				// Decks array.
				var items = new EndlessDungeonHistoryListItemDeck[decks.Length];
				for ( int i = 0; i < decks.Length; ++i ) {
						items[i] = decks[i].CreateEndlessDungeonHistoryListItemDeck();
				}
				item.Decks = items;
				return item;
		}
}

/// <summary>
/// One deck of a run: its number, its hp, attack and magic values, and the monster ids in it.
/// </summary>
public class response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK : responseBase
{
		public int deckNum;
		public int hp;
		public int attack;
		public int magic;
		public int[] monsterList;

		public response_WORLD_GET_ENDLESS_HISTORY_LIST_ITEM_DECK( JSONObject json )
		{
				deckNum = json.GetInt( "deckNum" );
				hp = json.GetInt( "hp" );
				attack = json.GetInt( "attack" );
				magic = json.GetInt( "magic" );
				monsterList = json.GetIntArray( "monsterId" );
		}

		public EndlessDungeonHistoryListItemDeck CreateEndlessDungeonHistoryListItemDeck()
		{
				// MonsterList receives the same array reference as monsterList, so changing the
				// elements of one changes the other.
				return new EndlessDungeonHistoryListItemDeck() {
						DeckNum = deckNum,
						Hp = hp,
						Attack = attack,
						Magic = magic,
						MonsterList = monsterList,
				};
		}
}
