/// <summary>
/// One history row: the player's profile and record, plus one battle result that carries its own
/// copy of the win/loss totals.
/// </summary>
public class ColosseumPvpHistoryPlayerListItem
{
/*
	items: [{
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
	}, {
		player: {
			userName: "player0"
			userId: 164
			totalRecord: {
				winningStreak: 0,
				winningMax: 10,
				countWin: 573,					
				countLose: 25,					
				countDraw: 15,					
			},
			lederMonstersId: 112
		},
		result: {
			totalRecord: {
				winningStreak: 0,
				winningMax: 10,
				countWin: 573,					
				countLose: 25,					
				countDraw: 15,					
			},
			time: "2012/03/24 12:34",
			result: 0,
			monsterIds: [1, 2, 0, 0]
			hp: 36,
			attack: 23,
			magic: 45,
            cost: 1135
            maxCost :1540	
		} 
	}]
*/
        private ColosseumPvpPlayerList player;
        /// <summary>
        /// The result's totalRecord is separate from the one on player, so the two can hold
        /// different numbers.
        /// </summary>
        private ColosseumPvpBattleResult result;

        /// <summary>
        /// Both parts are built here, so Player and Result are only null if a caller assigns null.
        /// </summary>
        public ColosseumPvpHistoryPlayerListItem()
        {
            player = new ColosseumPvpPlayerList();
            result = new ColosseumPvpBattleResult();
        }

        public ColosseumPvpPlayerList Player
        {
            get { return player; }
            set { player = value; }
        }

        public ColosseumPvpBattleResult Result
        {
            get { return result; }
            set { result = value; }
        }
        
        public void DumpLog(int id)
        {
        }

}
