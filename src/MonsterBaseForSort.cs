/*
 * Keeps the stored state of one owned monster (monster id, owned id, level, limit bonus, favourite
 * flag) and works out everything else on demand. Hp, Attack and Magic come from CalcMonster using
 * monster_id and level. Attribute, rarity, tribe, cost and the skill types are looked up again in
 * masterDataManager's monster master data on every read. So they always reflect the current master
 * data, and they read as 0 when monster_id has no master record.
 */
using UnityEngine;
using System;

public class MonsterBaseForSort {
	/// <summary>
	/// モンスターデータ
	/// </summary>
	protected int monster_id;

	/// <summary>
	/// 所持モンスターID
	/// </summary>
	protected int user_monster_id;

	/// <summary>
	/// レベル
	/// </summary>
	protected int level;

	/// <summary>
	/// 育成上限解放値
	/// </summary>
	protected int levelLimitPlus;

	/// <summary>
	/// お気に入り登録フラグ
	/// </summary>
	protected int is_favorite_flag;

	public MonsterBaseForSort() {
		monster_id      = 0;
		user_monster_id = 0;

		level        = 0;
		levelLimitPlus = 0;

		is_favorite_flag = 0;
	}

	/// <summary>
	/// モンスター
	/// </summary>
	public int MonsterId {
		get { return monster_id; }
		set { monster_id = value; }
	}
	public int UserMonsterId {
		get { return user_monster_id; }
		set { user_monster_id = value; }
	}

	/// <summary>
	/// レベル
	/// </summary>
	public int Level {
		get { return level; }
		set { level = value; }
	}

	/// <summary>
	/// 育成上限解放値
	/// </summary>
	public int LevelLimitPlus {
		get { return levelLimitPlus; }
		set { levelLimitPlus = value; }
	}

	/// <summary>
	/// 現在のレベルのHP
	/// </summary>
	public int Hp {
		// Computed on each read from monster_id and the current level, so changing Level changes
		// Hp, Attack and Magic at once without any refresh call.
		get { return CalcMonster.CalcHp(monster_id, level); }
	}

	public int Attack {
		get { return CalcMonster.CalcAttack(monster_id, level); }
	}

	public int Magic {
		get { return CalcMonster.CalcMagic(monster_id, level); }
	}

	/// <summary>
	/// 属性
	/// </summary>
	public int Attribute {
		get {
			// The pattern used by every master-backed property here: a fresh lookup per read, with
			// 0 as the fallback when the monster id is unknown, including the default id 0.
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.Attribute;
			}
			return 0;
		}
	}

	/// <summary>
	/// レア
	/// </summary>
	public int Rarity {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.Rare;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// 種族
	/// </summary>
	public int Tribe {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.Tribe;
			}
			return 0;
		}
	}

	/// <summary>
	/// コスト
	/// </summary>
	public int Cost {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.Cost;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// アクションスキル発動タイプ
	/// </summary>
	public int ActionSkillType {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.ActionSkillType;
			}
			return 0;
		}
	}

	/// <summary>
	/// オートスキル発動タイプ
	/// </summary>
	public int AutoSkillType {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				return masterData.AutoSkillType;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// スキル種別ビットフラグ
	/// </summary>
	public int HealingSkillType {
		// Packs two checks into bits: 2 when the action skill type is 2 and 1 when the auto skill
		// type is 2. For example, both equal to 2 gives 3, only the auto type gives 1, and neither
		// gives 0.
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null) {
				int type = 0;
				if( masterData.ActionSkillType == 2 ) {
					type += 2;
				}
				if( masterData.AutoSkillType == 2 ) {
					type += 1;
				}
				return type;
			}
			return 0;
		}
	}

	/// <summary>
	/// お気に入り登録フラグ
	/// </summary>
	public int IsFavoriteFlag {
		get { return is_favorite_flag; }
		// Any value other than exactly 1 is stored as 0, so setting 5 or -1 clears the flag.
		set { is_favorite_flag = (value == 1) ? 1 : 0; }
	}

	/// <summary>
	/// Copies only the five stored fields. Derived values such as Hp or Rarity follow automatically
	/// because they are recomputed from monster_id and level.
	/// </summary>
	public void Copy(MonsterBaseForSort data)
	{
		this.monster_id = data.monster_id;
		this.user_monster_id = data.user_monster_id;
		this.level = data.level;
		this.levelLimitPlus = data.levelLimitPlus;
		this.is_favorite_flag = data.is_favorite_flag;
	}

	public void DumpLog() {
	}
}
