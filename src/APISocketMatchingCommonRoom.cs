/*
 * Holds one matching room parsed from JSON, with its host user and the dungeon master data looked
 * up by dungeonId at construction.
 */
using UnityEngine;

// ルーム
public class APISocketMatchingCommonRoom
{
    public int roomId;
    public int dungeonId;
    public string roomMessage;
    public APISocketMatchingCommonUser userInfo;
    public WorldDungeonMasterData dungeonInfo;

    public MatchingRoomPolicyBit roomPolicy;
    public MatchingRecruitmentPolicyBit recruitmentPolicy;
    public int dungeonLevel;

    public int roomUserCount;

    public int timestamp;

	public APISocketMatchingCommonRoom(JSONObject json)
    {
		roomId = json.GetInt("roomId");
		dungeonId = json.GetInt("dungeonId");

		roomMessage = json.GetString("roomMessage");

		// A room without userInfo gets a default user, so IsFriendRoomMaster can read it without a
		// null check.
		if (json.HasField("userInfo"))
		{
			userInfo = new APISocketMatchingCommonUser(json.GetJSONObject("userInfo"));
		}
		else
		{
			userInfo = new APISocketMatchingCommonUser();
		}

		roomUserCount = json.GetInt("roomUserCount");
		timestamp = json.GetInt("timestamp");

		roomPolicy = (MatchingRoomPolicyBit)json.GetInt("roomPolicy");
		recruitmentPolicy = (MatchingRecruitmentPolicyBit)json.GetInt("recruitmentPolicy");
		dungeonLevel = json.GetInt("dungeonLevel");

		dungeonInfo = masterDataManager.Instance.getWorldDungeonMasterData(dungeonId);
	}

	/// <summary>
	/// Cuts roomMessage at the first newline and then to at most 15 characters. For example, "Let's
	/// go\nfast" gives "Let's go", and a 20-character single line keeps its first 15.
	/// </summary>
	public string oneLineRoomMessage
	{
		get
		{
			string value = roomMessage;
			int index = value.IndexOf("\n");
			if (index > -1)
			{
				value = roomMessage.Substring(0, index);
			}
			if (value.Length > 15)
			{
				value = value.Substring(0, 15);
			}
			return value;
		}
	}

	public bool IsFriendRoomMaster()
	{
		return userInfo.isFriend > 0 ? true : false;
	}
}
