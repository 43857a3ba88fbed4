/*
 * Holds one dungeon's master-data row and gives read access to it. The private constructor leaves
 * the two static makeInstance overloads as the only way to build one. The JSONObject overload
 * reads every field, and the dictionary overload assigns only the keys it finds; in both,
 * isFromServer picks the key spelling. After construction the values are read-only except Lead1,
 * Lead2, Lead3, LeadDownRate and LeadStopChain, which have setters, so a write there is seen by
 * every holder of the same instance. Attributes and Tribes reparse their underscore-separated
 * source strings on each read and return a fresh filtered array.
 */
using System.Collections.Generic;

public class WorldDungeonMasterData {

	/// <summary>
	/// Members take the implicit values 0 through 12 in declaration order, so NONE is 0 and MULTI
	/// is 12. Inserting or reordering a member shifts every later value. The Type property returns
	/// the raw int, so comparing it with a member needs a cast.
	/// </summary>
	public enum DUNGEON_TYPE {
		NONE,
		NORMAL,
		BONUS,
		DAILY_NORMAL,
		DAILY_BONUS,
		DAILY_SEAL,
		DAILY_SEAL_GOD,
		EVENT_NORMAL,
		ENDLESS_NORMAL,
		ADVENT,
		COLLOSEUM,
		GUERRILLA,
		MULTI
	}

	/// <summary>
	/// Every field is assigned only inside makeInstance, apart from the five lead values, which
	/// also have public setters.
	/// </summary>
	private int world_dungeon_id;
	private int world_stage_id;
	private int priority;
	private string name;
	private string description;
	/// <summary>
	/// Kept as text; nothing in this class parses it as a number.
	/// </summary>
	private string level;
	private int type;
	private int prerequisite_dungeon_id;
	private int need_stamina;
	private int battle_num;
	/// <summary>
	/// Raw underscore-separated list such as "1_3_5", stored unfiltered and cleaned only when
	/// Attributes is read.
	/// </summary>
	private string attribute;
	/// <summary>
	/// Same format as attribute, cleaned only when Tribes is read.
	/// </summary>
	private string tribe;
	private int encount_rate_1;
	private int encount_rate_2;
	private int encount_rate_3;
	private int min_exp;
	private int max_exp;
	private int min_money;
	private int max_money;
	private int score_bronze;
 	private int score_silver;
	private int score_gold;
	private int panel_diffic;
	private int lead1;
	private int lead2;
	private int lead3;
	private int lead_down_rate;
	private int lead_stop_chain;
	private int fluke;
	private int fluke_rise;
	private int bomb_rate;
	private int clear_border_turn;
	private int can_continue;
	private int puzzle_rule;
	
	//now asset
	private int field_base;
	private int field_type;
	private int background;
	private int sky;
	private int time_zone;
	private int weather;
	private int cloud;
	private int lens_flare_type;
	private int environment_sound;
	private int bgm;
	private int boss_bgm;
	private int super_boss_bgm;
	private int bgm_intro_flg;
	private int boss_bgm_intro_flg;
	private int super_boss_bgm_intro_flg;
	private int intrusion_boss_bgm;
	private int intrusion_boss_bgm_intro_flg;
	
	/// <summary>
	/// Private so that instances come only from makeInstance; until a key is read, every int is 0
	/// and every string is null.
	/// </summary>
	private WorldDungeonMasterData(){
	}
	
	public int WorldDungeonID{
		get{ return this.world_dungeon_id; }
	}
	
	public int WorldStageID{
		get{ return this.world_stage_id; }
	}
	
	public int Priority{
		get{ return this.priority; }
	}
	
	public string Name{
		get{ return this.name; }
	}
	
	public string Description{
		get{ return this.description; }
	}
	
	public string Level{
		get{ return this.level; }
	}
	
	/// <summary>
	/// Returns the stored number without converting it to DUNGEON_TYPE; 0 corresponds to NONE.
	/// </summary>
	public int Type{
		get{ return this.type; }
	}
	
