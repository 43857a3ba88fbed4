/// <summary>
/// Holds plain data records for evolution: a material entry with needed, held and free counts, and
/// a monster entry with user and master ids, a level and a max-level flag. CEFM_MaterialListItem
/// copies a base material entry field by field. CEFM_MaterialList keeps such items in an array that
/// starts empty rather than null.
/// </summary>
public class BaseEvolutionMaterialListItem
{
	private int monster_master_id;
	private int num_need;
	private int num;
	private int num_free;

	public BaseEvolutionMaterialListItem()
	{
		this.monster_master_id = 0;
		this.num_need = 0;
		this.num = 0;
		this.num_free = 0;
	}

	public int MonsterMasterId {
		get { return this.monster_master_id; }
		set { this.monster_master_id = value; }
	}

	public int NumNeed {
		get { return this.num_need; }
		set { this.num_need = value; }
	}

	public int Num {
		get { return this.num; }
		set { this.num = value; }
	}

	public int NumFree {
		get { return this.num_free; }
		set { this.num_free = value; }
	}

	/// <summary>
	/// True when the needed count exceeds NumFree, not Num; for example NumNeed 3, Num 4 and
	/// NumFree 2 still report a shortage.
	/// </summary>
	public bool IsNumShortage {
		get { return (num_need > num_free); }
	}

	public void DumpLog()
	{
	}
}

public class BaseEvolutionMonsterListItem
{
	private int user_monster_id;
	private int monster_master_id;
	private int level;
	private bool is_level_max;

	public BaseEvolutionMonsterListItem()
	{
		this.user_monster_id = 0;
		this.monster_master_id = 0;
		this.level = 0;
		this.is_level_max = false;
	}

	public int UserMonsterId {
		get { return this.user_monster_id; }
		set { this.user_monster_id = value; }
	}

	public int MonsterMasterId {
		get { return this.monster_master_id; }
		set { this.monster_master_id = value; }
	}

	public int Level {
		get { return this.level; }
		set { this.level = value; }
	}

	public bool IsLevelMax {
		get { return this.is_level_max; }
		set { this.is_level_max = value; }
	}

	public void DumpLog()
	{
	}
}

public class CEFM_MaterialList
{
	private CEFM_MaterialListItem[] materials;

	public CEFM_MaterialList()
	{
		// An empty array lets the monster Status check loop over Materials straight away without a
		// null check.
		this.materials = new CEFM_MaterialListItem[0];
	}

	public CEFM_MaterialListItem[] Materials {
		get { return this.materials; }
		set { this.materials = value; }
	}

 	public void DumpLog(int id)
	{
	}
}

public class CEFM_MaterialListItem : BaseEvolutionMaterialListItem
{
	public CEFM_MaterialListItem()
	:
	base()
	{
	}

	public CEFM_MaterialListItem(BaseEvolutionMaterialListItem item)
	:
	base()
	{
		// Copies all four fields of the base item, so the new item holds no reference to the
		// source.
		this.MonsterMasterId = item.MonsterMasterId;
		this.NumNeed = item.NumNeed;
		this.Num = item.Num;
		this.NumFree = item.NumFree;
	}

 	public void DumpLog(int id)
	{
	}
}
