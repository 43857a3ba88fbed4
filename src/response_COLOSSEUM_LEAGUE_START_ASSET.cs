/// <summary>
/// Holds one reward entry's category, value and count from JSON. Create builds an AssetData from
/// them, casting the category int straight to AssetData.CATEGORY.
/// </summary>
public class response_COLOSSEUM_LEAGUE_START_ASSET : responseBase
{
    private int asset_category_id;

    private int asset_value;

    private int asset_num;

    public response_COLOSSEUM_LEAGUE_START_ASSET(JSONObject json)
    {
        this.asset_category_id = json.GetInt("assetCategoryId");
        this.asset_value = json.GetInt("assetValue");
        this.asset_num = json.GetInt("assetNum");
    }

    public AssetData Create()
    {
        return new AssetData((AssetData.CATEGORY)this.asset_category_id, this.asset_value, this.asset_num);
    }
}
