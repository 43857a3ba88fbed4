/// <summary>
/// Holds one co-op team member as the server block above lists it. That covers status, user id,
/// name and level, party number and monster ids, and current and maximum HP and MP. Each field is a
/// plain read-write property with no checks. The constructor sets zero, empty or NONE defaults.
/// </summary>
public class CoopTeamMember
{
/*
	"teamMembers": [{
		"status" : 2,	// 0:none/1:ready/2:quest
		"userId" : 3456,	// ユーザID
		"userName" : 「フレッド」,	// ユーザ名
		"userLevel" : 42,	// ユーザレベル
		"partyNo" : 34,	// パーティ番号
		"partyMonsters": [123, 234, 345, 0, 567],	// パーティ
		"hp" : 1425,		// HP
		"hpMax" : 2218,		// HPMAX
		"mp" : 0,		// MP
		"mpMax" : 0		// MPMAX
	}]
*/
		//status		
		private CoopData.USER_STATUS status;		

		//userId                        
		private int userId;       			

		//userName                      
		private string userName;  			

		//userLevel                     
		private int userLevel;    			

		//partyNo                       
		private int partyNo;      			

		//partyMonsters                 
		private int[] partyMonsters; 			

		//hp                            
		private int hp;           			

		//hpMax                         
		private int hpMax;        			

		//mp                            
		private int mp;           			

		//mpMax
		private int mpMax;        			
		
		public CoopTeamMember()
		{
			// NONE is 0, matching status 0 in the server data; 1 and 2 map to READY and QUEST by
			// enum order.
			status = CoopData.USER_STATUS.NONE;		//ステータス
			userId = 0;            					//ユーザID
			userName = string.Empty;  				//ユーザ名
			userLevel = 0;            				//ユーザレベル
			partyNo = 0;              				//パーティ番号
			// Starts with length zero; the server sample shows five entries, one of them 0.
			partyMonsters = new int[0]; 			//パーティ
			hp = 0;                   				//HP
			hpMax = 0;                				//HPMAX
			mp = 0;                   				//MP
			mpMax = 0;                				//MPMAX
		}
		
		public CoopData.USER_STATUS Status
		{
			get { return status; }
			set { status = value; }
		}

		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public int UserLevel
		{
			get { return userLevel; }
			set { userLevel = value; }
		}

		public int PartyNo
		{
			get { return partyNo; }
			set { partyNo = value; }
		}

		public int[] PartyMonsters
		{
			get { return partyMonsters; }
			set { partyMonsters = value; }
		}

		/// <summary>
		/// Hp and HpMax are stored independently; nothing here keeps Hp at or below HpMax.
		/// </summary>
		public int Hp
		{
			get { return hp; }
			set { hp = value; }
		}

		public int HpMax
		{
			get { return hpMax; }
			set { hpMax = value; }
		}

		public int Mp
		{
			get { return mp; }
			set { mp = value; }
		}

		public int MpMax
		{
			get { return mpMax; }
			set { mpMax = value; }
		}
        
        
        
        public void DumpLog()
        {
        }

}
