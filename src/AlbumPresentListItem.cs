/// <summary>
/// アルバムのデータ
/// </summary>
public class AlbumPresentListItem
{
	
	/// <summary>
	/// ステータス
	/// </summary>
	public enum STATUS
	{
		LOCK     = 0,
		ENABLE   = 1,		
		RECIEVED = 2
	}
	
	
	/// <summary>
	/// ID
	/// </summary>
	private int reward_id;
	
	/// <summary>
	/// 獲得したモンスターの数
	/// </summary>
	private int num_complete;
	
	/// <summary>
	/// ステータス
	/// </summary>
	private int status;
	
	/// <summary>
	/// アイテム一覧
	/// </summary>
	private AssetData[] asset_list;
	
	public AlbumPresentListItem()
	{
		this.reward_id     = 0;
		this.num_complete  = 0;
		this.status        = 0;
		this.asset_list    = new AssetData[0];
	}
	
	
	/// <summary>
	/// ID
	/// </summary>
	public int RewardId {
		get { return this.reward_id; }
		set { this.reward_id = value; }
	}
	
	/// <summary>
	/// モンスター取得数
	/// </summary>
	public int NumComplete {
		get { return this.num_complete; }
		set { this.num_complete = value; }
	}
	
	/// <summary>
	/// ステータス
	/// </summary>
	public int Status {
		get { return this.status; }
		set { this.status = value; }
	}
	
	/// <summary>
	/// アイテム一覧
	/// </summary>
	public AssetData[] AssetList {
		get { return this.asset_list; }
		set { this.asset_list = value; }
	}
	
	/// <summary>
	/// Built from num_complete, so 10 gives "モンスターを10体集めよう".
	/// </summary>
	public string Title {
		get {
			string title = "モンスターを";
			title += this.num_complete;
			title += "体集めよう";
			return title;
		}
	}
	
	public void DumpLog( int id ) {		
	}
}
