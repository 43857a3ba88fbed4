// ふるふるトップ情報
public class ShakeMonsterTopInfo
{
	private int shake_count;
	private int shake_partner_count;
	
	/// <summary>
	/// Both counters start at 0; the setters are the only way this class changes them.
	/// </summary>
	public ShakeMonsterTopInfo()
	{
		shake_count = 0;
		shake_partner_count = 0;
	}

	public int ShakeCount
	{
		get { return shake_count; }
		set { shake_count = value; }
	}

	public int ShakePartnerCount
	{
		get { return shake_partner_count; }
		set { shake_partner_count = value; }
	}

	public void DumpLog()
	{
	}
}
