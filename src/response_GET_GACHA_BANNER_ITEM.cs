/*
 * Reads one gacha banner entry and converts it to a GachaBannerItem.
 */
using JsonFx.Json;



public class response_GET_GACHA_BANNER_ITEM : responseBase
{
	// ガチャバナーID
	public int gacha_banner_id;
	// ガチャバナー画像名
	public string gacha_banner_img_name;
	// バナー公開開始日時
	public string open_time;
	// バナー公開終了日時
	public string close_time;
	// ガチャバナー画像パス
	public string gacha_banner_img_path;

	public response_GET_GACHA_BANNER_ITEM (JSONObject json)
	{
		gacha_banner_id = json.GetInt ("gachaBannerId");
		gacha_banner_img_name = json.GetString ("gachaBannerImgName");
		open_time = json.GetString ("openTime");
		close_time = json.GetString ("closeTime");
		gacha_banner_img_path = json.GetString ("gachaBannerImgPath"); 
	}

	/// <summary>
	/// Only the image path is transformed, through APIAgent.Instance.FixPath, so the APIAgent
	/// instance must be available when this is called. The name and the open and close times pass
	/// through as strings.
	/// </summary>
	public GachaBannerItem CreateGachaBannerItem()
	{
		return new GachaBannerItem(){
			GachaBannerId = gacha_banner_id,
			GachaBannerImgName =  gacha_banner_img_name,
			OpenTime = open_time,
			CloseTime = close_time,
			GachaBannerImgPath = APIAgent.Instance.FixPath(gacha_banner_img_path)
		};
	}
}
