/*
 * Reads isDeckCostOverFlg after monster fusion; only the value 1 gives true, anything else gives
 * false.
 */
using UnityEngine;
using JsonFx.Json;



public class response_MONSTER_FUSION : responseBase {
	public bool isDeckCostOverFlg;
	
	public response_MONSTER_FUSION (JSONObject json) 
	{
		if (json.GetInt ("isDeckCostOverFlg") == 1) {
			isDeckCostOverFlg = true;
		} else {
			isDeckCostOverFlg = false;
		}
	}
}
