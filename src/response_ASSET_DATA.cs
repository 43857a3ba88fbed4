/*
 * Holds one asset entry (category, value, count) read from JSON and converts it into an AssetData;
 * the event-dungeon parser uses it for monster drops.
 */
using UnityEngine;

/// <summary>
/// 符号データ.
/// </summary>
public class response_ASSET_DATA : responseBase {
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;

	public response_ASSET_DATA (JSONObject json) {
		// All three values are read only when assetCategoryId is present; otherwise every field
		// stays 0.
		if (json != null && json.HasField ("assetCategoryId")) {
			this.assetCategoryId = json.GetInt ("assetCategoryId");
			this.assetValue      = json.GetInt ("assetValue");
			this.assetNum        = json.GetInt ("assetNum");
		}
	}
	
	/// <summary>
	/// AssetDataデータの作成
	/// </summary>
	/// <returns>AssetDataクラスのインスタンス</returns>
	public AssetData CreateAssetData() {
		AssetData data = new AssetData();
		// The enum cast does no range check, so an unlisted number such as 99 is stored as it
		// came.
		data.AssetCategoryId    = (AssetData.CATEGORY)this.assetCategoryId;
		data.AssetValue         = this.assetValue;
		data.AssetNum           = this.assetNum;
		return data;
	}
}
