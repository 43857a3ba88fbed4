/// <summary>
/// Holds one hidden-area record: its id, an area id, a priority, a name, a description and a
/// prerequisite hidden-area id. The private constructor leaves the static makeInstance as the only
/// way to create one. It reads camelCase keys when isFromServer is true and the matching snake_case
/// keys otherwise. Both branches assign the same six fields, and no setters exist afterwards.
/// </summary>
public class WorldHiddenAreaMasterData {

	private int world_hidden_area_id;
	private int world_area_id;
	private int priority;
	private string name;
	private string description;
	private int prerequisite_world_hidden_area_id;
	
	private WorldHiddenAreaMasterData(){
	}
	
	public int WorldHiddenAreaId {
		get{ return this.world_hidden_area_id; }
	}
	
	public int WorldAreaId {
		get{ return this.world_area_id; }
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
	
	public int PrerequisiteWorldHiddenAreaId {
		get{ return this.prerequisite_world_hidden_area_id; }
	}
	
	public static WorldHiddenAreaMasterData makeInstance( JSONObject json, bool isFromServer, int i ){
		WorldHiddenAreaMasterData t =  new WorldHiddenAreaMasterData();
		
		if( isFromServer ) {
			t.world_hidden_area_id = json.GetInt("worldHiddenAreaId");
			t.world_area_id = json.GetInt("worldAreaId");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.prerequisite_world_hidden_area_id = json.GetInt("prerequisiteWorldHiddenAreaId");
		} else {
			t.world_hidden_area_id = json.GetInt("world_hidden_area_id");
			t.world_area_id = json.GetInt("world_area_id");
			t.priority = json.GetInt("priority");
			t.name = json.GetString("name");
			t.description = json.GetString("description");
			t.prerequisite_world_hidden_area_id = json.GetInt("prerequisite_world_hidden_area_id");
		}
		return t;
	}

	public void DumpLog ( int i ) {

	}
}
