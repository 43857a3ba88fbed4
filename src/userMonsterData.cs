/*
 * An owned monster that adds experience, action skill state and a sort weight to the stored fields
 * of MonsterBaseForSort. Experience progress is measured between CalcMonster.CalcExp at the
 * current level and at the next level, and stops at LevelMax, which is the master maximum plus
 * levelLimitPlus. The action skill level uses -100 to mean no valid level; while it holds, the
 * skill getters return 1 or true. Setting ActionSkillId or ActionSkillLevel first clears the rank,
 * category and skill exp, then fills them again from master data, so monster_id must be set before
 * either setter.
 */
using UnityEngine;

public class userMonsterData : MonsterBaseForSort {
	/// <summary>
	/// Any stored level at or below this value counts as invalid, not only exactly -100.
	/// </summary>
	private const int INVALID_ACTION_SKILL_LEVEL = -100;

	/// <summary>
	/// 経験値
	/// </summary>
	private int ex;


	/// <summary>
	/// 所持アクションスキルID
	/// </summary>
	private int action_skill_id;

	/// <summary>
	/// アクションスキルカテゴリ
	/// </summary>
	private int action_skill_category;

	/// <summary>
	/// アクションスキルランク
	/// </summary>
	private int action_skill_rank;

	/// <summary>
	/// アクションスキル取得に必要な経験値
	/// </summary>
	private int action_skill_exp;

	/// <summary>
	/// アクションスキルレベル
	/// </summary>
	private int action_skill_level;

	protected int sort_weight;


	/// <summary>
	/// A new object starts with an invalid skill level, so the skill getters report their defaults
	/// until ActionSkillId or ActionSkillLevel is assigned.
	/// </summary>
	public userMonsterData() {
		ex = 0;
		action_skill_level = INVALID_ACTION_SKILL_LEVEL;
	}

	/// <summary>
	/// Goes through Copy, so only the base fields, ex, the stored skill level and the skill id
	/// carry over. Rank, category, skill exp and sort weight start at 0 in the new object.
	/// </summary>
	public userMonsterData(userMonsterData data)
	{
		Copy(data);
	}											   

	/**
	 * 無効かを判定
	 */
	private bool IsActionSkillLevelInvalid {
		get { return (action_skill_level <= INVALID_ACTION_SKILL_LEVEL); }
	}

	/// <summary>
	/// 経験値
	/// </summary>
	public int Exp {
		get { return ex; }
		set { ex = value; }
	}

	/// <summary>
	/// 現在のレベルに必要な経験値
	/// </summary>
	public int LevelExp {
		get { return CalcMonster.CalcExp(monster_id, level); }
	}

	/// <summary>
	/// 次のレベルに必要な経験値
	/// </summary>
	public int NextLevelExp {
		get {
			// At the maximum level the current level's requirement is returned, so callers still
			// get a valid threshold.
			if (IsLevelMax) {
				return CalcMonster.CalcExp(monster_id, level);
			}
			return CalcMonster.CalcExp(monster_id, level + 1);
		}
	}

	/// <summary>
	/// 余り
	/// </summary>
	public int ExpForNextLevel {
		// Experience still needed to level up. For example, with NextLevelExp 300 and ex 250 the
		// result is 50. It is 0 once ex reaches the threshold or the monster is at its maximum
		// level.
		get { 
			if( IsLevelMax ) {
				return 0;
			}

			int next = NextLevelExp;
			if( next > ex ) {
				return next - ex;
			}

			return 0;
		}
	}
	
	/// <summary>
	/// 加算
	/// </summary>
	public int ExpFromLevel {
		// Experience gained since the current level's threshold. For example, with LevelExp 200
		// and ex 250 the result is 50. It returns 1 at the maximum level so that it equals
		// ExpBaseForNextLevel there.
		get { 
			if( IsLevelMax ) {
				return 1;
			}

			int base_exp = LevelExp;
			if( ex > base_exp ) {
				return ex - base_exp;
			}
			
			return 0;
		}
	}

