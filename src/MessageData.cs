/// <summary>
/// Holds one message entry: ids, icon, text fields, time, a new flag and a link URL with its group,
/// category and link category.
/// </summary>
public class MessageData
{
	public int uniqueID;

	public MessageIconType iconType;

	public int iconId;

	public string title;

	public string body;

	public string time;

	public string message;

	public bool IsNew;

	public int InformationId;

	public string url;

	public informationListItem.GROUP_TYPE GroupType;

	public informationListItem.CATEGORY_TYPE CategoryType;

	public MyPageNewsInfo.CATEGORY_TYPE LinkCategoryType;
}
