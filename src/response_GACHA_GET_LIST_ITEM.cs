/*
 * Reads one gacha theme from camelCase JSON keys into snake_case fields and copies them into a
 * GachaList.
 */
using JsonFx.Json;

public class response_GACHA_GET_LIST_ITEM : responseBase
{
	// ガチャテーマID
	public int gacha_theme_id;
	// ガチャカテゴリ
	public int gacha_category;
	// ガチャ名
	public string gacha_name;
	// ガチャ説明分
	public string gacha_detail;
	// コストタイプ
	public int price_type;
	// コスト
	public int price;
	// コストアイテムID
	public int item_id;
	// ガチャ開始日時
	public string start_date_time;
	// ガチャ終了日時
	public string end_date_time;
	// ガチャオープンフラグ
	public int isOpen;
	// チケットで使用したときにレアがヒットする数
	public int hitMonsterNum;
	// 無料フラグ
	public int isFree;
	// ガチャ回数制限残り
	public int remainingCount;

	/// <summary>
	/// Dates stay strings and flags such as isOpen and isFree stay ints; no value is checked or
	/// converted here.
	/// </summary>
	public response_GACHA_GET_LIST_ITEM (JSONObject json)
	{
		gacha_theme_id = json.GetInt ("gachaThemeId");
		gacha_category = json.GetInt ("gachaCategory");
		gacha_name = json.GetString ("gachaName");
		gacha_detail = json.GetString ("gachaDetail");
		price_type = json.GetInt ("priceType");
		price = json.GetInt ("price");
		item_id = json.GetInt ("itemId");
		start_date_time = json.GetString ("startDateTime");
		end_date_time = json.GetString ("endDateTime");
		isOpen = json.GetInt ("isOpen");
		hitMonsterNum = json.GetInt ("hitMonsterNum");
		isFree = json.GetInt ("isFree");
		remainingCount = json.GetInt ("remainingCount");
	}
	
	/// <summary>
	/// Several fields are renamed on the copy: gacha_detail becomes GachaDescription, isOpen
	/// becomes GachaOpen and remainingCount becomes GachaNum. The flags are passed on as ints.
	/// </summary>
	public GachaList CreateGachaList( )
	{
		return new GachaList(){
			GachaThemeId = gacha_theme_id,
			GachaCategory = gacha_category,
			GachaName = gacha_name,
			GachaDescription = gacha_detail,
			PriceType = price_type,
			Price = price,
			ItemId = item_id,
			StartDateTime = start_date_time,
			EndDateTime = end_date_time,
			GachaOpen = isOpen,
			HitMonsterNum = hitMonsterNum,
			IsFree = isFree,
			GachaNum = remainingCount
		};
	}
}
