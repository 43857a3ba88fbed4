/*
 * Holds a player's play record for a profile: level and experience, parallel arrays of monster ids
 * and levels, quest results, play counters, fellow lists, endless floor, advent defeats and league
 * data. Most members are get/set properties. Experience bar values, battle power, the latest world
 * name and hours of play time are computed on each read. A group of getters returns fixed zero or
 * empty values. Copy builds new fellow items for both fellow lists, and the copy constructor runs
 * it.
 */
using UnityEngine;

//----------------------------
// プロフィールの遊びデータ(A画面自分データ内包で仕様統一を行った)
//----------------------------
public class ProfilePlayData {
	/// <summary>
	/// RANK_NONE is 0, and RANK_SS through RANK_E take 1 to 7 in declaration order.
	/// puzzle_technique itself is stored as a plain int.
	/// </summary>
	public enum PUZZLE_TECHNIQUE
	{
		RANK_NONE = 0,
		
		RANK_SS,
		RANK_S,
		RANK_A,
		RANK_B,
		RANK_C,
		RANK_D,
		RANK_E,
	};
	
	//変数------------
	private int level;
	private int exp;
	private int[] monster_master_ids;
	/// <summary>
	/// Parallel to monster_master_ids: index i holds the level for the monster at index i.
	/// </summary>
	private int[] monster_levels;
	private int puzzle_technique;
	private int quest_latest_world_id;
	private int quest_clear_num;
	private int quest_max_chain_num;
	private int quest_max_damage;
	private int quest_star_num;
	private int quest_total_star_num;
	private int other_shake_num;
	private int other_shake_user_num;
	private int other_total_play_time;
	private ProfilePlayDataFellowListItem[] quest_fellow_items;
	private ProfilePlayDataFellowListItem[] quest_client_fellow_items;
	private int endless_max_floor;
	private int advent_defeat_num;
	private ProfilePlayDataLeague league;

	//---------------------------
	// 初期化
	//---------------------------
	public ProfilePlayData(){
		// Arrays start empty and league starts as a new object, so BattlePower and the Copy loops
		// work on a fresh instance.
		level 						= 0;
		exp 						= 0;
		monster_master_ids			= new int[0];
		monster_levels				= new int[0];
		puzzle_technique			= 0;
		quest_latest_world_id		= 0;
		quest_clear_num				= 0;
		quest_max_chain_num			= 0;
		quest_max_damage			= 0;
		quest_star_num				= 0;
		quest_total_star_num		= 0;
		other_shake_num				= 0;
		other_shake_user_num		= 0;
		other_total_play_time		= 0;
		quest_fellow_items			= new ProfilePlayDataFellowListItem[0];
		quest_client_fellow_items	= new ProfilePlayDataFellowListItem[0];
		endless_max_floor			= 0;
		advent_defeat_num			= 0;
		league						= new ProfilePlayDataLeague();
	}
	
	//---------------------------
	//ディープコピー
	//コンストラクタ
	//---------------------------
	public ProfilePlayData(ProfilePlayData _data)
	{
		// Fills the new instance through Copy; a null _data throws NullReferenceException.
		Copy(_data);
	}
	//---------------------------
	// 散発アクセサ
	//---------------------------
	public int Level{
		get{
			return level;
		}		
		set{
			level = value;
		}
	}
	public int Exp{
		get{
			return exp;
		}		
		set{
			exp = value;
		}
	}
	public int ExpNeedForNext{
		get{
			// Uses the same clamped differences as ProfileDetailData: for example, with
			// CalcExp(level + 1) at 500 and exp at 320, this is 180.
			int expForNext = CalcUser.CalcExp(level + 1);
			if (expForNext > exp) {
				return expForNext - exp;
			}
			return 0;
		}
	}
	public int ExpBarBaseValue{
		get{
			int expForCurrent = CalcUser.CalcExp(level);
			int expForNext = CalcUser.CalcExp(level + 1);
			if (expForNext > expForCurrent) {
				return expForNext - expForCurrent;
			}
			return 0;
		}
	}
	public int ExpBarValue{
		get{
			int expForCurrent = CalcUser.CalcExp(level);
			if (exp > expForCurrent) {
				return exp - expForCurrent;
			}
			return 0;
		}
	}
	public int[] MonsterMasterIds{
		get{
			return monster_master_ids;
		}		
		set{
			monster_master_ids = value;
		}
	}
	public int[] MonsterLevels{
		get{
			return monster_levels;
		}		
		set{
			monster_levels = value;
		}
	}
	
	public int BattlePower{
		get{
			// Adds attack and magic for each slot whose id is above 0. With ids {10, 0}, only slot
			// 0 is counted. monster_levels must be at least as long as monster_master_ids, or the
			// level lookup throws IndexOutOfRangeException.
			int battle_power = 0;
			for(int i = 0; i < monster_master_ids.Length ; ++i){
				if(monster_master_ids[i] > 0){
					battle_power += CalcMonster.CalcAttack(monster_master_ids[i],monster_levels[i]);
					battle_power += CalcMonster.CalcMagic(monster_master_ids[i],monster_levels[i]);
				}
			}
			return battle_power;
		}
	}
	
