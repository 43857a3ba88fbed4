/*
 * Reads world status from a server JSON object: two top-level ids, one entry per world under
 * worldInfo, and an optional worldSummon block. worldInfo is keyed by world id, so keys are parsed
 * as integers and non-numeric keys are dropped. CreateUserWorldDataList turns the worlds, in key
 * order, into UserWorldData.
 */
using System.Collections.Generic;
using JsonFx.Json;

/**
 * @brief   WORLD_GET_STATUSのレスポンスデータ.
 */
public class response_WORLD_GET_STATUS : responseBase
{
	/**
	 * @brief	コンストラクタ.
	 */
	public response_WORLD_GET_STATUS( JSONObject json )
	{
		this.worldWeekDungeon	= json.GetInt( "worldWeekDungeon" );
		this.worldEventId		= json.GetInt( "worldEventId" );
		
		JSONObject jsonWorlds	= json.GetJSONObject( "worldInfo" );
		List<string> keys		= jsonWorlds.keys;
		// The first pass counts numeric keys so the array is sized exactly. For example, keys "1",
		// "2", "x" give num 2, and the second pass fills indexes 0 and 1 in the same order.
		int num					= 0;
		foreach( string key in keys ) {
			int id;
			if( int.TryParse( key, out id ) ) {
				++num;
			}
		}
		int index				= 0;
		this.worlds				= new response_WORLD_GET_STATUS_WORLD[ num ];
		foreach( string key in keys ) {
			int id;
			if( int.TryParse( key, out id ) ) {
				this.worlds[ index++ ]	= new response_WORLD_GET_STATUS_WORLD( id, jsonWorlds.GetJSONObject( key ) );
			}
		}

		JSONObject jsonSummon	= json.GetJSONObject( "worldSummon" );
		if( jsonSummon != null ) {
			this.summon			= new response_WORLD_GET_STATUS_SUMMON( jsonSummon );
		} else {
			this.summon			= new response_WORLD_GET_STATUS_SUMMON();
		}
	}

	/**
	 *	@brief	ワールドデータリストに変換
	 */
	public List<UserWorldData> CreateUserWorldDataList()
	{
		List<UserWorldData> worldsData	= new List<UserWorldData>();
		for( int i = 0; i < this.worlds.Length; i++ ) {
			var worldData = this.worlds[ i ].CreateUserWorldData();
			worldsData.Add( worldData );
		}
		return worldsData;
	}
	
	// ---------------------------------------------------------------------------
	// server response implement

	public int								worldWeekDungeon;
	public int								worldEventId;
	public response_WORLD_GET_STATUS_SUMMON	summon;
	public response_WORLD_GET_STATUS_WORLD[]	worlds;
}
