/*
 * Parses the endless dungeon info response, all nested under worldEndlessDungeonInfo: the stages
 * with their dungeon floor ranges, the friend clear history, and the player's rank and score. The
 * constructor also counts the friends holding the champion flag. GetFriendHistory and
 * GetDungeonInfo convert the parsed arrays into client types, and GetDungeonInfo flattens every
 * stage's dungeons into one array. The parameterless constructor leaves both arrays null, so they
 * must be filled before either Get method is called.
 */
using UnityEngine;

public class response_WORLD_GET_ENDLESS_DUNGEON_INFO : responseBase {
	
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON[] endlessDungeon;
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY[] friendHistory;
	public int rank;
	public int score;
	public int worldTopLayerNum;
	
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO (JSONObject json)
	{
		JSONObject dunJson = json.GetJSONObject("worldEndlessDungeonInfo");
		
		JSONObject endlessJson = dunJson.GetJSONObject("endlessDungeon");
		// Each list becomes an empty array when IsProperArray rejects it, so the champion count
		// below and the Get methods can iterate without null checks.
		if (endlessJson.IsProperArray ("worldStageId")) {
			this.endlessDungeon = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON[endlessJson.Count];
			for (int i=0; i<endlessJson.Count; ++i) {
				this.endlessDungeon [i] = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON (endlessJson [i]);
			}
		} else {
			this.endlessDungeon = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON[0];
		}
		
		
		JSONObject friendJson = dunJson.GetJSONObject ("friendHistory");
		if (friendJson.IsProperArray ("nickname")) {
			this.friendHistory = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY[friendJson.Count];
			for (int i=0; i<friendJson.Count; ++i) {
				this.friendHistory [i] = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY (friendJson [i]);
			}
		} else {
			this.friendHistory = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY[0];
		}

		this.rank = dunJson.GetInt ("rank");
		this.score = dunJson.GetInt ("score");
		// TOP入れる処理
		int t = 0;
		// worldTopLayerNum is the number of friend entries whose championFlg is exactly 1. For
		// example, flags 1, 0, 1 give 2.
		foreach( response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY friend in this.friendHistory ){
			if( friend.championFlg == 1 ){
				t++;
			}
		}	
		this.worldTopLayerNum = t;
	}
	
	/// <summary>
	/// NPC用
	/// </summary>
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO () {
	}	
		
	
	public EndlessDungeonFriendHistory[] GetFriendHistory()
	{
		EndlessDungeonFriendHistory[] history	= new EndlessDungeonFriendHistory[this.friendHistory.Length];
		for( int i=0; i<this.friendHistory.Length; ++i )
		{
			string clearTime	= this.friendHistory[i].clearTime;
			string nickname		= this.friendHistory[i].nickname;
			// arrivalFloor and clearTimeSort arrive as strings. int.Parse throws a FormatException
			// on non-numeric text and an OverflowException beyond the int range, so one bad entry
			// aborts the whole conversion.
			int	arrivalFloor	= int.Parse( this.friendHistory[i].arrivalFloor );
			int clearTimeSort	= int.Parse( this.friendHistory[i].clearTimeSort );
			int championFlg		= this.friendHistory[i].championFlg;
            int leaderMonsterId = this.friendHistory[i].leaderMonsterId;
			history[i] = new EndlessDungeonFriendHistory( clearTime, nickname, arrivalFloor, clearTimeSort, championFlg, leaderMonsterId );
		}
		return history;
	}
	
	
	public EndlessDungeonInfo[] GetDungeonInfo()
	{
		int num = 0;
		// The first pass sums the dungeons of every stage to size the result, and the second pass
		// fills it stage by stage. For example, two stages with 3 and 2 dungeons give 5 entries in
		// that order.
		foreach( response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON endless in this.endlessDungeon )
		{
			num	+= endless.eventDungeonList.Length;
		}
		EndlessDungeonInfo[] info	= new EndlessDungeonInfo[num];
		int count = 0;
		foreach( response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON endless in this.endlessDungeon )
		{
			foreach( response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST list in endless.eventDungeonList )
			{
				info[count]	= new EndlessDungeonInfo( list.worldDungeonId, list.startFloor, list.endFloor );
				count++;
			}
		}
		return info;
	}
}

public class response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON : responseBase {
	
	public int worldStageId;
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST[] eventDungeonList;
	
	public response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON (JSONObject json)
	{
		
		this.worldStageId = json.GetInt ("worldStageId");
		JSONObject workJson = json.GetJSONObject("dungeonList");
		// A stage's dungeonList must pass IsProperArray on worldDungeonId. Otherwise the stage
		// gets an empty list and contributes nothing to GetDungeonInfo.
		if (workJson.IsProperArray ("worldDungeonId")) {
			this.eventDungeonList = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST[workJson.Count];
			for (int i=0; i<workJson.Count; ++i) {
				this.eventDungeonList [i] = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST (workJson [i]);
			}
		} else {
			this.eventDungeonList = new response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST[0];
		}
	}
}

public class response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST : responseBase {
	
	
	public int worldDungeonId;
	public int startFloor;
	public int endFloor;

    public response_WORLD_GET_ENDLESS_DUNGEON_INFO_ENDLESS_DUNGEON_LIST (JSONObject json)
	{
		// The start and end floors are kept as absolute floor numbers and passed unchanged into
		// EndlessDungeonInfo.
		this.worldDungeonId		= json.GetInt ("worldDungeonId");
		this.startFloor			= json.GetInt ("startFloor");
		this.endFloor			= json.GetInt ("endFloor");
    }
}