	/// <summary>
	/// レベルから割る基本値
	/// </summary>
	public int ExpBaseForNextLevel {
		// The size of the current level band, which is never 0. For example, with cur 200 and next
		// 300 it returns 100, and ExpFromLevel 50 divided by it gives 0.5. When next is not above
		// cur, or at the maximum level, it returns 1, so the same ratio is 1 at the maximum level.
		get {
			if( IsLevelMax ) {
				return 1;
			}
			int cur = LevelExp;
			int next = NextLevelExp;
			if( next > cur ) {
				return next - cur;
			}

			return 1;
		}
	}

	/// <summary>
	/// マスターデータのレベル上限
	/// </summary>
	public int LevelMax {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				// For example, a master MaxLevel of 50 with levelLimitPlus 10 gives 60. With no
				// master record the result is 0, so IsLevelMax is true for every non-negative
				// level.
				return (int)(masterData.MaxLevel + levelLimitPlus);
			}
			return 0;
		}
	}

	/// <summary>
	/// level が　LevelMax なら　true
	/// </summary>
	public bool IsLevelMax {
		get { return level >= LevelMax; }
	}

	/// <summary>
	/// マスターデータの進化後のモンスターID
	/// </summary>
	public int EvolutionAfterID {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.EvolutionAfterID;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// マスターデータのモンスターの進化段階
	/// </summary>
	public int EvolutionStep {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.EvolutionStep;
			}
			return 0;
		}
	}

	/// <summary>
	/// マスターデータの融合後のモンスターID
	/// </summary>
	public int FusionAfterID {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.FusionAfterID;
			}
			return 0;
		}
	}

	/// <summary>
	/// アクションスキルカテゴリ
	/// </summary>
	public int ActionSkillCategory {
		get { return action_skill_category; }
	}

	/// <summary>
	/// アクションスキルランク
	/// </summary>
	public int ActionSkillRank {
		get { return action_skill_rank; }
	}

	/// <summary>
	/// アクションスキル経験値
	/// </summary>
	public int ActionSkillExp {
		get { return action_skill_exp; }
	}

	/// <summary>
	/// アクションスキルレベル
	/// </summary>
	public int ActionSkillLevel {
		// Returns the rank that checkActionSkillMasterData reports for the monster's base action
		// skill and the stored level, not the stored level itself. It returns 1 when the stored
		// level is invalid or the monster has no base action skill.
		get {
			if(IsActionSkillLevelInvalid) {
				return 1;
			}

			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(monsterData != null && monsterData.ActionSkillId > 0) {
				int rank = 0;
				int rank_max = 0;
				masterDataManager.Instance.checkActionSkillMasterData(monsterData.ActionSkillId, action_skill_level, out rank, out rank_max); 
				return rank;
			}
			return 1;
		}
		// Clears the rank, category and skill exp first, so they stay 0 when the monster has no
		// base action skill. The category and skill exp come from the monster's base skill record,
		// not from action_skill_id, and this setter leaves action_skill_id unchanged.
		set {
			action_skill_level = value;
			action_skill_rank = 0;
			action_skill_category = 0;
			action_skill_exp = 0;
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(monsterData != null && monsterData.ActionSkillId > 0) {
				int rank = 0;
				int rank_max = 0;
				masterDataManager.Instance.checkActionSkillMasterData(monsterData.ActionSkillId, action_skill_level, out rank, out rank_max); 
				action_skill_rank = rank;

				actionSkillMasterData asmd = masterDataManager.Instance.getActionSkillMasterData(monsterData.ActionSkillId);
				action_skill_category = asmd.CategoryId;
				action_skill_exp = asmd.RankExp;
			}
		}
	}

	/// <summary>
	/// Uses the same lookup as ActionSkillLevel but returns the rank_max output instead.
	/// </summary>
	public int ActionSkillLevelMax {
		get {
			if(IsActionSkillLevelInvalid) {
				return 1;
			}

			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(monsterData != null && monsterData.ActionSkillId > 0) {
				int rank = 0;
				int rank_max = 0;
				masterDataManager.Instance.checkActionSkillMasterData(monsterData.ActionSkillId, action_skill_level, out rank, out rank_max); 
				return rank_max;
			}
			return 1;
		}
	}

	/// <summary>
	/// True when the reported rank has reached rank_max. It is also true when the level is invalid
	/// or there is no base skill, so nothing further counts as available in those cases.
	/// </summary>
	public bool IsActionSkillLevelMax {
		get {
			if(IsActionSkillLevelInvalid) {
				return true;
			}

			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(monsterData != null && monsterData.ActionSkillId > 0) {
				int rank = 0;
				int rank_max = 0;
				masterDataManager.Instance.checkActionSkillMasterData(monsterData.ActionSkillId, action_skill_level, out rank, out rank_max); 
				return (rank >= rank_max);
			}
			return true;
		}
	}

	public int AutoSkillId {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.AutoSkillId;
			}
			return 0;
		}
	}

	public int AutoSkillId2 {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.AutoSkillId2;
			}
			return 0;
		}
	}

	public int ActionSkillId {
		get { return action_skill_id; }
		// The state is reset to invalid before any check. An early return (value 0 or below, an
		// unknown skill, a monster with no base skill, or a missing base skill record) therefore
		// leaves the level invalid, and action_skill_id keeps its previous value.
		set {
			action_skill_level = INVALID_ACTION_SKILL_LEVEL;
			action_skill_category = 0;
			action_skill_rank = 0;
			action_skill_exp = 0;

			if(value <= 0) {
				return;
			}
			actionSkillMasterData objActionSkillData = masterDataManager.Instance.getActionSkillMasterData(value);
			if(objActionSkillData == null) {
				return;
			}

			monsterMasterData objMonsterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(objMonsterData == null || objMonsterData.ActionSkillId <= 0) {
				return;
			}

			actionSkillMasterData objBaseActionSkillData = masterDataManager.Instance.getActionSkillMasterData(objMonsterData.ActionSkillId);
			if(objBaseActionSkillData == null) {
				return;
			}

			// The level is one more than the rank difference from the base skill. For example,
			// base rank 2 and new rank 4 give level 3, and the base skill itself gives level 1.
			action_skill_level = 1 + objActionSkillData.Rank - objBaseActionSkillData.Rank;
			action_skill_id = value;
			action_skill_category = objActionSkillData.CategoryId;
			action_skill_rank = objActionSkillData.Rank;
			action_skill_exp = objActionSkillData.RankExp;
		}
	}

	/// <summary>
	/// モンスターが持つパズルスキル
	/// </summary>
	public int PuzzleSkillId {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.PuzzleSkillId;
			}
			return 0;
		}
	}

	/// <summary>
	/// 専用モンスターフラグを取得
	/// （データがない場合はfalse）
	/// </summary>
	public bool IsNikotamaMonster {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.IsNikotamaMonster;
			}
			return false;
		}
	}

	/// <summary>
	/// モンスターが進化前かどうか
	/// （※進化可、進化不可関係なし）
	/// </summary>
	public bool IsEvolutionFuture {
		get {
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData(monster_id);
			if(masterData != null)
			{
				return masterData.IsEvolutionFuture;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Only stored here; it is neither derived from other fields nor carried over by Copy.
	/// </summary>
	public int SortWeight {
		get { return sort_weight; }
		set { sort_weight = value; }
	}

	/// <summary>
	/// Copies the stored skill level and id directly instead of going through their setters, so the
	/// rank, category and skill exp are not recalculated.
	/// </summary>
	public void Copy(userMonsterData data)
	{
		base.Copy(data);
		this.ex = data.ex;
		this.action_skill_level = data.action_skill_level;
		this.action_skill_id = data.action_skill_id;
	}

	public void DumpLog (int i) {
	}
}
