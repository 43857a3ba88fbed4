/*
 * Pairs a dungeon id with the material monster ids found by an evolution material search; both
 * start at zero or empty.
 */
using UnityEngine;

/**
 * 進化合成素材検索後のデータ
 * @class DungeonEvolutionMaterial
 */
public class DungeonEvolutionMaterial {
	private int dungeon_id;
	private int[] material_monster_ids;

	public DungeonEvolutionMaterial() {
		this.dungeon_id = 0;
		// Empty array rather than null, so a result with no materials still has Length 0.
		this.material_monster_ids = new int[ 0 ];
	}

	public int DungeonId {
		get{ return this.dungeon_id; }
		set{ this.dungeon_id = value; }
	}
	public int[] MaterialMonsterIds {
		get{ return this.material_monster_ids; }
		set{ this.material_monster_ids = value; }
	}

	public void DumpLog( int id ) {
	}
}
