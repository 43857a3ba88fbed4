//	バトルデータ
public class response_PVP_START_BATTLE : responseBase {
	//	バトルID
	public int historyId;
	//	バトル相手の総数
	public int totalMonsterNum;
	//	デュエルポイント
	public int duelPoint;
	//	消費デュエルポイント
	public int needDuelPoint;
	
	//	デッキ情報
	public response_PVP_START_BATTLE_DECK_MONSTER[] deckInfo;
	//	階層情報
	public response_PVP_START_BATTLE_FLOOR_MONSTER[][] floorInfo;
	
	/* Response_PVP_START_BATTLE
	 * {
	 * 	"result":"PVP_START_BATTLE",
	 * 	"battleInfo":{
	 * 		"historyId": 1,
	 * 		"totalMonsterNum":60,
	 * 		"duelPoint":88,
	 * 		"needDuelPoint":4
	 * 	},
	 * 	"deckInfo":[
	 * 		{
	 * 			"userMonsterId":9,
	 * 			"monsterId":7073,
	 * 			"level":100,
	 * 			"hpPlus":100,
	 * 			"attackPlus":100,
	 * 			"recoveryPlus":100,
	 * 		}
	 * 	],
	 * 	"floorInfo":{
	 * 		"1":{
	 * 			"enemy":[
	 * 				{
	 * 					"targetUserId":5,
	 * 				   	"userMonsterId":60,
	 * 					"monsterId":12600,
	 * 					"hpPlus":100,
	 * 					"attackPlus":100,
	 * 					"recoveryPlus":100,
	 * 				}
	 * 			],
	 * 			"friend":[
	 * 			]
	 * 		}
	 * 	}
	 * }
	 */
	public response_PVP_START_BATTLE( JSONObject json ) {
		//	- battleInfo
		JSONObject battleInfo = json.GetJSONObject( "battleInfo" );
		// These counters come from battleInfo. totalMonsterNum is passed through unchanged as
		// NumTotalMonster.
		this.historyId = battleInfo.GetInt( "historyId" );
		this.totalMonsterNum = battleInfo.GetInt( "totalMonsterNum" );
		this.duelPoint = battleInfo.GetInt( "duelPoint" );
		this.needDuelPoint = battleInfo.GetInt( "needDuelPoint" );
		
		//	- deckInfo
		JSONObject aryDeck = json.GetJSONObject( "deckInfo" );
		// The deck is parsed only when IsProperArray accepts it by "monsterId"; otherwise deckInfo
		// is a zero-length array.
		if ( aryDeck.IsProperArray( "monsterId" ) ) {
			this.deckInfo = new response_PVP_START_BATTLE_DECK_MONSTER[ aryDeck.Count ];
			for( int i = 0; i < aryDeck.Count; i++ ) {
				this.deckInfo[i] = new response_PVP_START_BATTLE_DECK_MONSTER( aryDeck[i] );
			}
		}
		else {
			this.deckInfo = new response_PVP_START_BATTLE_DECK_MONSTER[ 0 ];
		}
		
		//	- floorInfo
		JSONObject aryFloor = json.GetJSONObject( "floorInfo" );
		// Checks keys "1" to "5" in order and stops at the first missing one. Keys "1", "2" and
		// "4" give 2 floors, and "4" is never read.
		int floors = 0;
		for( int i = 0; i < 5; i++ ) {
			if ( !aryFloor.HasField( ( i + 1 ).ToString() ) ) {
				break;
			}
			++floors;
		}
		
		//	次元配列生成
		this.floorInfo = new response_PVP_START_BATTLE_FLOOR_MONSTER[ floors ][];
		for( int i = 0; i < floors; i++ ) {
			JSONObject target = aryFloor.GetJSONObject( ( i + 1 ).ToString() );
			// Only the enemy list on each floor is read.
			JSONObject aryEnemy = target.GetJSONObject( "enemy" );//Ignores friend
			
			//	- floor: enemy
			if ( aryEnemy.IsArray ) {
				this.floorInfo[ i ] = new response_PVP_START_BATTLE_FLOOR_MONSTER[ aryEnemy.Count ];
				for( int cnt = 0; cnt < aryEnemy.Count; cnt++ ) {
					this.floorInfo[ i ][ cnt ] = new response_PVP_START_BATTLE_FLOOR_MONSTER( aryEnemy[ cnt ] );
				}
			}
			else {
				this.floorInfo[ i ] = new response_PVP_START_BATTLE_FLOOR_MONSTER[ 0 ];
			}
			//	- floor: friend
			//Ignores friend
		}
	}
	
	// This methods converts a response object into an internal data object.
	public PvpBattleStart CreatePvpBattleStart() {
		PvpBattleStart battleStart = new PvpBattleStart();
		// One deck monster per deckInfo entry, in the same order.
		PvpBattleDeckMonster[] deckMonsters = new PvpBattleDeckMonster[deckInfo.Length];
		
		for (int i=0; i<deckInfo.Length; i++) {
			deckMonsters[i] = deckInfo[i].CreatePvpBattleDeckMonster();
		}
		
		battleStart.DeckMonsters = deckMonsters;
		
		// Floor numbers are 1-based: index i gets FloorNo i + 1, and each of that floor's monsters
		// gets the same number.
		PvpBattleFloor[] floors = new PvpBattleFloor[floorInfo.Length];
		for (int i=0; i<floorInfo.Length; i++) {
			PvpBattleFloorMonster[] floorMonsters = new PvpBattleFloorMonster[floorInfo[i].Length];
			for (int j=0; j<floorInfo[i].Length; j++) {
				floorMonsters[j] = floorInfo[i][j].CreatePvpBattleFloorMonster();
				floorMonsters[j].FloorNo = i + 1;
			}
			floors[i] = new PvpBattleFloor();
			floors[i].FloorNo = i + 1;
			floors[i].Monsters = floorMonsters;
		}
		battleStart.Floors = floors;
		
		// NumFloor equals the number of contiguous floors counted in the constructor, from 0 to 5.
		battleStart.NumFloor = floorInfo.Length;
		battleStart.NumTotalMonster = this.totalMonsterNum;
		
		return battleStart;
	}
}