	public int PrerequisiteDungeonID{
		get{ return this.prerequisite_dungeon_id; }
	}
	
	public int NeedStamina{
		get{ return this.need_stamina; }
	}
	
	public int BattleNum{
		get{ return this.battle_num; }
	}
	
	/// <summary>
	/// Builds a new array on every read, so a caller may change the result without touching this
	/// record, and each read repeats the parse. Requires attribute to be non-null because Split is
	/// called on it directly.
	/// </summary>
	public int[] Attributes{
		get{
			// An empty string splits into one empty element, which fails to parse, so the result
			// is an empty array.
			string[] attributes = this.attribute.Split ('_');
			int[] ret = new int[attributes.Length];
			for ( int i = 0 ; i < attributes.Length ; i ++ ) {
				int attr;
				// -1 marks a rejected entry; accepted values are 0 or more, so the mark cannot
				// clash with one.
				if ( int.TryParse( attributes[ i ], out attr ) ) {
					ret[ i ] = attr;
				} else {
					ret[ i ] = -1;
				}
			}
			
			// 今はマスタが悪いがデータ保護しておく
			int cnt = 0;
			// First pass keeps or rejects each entry in place and counts the survivors in cnt, so
			// the output array can be sized exactly.
			for ( int i = 0 ; i < ret.Length ; i ++ ) {
				if ( ret[ i ] < 0 ) {
					// Skips entries already rejected, including text such as "-2" that parses to a
					// negative number.
					continue;
				}
			
				// 属性は0-6のみ
				if ( ret[ i ] >= 7 ) {
					// Only 0 to 6 survive; 7 and above are rejected.
					ret[ i ] = -1;
				} else if ( ret[ i ] < 0 ) {
					ret[ i ] = -1;
				} else {
					// Scans backwards over earlier entries. Rejected ones hold -1 and cannot equal
					// a value here, so only an earlier kept copy can match, which keeps the first
					// occurrence of each value.
					int j = i - 1;
					for ( ; j >= 0 ; j -- ) {
						if ( ret[ i ] == ret[ j ] ) {
							break;
						}
					}
					// 重複している
					if ( j >= 0 ) {
						// A later repeat is rejected and not counted.
						ret[ i ] = -1;
					} else {
						cnt ++;
					}
				}
			}
			
			// Second pass copies survivors in their input order; index ends equal to cnt.
			int index = 0;
			int[] attrs = new int[ cnt ];
			for ( int i = 0 ; i < ret.Length ; i ++ ) {
				if ( ret[ i ] < 0 ) {
					continue;
				}
				attrs[ index ++ ] = ret[ i ];
			}

			// Example: "3_1_3_9_x" parses to [3, 1, 3, 9, -1]. The first pass rejects the second 3
			// as a repeat and 9 as out of range, so the result is [3, 1].
			return attrs;
		}
	}
	
	/// <summary>
	/// Same parse and filter as Attributes, but the accepted range is 0 to 13. For example,
	/// "13_14_0_0" yields [13, 0], since 14 is out of range and the second 0 is a repeat. Also
	/// requires tribe to be non-null and returns a new array on each read.
	/// </summary>
	public int[] Tribes{
		get{
			string[] tribes = this.tribe.Split ('_');
			int[] ret = new int[tribes.Length];
			for ( int i = 0 ; i < tribes.Length ; i ++ ) {
				int tribe;
				if ( int.TryParse( tribes[ i ], out tribe ) ) {
					ret[ i ] = tribe;
				} else {
					ret[ i ] = -1;
				}
			}
			
			// 今はマスタが悪いがデータ保護しておく
			int cnt = 0;
			for ( int i = 0 ; i < ret.Length ; i ++ ) {
				if ( ret[ i ] < 0 ) {
					continue;
				}
				
				// 種族は0-13のみ
				if ( ret[ i ] >= 14 ) {
					ret[ i ] = -1;
				} else if ( ret[ i ] < 0 ) {
					ret[ i ] = -1;
				} else {
					// Same backward duplicate scan as in Attributes, which keeps the first
					// occurrence.
					int j = i - 1;
					for ( ; j >= 0 ; j -- ) {
						if ( ret[ i ] == ret[ j ] ) {
							break;
						}
					}
					// 重複している
					if ( j >= 0 ) {
						ret[ i ] = -1;
					} else {
						cnt ++;
					}
				}
			}
			
			int index = 0;
			int[] tribes2 = new int[ cnt ];
			for ( int i = 0 ; i < ret.Length ; i ++ ) {
				if ( ret[ i ] < 0 ) {
					continue;
				}
				// Survivors keep their input order.
				tribes2[ index ++ ] = ret[ i ];
			}

			return tribes2;
		}
	}
	
