///<summary>
/// 1つの報酬クラス
///</summary>
public class RewardBase
{
	protected int id;
	protected AssetData asset;
	
	public RewardBase()
	{
		this.id = 0;
		// Asset is created up front, so a new reward never returns null from Asset unless the
		// setter stores null.
		this.asset = new AssetData();
	}
	
	// IDはunique.
	public int Id
	{
		get { return this.id; }
		set { this.id = value; }
	}
	
	public AssetData Asset
	{
		get { return this.asset; }
		set { this.asset = value; }
	}
	
	public void DumpLog()
	{
	}
}
