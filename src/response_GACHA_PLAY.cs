/*
 * Parses a gacha play result as a two-level array. hitMonster holds one response_GACHA_PLAY_LIST
 * per entry, and each of those holds response_GACHA_PLAY_LIST_ITEM pairs of user monster id and
 * monster master id. CreateGachaResultData mirrors that shape into GachaResultData objects, one
 * per outer entry, each with one GachaResultItem per inner item.
 */
using UnityEngine;
using JsonFx.Json;

public class response_GACHA_PLAY : responseBase
{
    public response_GACHA_PLAY_LIST[] hitMonster;
	public int gachaPlayId;

	public response_GACHA_PLAY (JSONObject json)
	{
		JSONObject items = json.GetJSONObject ("hitMonster");

		// The outer node only has to pass IsArray; each inner list is checked with
		// IsProperArray("userMonsterId") instead.
		if (items.IsArray) {
			this.hitMonster = new response_GACHA_PLAY_LIST[items.Count];
			for (int i = 0; i < items.Count; i++) {
				this.hitMonster [i] = new response_GACHA_PLAY_LIST (items [i]);
			}
		} else {
			this.hitMonster = new response_GACHA_PLAY_LIST[0];
		}

		this.gachaPlayId = json.GetInt ("gachaPlayId");

	}

	public GachaResultData[] CreateGachaResultData() {

		// Example: two outer entries holding 10 and 1 items give two GachaResultData with 10 and 1
		// GachaResultItems.
		GachaResultData[] gachaResults = new GachaResultData[this.hitMonster.Length];

		for (int i = 0; i < this.hitMonster.Length; i++) {

			gachaResults [i] = new GachaResultData ();
			gachaResults [i].GachaResultItems = new GachaResultItem[this.hitMonster [i].gachaListItems.Length];

			for (int j = 0; j < this.hitMonster [i].gachaListItems.Length; j++) {

				gachaResults [i].GachaResultItems [j] = new GachaResultItem ();
				gachaResults [i].GachaResultItems [j].UserMonsterId = this.hitMonster [i].gachaListItems [j].user_monster_id;
				gachaResults [i].GachaResultItems [j].MonsterMasterId = this.hitMonster [i].gachaListItems [j].monster_id;

			}

		}

		return gachaResults;

	}

}

public class response_GACHA_PLAY_LIST : responseBase
{
    public response_GACHA_PLAY_LIST_ITEM[] gachaListItems;

	public response_GACHA_PLAY_LIST (JSONObject items)
	{
		// An inner list that fails the check becomes empty, which gives a GachaResultData with an
		// empty item array rather than null.
		if (items.IsProperArray ("userMonsterId")) {
			this.gachaListItems = new response_GACHA_PLAY_LIST_ITEM[items.Count];
			for (int i = 0; i < items.Count; i++) {
				this.gachaListItems [i] = new response_GACHA_PLAY_LIST_ITEM (items [i]);
			}
		} else {
			this.gachaListItems = new response_GACHA_PLAY_LIST_ITEM[0];
		}

	}
}

public class response_GACHA_PLAY_LIST_ITEM : responseBase
{
	public int user_monster_id;
	public int monster_id;

	public response_GACHA_PLAY_LIST_ITEM (JSONObject json)
	{
		this.user_monster_id = json.GetInt ("userMonsterId");
		this.monster_id = json.GetInt ("monsterId");
	}

}
