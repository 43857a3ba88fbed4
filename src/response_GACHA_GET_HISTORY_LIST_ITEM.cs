/*
 * Reads one gacha history record and converts it into a GachaHistoryListItem.
 */
using UnityEngine;
using JsonFx.Json;

public class response_GACHA_GET_HISTORY_LIST_ITEM : responseBase
{
	// ガチャ ユーザ履歴ID
	public int gachaUserHistoryId;
	// ガチャテーマID
	public int gachaThemeId;
	// ガチャカテゴリ
	public int gachaCategory;
	// 演出時のアセットID
	public int assetValue;
	// 作成日時
	public string createTime;
	
	/// <summary>
	/// Each field comes from a same-named camelCase key; createTime stays a string and is not
	/// parsed as a date here.
	/// </summary>
	public response_GACHA_GET_HISTORY_LIST_ITEM ( JSONObject json ) {
		gachaUserHistoryId = json.GetInt ("gachaUserHistoryId");
		gachaThemeId = json.GetInt ("gachaThemeId");
		gachaCategory = json.GetInt ("gachaCategory");
		assetValue = json.GetInt ("assetValue");
		createTime = json.GetString ("createTime");
	}

	/// <summary>
	/// assetValue is exposed as MonsterMasterId and createTime as GachaTime, both passed through
	/// unchanged.
	/// </summary>
	public GachaHistoryListItem CreateGachaHistoryListItem() {
		GachaHistoryListItem item = new GachaHistoryListItem();

		item.GachaUserHistoryId = gachaUserHistoryId;
		item.GachaThemeId = gachaThemeId;
		item.GachaCategory = gachaCategory;
		item.MonsterMasterId = assetValue;
		item.GachaTime = createTime;

		return item;
	}
}
