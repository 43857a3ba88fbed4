/// <summary>
/// userInfoList is filled only when result is 1. Any other result leaves an empty but non-null
/// list.
/// </summary>
public class response_PVP_SEARCH_RESULT : responseBase {
	// result
	public int result;
	// config
	public int searchId;
	public int leagueId;
	public int battlePoint;
	public int needMatchingMoney;
	public int[] moneyInfo;
	// userInfoList
	public response_PVP_SEARCH_RESULT_ITEM[] userInfoList;
	
	/* Response_PvpSearchResult
		{
		  "result":1,
		  "searchId":1,
		  "leagueId":9,
		  "battlePoint":18000,
		  "needMatchingMoney":10000,
		  "moneyInfo" :[
		    1900000000.
		    1900000000,
		    11000000
		  ],
		  "userInfoList": [
		    {
		      "targetUserId":1,
		      "targetUserColosseumId":1000,
		      "battlePoint":17000,
		      "acquireMoney":1000,
		      "nickname":"...",
		      "floorList":{
		        "1":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "2":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "3":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "4":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "5":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ]
		      },
		      "changeInfo":{
		        "win":10,
		        "lose":-10
		      }
		    },
		    {
		      "targetUserId":1,
		      "targetUserColosseumId":1000,
		      "battlePoint":17000,
		      "acquireMoney":1000,
		      "nickname":"...",
		      "floorList":{
		        "1":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "2":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "3":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "4":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "5":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ]
		      },
		      "changeInfo":{
		        "win":10,
		        "lose":-10
		      }
		    },
		    {
		      "targetUserId":1,
		      "targetUserColosseumId":1000,
		      "battlePoint":17000,
		      "acquireMoney":1000,
		      "nickname":"...",
		      "floorList":{
		        "1":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "2":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "3":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "4":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ],
		        "5":[
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          },
		          {
		            "userMonsterId":1,
		            "monsterId":1
		          }
		        ]
		      },
		      "changeInfo":{
		        "win":10,
		        "lose":-10
		      }
		    }
		  ]
		}
	*/
	public response_PVP_SEARCH_RESULT( JSONObject json ) {
		// Config received
		this.result = json.GetInt( "result" );
		// These config fields are read whatever the result value, so they are set even when the
		// search found nobody.
		this.searchId = json.GetInt( "searchId" );
		this.leagueId = json.GetInt( "leagueId" );
		this.battlePoint = json.GetInt( "battlePoint" );
		this.needMatchingMoney = json.GetInt( "needMatchingMoney" );
		this.moneyInfo = json.GetIntArray( "moneyInfo" );
		
		// Only result 1 carries opponents; every other value is treated as no match.
		if ( result == 1 ) {
			//	JSONObjectから、JSONObject
			JSONObject retList = json.GetJSONObject( "userInfoList" );
			//	objectが配列であるかを判定する
			//	最大要素数分のループ
			if ( retList.IsProperArray( "targetUserId" ) ) {
				// The array is sized from the JSON count, so an empty JSON array gives a
				// zero-length list.
				this.userInfoList = new response_PVP_SEARCH_RESULT_ITEM[ retList.Count ];
				//配列だったら
				for( int i = 0; i < retList.Count; i++ ) {
					//	配列から、オブジェクト生成
					this.userInfoList[i] = new response_PVP_SEARCH_RESULT_ITEM( retList[i] );
				}
			}
			//	ダメだった場合は0件分を作成しておく
			else {
				this.userInfoList = new response_PVP_SEARCH_RESULT_ITEM[ 0 ];
			}
		}
		else {
			this.userInfoList = new response_PVP_SEARCH_RESULT_ITEM[ 0 ];
		}
	}
	
	public bool UpdatePlayerGameMoney( userData data ) {
		// Game money is updated from the second entry whenever moneyInfo has one, as in the sample
		// reply's three entries; a shorter or missing list returns false with the data unchanged.
		if ( moneyInfo != null && moneyInfo.Length >= 2 ) {
			data.Gamemoney = moneyInfo[ 1 ];
			return true;
		}
		return false;
	}
	
	//	This method handles response_PVP_SEARCH_RESULT and returns a PvpSearchResult 
	public PvpSearchResult CreatePvpSearchResult() {
		return new PvpSearchResult() {
			SearchId = this.searchId,
		};
	}
	
	//	SearchID
	//	ID によって見つかったプレイヤー名を含む　array を作る。
	public PvpMatchingListItem[] CreatePvpMatchingListItemsForIdSearch() {
		// Output order and length match userInfoList one for one.
		PvpMatchingListItem[] retList = new PvpMatchingListItem[this.userInfoList.Length];
		for( int i=0; i < userInfoList.Length; i++ ) {
			retList[ i ] = userInfoList[ i ].CreatePvpMatchingListItem();
		}
		return retList;
	}
}

