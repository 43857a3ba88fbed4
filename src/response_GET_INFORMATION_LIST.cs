/// <summary>
/// Parses the "infoList" array of a response into information entries. It then converts them, in
/// the same order, into informationListItem values through each entry's CreateInformationListItem.
/// </summary>
public class response_GET_INFORMATION_LIST : responseBase
{
	public response_GET_INFORMATION_LIST_ITEM[] infoList; 

    public response_GET_INFORMATION_LIST(JSONObject json)
    {
        JSONObject infoListJSON = json.GetJSONObject("infoList");

        // The list is parsed only when IsProperArray accepts it with "userInfoId". Otherwise
        // infoList is set to an empty array, so CreateInformationListItems returns an empty
        // result.
        if (infoListJSON.IsProperArray("userInfoId"))
        {
            infoList = new response_GET_INFORMATION_LIST_ITEM[infoListJSON.Count];
            for (int i = 0; i < infoListJSON.Count; i++)
            {
                infoList[i] = new response_GET_INFORMATION_LIST_ITEM(infoListJSON[i]);
            }
        }
        else
        {
            infoList = new response_GET_INFORMATION_LIST_ITEM[0];
        }
    }

    public informationListItem[] CreateInformationListItems()
    {
        informationListItem[] listItems = new informationListItem[infoList.Length];
        for (int i = 0; i < infoList.Length; i++)
        {
            listItems[i] = infoList[i].CreateInformationListItem();
        }
        return listItems;
    }
}
