/// <summary>
/// Holds one row of the level-to-total-experience table, built only through two makeInstance
/// factories over a JSONObject or a dictionary. Server data is read from experienceNum and other
/// data from experience_num. The level key is the same in both.
/// </summary>
public class UserExperienceMasterData
{
	/// <summary>
	/// Both fields start at 0, which the dictionary factory keeps for any key it does not find.
	/// </summary>
	private int level = 0;
	private int total_exp = 0;

	private UserExperienceMasterData()
	{
	}

	public int Level {
		get { return this.level; }
	}

	public int TotalExp {
		get { return total_exp; }
	}

	public static UserExperienceMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		UserExperienceMasterData instance = new UserExperienceMasterData();
		if (isFromServer) {
			instance.level = json.GetInt("level");
			instance.total_exp = json.GetInt("experienceNum");
		} else { 
			instance.level = json.GetInt("level");
			instance.total_exp = json.GetInt("experience_num");
		}
		return instance;
	}

	public static UserExperienceMasterData makeInstance(System.Collections.Generic.Dictionary<string,object> json, bool isFromServer, int i)
	{
		UserExperienceMasterData instance = new UserExperienceMasterData();
		if (isFromServer) {
			object obj_value = null;
			if (json.TryGetValue("level", out obj_value)) {
				instance.level = System.Convert.ToInt32(obj_value);
			}
			// Only the experience key differs between the two sources; the matched value becomes
			// TotalExp.
			if (json.TryGetValue("experienceNum", out obj_value)) {
				instance.total_exp = System.Convert.ToInt32(obj_value);
			}
		} else {
			object obj_value = null;
			if (json.TryGetValue("level", out obj_value)) {
				instance.level = System.Convert.ToInt32(obj_value);
			}
			if (json.TryGetValue("experience_num", out obj_value)) {
				instance.total_exp = System.Convert.ToInt32(obj_value);
			}
		}
		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
