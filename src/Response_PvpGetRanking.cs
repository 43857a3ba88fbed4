/// <summary>
/// Turns a PvP ranking reply into a season id plus three ranking groups (all, league and friend),
/// each holding the player's own rank and a list of entries. The constructor reads the three
/// userRank values first and then parses each group's rankingList. A list is parsed only when
/// IsProperArray accepts it by the "rank" key; otherwise it falls back to an empty array, so the
/// three Create methods never loop over an unassigned list. Each entry becomes a PvpRankingListItem
/// through CreatePvpRankingListItems, in the same order as the reply.
/// </summary>
public class response_PVP_GET_RANKING : responseBase {
	// seasonid
	public int seasonId;
	// all, userRank
	public int rankForAll;
	// all.rankingList
	public response_PVP_GET_RANKING_ITEM[] all;
	// league, userRank
	public int rankForLeague;
	// league.rankingList
	public response_PVP_GET_RANKING_ITEM[] league;
	// friend, userRank
	public int rankForFriend;
	// friend.rankingList
	public response_PVP_GET_RANKING_ITEM[] friend;
	
	
	
	/* Response_PvpGetRanking
		{
		  "result":"PVP_GET_RANKING",
		  "seasonid":1,
		  "all":{
		    "userRank":10,
		    "rankingList":[
		      {
		        "rank":1,
		        "userId":1000,
		        "battlePoint":100000,
		        "leagueId":"9",
		        "nickname":"Test User"
		      }
		    ]
		  },
		  "league":{
		    "userRank":10,
		    "rankingList":[
		      {
		        "rank":1,
		        "userId":1000,
		        "battlePoint":100000,
		        "leagueId":"9",
		        "nickname":"Test User"
		      }
		    ]
		  },
		  "friend":{
		    "userRank":10,
		    "rankingList":[
		      {
		        "rank":1,
		        "userId":1000,
		        "battlePoint":100000,
		        "leagueId":"9",
		        "nickname":"Test User"
		      }
		    ]
		  }
		}
	*/
	public response_PVP_GET_RANKING( JSONObject json ) {
		//	数値項目
		this.seasonId = json.GetInt( "seasonid" );
		//	オブジェクト項目を、JSONObjectとして取得
		JSONObject objAll = json.GetJSONObject( "all" );
		// objAll is kept because its rankingList is parsed further down, after all three ranks
		// have been read.
		this.rankForAll = objAll.GetInt( "userRank" );
		
		// objLeague is likewise reused later for the league rankingList.
		JSONObject objLeague = json.GetJSONObject( "league" );
		this.rankForLeague = objLeague.GetInt( "userRank" );
		
		JSONObject objFriend = json.GetJSONObject( "friend" );
		// The friend rank comes from the "friend" group, which has the same shape as the other
		// two.
		this.rankForFriend = objFriend.GetInt( "userRank" );
		
		//	配列
		JSONObject aList = objAll.GetJSONObject( "rankingList" );
		// Elements must pass IsProperArray by "rank". Any other shape leaves "all" as a
		// zero-length array.
		if ( aList.IsProperArray( "rank" ) ) {
			this.all = new response_PVP_GET_RANKING_ITEM[aList.Count];
			for( int i = 0; i < aList.Count; i++ ) {
				this.all[i] = new response_PVP_GET_RANKING_ITEM( aList[i] );
			}
		}
		else {
			this.all = new response_PVP_GET_RANKING_ITEM[ 0 ];
		}
		
		JSONObject lList = objLeague.GetJSONObject( "rankingList" );
		// The league list follows the same rule: a full parse or an empty array.
		if ( lList.IsProperArray( "rank" ) ) {
			this.league = new response_PVP_GET_RANKING_ITEM[lList.Count];
			for( int i = 0; i < lList.Count; i++ ) {
				this.league[i] = new response_PVP_GET_RANKING_ITEM( lList[i] );
			}
		}
		else {
			this.league = new response_PVP_GET_RANKING_ITEM[ 0 ];
		}
		
		JSONObject fList = objFriend.GetJSONObject( "rankingList" );
		// The friend list follows the same rule: a full parse or an empty array.
		if ( fList.IsProperArray( "rank" ) ) {
			this.friend = new response_PVP_GET_RANKING_ITEM[fList.Count];
			for( int i = 0; i < fList.Count; i++ ) {
				this.friend[i] = new response_PVP_GET_RANKING_ITEM( fList[i] );
			}
		}
		else {
			this.friend = new response_PVP_GET_RANKING_ITEM[ 0 ];
		}
	}
	
	//	This method handles response_PVP_GET_RANKING.all and returns an array of PvpRankingListItem 
	public PvpRankingListItem[] CreatePvpRankingListItemsForAll() {
		// The output array matches "all" in length and order. Each slot is filled by that entry's
		// own conversion.
		PvpRankingListItem[] retList = new PvpRankingListItem[this.all.Length];
		for (int i=0; i<all.Length; i++) {
			retList[i] = all[i].CreatePvpRankingListItems();
		}
		return retList;
	}

	//	This method handles response_PVP_GET_RANKING.league and returns an array of PvpRankingListItem 
	public PvpRankingListItem[] CreatePvpRankingListItemsForLeague() {
		// One PvpRankingListItem per league entry, in reply order.
		PvpRankingListItem[] retList = new PvpRankingListItem[this.league.Length];
		for (int i=0; i<league.Length; i++) {
			retList[i] = league[i].CreatePvpRankingListItems();
		}
		return retList;
	}
	
	//	This method handles response_PVP_GET_RANKING.friend and returns an array of PvpRankingListItem 
	public PvpRankingListItem[] CreatePvpRankingListItemsForFriend() {
		// One PvpRankingListItem per friend entry, in reply order.
		PvpRankingListItem[] retList = new PvpRankingListItem[this.friend.Length];
		for (int i=0; i<friend.Length; i++) {
			retList[i] = friend[i].CreatePvpRankingListItems();
		}
		return retList;
	}

}

//	PVPランキング情報
public class response_PVP_GET_RANKING_ITEM : responseBase {
	//	ランキング順位
	public int rank;
	//	ユーザーID
	public int userId;
	//	バトルポイント
	public int battlePoint;
	//	リーグID
	public int leagueId;
	//	ユーザー名
	public string nickname;
	
	
	/// <summary>
	/// Reads the five entry fields by their JSON keys. Rank and battle point are copied unchanged
	/// into the display item.
	/// </summary>
	public response_PVP_GET_RANKING_ITEM( JSONObject item ) {
		this.rank = item.GetInt( "rank" );
		this.userId = item.GetInt( "userId" );
		this.battlePoint = item.GetInt( "battlePoint" );
		this.leagueId = item.GetInt( "leagueId" );
		this.nickname = item.GetString( "nickname" );
	}
	
	/// <summary>
	/// LeaderMonsterId is always set to 1, whatever the entry holds. The other fields are copied
	/// directly.
	/// </summary>
	public PvpRankingListItem CreatePvpRankingListItems() {
		return new PvpRankingListItem() {
			Rank = this.rank,
			UserId = this.userId,
			UserName = this.nickname,
			BattlePoint = this.battlePoint,
			LeagueId = this.leagueId,
			LeaderMonsterId = 1,
		};
	}
}