/// <summary>
/// One opponent found by the search, with their floors of monsters and the points gained or lost
/// against them.
/// </summary>
public class response_PVP_SEARCH_RESULT_ITEM : responseBase {
	//	"targetUserId"
	public int targetUserId;
	//	"targetUserColosseumId"
	public int targetUserColosseumId;
	//	"battlePoint"
	public int battlePoint;
	//	"acquireMoney"
	public int acquireMoney;
	//	"nickname"
	public string nickname;
	//	"floorList"
	public response_PVP_SEARCH_RESULT_ITEM_MONSTER[][] floorList;
	//	"changeInfo"
	public response_PVP_SEARCH_RESULT_ITEM_CHANGE changeInfo;
	
	public response_PVP_SEARCH_RESULT_ITEM( JSONObject json ) {
		//	数値項目
		this.targetUserId = json.GetInt( "targetUserId" );
		this.targetUserColosseumId = json.GetInt( "targetUserColosseumId" );
		this.battlePoint = json.GetInt( "battlePoint" );
		this.acquireMoney = json.GetInt( "acquireMoney" );
		//	文字列項目
		this.nickname = json.GetString( "nickname" );
		//	配列項目
		JSONObject aryFloor = json.GetJSONObject( "floorList" );
		
		//	配列数
		int floors = 0;
		// Floors are keyed "1" to "5" and are counted only while the keys run on without a gap.
		// For example, keys 1, 2 and 4 give 2 floors, and any key above "5" is ignored.
		for( int i = 0; i < 5; i++ ) {
			if ( !aryFloor.HasField( ( i + 1 ).ToString() ) ) {
				break;
			}
			++floors;
		}
		
		//	次元配列生成
		this.floorList = new response_PVP_SEARCH_RESULT_ITEM_MONSTER[ floors ][];
		
		for( int i = 0; i < floors; i++ ) {
			//	配列Objectを取得
			JSONObject target = aryFloor.GetJSONObject( ( i + 1 ).ToString() );
			// A floor whose value is not an array of monsters becomes an empty row, so its index
			// still lines up with the floor number minus one.
			if ( target.IsProperArray( "monsterId" ) ) {
				//	配列要素分アロケート
				this.floorList[ i ] = new response_PVP_SEARCH_RESULT_ITEM_MONSTER[ target.Count ];
				for( int cnt = 0; cnt < target.Count; cnt++ ) {
					this.floorList[ i ][ cnt ] = new response_PVP_SEARCH_RESULT_ITEM_MONSTER( target[ cnt ] );
				}
			}
			else {
				this.floorList[ i ] = new response_PVP_SEARCH_RESULT_ITEM_MONSTER[ 0 ];
			}
		}
		
		//	Objectに設定
		JSONObject aryChange = json.GetJSONObject( "changeInfo" );
		this.changeInfo = new response_PVP_SEARCH_RESULT_ITEM_CHANGE( aryChange );
	}
	
	/// <summary>
	/// Flattens each floor down to its monsterIds only, which drops userMonsterId. The outer index
	/// is the floor number minus one. BpForLose keeps whatever sign the server sends, as in the
	/// sample's -10.
	/// </summary>
	public PvpMatchingListItem CreatePvpMatchingListItem() {
		PvpMatchingListItem retInfo = new PvpMatchingListItem();
		retInfo.UserId = targetUserId;
		retInfo.UserName = nickname;
		retInfo.AcquireMoney = acquireMoney;
		retInfo.BattlePoint = battlePoint;
		retInfo.BpForWin = changeInfo.win;
		retInfo.BpForLose = changeInfo.lose;
		int[][] monsters = new int[floorList.Length][];
		for (int i=0; i < floorList.Length; i++) {
			monsters[i] = new int[floorList[i].Length];
			for (int j=0; j < floorList[i].Length; j++) {
				monsters[i][j] = floorList[i][j].monsterId;
			}
		}
		retInfo.FloorList = monsters;
		return retInfo;
	}
}

public class response_PVP_SEARCH_RESULT_ITEM_MONSTER : responseBase {
	// "userMonsterId"
	public int userMonsterId;
	// "monsterId"
	public int monsterId;
	
	public response_PVP_SEARCH_RESULT_ITEM_MONSTER( JSONObject json ) {
		this.userMonsterId = json.GetInt( "userMonsterId" );
		this.monsterId = json.GetInt( "monsterId" );
	}
}

public class response_PVP_SEARCH_RESULT_ITEM_CHANGE : responseBase {
	// "win":10
	public int win;
	// "lose":-10
	public int lose;
	
	public response_PVP_SEARCH_RESULT_ITEM_CHANGE( JSONObject json ) {
		this.win = json.GetInt( "win" );
		this.lose = json.GetInt( "lose" );
	}
}
