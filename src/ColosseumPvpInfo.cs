/// <summary>
/// PvP summary; of the server's pvpInfo, only the running win/loss record is held here.
/// </summary>
public class ColosseumPvpInfo
{
/*
	"pvpInfo" : {
		totalRecord : {
			winningStreak : 0	// 連勝数
			winningMax : 10		// 連勝最高記録
			countWin : 573			// 勝利回数			
			countLose : 25			// 敗北回数			
			countDraw : 15			// 引き分け回数		
		},
		finishAt : "2012/03/15 10:00",	// 終了日時
	},
*/
        private ColosseumMatchRecord totalRecord;

        public ColosseumPvpInfo()
        {
            totalRecord = new ColosseumMatchRecord();

        }

        public ColosseumMatchRecord TotalRecord
        {
            get { return totalRecord; }
            set { totalRecord = value; }
        }
        
        
        
        public void DumpLog()
        {
        }

}
