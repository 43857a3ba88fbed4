/// <summary>
/// Holds one exchange entry: its id, secrecy flag, limit type and count, exchange count, and two
/// asset lists read from "from" and "to".
/// </summary>
public class response_MULTI_GET_ITEM_INFO_EXCHANGE : responseBase {
    public int exchangeId;
    public int isSecret;
    public int limitType;
    public int limitCount;
    public int exchangeCount;
    public AssetData[] froms;
    public AssetData[] tos;

    public response_MULTI_GET_ITEM_INFO_EXCHANGE(JSONObject json) {
        this.exchangeId = json.GetInt("exchangeId");
        this.isSecret = json.GetInt("isSecret");
        this.limitType = json.GetInt("limitType");
        this.limitCount = json.GetInt("limitCount");
        this.exchangeCount = json.GetInt("exchangeCount");
        
        // Each list is read only when present and when IsProperArray accepts it with
        // "assetCategoryId". Otherwise it is set to an empty array, so froms and tos are never
        // null.
        JSONObject arrayFrom = json.GetJSONObject("from");
        if (arrayFrom != null && arrayFrom.IsProperArray("assetCategoryId")) {
            this.froms = new AssetData[arrayFrom.Count];
            for (int i = 0; i < arrayFrom.Count; i++) {
                // Each element becomes an AssetData from its assetCategoryId, assetValue and
                // assetNum. The category integer is cast to AssetData.CATEGORY without a range
                // check.
                this.froms[i] = new AssetData(
                    (AssetData.CATEGORY)arrayFrom[i].GetInt("assetCategoryId"),
                    arrayFrom[i].GetInt("assetValue"),
                    arrayFrom[i].GetInt("assetNum")
                );
            }
        } else {
            this.froms = new AssetData[0];
        }
        
        JSONObject arrayTo = json.GetJSONObject("to");
        if (arrayTo != null && arrayTo.IsProperArray("assetCategoryId")) {
            this.tos = new AssetData[arrayTo.Count];
            for (int i = 0; i < arrayTo.Count; i++) {
                this.tos[i] = new AssetData(
                    (AssetData.CATEGORY)arrayTo[i].GetInt("assetCategoryId"),
                    arrayTo[i].GetInt("assetValue"),
                    arrayTo[i].GetInt("assetNum")
                );
            }
        } else {
            this.tos = new AssetData[0];
        }
    }
}
