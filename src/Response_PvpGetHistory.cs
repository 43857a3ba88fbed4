/// <summary>
/// Turns a PvP battle-history reply into two lists of records, one for attacks and one for
/// defenses, and converts those records into PvpBattleHistory objects. The constructor reads
/// battleHistoryInfo and builds each list one record per element, but only when IsProperArray
/// accepts it by its "historyId" key. Otherwise the list becomes an empty array, so both Create
/// methods can loop over it without a null check. Each record copies its fields by JSON key, and
/// CreatePvpBattleHistory maps them to the client type.
/// </summary>
public class response_PVP_GET_HISTORY : responseBase {
	public response_PVP_GET_HISTORY_ITEM[] attackList;
	public response_PVP_GET_HISTORY_ITEM[] defenseList;

	public response_PVP_GET_HISTORY( JSONObject json ) {
		// battleHistoryInfo, attackList & defenseList
		JSONObject battleHistoryInfo = json.GetJSONObject( "battleHistoryInfo" );

		JSONObject jsonAttackList = battleHistoryInfo.GetJSONObject( "attackList" );
		// The "historyId" check decides between a full parse and an empty array. Either way
		// attackList ends up as an array and never stays unassigned.
		if ( jsonAttackList.IsProperArray( "historyId" ) ) {
			this.attackList = new response_PVP_GET_HISTORY_ITEM[jsonAttackList.Count];
			for (int i = 0; i < jsonAttackList.Count; i++) {
				this.attackList[i] = new response_PVP_GET_HISTORY_ITEM(jsonAttackList[i]);
			}
		} else {
			this.attackList = new response_PVP_GET_HISTORY_ITEM[0]; 
		}		

		JSONObject jsonDefenseList = battleHistoryInfo.GetJSONObject( "defenseList" );
		// Same rule as the attack list: elements must pass IsProperArray by "historyId", or
		// defenseList becomes a zero-length array.
		if ( jsonDefenseList.IsProperArray( "historyId" ) ) {
			this.defenseList = new response_PVP_GET_HISTORY_ITEM[jsonDefenseList.Count];
			for (int i = 0; i < jsonDefenseList.Count; i++) {
				this.defenseList[i] = new response_PVP_GET_HISTORY_ITEM(jsonDefenseList[i]);
			}
		} else {
			this.defenseList = new response_PVP_GET_HISTORY_ITEM[0];
		}
	}

	//	This method handles response_PVP_GET_HISTORY.attackList and returns an array of PvpBattleHistory 
	public PvpBattleHistory[] CreatePvpBattleHistorysForAttack() {
		// The result has the same length and order as attackList. An empty list yields an empty
		// array.
		PvpBattleHistory[] retHistory = new PvpBattleHistory[this.attackList.Length];
		for (int i=0; i<attackList.Length; i++) {
			retHistory[i] = attackList[i].CreatePvpBattleHistory();
		}
		return retHistory;
	}

	//	This method handles response_PVP_GET_HISTORY.defenseList and returns an array of PvpBattleHistory 
	public PvpBattleHistory[] CreatePvpBattleHistorysForDefense() {
		// Mirrors the attack conversion: one PvpBattleHistory per defenseList entry, in the same
		// order.
		PvpBattleHistory[] retHistory = new PvpBattleHistory[this.defenseList.Length];
		for (int i=0; i<defenseList.Length; i++) {
			retHistory[i] = defenseList[i].CreatePvpBattleHistory();
		}
		return retHistory;
	}
}

public class response_PVP_GET_HISTORY_ITEM : responseBase {
	// "historyId"
	public int historyId;
	// "targetUserId"
	public int targetUserId;
	// "nickname"
	public string nickname;
	// "matchingType"
	public int matchingType;
	// "battleStartTime"
	public string battleStartTime;
	// "battleEndTime"
	public string battleEndTime;//FormattedBattleDate
	// "defeatMonsterNum"
	public int defeatMonsterNum;
	// "conquestRate"
	public float conquestRate;
	// "battleStatus"
	public int battleStatus;
	// "deckInfo"
	public int[] deckInfo;//PartyList
	// "floorMonsterInfo"
	public int[][] floorMonsterInfo;//BattleList
	
	
	public response_PVP_GET_HISTORY_ITEM( JSONObject item ) {
		this.historyId = item.GetInt( "historyId" );
		this.targetUserId = item.GetInt( "targetUserId" );
		this.nickname = item.GetString( "nickname" );
		this.matchingType = item.GetInt( "matchingType" );
		this.battleStartTime = item.GetString( "battleStartTime" );
		this.battleEndTime = item.GetString( "battleEndTime" );
		this.defeatMonsterNum = item.GetInt( "defeatMonsterNum" );
		this.conquestRate = item.GetFloat( "conquestRate" );
		this.battleStatus = item.GetInt( "battleStatus" );
		this.deckInfo = item.GetIntArray( "deckInfo" );
		// Each row of this jagged array is one floor. Its row count later becomes BattleFloor.
		this.floorMonsterInfo = item.GetIntArray2D( "floorMonsterInfo" );
	}
	
	/// <summary>
	/// BattlePoint is always 0 here. BattleResultPoint truncates toward zero, so a conquestRate of
	/// 0.756 gives 75.6 and then 75. PartyMonsters and BattleMonsters share this record's arrays
	/// rather than copies.
	/// </summary>
	public PvpBattleHistory CreatePvpBattleHistory() {
		return new PvpBattleHistory() {
			UserId = targetUserId,
			UserName = nickname,
			BattleDate = battleEndTime,
			BattleType = matchingType,
			BattleResult = battleStatus,
			BattlePoint = 0, // Pts that you gained or lost.
			BattleResultPoint = ( int )( 100f * conquestRate ), // Conquest rate
			BattleFloor = floorMonsterInfo.Length,// NumOfFloors
			PartyMonsters = deckInfo, // PartyList
			BattleMonsters = floorMonsterInfo
		};
	}
}
