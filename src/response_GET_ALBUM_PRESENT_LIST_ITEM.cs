/// <summary>
/// Holds one album reward entry: its id, completion count, status and a list of asset details. The
/// constructor reads the scalar fields and the "detail" array. CreateAlbumPresentListItem copies
/// them into an AlbumPresentListItem and turns each detail into an AssetData.
/// </summary>
public class response_GET_ALBUM_PRESENT_LIST_ITEM : responseBase
{
	public int rewardId;
	public int completeNum;
	public int status;
    public response_ASSET_DATA[] detail;

    public response_GET_ALBUM_PRESENT_LIST_ITEM(JSONObject json)
    {
        this.rewardId = json.GetInt("rewardId");
        this.completeNum = json.GetInt("completeNum");
        this.status = json.GetInt("status");
        
        JSONObject detailArray = json.GetJSONObject ("detail");
        // The detail array is parsed only when IsProperArray accepts it with "assetCategoryId".
        // Any other case leaves an empty array, so the conversion loop in
        // CreateAlbumPresentListItem runs zero times.
        if (detailArray.IsProperArray ("assetCategoryId")) {
            this.detail = new response_ASSET_DATA [detailArray.Count];
            for (int i = 0; i < detailArray.Count; i++) {
                this.detail [i] = new response_ASSET_DATA (detailArray [i]);
            }
        }
        else
        {
            this.detail = new response_ASSET_DATA [0];
        }
    }

    public AlbumPresentListItem CreateAlbumPresentListItem()
    {
        AlbumPresentListItem item = new AlbumPresentListItem();

        item.RewardId = this.rewardId;
        item.Status = this.status;
        // completeNum is stored as NumComplete, and its value passes through unchanged.
        item.NumComplete = this.completeNum;

        AssetData[] assets = new AssetData[this.detail.Length];
        for (int i = 0; i < this.detail.Length; i++)
        {
            assets[i] = this.detail[i].CreateAssetData();
        }
        item.AssetList = assets;
        return item;
    }
}
