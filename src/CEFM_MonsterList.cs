/// <summary>
/// Groups owned monsters, each carrying its own material list, and rates how close each one is to
/// having its materials. CEFM_MonsterListItem copies a base monster entry and gives it a fresh
/// empty CEFM_MaterialList. Status then walks that list to sum the missing counts.
/// </summary>
public class CEFM_MonsterList
{
	private CEFM_MonsterListItem[] monsters;

	public CEFM_MonsterList()
	{
		this.monsters = new CEFM_MonsterListItem[0];
	}

	public CEFM_MonsterListItem[] Monsters {
		get { return this.monsters; }
		set { this.monsters = value; }
	}

 	public void DumpLog()
	{
	}
}

public class CEFM_MonsterListItem : BaseEvolutionMonsterListItem
{
	public enum STATUS
	{
		NONE,
		FAR,
		NEAR,
		OK
	};

 	private CEFM_MaterialList material_list;

	public CEFM_MonsterListItem()
	:
	base()
	{
		this.material_list = new CEFM_MaterialList();
	}

	public CEFM_MonsterListItem(BaseEvolutionMonsterListItem item)
	:
	base()
	{
		this.UserMonsterId = item.UserMonsterId;
		this.MonsterMasterId = item.MonsterMasterId;
		this.Level = item.Level;
		this.IsLevelMax = item.IsLevelMax;
 		// A new empty list rather than the source's, so Status reports OK until materials are
 		// assigned.
 		this.material_list = new CEFM_MaterialList();
	}

 	/// <summary>
 	/// Sums NumNeed minus Num over short materials: 0 or less gives OK, exactly 1 gives NEAR, more
 	/// gives FAR. For example, needs of 3 and 2 with 2 and 1 held (and NumFree equal to Num) sum to
 	/// 2, giving FAR.
 	/// </summary>
 	public CEFM_MonsterListItem.STATUS Status {
		get {
			CEFM_MaterialListItem[] materials = material_list.Materials;
			int numNeedSum = 0;
			for (int i = 0; i < materials.Length; ++i) {
				// 特殊素材は対象外
				if (materials[i].MonsterMasterId <= 0) {
					continue;
				}
				if (materials[i].IsNumShortage) {
					numNeedSum += materials[i].NumNeed - materials[i].Num;
				}
			}
			if (numNeedSum <= 0) {
				return CEFM_MonsterListItem.STATUS.OK;
			} else if (numNeedSum <= 1) {
				return CEFM_MonsterListItem.STATUS.NEAR;
			}
			return CEFM_MonsterListItem.STATUS.FAR;
		}
	}

 	public CEFM_MaterialList materialList {
		get { return this.material_list; }
		set { this.material_list = value; }
	}

 	public void DumpLog(int id)
	{
	}
}
