/// <summary>
/// 事前登録コード送信: {"eventName", "assetList": [{assetCategoryId, assetValue, assetNum}]}.
/// </summary>
public class response_SEND_PRE_REGISTER_CODE : responseBase
{
	public string eventName;
	/// <summary>
	/// Never null after construction: an absent list, or one IsProperArray rejects with the
	/// assetCategoryId key, gives an empty array.
	/// </summary>
	public response_ASSET_DATA[] assetList;

	public response_SEND_PRE_REGISTER_CODE(JSONObject json)
	{
		this.eventName = json.GetString("eventName");
		JSONObject list = json.GetJSONObject("assetList");
		if (list != null && list.IsProperArray("assetCategoryId")) {
			this.assetList = new response_ASSET_DATA[list.Count];
			for (int i = 0; i < list.Count; i++) {
				this.assetList[i] = new response_ASSET_DATA(list[i]);
			}
		} else {
			this.assetList = new response_ASSET_DATA[0];
		}
	}

	/// <summary>
	/// Converts every parsed asset into a new AssetData array of the same length and order; with no
	/// assets, Assets is an empty array, not null.
	/// </summary>
	public PreRegisterPresentData CreatePreRegisterPresentData()
	{
		PreRegisterPresentData data = new PreRegisterPresentData();
		data.EventName = this.eventName;
		AssetData[] assets = new AssetData[this.assetList.Length];
		for (int i = 0; i < assets.Length; i++) {
			assets[i] = this.assetList[i].CreateAssetData();
		}
		data.Assets = assets;
		return data;
	}
}
