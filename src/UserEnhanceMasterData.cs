/// <summary>
/// Describes one user-level reward row from master data: a level plus an asset category with a
/// count. Rows are built only through the two makeInstance factories, one reading a JSONObject and
/// one reading a dictionary. Each factory reads camelCase keys for server data and snake_case keys
/// otherwise. CostAdd, FriendAdd and StaminaAdd each return the asset count when the row's category
/// matches theirs, and 0 otherwise.
/// </summary>
public class UserEnhanceMasterData
{
	private int level;
	private int asset_category_id;
	private int asset_value;
	private int asset_num;

	/// <summary>
	/// Private so that rows come only from the factories.
	/// </summary>
	private UserEnhanceMasterData()
	{
	}

	public int Level {
		get { return this.level; }
	}

	public int CostAdd {
		get {
			// For example, category MAX_COST with asset_num 5 gives 5 here, while a row of any
			// other category gives 0.
			if (this.asset_category_id == (int)AssetData.CATEGORY.MAX_COST) {
				return this.asset_num;
			}
			return 0;
		}
	}

	public int FriendAdd {
		get {
			if (this.asset_category_id == (int)AssetData.CATEGORY.MAX_FRIEND) {
				return this.asset_num;
			}
			return 0;
		}
	}

	public int StaminaAdd {
		get {
			if (this.asset_category_id == (int)AssetData.CATEGORY.MAX_STAMINA) {
				return this.asset_num;
			}
			return 0;
		}
	}

	public static UserEnhanceMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		UserEnhanceMasterData instance = new UserEnhanceMasterData();
		if (isFromServer) {
			instance.level = json.GetInt("level");
			instance.asset_category_id = json.GetInt("assetCategoryId");
			instance.asset_value = json.GetInt("assetValue");
			instance.asset_num = json.GetInt("assetNum");
		} else {
			instance.level = json.GetInt("level");
			instance.asset_category_id = json.GetInt("asset_category_id");
			instance.asset_value = json.GetInt("asset_value");
			instance.asset_num = json.GetInt("asset_num");
		}
		return instance;
	}

	public static UserEnhanceMasterData makeInstance(System.Collections.Generic.Dictionary<string,object> json, bool isFromServer, int i)
	{
		UserEnhanceMasterData instance = new UserEnhanceMasterData();
		if (isFromServer) {
			object obj_value = null;
			// A missing key leaves the field at 0. System.Convert.ToInt32 turns a null value into
			// 0 and throws on text that is not a number.
			if (json.TryGetValue("level", out obj_value)) {
				instance.level = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("assetCategoryId", out obj_value)) {
				instance.asset_category_id = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("assetValue", out obj_value)) {
				instance.asset_value = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("assetNum", out obj_value)) {
				instance.asset_num = System.Convert.ToInt32(obj_value);
			}
		} else {
			object obj_value = null;
			if (json.TryGetValue("level", out obj_value)) {
				instance.level = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("asset_category_id", out obj_value)) {
				instance.asset_category_id = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("asset_value", out obj_value)) {
				instance.asset_value = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("asset_num", out obj_value)) {
				instance.asset_num = System.Convert.ToInt32(obj_value);
			}
		}
		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