	public int EncountRate1{
		get{ return this.encount_rate_1; }
	}
	
	public int EncountRate2{
		get{ return this.encount_rate_2; }
	}
	
	public int EncountRate3{
		get{ return this.encount_rate_3; }
	}
	
	public int MinExp{
		get{ return this.min_exp; }
	}
	
	public int MaxExp{
		get{ return this.max_exp; }
	}
	
	public int MinMoney{
		get{ return this.min_money; }
	}
	
	public int MaxMoney{
		get{ return this.max_money; }
	}
	
	public int ScoreBronze{
		get{ return this.score_bronze; }
	}
	
	public int ScoreSilver{
		get{ return this.score_silver; }
	}
	
	public int ScoreGold{
		get{ return this.score_gold; }
	}
	
	public int PanelDiffic{
		get{ return this.panel_diffic; }
	}
	
	/// <summary>
	/// Settable, unlike most properties here. A write changes only this in-memory instance and is
	/// seen by everyone who holds it.
	/// </summary>
	public int Lead1{
		get{ return this.lead1; }
		set{ this.lead1 = value; }
	}
	
	public int Lead2{
		get{ return this.lead2; }
		set{ this.lead2 = value; }
	}
	
	public int Lead3{
		get{ return this.lead3; }
		set{ this.lead3 = value; }
	}
	
	public int LeadDownRate{
		get{ return this.lead_down_rate; }
		set{ this.lead_down_rate = value; }
	}
	
	public int LeadStopChain{
		get{ return this.lead_stop_chain; }
		set{ this.lead_stop_chain = value; }
	}
	
	public int Fluke{
		get{ return this.fluke; }
	}
	
	public int FlukeRise{
		get{ return this.fluke_rise; }
	}
	
	public int BombRate{
		get{ return this.bomb_rate; }
	}
	
	public int ClearBorderTurn{
		get{ return this.clear_border_turn; }
	}
	
	public int CanContinue{
		get{ return this.can_continue; }
	}
	
	public int PuzzleRule{
		get{ return this.puzzle_rule; }
	}
	
	public int FieldBase{
		get{ return this.field_base; }
	}
	
	public int FieldType{
		get{ return this.field_type; }
	}
	
	public int Background{
		get{ return this.background; }
	}
	
	public int Sky{
		get{ return this.sky; }
	}
	
	public int TimeZone{
		get{ return this.time_zone; }
	}
	
	public int Weather{
		get{ return this.weather; }
	}
	
	public int Cloud{
		get{ return this.cloud; }
	}
	
	public int LensFlareType{
		get{ return this.lens_flare_type; }
	}
	
	public int EnvironmentSound{
		get{ return this.environment_sound; }
	}
	
	public int Bgm{
		get{ return this.bgm; }
	}
	
	public int BossBgm{
		get{ return this.boss_bgm; }
	}
	
	public int SuperBossBgm{
		get{ return this.super_boss_bgm; }
	}
	
	public int BgmIntroFlg{
		get{ return this.bgm_intro_flg; }
	}
	
