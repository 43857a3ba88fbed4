/// <summary>
/// プレゼント一覧: {"presentList": [{presentId, senderType, userId, assetCategoryId, assetValue,
/// assetNum, limitTime, status, updateTime, title, message, levelLimitPlus}]}. Absent keys keep
/// PresentListItem's defaults.
/// </summary>
public class response_GET_PRESENT_LIST : responseBase
{
	/// <summary>
	/// Never null after construction: an absent presentList, or one that IsProperArray rejects,
	/// gives an empty array.
	/// </summary>
	public PresentListItem[] presentList;

	public response_GET_PRESENT_LIST(JSONObject json)
	{
		JSONObject list = json.GetJSONObject("presentList");
		// Items are read only when the list exists and IsProperArray accepts it with the presentId
		// key; any other case takes the else branch below.
		if (list != null && list.IsProperArray("presentId")) {
			this.presentList = new PresentListItem[list.Count];
			for (int i = 0; i < list.Count; i++) {
				JSONObject item = list[i];
				PresentListItem present = new PresentListItem();
				// Server keys and item properties differ in name here: presentId fills RecieveId,
				// and status below fills RecieveStatus.
				present.RecieveId = item.GetInt("presentId");
				present.SenderType = item.GetInt("senderType");
				present.UserId = item.GetInt("userId");
				present.AssetCategory = item.GetInt("assetCategoryId");
				present.AssetValue = item.GetInt("assetValue");
				present.AssetNum = item.GetInt("assetNum");
				present.LimitTime = item.GetString("limitTime");
				present.RecieveStatus = item.GetInt("status");
				present.UpdateTime = item.GetString("updateTime");
				present.Title = item.GetString("title");
				present.Message = item.GetString("message");
				present.LevelLimitPlus = item.GetInt("levelLimitPlus");
				this.presentList[i] = present;
			}
		} else {
			this.presentList = new PresentListItem[0];
		}
	}

	/// <summary>
	/// Returns the constructor's array itself, not a copy, so a caller's changes to it show up in
	/// this response object too.
	/// </summary>
	public PresentListItem[] CreatePresentListItems()
	{
		return this.presentList;
	}
}
