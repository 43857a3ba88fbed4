/// <summary>
/// Holds one PvP player's summary: user name and id, leader monster id and a match record. The
/// constructor sets empty or zero defaults and a new record, so a fresh instance has no null
/// members.
/// </summary>
public class ColosseumPvpPlayerList
{
/*
    player: {
			totalRecord: {
				winningStreak: 0,	// 連勝数
				winningMax: 10,		// 連勝最高記録
				countWin: 573,		// 勝利回数		
				countLose: 25,		// 敗北回数		
				countDraw: 15,		// 引き分け回数	
			},
			userName: "player0"	// ユーザ名
			userId: 164		// ユーザID
			lederMonstersId: 112	// リーダーモンスターマスターID
		},
*/
        private ColosseumMatchRecord totalRecord;
        private string userName;
        private int userId;
        private int leaderMonsterId;

        public ColosseumPvpPlayerList()
        {
            totalRecord = new ColosseumMatchRecord();
			userName = string.Empty; 
			userId = 0;
			leaderMonsterId = 0;
        }
        

		/// <summary>
		/// The setter stores the given reference, so the record is shared with whoever passed it
		/// in.
		/// </summary>
		public ColosseumMatchRecord TotalRecord
		{
			get { return totalRecord; }
			set { totalRecord = value; }
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public int LeaderMonsterId
		{
			get { return leaderMonsterId; }
			set { leaderMonsterId = value; }
		}

        public void DumpLog()
        {
        }

}
