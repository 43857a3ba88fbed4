/// <summary>
/// Parses the "completeRewardList" array of a response into reward entries and converts them into
/// AlbumPresentListItem values. Each element is parsed by response_GET_ALBUM_PRESENT_LIST_ITEM, and
/// the output array keeps the input order.
/// </summary>
public class response_GET_ALBUM_PRESENT_LIST : responseBase
{
	public response_GET_ALBUM_PRESENT_LIST_ITEM[] presentList;

    public response_GET_ALBUM_PRESENT_LIST(JSONObject json)
    {

        JSONObject presentArray = json.GetJSONObject ("completeRewardList");
        // The list is parsed only when IsProperArray accepts it with the "rewardId" key. In any
        // other case presentList becomes an empty array, never null, so
        // CreateAlbumPresentListItems returns an empty array.
        if (presentArray.IsProperArray ("rewardId")) {
            this.presentList = new response_GET_ALBUM_PRESENT_LIST_ITEM [presentArray.Count];
            for (int i = 0; i < presentArray.Count; i++) {
                this.presentList [i] = new response_GET_ALBUM_PRESENT_LIST_ITEM (presentArray [i]);
            }
        }
        else
        {
            this.presentList = new response_GET_ALBUM_PRESENT_LIST_ITEM [0];
        }

    }
	
    public AlbumPresentListItem[] CreateAlbumPresentListItems()
    {
        AlbumPresentListItem[] list = new AlbumPresentListItem[this.presentList.Length];
        for (int i = 0; i < this.presentList.Length; i++)
        {
            list[i] = this.presentList[i].CreateAlbumPresentListItem();
        }
        return list;
    }
}
