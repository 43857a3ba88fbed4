/// <summary>
/// A hidden dungeon record. Unlike WorldDungeonMasterData, attribute here is a single int and not
/// an underscore-separated list, and no tribe or stage-setting data is stored.
/// </summary>
public class WorldHiddenDungeonMasterData {

	/// <summary>
	/// The ids and the other fields below have no setters and are assigned only inside
	/// makeInstance, so a record stays as loaded for its whole life.
	/// </summary>
	private int world_hidden_dungeon_id;
	private int world_hidden_stage_id;
	private int priority;
	private string name;
	private string description;
	private int type;
	private int prerequisite_world_hidden_dungeon_id;
	private int need_stamina;
	private int battle_num;
	/// <summary>
	/// Unlike the Attributes getter of WorldDungeonMasterData, no 0-6 range check or duplicate
	/// removal runs on this value, so the Attribute getter returns it exactly as read.
	/// </summary>
	private int attribute;
	private int score_bronze;
 	private int score_silver;
	private int score_gold;
	/// <summary>
	/// Level is kept as a string, like name and description, while every other field is an int.
	/// </summary>
	private string level;
	private int fluke;
	private int fluke_rise;
	private int clear_border_turn;
	
	/// <summary>
	/// The private constructor leaves makeInstance as the only way to create a record from outside
	/// the class.
	/// </summary>
	private WorldHiddenDungeonMasterData(){
	}
	
	public int WorldHiddenDungeonId {
		get{ return this.world_hidden_dungeon_id; }
	}

	public int WorldHiddenStageId {
		get{ return this.world_hidden_stage_id; }
	}

	public int Priority {
		get{ return this.priority; }
	}

	public string Name {
		get{ return this.name; }
	}

	public string Description {
		get{ return this.description; }
	}

	public int Type {
		get{ return this.type; }
	}

	public int PrerequisiteWorldHiddenDungeonId {
		get{ return this.prerequisite_world_hidden_dungeon_id; }
	}

	public int NeedStamina {
		get{ return this.need_stamina; }
	}

	public int BattleNum {
		get{ return this.battle_num; }
	}

	public int Attribute {
		get{ return this.attribute; }
	}

	public int ScoreBronze {
		get{ return this.score_bronze; }
	}

	public int ScoreSilver {
		get{ return this.score_silver; }
	}

	public int ScoreGold {
		get{ return this.score_gold; }
	}

	public string Level {
		get{ return this.level; }
	}

	public int Fluke {
		get{ return this.fluke; }
	}

	public int FlukeRise {
		get{ return this.fluke_rise; }
	}

	public int ClearBorderTurn {
		get{ return this.clear_border_turn; }
	}
	
	/// <summary>
	/// Both branches read the same camelCase keys. The index i is not used.
	/// </summary>
	public static WorldHiddenDungeonMasterData makeInstance( JSONObject json, bool isFromServer, int i ){
		// Every field holds its default (0 or null) until the matching line below assigns it.
		WorldHiddenDungeonMasterData t =  new WorldHiddenDungeonMasterData();

		// Because isFromServer picks between two identical key sets, a key that is added or
		// renamed must be changed in both branches, or the two sources will fill different fields.
		if( isFromServer ) {
			t.world_hidden_dungeon_id = json.GetInt("worldHiddenDungeonId");
			t.world_hidden_stage_id = json.GetInt("worldHiddenStageId");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.type = json.GetInt("type");
			t.prerequisite_world_hidden_dungeon_id = json.GetInt("prerequisiteWorldHiddenDungeonId");
			t.need_stamina = json.GetInt("needStamina");
			t.battle_num = json.GetInt("battleNum");
			// Read with GetInt, because the value is a single number rather than a list.
			t.attribute = json.GetInt("attribute");
			t.score_bronze = json.GetInt("scoreBronze");
			t.score_silver = json.GetInt("scoreSilver");
			t.score_gold = json.GetInt("scoreGold");
			// Read with GetString, while the fields around it use GetInt.
			t.level = json.GetString("level");
			t.fluke = json.GetInt("fluke");
			t.fluke_rise = json.GetInt("flukeRise");
			t.clear_border_turn = json.GetInt("clearBorderTurn");
		} else {
			t.world_hidden_dungeon_id = json.GetInt("worldHiddenDungeonId");
			t.world_hidden_stage_id = json.GetInt("worldHiddenStageId");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.type = json.GetInt("type");
			t.prerequisite_world_hidden_dungeon_id = json.GetInt("prerequisiteWorldHiddenDungeonId");
			t.need_stamina = json.GetInt("needStamina");
			t.battle_num = json.GetInt("battleNum");
			t.attribute = json.GetInt("attribute");
			t.score_bronze = json.GetInt("scoreBronze");
			t.score_silver = json.GetInt("scoreSilver");
			t.score_gold = json.GetInt("scoreGold");
			t.level = json.GetString("level");
			t.fluke = json.GetInt("fluke");
			t.fluke_rise = json.GetInt("flukeRise");
			t.clear_border_turn = json.GetInt("clearBorderTurn");
		}
		// The record is returned without any check that the required keys were present.
		return t;
	}

	/// <summary>
	/// The body is empty, so calling DumpLog has no effect.
	/// </summary>
	public void DumpLog ( int i ) {

	}
}
