/// <summary>
/// Holds one reward row with six integer values: its own id, a dungeon id, a floor number and an
/// asset category, value and count. The private constructor leaves the static makeInstance as the
/// only way to create one. It reads camelCase keys when isFromServer is true and a second key set
/// otherwise. No setters exist, so values stay fixed after the factory returns.
/// </summary>
public class WorldEndlessDungeonRewardMasterData {
	private int world_endless_dungeon_reward_id;
	private int world_dungeon_id;
	private int floor_num;
	private int asset_category_id;
	private int asset_value;
	private int asset_num;
	
	public int WorldEndlessDungeonRewardId {
		get { return this.world_endless_dungeon_reward_id; }
	}

	public int WorldDungeonId {
		get { return this.world_dungeon_id; }
	}

	public int FloorNum {
		get { return this.floor_num; }
	}

	public int AssetCategoryId {
		get { return this.asset_category_id; }
	}

	public int AssetValue {
		get { return this.asset_value; }
	}

	public int AssetNum {
		get { return this.asset_num; }
	}
	
	private WorldEndlessDungeonRewardMasterData() {
	}

	public static WorldEndlessDungeonRewardMasterData makeInstance( JSONObject json, bool isFromServer, int i ){
		WorldEndlessDungeonRewardMasterData t =  new WorldEndlessDungeonRewardMasterData();

		if( isFromServer ) {
			t.world_endless_dungeon_reward_id = json.GetInt("worldEndlessDungeonRewardId");
			t.world_dungeon_id = json.GetInt("worldDungeonId");
			t.floor_num = json.GetInt("floorNum");
			t.asset_category_id = json.GetInt("assetCategoryId");
			t.asset_value = json.GetInt("assetValue");
			t.asset_num = json.GetInt("assetNum");
		} else {
			t.world_endless_dungeon_reward_id = json.GetInt("world_endless_dungeon_reward_id");
			t.world_dungeon_id = json.GetInt("world_dungeon_id");
			t.floor_num = json.GetInt("floor_num");
			t.asset_category_id = json.GetInt("asset_category_id");
			t.asset_value = json.GetInt("name");
			t.asset_num = json.GetInt("message");
		}
		return t;
	}

	public void DumpLog ( int i ) {

	}
}
