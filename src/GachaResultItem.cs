/*
 * Pairs a drawn monster's user id with its master id. The two offset properties look the master id
 * up in masterDataManager on every read and return 0 when no master data is found.
 */
using UnityEngine;

public class GachaResultItem {
	private int user_monster_id;
	private int monster_master_id;
	
	public GachaResultItem(){
		user_monster_id = 0;
		monster_master_id = 0;
	}

	public int UserMonsterId{ get{return user_monster_id;} set{user_monster_id = value;} }
	public int MonsterMasterId{ get{return monster_master_id;} set{monster_master_id = value;} }

	public int MonsterOfsX
	{
		get
		{
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_master_id);
			if(monsterData != null) 
				return monsterData.FocusPointX;
			return 0;
		}
	}
	
	public int MonsterOfsY
	{
		get
		{
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_master_id);
			if(monsterData != null) 
				return monsterData.FocusPointY;
			return 0;
		}
	}
	
	public void DumpLog(int id) { 
    }
}
