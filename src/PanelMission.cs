/// <summary>
/// パネルミッションのデータ管理
/// </summary>
public class PanelMission
{
	
	/// <summary>
	/// ミッションの状態
	/// </summary>
	public enum STATUS
	{
		NO_CLEAR = 0,
		CLEAR    = 1,
		COMPLETE = 2
	}
	
	public enum SCREEN
	{
		NONE       = 0,
		WORLD      = 1,
		WORLD_1    = 2,
		WORLD_2    = 3,
		NOMAL_GACHA= 4,
		ENHANCE    = 5,
		MONSTER    = 6,
		DAILY_DUNGEON=7,
		EVOLUTION  = 8,
		COLOSSEUM  = 9,
		ENDLESS    = 10,
		DAILY      = 11,
		MAX        = 12
	};
	
	
	/// <summary>
	/// ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// ミッション名
	/// </summary>
	public string mission_name;
	
	/// <summary>
	/// 報酬
	/// </summary>
	public AssetData[] rewards;
	
	/// <summary>
	/// 移動先の場所
	/// </summary>
	public SCREEN move;
	
	/// <summary>
	/// ステータス
	/// </summary>
	public STATUS status;
	
	public PanelMission()
	{
		this.id = 0;
		this.mission_name = string.Empty;
		this.rewards = new AssetData[0];
		this.move = SCREEN.NONE;
		this.status = STATUS.NO_CLEAR;
	}
	
	/// <summary>
	/// Stores the rewards array by reference, so later changes to the caller's array show up here.
	/// The ints are cast to SCREEN and STATUS without a range check, so any int value is kept as it
	/// is.
	/// </summary>
	public PanelMission( int _id, string _mission_name, AssetData[] _rewards, int _move, int _status )
	{
		this.id = _id;
		this.mission_name = _mission_name;
		this.rewards = _rewards;
		// For example, _move 5 becomes SCREEN.ENHANCE and _status 2 becomes STATUS.COMPLETE.
		this.move = (SCREEN)_move;
		this.status = (STATUS)_status;
	}
	
	public void DumpLog( int id ) {		
	}
}
