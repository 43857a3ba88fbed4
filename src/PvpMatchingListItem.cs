//  ゲームバランスダミー入力用　対戦可能ユーザリスト 要素
public class PvpMatchingListItem
{
	private int userId;
	private string userName;
	private int battlePoint;
	private int acquireMoney;	// 対戦前に勝てば手に入る無料メダルの数
	private int bpForWin;
	private int bpForLose;
	private int[][] floorList;// どの迷宮に出現するか(必ずいずれの迷宮の最下層にあるため)

	/// <summary>
	/// Every field gets a neutral default (zeros, an empty name and an empty floor list), so no
	/// getter returns null on a new instance.
	/// </summary>
	public PvpMatchingListItem()
	{
		userId = 0;
		userName = string.Empty;
		battlePoint = 0;
		acquireMoney = 0;
		bpForWin = 0;
		bpForLose = 0;
		// The outer array has length zero rather than being null, so FloorList can be looped over
		// right away, before any floors are assigned.
		floorList = new int[0][];
	}

	public int UserId
	{
		get { return userId; }
		set { userId = value; }
	}

	public string UserName
	{
		get { return userName; }
		set { userName = value; }
	}

	public int BattlePoint
	{
		get { return battlePoint; }
		set { battlePoint = value; }
	}

	public int AcquireMoney
	{
		get { return acquireMoney; }
		set { acquireMoney = value; }
	}

	public int BpForWin
	{
		get { return bpForWin; }
		set { bpForWin = value; }
	}

	public int BpForLose
	{
		get { return bpForLose; }
		set { bpForLose = value; }
	}

	public int[][] FloorList
	{
		get { return floorList; }
		set { floorList = value; }
	}

	public void DumpLog()
	{
	}
}
