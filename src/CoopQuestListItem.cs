/// <summary>
/// Holds one co-op quest list entry, a master id and a name, starting at zero and an empty string.
/// </summary>
public class CoopQuestListItem
{
		//クエストマスタID
		private int questMasterId;	
		
		//クエスト名		
		private string questName;	

		public CoopQuestListItem()
		{
			questMasterId = 0;		//クエストマスタID
			questName = string.Empty;	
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

		public void DumpLog()
		{
		}

}