	public int BossBgmIntroFlg{
		get{ return this.boss_bgm_intro_flg; }
	}
	
	public int SuperBossBgmIntroFlg{
		get{ return this.super_boss_bgm_intro_flg; }
	}
	
	public int IntrusionBossBgm{
		get{ return this.intrusion_boss_bgm; }
	}
	
	public int IntrusionBossBgmIntroFlg{
		get{ return this.intrusion_boss_bgm_intro_flg; }
	}
	
	/// <summary>
	/// isFromServer selects camelCase keys for server JSON and snake_case keys for local master
	/// JSON. In both branches, flare is read under the same key. The index i is not used.
	/// </summary>
	public static WorldDungeonMasterData makeInstance( JSONObject json, bool isFromServer, int i ){
		WorldDungeonMasterData t =  new WorldDungeonMasterData();
		if( isFromServer ) {
			t.world_dungeon_id = json.GetInt("worldDungeonId");
			t.world_stage_id = json.GetInt("worldStageId");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.level = json.GetString("level");
			t.type = json.GetInt("type");
			t.prerequisite_dungeon_id = json.GetInt("prerequisiteWorldDungeonId");
			t.need_stamina = json.GetInt("needStamina");
			t.battle_num = json.GetInt("battleNum");
			// Stored raw; splitting and range checks happen in Attributes and Tribes when they are
			// read.
			t.attribute = json.GetString("attribute");
			t.tribe = json.GetString("tribe");
			t.encount_rate_1 = json.GetInt("encountRate1");
			t.encount_rate_2 = json.GetInt("encountRate2");
			t.encount_rate_3 = json.GetInt("encountRate3");
			t.min_exp = json.GetInt("minExp");
			t.max_exp = json.GetInt("maxExp");
			t.min_money = json.GetInt("minMoney");
			t.max_money = json.GetInt("maxMoney");
			t.score_bronze = json.GetInt("scoreBronze");
		 	t.score_silver = json.GetInt("scoreSilver");
			t.score_gold = json.GetInt("scoreGold");
			t.panel_diffic = json.GetInt("panelDiffic");
			t.lead1 = json.GetInt("lead1");
			t.lead2 = json.GetInt("lead2");
			t.lead3 = json.GetInt("lead3");
			t.lead_down_rate = json.GetInt("leadDownRate");
			t.lead_stop_chain = json.GetInt("leadStopChain");
			t.fluke = json.GetInt("fluke");
			t.fluke_rise = json.GetInt("flukeRise");
			t.bomb_rate = json.GetInt("bombRate");
			t.clear_border_turn = json.GetInt("clearBorderTurn");
			t.field_base = json.GetInt("fieldBase");
			t.field_type = json.GetInt("fieldType");
			t.background = json.GetInt("background");
			t.sky = json.GetInt("sky");
			t.time_zone = json.GetInt("timeZone");
			t.weather = json.GetInt("weather");
			t.cloud = json.GetInt("cloud");
			t.lens_flare_type = json.GetInt("flare");
			t.environment_sound = json.GetInt("environmentSound");
			t.bgm = json.GetInt("bgm");
			t.boss_bgm = json.GetInt("bossBgm");
			t.super_boss_bgm = json.GetInt("superBossBgm");
			t.bgm_intro_flg = json.GetInt("bgmIntroFlg");
			t.boss_bgm_intro_flg = json.GetInt("bossBgmIntroFlg");
			t.super_boss_bgm_intro_flg = json.GetInt("superBossBgmIntroFlg");
			t.intrusion_boss_bgm = json.GetInt("intrusionBossBgm");
			t.intrusion_boss_bgm_intro_flg = json.GetInt("intrusionBossBgmIntroFlg");
			// Each assignment is independent of the others, so their order in this list does not
			// matter.
			t.can_continue = json.GetInt("canContinue");
			t.puzzle_rule = json.GetInt("puzzleRule");
		} else {
			t.world_dungeon_id = json.GetInt("world_dungeon_id");
			t.world_stage_id = json.GetInt("world_stage_id");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.level = json.GetString("level");
			t.type = json.GetInt("type");
			t.prerequisite_dungeon_id = json.GetInt("prerequisite_world_dungeon_id");
			t.need_stamina = json.GetInt("need_stamina");
			t.battle_num = json.GetInt("battle_num");
			t.attribute = json.GetString("attribute");
			t.tribe = json.GetString("tribe");
			t.encount_rate_1 = json.GetInt("encount_rate1");
			t.encount_rate_2 = json.GetInt("encount_rate2");
			t.encount_rate_3 = json.GetInt("encount_rate3");
			t.min_exp = json.GetInt("min_exp");
			t.max_exp = json.GetInt("max_exp");
			t.min_money = json.GetInt("min_money");
			t.max_money = json.GetInt("max_money");
			t.score_bronze = json.GetInt("score_bronze");
		 	t.score_silver = json.GetInt("score_silver");
			t.score_gold = json.GetInt("score_gold");
			t.panel_diffic = json.GetInt("panel_diffic");
			t.lead1 = json.GetInt("lead_1");
			t.lead2 = json.GetInt("lead_2");
			t.lead3 = json.GetInt("lead_3");
			t.lead_down_rate = json.GetInt("lead_down_rate");
			t.lead_stop_chain = json.GetInt("lead_stop_chain");
			t.fluke = json.GetInt("fluke");
			t.fluke_rise = json.GetInt("fluke_rise");
			t.bomb_rate = json.GetInt("bomb_rate");
			t.clear_border_turn = json.GetInt("clear_border_turn");
			t.field_base = json.GetInt("field_base");
			t.field_type = json.GetInt("field_type");
			t.background = json.GetInt("background");
			t.sky = json.GetInt("sky");
			t.time_zone = json.GetInt("time_zone");
			t.weather = json.GetInt("weather");
			t.cloud = json.GetInt("cloud");
			t.lens_flare_type = json.GetInt("flare");
			t.environment_sound = json.GetInt("environment_sound");
			t.bgm = json.GetInt("bgm");
			t.boss_bgm = json.GetInt("boss_bgm");
			t.super_boss_bgm = json.GetInt("super_boss_bgm");
			t.bgm_intro_flg = json.GetInt("bgm_intro_flg");
			t.boss_bgm_intro_flg = json.GetInt("boss_bgm_intro_flg");
			t.super_boss_bgm_intro_flg = json.GetInt("super_boss_bgm_intro_flg");
			t.intrusion_boss_bgm = json.GetInt("intrusion_boss_bgm");
			t.intrusion_boss_bgm_intro_flg = json.GetInt("intrusion_boss_bgm_intro_flg");
			t.can_continue = json.GetInt("can_continue");
			t.puzzle_rule = json.GetInt("puzzle_rule");
		}
		return t;
	}
	
