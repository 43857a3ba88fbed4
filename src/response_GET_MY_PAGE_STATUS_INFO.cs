/// <summary>
/// Parses the information entries shown on the my page and converts them into MyPageNewsInfo
/// objects, running each view path through APIAgent.Instance.FixPath.
/// </summary>
public class response_GET_MY_PAGE_STATUS_INFO : responseBase
{
    private response_GET_MY_PAGE_STATUS_INFO_ITEM[] items; 

    public response_GET_MY_PAGE_STATUS_INFO(JSONObject json)
    {
        // A null json, or an array that IsProperArray rejects for "linkCategoryType", leaves items
        // empty. CreateMyPageNewsInfos then returns an empty array.
        if (json != null && json.IsProperArray("linkCategoryType"))
        {
            items = new response_GET_MY_PAGE_STATUS_INFO_ITEM[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                items[i] = new response_GET_MY_PAGE_STATUS_INFO_ITEM(json[i]);
            }
        }
        else
        {
            items = new response_GET_MY_PAGE_STATUS_INFO_ITEM[0];
        }
    }

    public MyPageNewsInfo[] CreateMyPageNewsInfos()
    {
        MyPageNewsInfo[] infos = new MyPageNewsInfo[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            // Each info starts with NORMAL and empty strings, and the next lines then overwrite
            // every one of those values from the parsed entry. linkCategoryType is cast to
            // CATEGORY_TYPE without a range check.
            infos[i] = new MyPageNewsInfo(MyPageNewsInfo.CATEGORY_TYPE.NORMAL, string.Empty, string.Empty, string.Empty);
            infos[i].LinkCategoryType = (MyPageNewsInfo.CATEGORY_TYPE)items[i].linkCategoryType;
            infos[i].InfoViewPath = APIAgent.Instance.FixPath(items[i].infoViewPath);
            infos[i].Title = items[i].title;
            infos[i].Date = items[i].openTime;
        }
        return infos;
    }
}
