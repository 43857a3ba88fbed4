/// <summary>
/// Groups a level, a group name, reward assets and an array of PanelMission entries under one
/// sheet-wide status. The default constructor fills in empty arrays and NO_CLEAR. The other
/// constructor stores the given arrays by reference and casts the int status to STATUS without
/// checking its range.
/// </summary>
public class PanelSheet
{
	public enum STATUS
	{
		NO_CLEAR = 0,
		COMPLETE = 2		
	}
	
	/// <summary>
	/// レベル
	/// </summary>
	public int lv;
	
	/// <summary>
	/// ミッションのグループ名
	/// </summary>
	public string mission_name;
	
	/// <summary>
	/// REWARD
	/// </summary>
	public AssetData[] rewards;
	
	/// <summary>
	/// ミッション一覧
	/// </summary>
	public PanelMission[] missions;
	
	/// <summary>
	/// ステータス
	/// </summary>
	public STATUS status;
	
	public PanelSheet()
	{
		this.lv = 0;
		this.mission_name = string.Empty;
		this.rewards = new AssetData[0];
		this.missions = new PanelMission[0];
		this.status = STATUS.NO_CLEAR;
	}
	
	public PanelSheet( int _lv, string _mission_name, AssetData[] _rewards, PanelMission[] _missions, int _status )
	{
		this.lv = _lv;
		this.mission_name = _mission_name;
		this.rewards = _rewards;
		this.missions = _missions;
		this.status = (STATUS)_status;
	}
	
	public void DumpLog( int id ) {		
	}
}
