// ふるふるアルバム一要素
public class ShakeMonsterAlbumListItem
{
	public enum STATUS
	{
		NONE,//存在しない
		LOCKED,//ロックされている
		OPEN,//ロック解除
	}

	private int monster_id;
	private STATUS status;

	public ShakeMonsterAlbumListItem()
	{
		monster_id = 0;
		// A new slot starts as NONE. ConstructBaseMonsterss fills only NONE slots, marking them
		// LOCKED, and UpdateMonster later sets them to OPEN.
		status = STATUS.NONE;
	}

	public int MonsterId
	{
		get { return monster_id; }
		set { monster_id = value; }
	}

	public STATUS Status
	{
		get { return status; }
		set { status = value; }
	}

	public void DumpLog(int rare, int id)
	{
	}
}
