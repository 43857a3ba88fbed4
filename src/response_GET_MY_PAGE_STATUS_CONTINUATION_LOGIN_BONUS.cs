/// <summary>
/// Holds the continuation login bonus day entries and converts them into ContinuationLoginBonusData
/// values. The JSON constructor reads the array it is given directly rather than from a named key.
/// CreateMyPageContinuationLoginBonusDatas copies each entry's day, asset category, asset value and
/// asset count, keeping the order.
/// </summary>
public class response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS : responseBase {
    public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM[] items;

    /// <summary>
    /// Allocates an array of num slots, each of them null.
    /// </summary>
    public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS(int num) {
        this.items = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM[num];
    }

    public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS(JSONObject json) {
        // A null json, or one that IsProperArray does not accept with "day", gives an empty array,
        // so the conversion method then returns an empty result.
        if (json != null && json.IsProperArray("day"))
        {
            this.items = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                this.items[i] = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM(json[i]);
            }
        }
        else
        {
            this.items = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM[0];
        }
    }

    public ContinuationLoginBonusData[] CreateMyPageContinuationLoginBonusDatas() {
        ContinuationLoginBonusData[] datas = new ContinuationLoginBonusData[items.Length];
        for (int i = 0; i < items.Length; i++) {
            datas[i] = new ContinuationLoginBonusData();
            datas[i].Day = items[i].day;
            datas[i].AssetCategory = items[i].assetCategoryId;
            datas[i].AssetValue = items[i].assetValue;
            datas[i].AssetNum = items[i].assetNum;
        }
        return datas;
    }
}
