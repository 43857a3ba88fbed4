/*
 * Holds one dungeon's multiplayer state read from a server JSON object and turns it into a
 * MultiDungeonInfo. The parameterless constructor gives a zeroed record with an empty lock
 * message. Create casts the stored integer status straight to MultiDungeonInfo.STATUS, so the
 * server's numbers must match that enum's values.
 */
using JsonFx.Json;
using UnityEngine;

/**
 *	@brief	ワールドInfoのレスポンスデータ
 */
public class response_WORLD_GET_MULTI_INFO_DUNGEON : responseBase
{
	public response_WORLD_GET_MULTI_INFO_DUNGEON()
	{
		this.dungeonId		= 0;
		this.status			= 0;
		this.lockMessage	= string.Empty;
	}

	public response_WORLD_GET_MULTI_INFO_DUNGEON(JSONObject json)
	{
		this.dungeonId		= json.GetInt ("dungeonId");
		this.status			= json.GetInt ("status");
		this.lockMessage	= json.GetString ("lockMessage");
	}

	// ---------------------------------------------------------------------------
	// External interface

	/**
	 *	@fn		Create
	 *	@brief	クラス生成.
	 *	@param	なし.
	 *	@return	"MultiDungeonInfo".
	 */
	public MultiDungeonInfo Create()
	{
		return new MultiDungeonInfo {
			dungeonId		= this.dungeonId,
			status			= (MultiDungeonInfo.STATUS)this.status,
			lockMessage		= this.lockMessage
		};
	}

	/// <summary>
	/// Builds one multi-line string and logs it with a single Debug.Log call; id only labels the
	/// header.
	/// </summary>
	public void DumpLog( int id )
	{
		string str = "## response_WORLD_GET_MULTI_INFO_ITEM[" + id + "]\n";
		str += "# dungeonId = " + this.dungeonId + "\n";
		str += "# status = " + this.status + "\n";
		str += "# lockMessage = " + this.lockMessage + "\n";
		Debug.Log( str );
	}

	// ---------------------------------------------------------------------------
	// server response implements
	
	int				dungeonId;
	int				status;
	string			lockMessage;
}
