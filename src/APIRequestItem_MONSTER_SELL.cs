/*
 * Serializes one sale entry as {"userMonsterId":N,"monsterPrice":P}; an array of these can be
 * passed to AddRequestParam as a JSON array.
 */
using UnityEngine;
public class APIRequestItem_MONSTER_SELL : APIRequestItem
{
	public int userMonsterId;			// userMonster unique id
	public int monsterPrice;			// price

	public APIRequestItem_MONSTER_SELL()
	{
	}
	public override string ToJson()
	{
		string str = "{";
		str += "\"userMonsterId\":" + userMonsterId + ",";
		str += "\"monsterPrice\":" + monsterPrice;
		str += "}";
		return str;
	}
}
