/*
 * Parses a top-level array of monster drop entries, rather than a named field, and converts each
 * to a monsterDropInfo in order.
 */
using UnityEngine;
using JsonFx.Json;

// モンスタードロップ情報取得JSONクラス
public class response_MONSTER_GET_DROP_INFO : responseBase {
	public response_MONSTER_GET_DROP_INFO_ITEM[] items;

	public response_MONSTER_GET_DROP_INFO( JSONObject json ) {
		// The whole response object is tested as the array; failing IsProperArray with "monsterId"
		// gives no items and an empty result.
		if (json.IsProperArray ("monsterId")) {
			items = new response_MONSTER_GET_DROP_INFO_ITEM[json.Count];
			
			for (int i = 0; i < json.Count; i++) {
				items [i] = new response_MONSTER_GET_DROP_INFO_ITEM (json [i]);
			}
		} else {
			items = new response_MONSTER_GET_DROP_INFO_ITEM[0];
		}
	}

	public monsterDropInfo[] CreateMonsterDropInfos()
	{
		monsterDropInfo[] tmp = new monsterDropInfo[items.Length];

		for( int i = 0; i < items.Length; i++ ) {
			tmp[i] = items[i].CreateMonsterDropInfo( );
		}

		return tmp;
	}
}
