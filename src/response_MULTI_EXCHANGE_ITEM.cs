/// <summary>
/// Parses two asset lists from a multi exchange response: "itemInfo" into items and
/// "exchangeAssetInfo" into exchanges. Each AssetData is built directly from its category id, value
/// and count, and both arrays are non-null after construction.
/// </summary>
public class response_MULTI_EXCHANGE_ITEM : responseBase
{
	public AssetData[] items;
	public AssetData[] exchanges;

    public response_MULTI_EXCHANGE_ITEM(JSONObject json) {
        JSONObject arrayItem = json.GetJSONObject("itemInfo");
        // A missing list, or one that IsProperArray rejects with "assetCategoryId", becomes an
        // empty array. The integer category is cast to AssetData.CATEGORY without a range check.
        if (arrayItem != null && arrayItem.IsProperArray("assetCategoryId")) {
            this.items = new AssetData[arrayItem.Count];
            // The loop bound is items.Length, which equals arrayItem.Count as allocated just
            // above.
            for (int i = 0; i < this.items.Length; i++) {
                this.items[i] = new AssetData(
                    (AssetData.CATEGORY)arrayItem[i].GetInt("assetCategoryId"),
                    arrayItem[i].GetInt("assetValue"),
                    arrayItem[i].GetInt("assetNum")
                );
            }
        } else {
            this.items = new AssetData[0];
        }
        
        JSONObject arrayExchange = json.GetJSONObject("exchangeAssetInfo");
        if (arrayExchange != null && arrayExchange.IsProperArray("assetCategoryId")) {
            this.exchanges = new AssetData[arrayExchange.Count];
            for (int i = 0; i < this.exchanges.Length; i++) {
                this.exchanges[i] = new AssetData(
                    (AssetData.CATEGORY)arrayExchange[i].GetInt("assetCategoryId"),
                    arrayExchange[i].GetInt("assetValue"),
                    arrayExchange[i].GetInt("assetNum")
                );
            }
        } else {
            this.exchanges = new AssetData[0];
        }
    }
}
