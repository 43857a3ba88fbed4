/// <summary>
/// Reads one friend's endless-dungeon record from a JSON object into public fields; the floor and
/// clear times stay strings, and leaderMonsterId comes from the "monsterId" key.
/// </summary>
public class response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY: responseBase
{
		public string nickname;
		public string arrivalFloor;
		public string clearTime;
		public string clearTimeSort;
		public int championFlg;
		public int leaderMonsterId;

		public response_WORLD_GET_ENDLESS_DUNGEON_INFO_FRIEND_HISTORY( JSONObject json )
		{
				nickname = json.GetString( "nickname" );
				arrivalFloor = json.GetString( "arrivalFloor" );
				clearTime = json.GetString( "clearTime" );
				clearTimeSort = json.GetString( "clearTimeSort" );
				championFlg = json.GetInt( "championFlg" );
				leaderMonsterId = json.GetInt( "monsterId" );
		}
}
