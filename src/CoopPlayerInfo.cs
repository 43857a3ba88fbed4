/// <summary>
/// The local player's co-op state; it starts as NONE with zero IDs until the server fills it.
/// </summary>
public class CoopPlayerInfo
{
/*
	"playerInfo": {
		"status" : 0,	// ステータス 0:未所属,1:募集中,2:クエスト中
		"teamId" : 12,	// チームID
		"questId": 23,	// クエストID
	},
*/
		//ステータス	
		private CoopData.USER_STATUS status;	
		
		//チームID		
		private int teamId;					

		//クエストID
		private int questId;				
		
		public CoopPlayerInfo()
		{
			status = CoopData.USER_STATUS.NONE;		//ステータス	
			teamId = 0;								//チームID		
			questId = 0;							//クエストID
		}
		
		/// <summary>
		/// The server sends status as an int from 0 to 2; it maps onto USER_STATUS by value.
		/// </summary>
		public CoopData.USER_STATUS Status
		{
			get { return status; }
			set { status = value; }
		}

		public int TeamId
		{
			get { return teamId; }
			set { teamId = value; }
		}

		public int QuestId
		{
			get { return questId; }
			set { questId = value; }
		}

		public void DumpLog()
		{
		}

}
