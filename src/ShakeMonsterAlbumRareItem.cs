// ふるふるアルバム一レア
public class ShakeMonsterAlbumRareItem
{
	private int rare;
	private ShakeMonsterAlbumListItem[] items;

	public ShakeMonsterAlbumRareItem()
	{
		rare = 0;
		// Starts with no slots; ShakeMonsterAlbumData assigns a sized array and sets Rare from 1
		// to 7 by position.
		items = new ShakeMonsterAlbumListItem[0];
	}

	public int Rare
	{
		get { return rare; }
		set { rare = value; }
	}

	public ShakeMonsterAlbumListItem[] Items
	{
		get { return items; }
		set { items = value; }
	}

	public void DumpLog(int id)
	{
	}
}
