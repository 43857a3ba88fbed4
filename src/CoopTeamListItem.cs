/// <summary>
/// One entry in the recruiting team list, with host details and current versus maximum member
/// count.
/// </summary>
public class CoopTeamListItem
{
/*
	"teamListItems": [{
		"teamId" : 123,			// チームID
		"hostUserId" : 23,		// ホストユーザID
		"hostUserName" : "Fred",	// ホストユーザ名
		"hostUserLevel" : 6,	// ホストユーザレベル
		"questMasterId" : 345,	// クエストマスタID
		"questName" : 			「一緒にやろう」,		// クエスト名
		"memberNumber" : 2,		// 参加人数
		"memberMax" : 4,		// 参加可能人数
	}]
*/
		//チームID
		private int teamId;			
		
		//ホストユーザID
		private int hostUserId;			
			
		//ホストユーザ名	
		private string hostUserName;
			
		//ホストユーザレベル	
		private int hostUserLevel;		
			
		//クエストマスタID	
		private int questMasterId;		
			
		//クエスト名	
		private string questName;		
			
		//参加人数	
		private int memberNumber;		
			
		//参加可能人数
		private int memberMax;			

		
		/// <summary>
		/// Both member counts start at 0, so a default item reads as 0 of 0.
		/// </summary>
		public CoopTeamListItem()
		{	
			//チームID
			teamId = 0;			
			
			//ホストユーザID
			hostUserId = 0;			
			
			//ホストユーザ名	
			hostUserName = string.Empty;

			//ホストユーザレベル	
			hostUserLevel = 0;	
			
			//クエストマスタID	
			questMasterId = 0;	
			
			//クエスト名	
			questName = string.Empty;
			
			//参加人数	
			memberNumber = 0;

			//参加可能人数
			memberMax = 0;			
		}
		
		public int TeamId
		{
			get { return teamId; }
			set { teamId = value; }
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

		public int HostUserLevel
		{
			get { return hostUserLevel; }
			set { hostUserLevel = value; }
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
		
		/// <summary>
		/// With memberNumber 2 and memberMax 4 as in the sample, two places remain open.
		/// </summary>
		public int MemberNumber
		{
			get { return memberNumber; }
			set { memberNumber = value; }
		}

		public int MemberMax
		{
			get { return memberMax; }
			set { memberMax = value; }
		}

		public void DumpLog()
		{
		}

}
