/// <summary>
/// One row of a monster experience table: the cumulative experience tied to a level. Each monster
/// names its table by monsterMasterData.ExpTableID (experienceType).
/// </summary>
public class MonsterExperienceMasterData
{
	private int experience_type = 0;
	private int level = 0;
	private int total_exp = 0;

	private MonsterExperienceMasterData()
	{
	}

	public int ExperienceType {
		get { return this.experience_type; }
	}

	public int Level {
		get { return this.level; }
	}

	/// <summary>
	/// A running total, like UserExperienceMasterData.TotalExp.
	/// </summary>
	public int TotalExp {
		get { return this.total_exp; }
	}

	/// <summary>
	/// Server JSON uses camelCase keys and local JSON uses snake_case keys.
	/// </summary>
	public static MonsterExperienceMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		MonsterExperienceMasterData instance = new MonsterExperienceMasterData();
		if (isFromServer) {
			instance.experience_type = json.GetInt("experienceType");
			instance.level = json.GetInt("level");
			instance.total_exp = json.GetInt("experienceNum");
		} else {
			instance.experience_type = json.GetInt("experience_type");
			instance.level = json.GetInt("level");
			instance.total_exp = json.GetInt("experience_num");
		}
		return instance;
	}

	/// <summary>
	/// Keys that are absent leave the field at 0.
	/// </summary>
	public static MonsterExperienceMasterData makeInstance(System.Collections.Generic.Dictionary<string,object> json, bool isFromServer, int i)
	{
		MonsterExperienceMasterData instance = new MonsterExperienceMasterData();
		object obj_value = null;
		if (json.TryGetValue(isFromServer ? "experienceType" : "experience_type", out obj_value)) {
			instance.experience_type = System.Convert.ToInt32(obj_value);
		}
		if (json.TryGetValue("level", out obj_value)) {
			instance.level = System.Convert.ToInt32(obj_value);
		}
		if (json.TryGetValue(isFromServer ? "experienceNum" : "experience_num", out obj_value)) {
			instance.total_exp = System.Convert.ToInt32(obj_value);
		}
		return instance;
	}
}
