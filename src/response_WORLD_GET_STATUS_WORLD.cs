/*
 * Turns one world's integer status into flags, and then into a UserWorldData built from the
 * world's master data.
 */
using JsonFx.Json;

/**
 * @brief   WORLD_GET_STATUSのレスポンスデータ.
 */
public class response_WORLD_GET_STATUS_WORLD : responseBase
{
	public response_WORLD_GET_STATUS_WORLD( int id, JSONObject json )
	{
		this.worldId		= id;
		this.status			= json.GetInt( "status" );
		// Status 2 means new and open, 3 means open only, and 4 means open and cleared; any other
		// value leaves the world locked with both other flags false.
		this.workIsNew		= ( this.status == 2 );
		this.workIsOpen		= ( this.status == 2 || this.status == 3 || this.status == 4 );
		this.workIsClear	= ( this.status == 4 );
	}

	public UserWorldData CreateUserWorldData()
	{
		var worldData_m				= masterDataManager.Instance.getWorldMasterData( this.worldId );
		var userWorldData			= new UserWorldData( worldData_m )
		{
			IsLocked				= !this.workIsOpen,
			IsNew					= this.workIsNew,
			IsClear					= this.workIsClear
		};
		return userWorldData;
	}

	// ---------------------------------------------------------------------------
	// server response implement

	public int		worldId;
	public int		status;
	public bool		workIsNew;
	public bool		workIsOpen;
	public bool		workIsClear;
}
