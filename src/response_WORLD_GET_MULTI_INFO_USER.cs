/*
 * Reads the user's dungeonLevel from a server JSON object; the parameterless constructor leaves it
 * at the int default of 0.
 */
using JsonFx.Json;
using UnityEngine;

/**
 *	@brief	ワールドInfoのレスポンスデータ
 */
public class response_WORLD_GET_MULTI_INFO_USER : responseBase
{
	public response_WORLD_GET_MULTI_INFO_USER()
	{
	}
	
	public response_WORLD_GET_MULTI_INFO_USER( JSONObject json )
	{
		this.dungeonLevel	= json.GetInt( "dungeonLevel" );
	}

	// ---------------------------------------------------------------------------
	// External interface

	public void DumpLog()
	{
		// Both parts go into one string, so they reach the log as a single Debug.Log entry.
		string str = "## response_WORLD_GET_MULTI_INFO_USER";
		str += "# dungeonLevel = " + this.dungeonLevel + "\n";
		Debug.Log( str );
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int					dungeonLevel;
}