	/// <summary>
	/// Each key is optional here: a missing key leaves its field at 0 or null. Convert.ToInt32
	/// accepts boxed numeric values and numeric strings and rounds a double to the nearest integer.
	/// It throws on non-numeric text or on values outside the int range.
	/// </summary>
	public static WorldDungeonMasterData makeInstance( Dictionary<string, object> json, bool isFromServer, int i ){
		WorldDungeonMasterData t =  new WorldDungeonMasterData();
		if( isFromServer ) {
			// Reused for every lookup; each successful TryGetValue overwrites it before the
			// conversion reads it.
			object obj;
			if( json.TryGetValue( "worldDungeonId", out obj ) ) {
				t.world_dungeon_id = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "worldStageId", out obj ) ) {
				t.world_stage_id = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "priority", out obj ) ) {
				t.priority = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "name", out obj ) ) {
				t.name = System.Convert.ToString(obj);
			}
			if( json.TryGetValue( "description", out obj ) ) {
				t.description = System.Convert.ToString(obj);
			}
			if( json.TryGetValue( "level", out obj ) ) {
				t.level = System.Convert.ToString(obj);
			}
			if( json.TryGetValue( "type", out obj ) ) {
				t.type = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "prerequisiteWorldDungeonId", out obj ) ) {
				t.prerequisite_dungeon_id = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "needStamina", out obj ) ) {
				t.need_stamina = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "battleNum", out obj ) ) {
				t.battle_num = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "attribute", out obj ) ) {
				// If this key is missing, attribute stays null and a later read of Attributes
				// throws from Split; the same holds for tribe and Tribes.
				t.attribute = System.Convert.ToString(obj);
			}
			if( json.TryGetValue( "tribe", out obj ) ) {
				t.tribe = System.Convert.ToString(obj);
			}
			if( json.TryGetValue( "encountRate1", out obj ) ) {
				t.encount_rate_1 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "encountRate2", out obj ) ) {
				t.encount_rate_2 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "encountRate3", out obj ) ) {
				t.encount_rate_3 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "minExp", out obj ) ) {
				t.min_exp = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "maxExp", out obj ) ) {
				t.max_exp = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "minMoney", out obj ) ) {
				t.min_money = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "maxMoney", out obj ) ) {
				t.max_money = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "scoreBronze", out obj ) ) {
				t.score_bronze = System.Convert.ToInt32(obj);
			}
		 	if( json.TryGetValue( "scoreSilver", out obj ) ) {
				t.score_silver = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "scoreGold", out obj ) ) {
				t.score_gold = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "panelDiffic", out obj ) ) {
				t.panel_diffic = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "lead1", out obj ) ) {
				t.lead1 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "lead2", out obj ) ) {
				t.lead2 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "lead3", out obj ) ) {
				t.lead3 = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "leadDownRate", out obj ) ) {
				t.lead_down_rate = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "leadStopChain", out obj ) ) {
				t.lead_stop_chain = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "fluke", out obj ) ) {
				t.fluke = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "flukeRise", out obj ) ) {
				t.fluke_rise = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "bombRate", out obj ) ) {
				t.bomb_rate = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "clearBorderTurn", out obj ) ) {
				t.clear_border_turn = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "fieldBase", out obj ) ) {
				t.field_base = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "fieldType", out obj ) ) {
				t.field_type = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "background", out obj ) ) {
				t.background = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "sky", out obj ) ) {
				t.sky = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "timeZone", out obj ) ) {
				t.time_zone = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "weather", out obj ) ) {
				t.weather = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "cloud", out obj ) ) {
				t.cloud = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "flare", out obj ) ) {
				t.lens_flare_type = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "environmentSound", out obj ) ) {
				t.environment_sound = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "bgm", out obj ) ) {
				t.bgm = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "bossBgm", out obj ) ) {
				t.boss_bgm = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "superBossBgm", out obj ) ) {
				t.super_boss_bgm = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "bgmIntroFlg", out obj ) ) {
				t.bgm_intro_flg = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "bossBgmIntroFlg", out obj ) ) {
				t.boss_bgm_intro_flg = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "superBossBgmIntroFlg", out obj ) ) {
				t.super_boss_bgm_intro_flg = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "intrusionBossBgm", out obj ) ) {
				t.intrusion_boss_bgm = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "intrusionBossBgmIntroFlg", out obj ) ) {
				t.intrusion_boss_bgm_intro_flg = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "canContinue", out obj ) ) {
				t.can_continue = System.Convert.ToInt32(obj);
			}
			if( json.TryGetValue( "puzzleRule", out obj ) ) {
				t.puzzle_rule = System.Convert.ToInt32(obj);
			}
		} else {

		}
		// The result carries whichever fields were found, and a missing key cannot be told apart
		// from a stored 0.
		return t;
	}
	
	public void DumpLog ( int i ) {

	}
}
