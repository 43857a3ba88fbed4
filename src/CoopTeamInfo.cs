/// <summary>
/// The team the player has joined: whether it can start, the team and quest IDs, and the host.
/// </summary>
public class CoopTeamInfo
{
/*
	"teamInfo": {
		"isStartable" : true,	// チームスタート可能かどうか
		"teamId" : 123,			// チームID
		"questId" : 34,			// クエストID
		"questMasterId" : 567,	// クエストマスタID
		"questName" : 		「一緒にやろう」,		// クエスト名
		"hostUserId" : 44,	// ホストユーザID
		"hostUserName" : "Fred",	// ホストユーザ名
	},
*/
		private bool isStartable;			//チームスタート可能かどうか
		private int teamId;					//チームID
		/// <summary>
		/// Separate from questMasterId; the server sends both, and they differ in the sample (34
		/// and 567).
		/// </summary>
		private int questId;				//クエストID
		private int questMasterId;			//クエストマスタID
		private string questName;			//クエスト名
		private int hostUserId;				//ホストユーザID
		private string hostUserName;		//ホストユーザ名
		
		public CoopTeamInfo()
		{
			// Starts false, so a team does not read as startable before the server says so.
			isStartable = false;			//チームスタート可能かどうか
			teamId = 0;						//チームID
			questId = 0;					//クエストID
			questMasterId = 0;				//クエストマスタID
			questName = string.Empty;		//クエスト名	
			hostUserId = 0;					//ホストユーザID
			hostUserName = string.Empty;	//ホストユーザ名
		}
		
		public bool IsStartable
		{
			get { return isStartable; }
			set { isStartable = value; }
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
		
		public int QuestMasterId
		{
			get { return questMasterId; }
			set { questMasterId = value; }
		}

		public string QuestName
		{
			get { return questName; }
			set { questName = value; }
		}

		public int HostUserId
		{
			get { return hostUserId; }
			set { hostUserId = value; }
		}

		public string HostUserName
		{
			get { return hostUserName; }
			set { hostUserName = value; }
		}

		public void DumpLog()
		{
		}

}
