/// <summary>
/// Holds one colosseum PvP battle result: the outcome, both user names, a time string, the running
/// match record and the deck stats used in the fight. The server block above nests the deck fields
/// under a battle object, while here they are flat members. The constructor fills every field, so a
/// fresh instance has no null members, with the outcome set to DRAW and the monster id list empty.
/// </summary>
public class ColosseumPvpBattleResult
{
/*
	"battleResult" : {
		result           : int
		userNameSelf     : string
		userNameOpponent : string
		time             : string （yyyy-mm-dd hh:mm）
		totalRecord : {
			winningStreak : int,
			winningMax    : int,
			countWin      : int,
			countLose     : int,
			countDraw     : int,
		},
		battle : {
			monsterIds : Array(4),
			hp         : int,
			attack     : int,
			magic      : int,
                cost           : number
                maxCost      : number
		},
	} 
*/
    protected ColosseumQuestData.MATCH_RESULT matchResult;
    protected string userNameSelf;	         // : string
    protected string userNameOpponent;	         // : string
    /// <summary>
    /// Kept as the raw string; nothing here parses it into a date.
    /// </summary>
    protected string time;	             // : string （yyyy-mm-dd hh:mm）
    protected ColosseumMatchRecord totalRecord;

        public ColosseumPvpBattleResult()
        {
            // DRAW is the starting outcome, so an unfilled result reads as a draw, not a win or
            // loss.
            matchResult = ColosseumQuestData.MATCH_RESULT.DRAW;
            userNameSelf = string.Empty;	         // : string
            userNameOpponent = string.Empty;	         // : string
            time = string.Empty;	             // : string （yyyy-mm-dd hh:mm）
            totalRecord = new ColosseumMatchRecord();

            // Starts with length zero, not four, so code that indexes the ids must check Length
            // until a real list is set.
            monsterIds = new int[0];
            hp = 0;
            attack = 0;
            magic = 0;
            cost = 0;
            maxCost = 0;
        }


		public ColosseumQuestData.MATCH_RESULT MatchResult
		{
			get { return matchResult; }
			set { matchResult = value; }
		}

		public string UserNameSelf
		{
			get { return userNameSelf; }
			set { userNameSelf = value; }
		}

		public string UserNameOpponent
		{
			get { return userNameOpponent; }
			set { userNameOpponent = value; }
		}

		public string Time
		{
			get { return time; }
			set { time = value; }
		}

		public ColosseumMatchRecord TotalRecord
		{
			get { return totalRecord; }
			set { totalRecord = value; }
		}
        
        private int[] monsterIds;		// : Array(4)
        private int hp;					// : int
        private int attack;			// : int
        private int magic;				// : int
        
        private int maxCost;			

        private int cost;
        public int[] MonsterIds
        {
            get { return monsterIds; }
            set { monsterIds = value; }
        }

        public int Hp
        {
            get { return hp; }
            set { hp = value; }
        }

        public int Attack
        {
            get { return attack; }
            set { attack = value; }
        }

        public int Magic
        {
            get { return magic; }
            set { magic = value; }
        }

        public int MaxCost
        {
            get { return maxCost; }
            set 
            {
                // Stored as given; nothing here compares it with Cost.
                maxCost = value;
            }
        }

        public int Cost
        {
            get { return cost; }
            set { cost = value; }
        }



        
        
        public void DumpLog()
        {
        }

}
