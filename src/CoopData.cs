/// <summary>
/// Groups the co-op state: the player's info, the quest and team lists, the joined team and its
/// members. The constructor sets empty arrays and fresh objects, so none of them starts null.
/// </summary>
public class CoopData
{
		//ユーザステータス
        public enum USER_STATUS
        {
            NONE = 0,
            READY,
            QUEST,
        }

		public CoopPlayerInfo playerInfo;			//プレイヤー情報
		public CoopQuestListItem[] questListItems;	//クエストリスト
		public CoopTeamListItem[] teamListItems;	//チーム募集リスト
		public CoopTeamInfo teamInfo;				//チーム参加情報
		public CoopTeamMember[] teamMembers;		//チーム参加情報

		public CoopData()
		{
			playerInfo = new CoopPlayerInfo(); 
			questListItems = new CoopQuestListItem[0]; 
			teamListItems = new CoopTeamListItem[0]; 
			teamInfo = new CoopTeamInfo(); 
			teamMembers = new CoopTeamMember[0];
		}
}
