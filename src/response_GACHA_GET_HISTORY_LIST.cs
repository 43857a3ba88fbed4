/*
 * Parses two gacha history lists, rare and normal, into item arrays and converts each into a
 * GachaHistoryListItem array. The constructor treats both lists the same way. Each Create method
 * maps its own array index by index, so output order matches response order.
 */
using JsonFx.Json;

public class response_GACHA_GET_HISTORY_LIST : responseBase
{
	public response_GACHA_GET_HISTORY_LIST_ITEM[] gachaHistoryRare;
	public response_GACHA_GET_HISTORY_LIST_ITEM[] gachaHistoryNormal;

	public response_GACHA_GET_HISTORY_LIST ( JSONObject json ) {
		// シートレア
		JSONObject gachaHistoryRareObj = json.GetJSONObject("gachaHistoryRare");
		// A missing node, or one that fails the IsProperArray check with "gachaThemeId", leaves an
		// empty array, so the Create methods never see null.
		if (gachaHistoryRareObj != null && gachaHistoryRareObj.IsProperArray ("gachaThemeId")) {
			gachaHistoryRare = new response_GACHA_GET_HISTORY_LIST_ITEM[gachaHistoryRareObj.Count];
			
			for (int i = 0; i < gachaHistoryRareObj.Count; i++) {
				gachaHistoryRare[i] = new response_GACHA_GET_HISTORY_LIST_ITEM( gachaHistoryRareObj[i] );
			}
		}
		else {
			gachaHistoryRare = new response_GACHA_GET_HISTORY_LIST_ITEM[0];
		}
		
		// シートノーマル
		JSONObject gachaHistoryNormalObj = json.GetJSONObject("gachaHistoryNomal");
		if (gachaHistoryNormalObj != null && gachaHistoryNormalObj.IsProperArray ("gachaThemeId")) {
			gachaHistoryNormal = new response_GACHA_GET_HISTORY_LIST_ITEM[gachaHistoryNormalObj.Count];
				
			for (int i = 0; i < gachaHistoryNormalObj.Count; i++) {
				gachaHistoryNormal[i] = new response_GACHA_GET_HISTORY_LIST_ITEM( gachaHistoryNormalObj[i] );
			}
		}
		else {
			gachaHistoryNormal = new response_GACHA_GET_HISTORY_LIST_ITEM[0];
		}
	}

	/// <summary>
	/// Returns an array the same length as gachaHistoryRare; it has zero length when the rare list
	/// was empty.
	/// </summary>
	public GachaHistoryListItem[] CreateGachaHistoryListItemForRare() {
		GachaHistoryListItem[] records = new GachaHistoryListItem[gachaHistoryRare.Length];

		for (int i = 0; i < gachaHistoryRare.Length; i++) {
			records[i] = gachaHistoryRare[i].CreateGachaHistoryListItem();
		}

		return records;
	}

	public GachaHistoryListItem[] CreateGachaHistoryListItemForNormal() {
		GachaHistoryListItem[] records = new GachaHistoryListItem[gachaHistoryNormal.Length];

		for (int i = 0; i < gachaHistoryNormal.Length; i++) {
			records[i] = gachaHistoryNormal[i].CreateGachaHistoryListItem();
		}

		return records;
	}
}
