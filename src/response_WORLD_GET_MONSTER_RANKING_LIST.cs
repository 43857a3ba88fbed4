/// <summary>
/// Parses monster ranking tables keyed by number strings into a jagged array, where row i holds the
/// ranking under key i. It converts the array to DungeonMonsterRankingListItem rows of the same
/// shape. Each entry is a monster id with its rank, score and use rate.
/// </summary>
public class response_WORLD_GET_MONSTER_RANKING_LIST : responseBase
{
		/// <summary>
		/// The outer index is the key number, and the inner order follows the JSON array.
		/// </summary>
		public response_WORLD_GET_MONSTER_RANKING_LIST_ITEM[][] ranking;

		public response_WORLD_GET_MONSTER_RANKING_LIST( JSONObject json )
		{
				JSONObject jsonMonsterRanking = json.GetJSONObject( "ranking" );

				// エレメント数を調べる
				int length = 0;
				// Only keys "1" to "100" are looked at, and the count runs to the highest key found,
				// so skipped numbers still add to the count and their rows stay empty.
				// For example, with keys "0", "1", "2", "3" the count is 3, plus 1 gives 4 rows,
				// read as "0" to "3".
				for ( int i = 0; i < 100; ++i ) {	// 上限100にしておく
						if ( jsonMonsterRanking.HasField( ( i + 1 ).ToString() ) ) {
								length = i + 1;
						}
				}
				++length;	// ALL用の分
				ranking = new response_WORLD_GET_MONSTER_RANKING_LIST_ITEM[length][];
				for ( int i = 0; i < length; ++i ) {
						// Rows are looked up by index as strings starting at "0", which the extra
						// row from ++length makes room for.
						JSONObject jsonElementList = jsonMonsterRanking.GetJSONObject( i.ToString() );
						// A missing key, or a row that IsProperArray rejects with the key
						// "monsterId", becomes an empty row, so no row is null.
						if ( jsonElementList != null && jsonElementList.IsProperArray( "monsterId" ) ) {
								ranking[i] = new response_WORLD_GET_MONSTER_RANKING_LIST_ITEM[jsonElementList.Count];
								for ( int j = 0; j < jsonElementList.Count; ++j ) {
										ranking[i][j] = new response_WORLD_GET_MONSTER_RANKING_LIST_ITEM( jsonElementList[j] );
								}
						} else {
								ranking[i] = new response_WORLD_GET_MONSTER_RANKING_LIST_ITEM[0];
						}
				}
		}

		public DungeonMonsterRankingListItem[][] CreateDungeonMonsterRankingListItemArray2()
		{
				// Keeps the row count and each row's length, so index i still matches key i.
				var items = new DungeonMonsterRankingListItem[this.ranking.Length][];
				for ( int i = 0; i < this.ranking.Length; ++i ) {
						items[i] = new DungeonMonsterRankingListItem[this.ranking[i].Length];
						for ( int n = 0; n < this.ranking[i].Length; ++n ) {
								items[i][n] = this.ranking[i][n].CreateDungeonMonsterRankingListItem();
						}
				}
				return items;
		}
}

/// <summary>
/// One monster's entry in a ranking row.
/// </summary>
public class response_WORLD_GET_MONSTER_RANKING_LIST_ITEM : responseBase
{
		public int monsterId;
		public int rank;
		public int score;
		public int useRate;

		public response_WORLD_GET_MONSTER_RANKING_LIST_ITEM( JSONObject json )
		{
				monsterId = json.GetInt( "monsterId" );
				rank = json.GetInt( "rank" );
				score = json.GetInt( "score" );
				useRate = json.GetInt( "useRate" );
		}

		public DungeonMonsterRankingListItem CreateDungeonMonsterRankingListItem()
		{
				return new DungeonMonsterRankingListItem() {
						MonsterId = monsterId,
						Rank = rank,
						Score = score,
						UseRate = useRate,
				};
		}
}
