/// <summary>
/// Holds the recent PvP battle results; the list starts as an empty array rather than null.
/// </summary>
public class ColosseumPvpHistoryRecent
{
		private ColosseumPvpBattleResult[] items;

		public ColosseumPvpHistoryRecent() 
		{
			items = new ColosseumPvpBattleResult[0];
		}

		public ColosseumPvpBattleResult[] Items
		{
			get { return items; }
			set { items = value; }
		}
        
        public void DumpLog()
        {
        }

}
