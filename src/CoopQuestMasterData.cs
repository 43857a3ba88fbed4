/// <summary>
/// Holds one co-op quest master record, an id and a name, set either by the two-argument
/// constructor or through the read-write properties.
/// </summary>
public class CoopQuestMasterData
{
		private int questId;			//クエストID
		private string questName;	//クエスト名	
		
		public CoopQuestMasterData()
		{
			questId = 0;
			questName = string.Empty;
		}
		
		public CoopQuestMasterData(int id, string name)
		{
			questId = id;
			questName = name;
		}
		
		public int QuestId
		{
			get { return questId; }
			set { questId = value; }
		}
		
		public string QuestName
		{
			get { return questName; }
			set { questName = value; }
		}

        public void DumpLog(int id)
        {
        }

}
