/// <summary>
/// Wraps a player's history list; each entry pairs the player's profile with one battle result.
/// </summary>
public class ColosseumPvpHistoryPlayer
{
/*	
	"response": {
		"head": {
			"result": "success"	// 成否（success, error）
		},
		"body": [
			"items": [{
				player: {
					userName: "player0"	// ユーザ名
					userId: 164		// ユーザID
					totalRecord: {
						winningStreak: 0,	// 連勝数
						winningMax: 10,		// 連勝最高記録
						countWin: 573,		// 勝利回数			
						countLose: 25,		// 敗北回数			
						countDraw: 15,		// 引き分け回数		
					},
					lederMonstersId: 112	// リーダーモンスターマスターID
				},
				result: {
					totalRecord: {
						winningStreak: 0,	// 連勝数
						winningMax: 10,		// 連勝最高記録
						countWin: 573,		// 勝利回数			
						countLose: 25,		// 敗北回数			
						countDraw: 15,		// 引き分け回数		
					},
					time: "2012/03/24 12:34",	// 実行日付
					result: 0,		// 勝敗
					monsterIds: [1, 2, 0, 0]
					hp: 36,
					attack: 23,
					magic: 45,
          cost: 1240,
          maxCost: 1240					
				} 
			}]
		]
	}
*/
		private ColosseumPvpHistoryPlayerListItem[] items;

		public ColosseumPvpHistoryPlayer() 
		{
			// Starts as an empty array rather than null, so a history that has not loaded reads as
			// zero items.
			items = new ColosseumPvpHistoryPlayerListItem[0];
		}

		public ColosseumPvpHistoryPlayerListItem[] Items
		{
			get { return items; }
			set { items = value; }
		}
        
        
        
        public void DumpLog()
        {
        }

}
