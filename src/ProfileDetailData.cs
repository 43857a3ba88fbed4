/*
 * Holds the detail data for a profile screen: identity, friend status, level and experience,
 * leader monster, login info, and quest and play records. Most members are get/set properties over
 * private fields. Some getters compute values on each read instead of storing them: experience bar
 * values from CalcUser.CalcExp, leader monster stats from CalcMonster, and names, rarity and
 * display offsets looked up by id in masterDataManager. SetPlayData overwrites the play-related
 * fields from a ProfilePlayData. Copy fills one instance from another, sharing some referenced
 * objects and passing others through Misc.DuplicateData.
 */
using UnityEngine;
using System;

//----------------------------
// プロフィールの詳細データ(A画面自分データ内包で仕様統一を行った)
//----------------------------
public class ProfileDetailData{
	//変数------------
	private userData.FRIEND_STATUS	type;
	
	private int 					user_id;
	/// <summary>
	/// Kept as its own string next to user_id; nothing in this class derives one from the other, so
	/// the caller must set both.
	/// </summary>
	private string 					user_id_for_disp;
	private string					name;
	private	int						level;
	private int						exp;
	private string					message;
	private int 					leader_monster_master_id;
	private int						leader_monster_level;
	private userMonsterData			leader_monster_data;
	private string					login_time;
	/// <summary>
	/// Set separately from login_time and never computed from it, so the two can disagree unless
	/// the caller keeps them in step.
	/// </summary>
	private int						loginTimeSort;
	private bool					is_friend;
	private bool					is_favorite;
	private int						comment_num;
	private int						puzzle_rank;
	private int						quest_clear_num;
	private int						quest_star_num;
	private int						quest_total_star_num;
	private int						quest_max_chain_num;
	private int						quest_max_damage;
	private int						quest_latest_world_id;
	private int[]					monster_master_ids;
	private int 					battle_power;
	private bool					is_view_collection;
	private int						endless_max_floor;
	private int						advent_defeat_num;
	private ProfilePlayDataLeague	league;

	//---------------------------
	// 初期化
	//---------------------------
	public ProfileDetailData(){
		// A new profile starts as OTHER; Type is changed only through its setter or Copy.
		type					= userData.FRIEND_STATUS.OTHER;
		
		user_id 				= 0;
		user_id_for_disp		= string.Empty;
		name					= string.Empty;
		level 					= 0;
		exp 					= 0;
		message 				= string.Empty;
		leader_monster_master_id= 0;
		leader_monster_level	= 0;
		// Arrays and objects start as empty instances, not null, so getters such as
		// MonsterMasterIds and League can be read at once.
		leader_monster_data		= new userMonsterData();
		login_time				= string.Empty;
		loginTimeSort			= 0;
		is_friend 				= false;
		is_favorite 			= false;
		comment_num 			= 0;
		puzzle_rank 			= 0;
		quest_clear_num 		= 0;
		quest_star_num 			= 0;
		quest_total_star_num 	= 0;
		quest_max_chain_num 	= 0;
		quest_max_damage 		= 0;
		quest_latest_world_id	= 0;
		monster_master_ids		= new int[0];
		battle_power			= 0;
		is_view_collection		= false;
		endless_max_floor		= 0;
		advent_defeat_num		= 0;
		league					= new ProfilePlayDataLeague();
	}
	
