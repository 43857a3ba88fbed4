///	===============================================================
///	Response PVP_GET_STATUS
///	-----------------------------------------------------------------
public class response_PVP_GET_STATUS : responseBase {
	//	バトルポイント
	public int battlePoint;
	//	リーグID
	public int leagueId;
	//	リーグ名
	public string leagueTitle;
	//	リーグ解説
	public string leagueDescription;
	//	デュエルポイント情報
	public response_PVP_GET_STATUS_DUEL_POINT_INFO duelPointInfo;
	//	シールド情報
	public response_PVP_GET_STATUS_SHIELD_INFO shieldInfo;
	//	シーズン情報
	public response_PVP_GET_STATUS_SEASON_POINT_INFO seasonPointInfo;

	/* Response_PVP_GET_STATUS
	 	{
		  "result":"PVP_GET_STATUS",
		  "status":{
		    "battlePoint":1000,
		    "leagueId":"1",
		    "leagueTitle":"見習い",
		    "leagueDescription":"は","
		    "duelPointInfo":{
		      "max":100,
		      "current":100,
		      "recoverTime":300,
		      "remainingRecoveryTime":300
		    }
		  },
		  "shieldInfo":{
		    "isShield":1,
		    "limitTime":"2014-06-11 15:36:00"
		  },

		  "seasonPointInfo":{
		    "seasonId":3,
		    "sumPoint":9999
		  }
		}
	*/
	public response_PVP_GET_STATUS( JSONObject json ) {
		//	- status
		JSONObject status = json.GetJSONObject( "status" );

		//	数値項目
		this.battlePoint = status.GetInt( "battlePoint" );
		// leagueId is read as an integer through GetInt.
		this.leagueId = status.GetInt( "leagueId" );
		
		//	文字列項目
		this.leagueTitle = status.GetString( "leagueTitle" );
		// The title and description are stored as given and later passed straight to
		// PvpPlayerInfo.
		this.leagueDescription = status.GetString( "leagueDescription" );
		
		//	オブジェクト項目を、JSONObjectとして取得
		JSONObject duelPoint = status.GetJSONObject( "duelPointInfo" );
		// shieldInfo and seasonPointInfo are read from the top-level json, not from status. Only
		// duelPointInfo sits inside status, as in the sample reply.
		JSONObject shield = json.GetJSONObject( "shieldInfo" );
		JSONObject seasonPoint = json.GetJSONObject( "seasonPointInfo" );
		
		//	オブジェクトから値を抽出
		this.duelPointInfo = new response_PVP_GET_STATUS_DUEL_POINT_INFO( duelPoint );
		// The shield values are parsed and kept but are not used by CreatePvpPlayerInfo.
		this.shieldInfo = new response_PVP_GET_STATUS_SHIELD_INFO( shield );
		// seasonPointInfo supplies SeasonId and SeasonTotalPoint to the player info.
		this.seasonPointInfo = new response_PVP_GET_STATUS_SEASON_POINT_INFO( seasonPoint );
	}
	
	/// <summary>
	/// This relies on the constructor having filled duelPointInfo and seasonPointInfo. It reads
	/// current and max duel points and uses remainingRecoveryTime, not recoverTime, as RecoverySec.
	/// </summary>
	public PvpPlayerInfo CreatePvpPlayerInfo() {
		PvpPlayerInfo playerInfo = new PvpPlayerInfo();
		playerInfo.BattlePoint = this.battlePoint;
		playerInfo.DuelPoint = this.duelPointInfo.current;
		playerInfo.DuelPointMax = this.duelPointInfo.max;
		playerInfo.LeagueId = this.leagueId;
		playerInfo.LeagueName = this.leagueTitle;
		playerInfo.LeagueDescription = this.leagueDescription;
		playerInfo.SeasonId = this.seasonPointInfo.seasonId;
		playerInfo.SeasonTotalPoint = this.seasonPointInfo.sumPoint;
		playerInfo.RecoverySec = this.duelPointInfo.remainingRecoveryTime;
		// Called last, after RecoverySec is assigned, so it sees this reply's remaining recovery
		// seconds.
		playerInfo.FixTimeForDuelPointRecovery();
		return playerInfo;
	}
}

///	デュエルポイント
public class response_PVP_GET_STATUS_DUEL_POINT_INFO : responseBase {
	//	最大値
	public int max;
	//	現在値
	public int current;
	//	回復までの時間
	public int recoverTime;
	//	次回回復までの残り時間
	public int remainingRecoveryTime;
	
	/// <summary>
	/// Reads all four duel-point values as integers. Only current, max and remainingRecoveryTime
	/// are used downstream.
	/// </summary>
	public response_PVP_GET_STATUS_DUEL_POINT_INFO( JSONObject json ) {
		this.max = json.GetInt( "max" );
		this.current = json.GetInt( "current" );
		this.recoverTime = json.GetInt( "recoverTime" );
		this.remainingRecoveryTime = json.GetInt( "remainingRecoveryTime" );
	}
}

///	シールド
public class response_PVP_GET_STATUS_SHIELD_INFO : responseBase {
	//	シールドステータス
	public int isShield;
	//	シールド期限
	public int limitTime;
	
	/// <summary>
	/// Both shield values are read with GetInt.
	/// </summary>
	public response_PVP_GET_STATUS_SHIELD_INFO( JSONObject json ) {
		this.isShield = json.GetInt( "isShield" );
		this.limitTime = json.GetInt( "limitTime" );
	}
}

///	シーズン別ポイント
public class response_PVP_GET_STATUS_SEASON_POINT_INFO : responseBase {
	//	シーズンID
	public int seasonId;
	//	現在のシーズンに累計獲得したポイント値
	public int sumPoint;
	
	/// <summary>
	/// Reads the season id and that season's accumulated points.
	/// </summary>
	public response_PVP_GET_STATUS_SEASON_POINT_INFO( JSONObject json ) {
		this.seasonId = json.GetInt( "seasonId" );
		this.sumPoint = json.GetInt( "sumPoint" );
	}
}
