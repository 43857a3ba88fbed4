/*
 * Parses two ranking sections from one server JSON object, an overall one and a friends one, whose
 * field names the caller passes in; each section holds a ranking array and the player's own myrank
 * entry. Every section ends with a non-null item array and a non-null own entry, so the four
 * Create methods can run without null checks. When a section is absent or lacks ranking, the own
 * entry falls back to the local user's profile from masterDataManager, with score and rank 0.
 */
using JsonFx.Json;

/**
 *	@brief	ランキング一覧のレスポンスデータ
 */
public class response_WORLD_GET_RANKING_LIST : responseBase
{
	public response_WORLD_GET_RANKING_LIST( JSONObject json, string nameForAll, string nameForFriend )
	{
		JSONObject jsonAll		= json.GetJSONObject( nameForAll );
		if( jsonAll != null && jsonAll.HasField( "ranking" ) ) {
			JSONObject jsonItems	= jsonAll.GetJSONObject( "ranking" );
			// Only a ranking that passes IsProperArray with the userId key is read item by item;
			// otherwise the section keeps an empty list but still reads myrank below.
			if( jsonItems.IsProperArray( "userId" ) ) {
				this.allItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ jsonItems.Count ];
				for( int i = 0; i < jsonItems.Count; i++ ) {
					this.allItems[ i ]	= new response_WORLD_GET_RANKING_LIST_ITEM( jsonItems[ i ] );
				}
			} else {
				this.allItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ 0 ];
			}
			this.mineForAll	= new response_WORLD_GET_RANKING_LIST_ITEM( jsonAll.GetJSONObject( "myrank" ) );
		} else {
			this.allItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ 0 ];
			this.mineForAll	= new response_WORLD_GET_RANKING_LIST_ITEM();
		}

		JSONObject jsonFriend	= json.GetJSONObject( nameForFriend );
		// Same steps as the overall section, writing to the friend fields instead.
		if( jsonFriend != null && jsonFriend.HasField( "ranking" ) ) {
			JSONObject jsonItems	= jsonFriend.GetJSONObject( "ranking" );
			if( jsonItems.IsProperArray( "userId" ) ) {
				this.friendItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ jsonItems.Count ];
				for( int i = 0; i < jsonItems.Count; i++ ) {
					this.friendItems[ i ]	= new response_WORLD_GET_RANKING_LIST_ITEM( jsonItems[ i ] );
				}
			} else {
				this.friendItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ 0 ];
			}
			this.mineForFriend	= new response_WORLD_GET_RANKING_LIST_ITEM( jsonFriend.GetJSONObject( "myrank" ) );
		} else {
			this.friendItems	= new response_WORLD_GET_RANKING_LIST_ITEM[ 0 ];
			this.mineForFriend	= new response_WORLD_GET_RANKING_LIST_ITEM();
		}
	}

	// ---------------------------------------------------------------------------
	// external interface

	public DungeonRankingListItem[] CreateDungeonRankingListItemsForAll()
	{
		var items	= new DungeonRankingListItem[ this.allItems.Length ];
		for( int i = 0; i < this.allItems.Length; i++ ) {
			items[ i ]	= this.allItems[ i ].CreateDungeonRankingListItem();
		}
		return items;
	}

	public DungeonRankingListItem[] CreateDungeonRankingListItemsForFriend()
	{
		var items	= new DungeonRankingListItem[ this.friendItems.Length ];
		for( int i = 0; i < this.friendItems.Length; i++ ) {
			items[ i ]	= this.friendItems[ i ].CreateDungeonRankingListItem();
		}
		return items;
	}

	/// <summary>
	/// Overwrites the user id with APIAgent.Instance.userId, whatever id myrank or the profile
	/// fallback supplied.
	/// </summary>
	public DungeonRankingListItem CreateDungeonRankingListItemForMineForAll()
	{
		var item	= this.mineForAll.CreateDungeonRankingListItem();
		item.UserId	= APIAgent.Instance.userId;
		return item;
	}

	public DungeonRankingListItem CreateDungeonRankingListItemForMineForFriend()
	{
		var item	= this.mineForFriend.CreateDungeonRankingListItem();
		item.UserId	= APIAgent.Instance.userId;
		return item;
	}

	// ---------------------------------------------------------------------------
	// server response implement
	
	public response_WORLD_GET_RANKING_LIST_ITEM[]	allItems;
	public response_WORLD_GET_RANKING_LIST_ITEM		mineForAll;
	public response_WORLD_GET_RANKING_LIST_ITEM[]	friendItems;
	public response_WORLD_GET_RANKING_LIST_ITEM		mineForFriend;
}
