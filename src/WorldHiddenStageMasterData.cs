/// <summary>
/// Holds one hidden-stage record: its id, the owning hidden-area id, a priority, a name, a
/// description, an integer type and a prerequisite hidden-stage id. The private constructor leaves
/// the static makeInstance as the only way to create one. It reads camelCase keys when isFromServer
/// is true and snake_case keys otherwise, assigning all seven fields in both branches. Type is kept
/// as a plain int, and values cannot change after the factory returns.
/// </summary>
public class WorldHiddenStageMasterData {

	
	private int world_hidden_stage_id;
	private int world_hidden_area_id;
	private int priority;
	private string name;
	private string description;
	private int type;
	private int prerequisite_world_hidden_stage_id;
	
	private WorldHiddenStageMasterData(){
	}

	public int WorldHiddenStageId {
		get{ return this.world_hidden_stage_id; }
	}
	
	public int WorldHiddenAreaId {
		get{ return this.world_hidden_area_id; }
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
	
	public int PrerequisiteWorldHiddenStageId {
		get{ return this.prerequisite_world_hidden_stage_id; }
	}
	
	public static WorldHiddenStageMasterData makeInstance( JSONObject json, bool isFromServer, int i ){
		WorldHiddenStageMasterData t =  new WorldHiddenStageMasterData();
		
		if( isFromServer ) {
			t.world_hidden_stage_id = json.GetInt("worldHiddenStageId");
			t.world_hidden_area_id = json.GetInt("worldHiddenAreaId");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.type = json.GetInt("type");
			t.prerequisite_world_hidden_stage_id = json.GetInt("prerequisiteWorldHiddenStageId");
		} else {
			t.world_hidden_stage_id = json.GetInt("world_hidden_stage_id");
			t.world_hidden_area_id = json.GetInt("world_hidden_area_id");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.type = json.GetInt("type");
			t.prerequisite_world_hidden_stage_id = json.GetInt("prerequisite_world_hidden_stage_id");
		}
		return t;
	}

	public void DumpLog ( int i ) {

	}
}
