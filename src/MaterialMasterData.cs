/*
 * A read-only record for one material item, created only through makeInstance because the
 * constructor is private, so nothing outside can change its fields after loading. Both branches of
 * makeInstance read the same JSON keys with GetInt and GetString, so the isFromServer flag gives
 * the same result either way.
 */
using UnityEngine;

public class MaterialMasterData{
	private int material_id;
	private string material_name;
	private int material_group;
	private int rarity;
	private int priority;
	private string description;

	private MaterialMasterData () {}

	public int MaterialId {
		get { return material_id; }
	}

	public string MaterialName {
		get { return material_name; }
	}
	
	public int MaterialGroup {
		get { return material_group; }
	}
	
	public int Rarity {
		get { return rarity; }
	}
	
	public int Priority {
		get { return priority; }
	}

	public string Description {
		get { return description; }
	}

	/// <summary>
	/// Copies six values from the JSON object into a fresh instance; any change to a key name must
	/// be made in both branches.
	/// </summary>
	public static MaterialMasterData makeInstance(JSONObject json, bool isFromServer, int i) {
		MaterialMasterData result = new MaterialMasterData ();
		if(isFromServer)
		{
			result.material_id    = json.GetInt("multiPlayItemId");
			result.material_name  = json.GetString("itemName");
			result.material_group = json.GetInt("itemGroup");
			result.rarity         = json.GetInt("rarity");
			result.priority       = json.GetInt("priority");
			result.description    = json.GetString("description");
		}
		else
		{
			result.material_id    = json.GetInt("multiPlayItemId");
			result.material_name  = json.GetString("itemName");
			result.material_group = json.GetInt("itemGroup");
			result.rarity         = json.GetInt("rarity");
			result.priority       = json.GetInt("priority");
			result.description    = json.GetString("description");
		}
		return result;
	}

	public void DumpLog (int i) {
	}
}
