/*
 * Serializes the five client option flags as a JSON object keyed "1" to "5". Each value is the
 * string "1" when the flag is set and "0" otherwise. The flags are read from ClientDataMgr when
 * ToJson runs, which AddRequestParam does immediately, so later flag changes are not picked up.
 */
using UnityEngine;

public class APIRequestItem_ITEM_FOR_SET_OPTION : APIRequestItem
{
	public APIRequestItem_ITEM_FOR_SET_OPTION()
	{
	}
	public override string ToJson()
	{
		string str = "{";
		str += "\"1\":\"" + ( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.PUSH_UPDATE ) ? "1" : "0" ) + "\",";
		str += "\"2\":\"" + ( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.PUSH_EVENT ) ? "1" : "0" ) + "\",";
		str += "\"3\":\"" + ( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.PUSH_RECIEVE_FRIEND_REQUEST ) ? "1" : "0" ) + "\",";
		str += "\"4\":\"" + ( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.PUSH_RECIEVE_PROFILE_COMMENT ) ? "1" : "0" ) + "\",";
		str += "\"5\":\"" + ( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.IS_VIEW_COLLECTION ) ? "1" : "0" ) + "\"";
		str += "}";
		return str;
	}
}
