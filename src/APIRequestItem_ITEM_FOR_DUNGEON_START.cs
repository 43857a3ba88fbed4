/*
 * Serializes one item id and count as a JSON object with two numeric fields, for example
 * {"itemId":3,"itemNum":2}.
 */
using UnityEngine;

public class APIRequestItem_ITEM_FOR_DUNGEON_START : APIRequestItem
{
	public int itemId;			// アイテムID
	public int itemNum;			// アイテム数

	public APIRequestItem_ITEM_FOR_DUNGEON_START()
	{
	}
	public override string ToJson()
	{
		string str = "{";
		str += "\"itemId\":" + itemId + ",";
		str += "\"itemNum\":" + itemNum;
		str += "}";
		return str;
	}
}
