/// <summary>
/// Holds one dungeon floor's settings and converts them to and from a delimited text record with
/// the push and pop helpers inherited from LocalBaseData. LoadDataString reads fields in the order
/// GetDataString writes them. Each monster is stored as its own nested record string built by
/// DungeonFloorMonster, so both methods and that class must change together. The constructor gives
/// every array and string an empty value, so GetDataString works on a floor that was never loaded.
/// </summary>
public class DungeonFloor : LocalBaseData
{
	/// <summary>
	/// Not part of the text record: neither LoadDataString nor GetDataString touches it, so a load
	/// leaves it as it was.
	/// </summary>
	private int floor_id;
	private int floor_no;
	private TYPE floor_type;
	private int exp;
	private int[] start_message_ids;
	private int[] end_message_ids;
	private string start_name;
	private string start_message;
	private string end_name;
	private string end_message;
	private DungeonFloorMonster[] monsters;

	public enum TYPE
	{
		NONE,
		NORMAL,
		BOSS,
		AREA_BOSS,
		WORLD_BOSS,
		AROUSAL_BOSS,
		BONUS
	}

	public DungeonFloor()
	{
		floor_no = 0;
		floor_type = TYPE.NONE;
		exp = 0;
		start_message_ids = new int[0];
		end_message_ids = new int[0];
		monsters = new DungeonFloorMonster[0];

		start_name = string.Empty;
		start_message = string.Empty;
		end_name = string.Empty;
		end_message = string.Empty;

		// Uses the shared value separator from SaveDataMgr; the nested monster records pass "$"
		// instead, so the two levels use different separators.
		SetSepVal(SaveDataMgr.s_cSepVal);
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}

	public int FloorId
	{
		get { return floor_id; }
		set { floor_id = value; }
	}

	public int FloorNo
	{
		get { return floor_no; }
		set { floor_no = value; }
	}

	public TYPE FloorType
	{
		get { return floor_type; }
		set { floor_type = value; }
	}

	public int Exp
	{
		get { return exp; }
		set { exp = value; }
	}

	public int[] StartMessageIds
	{
		get { return start_message_ids; }
		set { start_message_ids = value; }
	}

	public int[] EndMessageIds
	{
		get { return end_message_ids; }
		set { end_message_ids = value; }
	}

	public string StartName
	{
		get { return start_name; }
		set { start_name = value; }
	}

	public string StartMessage
	{
		get { return start_message; }
		set { start_message = value; }
	}

	public string EndName
	{
		get { return end_name; }
		set { end_name = value; }
	}

	public string EndMessage
	{
		get { return end_message; }
		set { end_message = value; }
	}

	public DungeonFloorMonster[] Monsters
	{
		get { return monsters; }
		set { monsters = value; }
	}

	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);

		//先頭から取り出し位置を指定して取り出し
		floor_no = PopInt();
		// The enum travels as its int position, so reordering or inserting TYPE members changes
		// what stored numbers mean; for example, 2 reads as BOSS.
		floor_type = (TYPE)PopInt();
		exp = PopInt();
		start_message_ids = PopIntArray();
		end_message_ids = PopIntArray();

		//ネスト内容
		string[] monsters_data = PopStringArray();
		// The array is rebuilt at the stored count, so an empty stored list yields a zero-length
		// array and drops any monsters from before the load.
		monsters = new DungeonFloorMonster[monsters_data.Length];
		for (int i=0; i<monsters_data.Length; ++i)
		{
			monsters[i] = new DungeonFloorMonster();
			monsters[i].LoadDataString(monsters_data[i]);
		}

		return true;
	}

	public override string GetDataString()
	{
		//ワーク初期化
		ResetWork();

		PushData(floor_no);
		PushData((int)floor_type);
		PushData(exp);
		PushData(start_message_ids);
		PushData(end_message_ids);
		//ネスト
		int nNum = monsters.Length;
		string[] contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = monsters[i].GetDataString();
		}
		PushData(contents);

		return m_oStrData;
	}
}