	//---------------------------
	//ディープコピー
	//コンストラクタ
	//---------------------------
	public ProfileDetailData(ProfileDetailData _data)
	{
		// Fills the new instance through Copy; a null _data throws NullReferenceException.
		Copy(_data);
	}
	//---------------------------
	// 散発アクセサ
	//---------------------------
	public userData.FRIEND_STATUS Type{
		get{
			return type;
		}		
		set{
			type = value;
		}
	}
	public int UserId{
		get{
			return user_id;
		}		
		set{
			user_id = value;
		}
	}
	public string UserIdForDisp{
		get{
			return user_id_for_disp;
		}		
		set{
			user_id_for_disp = value;
		}
	}
	public string Name{
		get{
			return name;
		}		
		set{
			name = value;
		}
	}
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
			// Experience still needed for the next level, never negative. If CalcExp(level + 1) is
			// 500 and exp is 320, this returns 180; once exp reaches 500 or more it returns 0.
			int expForNext = CalcUser.CalcExp(level + 1);
			if (expForNext > exp) {
				return expForNext - exp;
			}
			return 0;
		}
	}
	public int ExpBarBaseValue{
		get{
			// Full width of the experience bar for the current level. If CalcExp(level) is 300 and
			// CalcExp(level + 1) is 500, the width is 200; when the next threshold is not above
			// the current one, it is 0.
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
			// Progress inside the current level, measured against the same lower threshold as
			// ExpBarBaseValue. With CalcExp(level) at 300 and exp at 320, it is 20; below the
			// threshold it is clamped to 0.
			int expForCurrent = CalcUser.CalcExp(level);
			if (exp > expForCurrent) {
				return exp - expForCurrent;
			}
			return 0;
		}
	}
	public string Message{
		get{
			return message;
		}		
		set{
			message = value;
		}
	}
	public int LeaderMonsterMasterId {
		get{
			return leader_monster_master_id;
		}		
		set{
			leader_monster_master_id = value;
		}
	}
	public int LeaderMonsterLevel {
		get{
			return leader_monster_level;
		}		
		set{
			leader_monster_level = value;
		}
	}
	public string LeaderMonsterName {
		get{
			// Looked up by leader_monster_master_id on every read; an id with no master entry
			// gives an empty name.
			monsterMasterData master = masterDataManager.Instance.getMonsterMasterData(leader_monster_master_id);
			if (master != null) {
				return master.MonsterName;
			}
			return string.Empty;
		}
	}
	public int LeaderMonsterRare {
		get{
			monsterMasterData master = masterDataManager.Instance.getMonsterMasterData(leader_monster_master_id);
			if (master != null) {
				return master.Rare;
			}
			return 0;
		}
	}
	public int LeaderMonsterHp {
		get{
			// Computed on each read from the master id and leader_monster_level, so changing
			// either setter changes the next HP, attack and magic reads.
			return CalcMonster.CalcHp(leader_monster_master_id, leader_monster_level);
		}
	}
	public int LeaderMonsterAttack {
		get{
			return CalcMonster.CalcAttack(leader_monster_master_id, leader_monster_level);
		}
	}
	public int LeaderMonsterMagic {
		get{
			return CalcMonster.CalcMagic(leader_monster_master_id, leader_monster_level);
		}
	}
	public float LeaderMonsterOfsX{
		get
		{
			// The PROFILE scale entry takes priority. Without it, the monster master's focus point
			// is used, and 0 when neither entry exists; LeaderMonsterOfsY follows the same order.
			monsterScaleMasterData scaleData = masterDataManager.Instance.getMonsterScaleMasterData(leader_monster_master_id, monsterScaleMasterData.TYPE.PROFILE);
			if(scaleData != null)
			{
				return scaleData.fPositionX;;
			}
			monsterMasterData master = masterDataManager.Instance.getMonsterMasterData(leader_monster_master_id);
			if(master != null)
			{
				return master.FocusPointX;
			}
			return 0f;
		}
	}
	public float LeaderMonsterOfsY{
		get
		{
			monsterScaleMasterData scaleData = masterDataManager.Instance.getMonsterScaleMasterData(leader_monster_master_id, monsterScaleMasterData.TYPE.PROFILE);
			if(scaleData != null)
			{
				return scaleData.fPositionY;
			}
			monsterMasterData master = masterDataManager.Instance.getMonsterMasterData(leader_monster_master_id);
			if(master != null)
			{
				return master.FocusPointY;
			}
			return 0f;
		}
	}
	public float LeaderMonsterScale{
		get
		{
			// Falls back to 1, a neutral scale, when there is no PROFILE scale entry; the monster
			// master is not consulted here.
			monsterScaleMasterData scaleData = masterDataManager.Instance.getMonsterScaleMasterData(leader_monster_master_id, monsterScaleMasterData.TYPE.PROFILE);
			if(scaleData != null)
			{
				return scaleData.fScale;
			}
			return 1f;
		}
	}
	public userMonsterData LeaderMonsterData {
		get{
			return leader_monster_data;
		}		
		set{
			// Stores a new userMonsterData built from value instead of the caller's object, then
			// sets its UserMonsterId to -1 on that stored instance only.
			leader_monster_data = new userMonsterData(value);
			leader_monster_data.UserMonsterId = -1;
		}
	}
	public string LoginTime{
		get{
			return login_time;
		}
		set{
			login_time = value;
		}
	}
	public int LoginTimeSort{
		get{
			return loginTimeSort;
		}
		set{
			loginTimeSort = value;
		}
	}
	public bool IsFriend{
		get{
			return is_friend;
		}
		set{
			is_friend = value;
		}
	}
	public bool IsFavorite{
		get{
			return is_favorite;
		}
		set{
			is_favorite = value;
		}
	}
	public int CommentNum{
		get{
			return comment_num;
		}
		set{
			comment_num = value;
		}
	}
	public int PuzzleRank{
		get{
			return puzzle_rank;
		}
		set{
			puzzle_rank = value;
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
	public int[] MonsterMasterIds{
		get{
			return monster_master_ids;
		}
		set{
			monster_master_ids = value;
		}
	}
	public int BattlePower {
		get{
			return battle_power;
		}
		
		set{
			battle_power = value;
		}
	}
	
	public bool IsViewCollection
	{
		get{
			return is_view_collection;
		}
		
		set{
			is_view_collection = value;
		}
	}
	
	public int EndlessMaxFloor
	{
		get{
			return endless_max_floor;
		}
		
		set{
			endless_max_floor = value;
		}
	}
	
	public int AdventDefeatNum
	{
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
	
	
	//---------------------------
	// 全要素コピー
	//---------------------------
	public void Copy(ProfileDetailData _data)
	{
		// Every field is taken from _data. leader_monster_data and league are assigned by
		// reference, so both instances point at the same objects afterward.
		type 					= _data.type;
		
		user_id					= _data.user_id;
		user_id_for_disp		= _data.user_id_for_disp;
		name					= _data.name;
		level					= _data.level;
		exp						= _data.exp;
		message					= _data.message;
		leader_monster_master_id= _data.leader_monster_master_id;
		leader_monster_level	= _data.leader_monster_level;
		leader_monster_data		= _data.leader_monster_data;
		login_time				= _data.login_time;
		loginTimeSort			= _data.loginTimeSort;
		is_friend				= _data.is_friend;
		is_favorite				= _data.is_favorite;
		comment_num				= _data.comment_num;
		puzzle_rank				= _data.puzzle_rank;
		quest_clear_num			= _data.quest_clear_num;
		quest_star_num			= _data.quest_star_num;
		quest_total_star_num	= _data.quest_total_star_num;
		quest_max_chain_num		= _data.quest_max_chain_num;
		quest_max_damage		= _data.quest_max_damage;
		quest_latest_world_id	= _data.quest_latest_world_id;
		// The monster id array goes through Misc.DuplicateData instead of the direct assignment
		// SetPlayData uses.
		monster_master_ids		= Misc.DuplicateData(_data.monster_master_ids);
		battle_power			= _data.battle_power;
		is_view_collection		= _data.is_view_collection;
		endless_max_floor		= _data.endless_max_floor;
		advent_defeat_num		= _data.advent_defeat_num;
		league					= _data.league;
	}
	
	//---------------------------
	// 遊び情報を追加
	//---------------------------
	public void SetPlayData(ProfilePlayData playData)
	{
		// Overwrites only the play-related fields; identity, friend status, login info and the
		// leader monster are left as they were.
		level					= playData.Level;
		exp						= playData.Exp;
		// The play data's PuzzleTechnique value is stored as puzzle_rank; see
		// ProfilePlayData.PUZZLE_TECHNIQUE for its values.
		puzzle_rank				= playData.PuzzleTechnique;
		quest_clear_num			= playData.QuestClearNum;
		quest_star_num			= playData.QuestStarNum;
		quest_total_star_num	= playData.QuestTotalStarNum;
		quest_max_chain_num		= playData.QuestMaxChainNum;
		quest_max_damage		= playData.QuestMaxDamage;
		quest_latest_world_id	= playData.QuestLatestWorldId;
		// Assigned by reference, so this instance and playData share the same array.
		monster_master_ids		= playData.MonsterMasterIds;
		// Reads playData.BattlePower once, which sums its monsters at this moment; later changes
		// to playData's monsters do not update battle_power.
		battle_power			= playData.BattlePower;
		endless_max_floor		= playData.EndlessMaxFloor;
		advent_defeat_num		= playData.AdventDefeatNum;
		// Shares playData's league object instead of building a new one.
		league					= playData.League;
	}
	
	//---------------------------
	// 内訳表示
	//---------------------------
	public void DumpLog()
	{
		
	}
}
