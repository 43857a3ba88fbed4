/*
 * Parses the gacha lineup response into an array of gacha themes, an array of banners and a view
 * type. It converts the arrays to GachaList and GachaBannerItem arrays on request.
 */
using JsonFx.Json;

public class response_GACHA_GET_LIST : responseBase
{

	public response_GACHA_GET_LIST_ITEM[] gachaData;
	public response_GET_GACHA_BANNER_ITEM[] gachaBanner;
	public int gachaViewType;

	public response_GACHA_GET_LIST (JSONObject json)
	{
		// ガチャデータ
		JSONObject gachaJson = json.GetJSONObject ("gachaData");
		// A list that fails IsProperArray with its id key (gachaThemeId here, gachaBannerId for
		// banners) becomes an empty array, so both Create methods return empty arrays instead of
		// failing.
		if (gachaJson.IsProperArray ("gachaThemeId")) {
			gachaData = new response_GACHA_GET_LIST_ITEM[gachaJson.Count ];
			for (int i = 0; i < gachaJson.Count; i++) {
				gachaData [i] = new response_GACHA_GET_LIST_ITEM (gachaJson[i]);
			}
		} else {
			gachaData = new response_GACHA_GET_LIST_ITEM[0];
		}

		// バナーデータ
		JSONObject bannerJson = json.GetJSONObject ("gachaBanner");
		if (bannerJson.IsProperArray ("gachaBannerId")) {
			gachaBanner = new response_GET_GACHA_BANNER_ITEM[bannerJson.Count ];
			for (int i = 0; i < bannerJson.Count; i++) {
				gachaBanner [i] = new response_GET_GACHA_BANNER_ITEM (bannerJson[i]);
			}
		} else {
			gachaBanner = new response_GET_GACHA_BANNER_ITEM[0];
		}

		// ガチャ表示タイプ
		gachaViewType = json.GetInt ("gachaViewType");
	}

	/// <summary>
	/// Output index i comes from gachaData[i], keeping response order.
	/// </summary>
	public GachaList[] CreateGachaLists()
	{
		GachaList[] gachaList = new GachaList[gachaData.Length];

		for ( int i = 0; i < gachaData.Length; i++ ) {
			gachaList[i] = gachaData[i].CreateGachaList( );
		}

		return gachaList;
	}
	
	/// <summary>
	/// Each banner's image path passes through FixPath inside the item's own conversion.
	/// </summary>
	public GachaBannerItem[] CreateGachaBannerItems()
	{
		GachaBannerItem[] results = new GachaBannerItem[gachaBanner.Length];

		for ( int i = 0; i < gachaBanner.Length; i++ ) {
			results[i] = gachaBanner[i].CreateGachaBannerItem( );
		}

		return results;
	}
}
