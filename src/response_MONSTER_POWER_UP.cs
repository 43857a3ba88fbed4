/*
 * Reads the fusionType value returned by a monster power-up request.
 */
using UnityEngine;
using JsonFx.Json;

public class response_MONSTER_POWER_UP : responseBase {
	public int fusionType;
	
	public response_MONSTER_POWER_UP( JSONObject json ) {
		fusionType = json.GetInt ("fusionType");
	}	


}