	public int PuzzleTechnique{
		get{
			return puzzle_technique;
		}		
		set{
			puzzle_technique = value;
		}
	}
	public int QuestLatestWorldId{
		get{
			return quest_latest_world_id;
		}
		set{
			quest_latest_world_id = value;
		}
	}
	public string QuestLatestWorldName {
		get{
			WorldMasterData master = masterDataManager.Instance.getWorldMasterData(quest_latest_world_id);
			if (master != null) {
				return master.Name;
			}
			return string.Empty;
		}
	}
	public int QuestClearNum{
		get{
			return quest_clear_num;
		}		
		set{
			quest_clear_num = value;
		}
	}
	public int QuestMaxChainNum{
		get{
			return quest_max_chain_num;
		}		
		set{
			quest_max_chain_num = value;
		}
	}
	public int QuestMaxDamage{
		get{
			return quest_max_damage;
		}		
		set{
			quest_max_damage = value;
		}
	}
	public int QuestStarNum{
		get{
			return quest_star_num;
		}		
		set{
			quest_star_num = value;
		}
	}
	public int QuestTotalStarNum{
		get{
			return quest_total_star_num;
		}		
		set{
			quest_total_star_num = value;
		}
	}
	
	public int OtherShakeNum{
		get{
			return other_shake_num;
		}
		set{
			other_shake_num = value;
		}
	}
	public int OtherShakeUserNum{
		get{
			return other_shake_user_num;
		}
		set{
			other_shake_user_num = value;
		}
	}
	public int OtherFavoriteNum{
		get{
			// Always 0; there is no backing field.
			return 0;
		}
	}
	public int OtherTotalPlayTime{
		get{
			return other_total_play_time;
		}
		set{
			other_total_play_time = value;
		}
	}
	public int OtherTotalPlayTimeInHour{
		get{
			// Integer division by 3600 drops the remainder: a value of 7199 gives 1 and a value of
			// 3599 gives 0.
			int total_play_time_in_hour = other_total_play_time / (60 * 60);
			return total_play_time_in_hour;
		}
	}
	public ProfilePlayDataFellowListItem[] QuestFellowItems{
		get{
			return quest_fellow_items;
		}		
		set{
			quest_fellow_items = value;
		}
	}
	public ProfilePlayDataFellowListItem[] QuestClientFellowItems{
		get{
			return quest_client_fellow_items;
		}		
		set{
			quest_client_fellow_items = value;
		}
	}

	public int EndlessMaxFloor{
		get{
			return endless_max_floor;
		}		
		set{
			endless_max_floor = value;
		}
	}
	
	public int AdventDefeatNum{
		get{
			return advent_defeat_num;
		}		
		set{
			advent_defeat_num = value;
		}
	}

	public ProfilePlayDataLeague League {
		get{
			return league;
		}
		
		set{
			league = value;
		}
	}

	//////////////////////////////////
	/// 未使用数値
	/// ※見た目の仕様上の都合で残します
	/////////////////////////////////
	
	public int QuestEventClearNum{
		get{
			return 0;
		}
	}
	public int PvpLeagueId{
		get{
			return 0;
		}
	}
	public string PvpLeagueName {
		get{
			return string.Empty;
		}
	}
	public int PvpLeagueRank {
		get{
			return 0;
		}
	}
	public int PvpWinNum{
		get{
			return 0;
		}
	}
	public int GoldGateBestScore{
		get{
			return 0;
		}
	}
	public int CrashGateClearNum{
		get{
			return 0;
		}
	}
	public int LimitGateClearNum{
		get{
			return 0;
		}
	}
	public int EventDungeonClearType{
		get{
			return 0;
		}
	}
	public int EventDungeonClearNum{
		get{
			return 0;
		}
	}
	public int EventClearNum{
		get{
			return 0;
		}
	}
	public int EventBestScoreRank{
		get{
			return 0;
		}
	}
	public int EventBestScore{
		get{
			return 0;
		}
	}
	
	//---------------------------
	// 全要素コピー
	//---------------------------
	public void Copy(ProfilePlayData _data)
	{
		level 						= _data.level;
		exp 						= _data.exp;
		// Both parallel arrays go through Misc.DuplicateData, while the plain setters store
		// whatever array they are given.
		monster_master_ids			= Misc.DuplicateData(_data.monster_master_ids);
		monster_levels				= Misc.DuplicateData(_data.monster_levels);
		puzzle_technique			= _data.puzzle_technique;
		quest_latest_world_id		= _data.quest_latest_world_id;
		quest_clear_num				= _data.quest_clear_num;
		quest_max_chain_num			= _data.quest_max_chain_num;
		quest_max_damage			= _data.quest_max_damage;
		quest_star_num				= _data.quest_star_num;
		quest_total_star_num		= _data.quest_total_star_num;
		other_shake_num				= _data.other_shake_num;
		other_shake_user_num		= _data.other_shake_user_num;
		other_total_play_time		= _data.other_total_play_time;
		// Each fellow list gets a new array of the same length, filled with new items made by the
		// ProfilePlayDataFellowListItem copy constructor. A null list in _data throws here.
		quest_fellow_items			= new ProfilePlayDataFellowListItem[_data.quest_fellow_items.Length];
		for (int i = 0; i < _data.quest_fellow_items.Length; i++) {
			quest_fellow_items[i]	= new ProfilePlayDataFellowListItem(_data.quest_fellow_items[i]);
		}
		quest_client_fellow_items	= new ProfilePlayDataFellowListItem[_data.quest_client_fellow_items.Length];
		for (int i = 0; i < _data.quest_client_fellow_items.Length; i++) {
			quest_client_fellow_items[i]	= new ProfilePlayDataFellowListItem(_data.quest_client_fellow_items[i]);
		}
		endless_max_floor			= _data.endless_max_floor;
		advent_defeat_num			= _data.advent_defeat_num;
		// league is assigned by reference, so the source and this instance share the same league
		// object.
		league						= _data.league;
	}
	
	//---------------------------
	// 内訳表示
	//---------------------------
	public void DumpLog()
	{
		
	}
}
