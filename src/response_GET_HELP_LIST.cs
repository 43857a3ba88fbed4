/// <summary>
/// Parses the help item and help category arrays from a response, sorts both by ascending priority,
/// and groups the help items under their categories. The constructor sorts before
/// CreateHelpCategorys can be called, and the grouping keeps helpList order, so items inside each
/// category come out in priority order. Both arrays are non-null once the constructor returns.
/// </summary>
public class response_GET_HELP_LIST : responseBase
{
	public response_GET_HELP_LIST_ITEM[] helpList; 
	public response_GET_HELP_LIST_CATEGORY[] helpCategory; 

	public response_GET_HELP_LIST(JSONObject json){
        JSONObject helpListJSON = json.GetJSONObject("helpList");
        // Entries are parsed only when IsProperArray accepts them with "helpId". Otherwise
        // helpList is an empty array, and the sort and grouping loops then run zero times.
        if (helpListJSON.IsProperArray("helpId"))
        {
            helpList = new response_GET_HELP_LIST_ITEM[helpListJSON.Count];
            for (int i = 0; i < helpListJSON.Count; i++)
            {
                helpList[i] = new response_GET_HELP_LIST_ITEM(helpListJSON[i]);
            }
        }
        else
        {
            helpList = new response_GET_HELP_LIST_ITEM[0];
        }
        

        JSONObject helpCategoryJSON = json.GetJSONObject("helpCategory");
        if (helpCategoryJSON.IsProperArray("helpCategoryId"))
        {
            helpCategory = new response_GET_HELP_LIST_CATEGORY[helpCategoryJSON.Count];
            for (int i = 0; i < helpCategoryJSON.Count; i++)
            {
                helpCategory[i] = new response_GET_HELP_LIST_CATEGORY(helpCategoryJSON[i]);
            }
        }
        else
        {
            helpCategory = new response_GET_HELP_LIST_CATEGORY[0];
        }



        // This is a selection sort by helpPriority, ascending: each pass finds the smallest
        // remaining value and swaps it into position i. For priorities [3, 1, 2], pass 0 gives [1,
        // 3, 2] and pass 1 gives [1, 2, 3]. Items with equal priority can change order, so [2a,
        // 2b, 1] becomes [1, 2b, 2a].
        for (int i = 0; i < helpList.Length - 1; i++)
        {
            int min = i;
            for (int j = i + 1; j < helpList.Length; j++)
            {
                // The strict comparison keeps the earliest-found minimum when priorities tie.
                if (helpList[min].helpPriority > helpList[j].helpPriority)
                {
                    min = j;
                }
            }
            if (min != i)
            {
                response_GET_HELP_LIST_ITEM tmp = helpList[min];
                helpList[min] = helpList[i];
                helpList[i] = tmp;
            }
        }

        // The same selection sort orders categories by helpCategoryPriority, so
        // CreateHelpCategorys returns categories in ascending priority.
        for (int i = 0; i < helpCategory.Length - 1; i++)
        {
            int min = i;
            for (int j = i + 1; j < helpCategory.Length; j++)
            {
                if (helpCategory[min].helpCategoryPriority > helpCategory[j].helpCategoryPriority)
                {
                    min = j;
                }
            }
            if (min != i)
            {
                response_GET_HELP_LIST_CATEGORY tmp = helpCategory[min];
                helpCategory[min] = helpCategory[i];
                helpCategory[i] = tmp;
            }

        }

	}

    /// <summary>
    /// Create Help-Category combination list.
    /// </summary>
    public HelpCategory[] CreateHelpCategorys()
    {
        HelpCategory[] categories = new HelpCategory[helpCategory.Length];
        for (int idxCategory = 0; idxCategory < helpCategory.Length; idxCategory++)
        {
            // The first pass counts matching items so the items array can be sized exactly. A help
            // item whose helpCategoryId matches no category is never placed anywhere, and a
            // category with no matches gets an empty array.
            int count = 0;
            for (int idxList = 0; idxList < helpList.Length; idxList++)
            {
                if (helpCategory[idxCategory].helpCategoryId == helpList[idxList].helpCategoryId)
                {
                    count++;
                }
            }

            int index = 0;
            HelpListItem[] items = new HelpListItem[count];
            // The second pass fills the array in sorted helpList order. If two categories share an
            // id, both receive the same items.
            for (int idxList = 0; idxList < helpList.Length; idxList++)
            {
                if (helpCategory[idxCategory].helpCategoryId == helpList[idxList].helpCategoryId)
                {
                    HelpListItem item = new HelpListItem();
                    item.HelpId = helpList[idxList].helpId;
                    item.Title = helpList[idxList].helpTitle;
                    item.AfterPath = helpList[idxList].afterPath;
                    items[index++] = item;
                }
            }

            categories[idxCategory] = new HelpCategory();
            categories[idxCategory].CategoryId = helpCategory[idxCategory].helpCategoryId;
            categories[idxCategory].Title = helpCategory[idxCategory].helpCategoryName;
            categories[idxCategory].Items = items;
        }

        return categories;
    }
}
