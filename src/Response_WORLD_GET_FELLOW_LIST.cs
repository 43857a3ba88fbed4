/// <summary>
/// Parses the fellow candidate list from a world response, split into friends and non-friends. It
/// merges both lists into DungeonFellowListItem entries with friends first. Each entry holds the
/// candidate's user data, leader monster data, a used flag and a reset countdown.
/// </summary>
public class response_WORLD_GET_FELLOW_LIST: responseBase
{
		public response_WORLD_GET_FELLOW_LIST_ITEM[] friend;
		public response_WORLD_GET_FELLOW_LIST_ITEM[] noFriend;
		public int friendCount;

		public response_WORLD_GET_FELLOW_LIST( JSONObject json )
		{
				// friendCount is read as its own field and is not derived from the length of the
				// friend array.
				friendCount = json.GetInt( "friendCount" );

				JSONObject jsonFellow = json.GetJSONObject( "fellow" );
				JSONObject jsonFriend = jsonFellow.GetJSONObject( "friend" );
				// Both lists sit under the "fellow" object, and each is accepted only if
				// IsProperArray passes with the key "userData"; otherwise it becomes empty.
				if ( jsonFriend.IsProperArray( "userData" ) ) {
						friend = new response_WORLD_GET_FELLOW_LIST_ITEM[jsonFriend.Count];
						for ( int i = 0; i < jsonFriend.Count; ++i ) {
								friend[i] = new response_WORLD_GET_FELLOW_LIST_ITEM( jsonFriend[i] );
						}
				} else {
						friend = new response_WORLD_GET_FELLOW_LIST_ITEM[0];
				}
				JSONObject jsonNoFriend = jsonFellow.GetJSONObject( "nofriend" );
				if ( jsonNoFriend.IsProperArray( "userData" ) ) {
						noFriend = new response_WORLD_GET_FELLOW_LIST_ITEM[jsonNoFriend.Count];
						for ( int i = 0; i < jsonNoFriend.Count; ++i ) {
								noFriend[i] = new response_WORLD_GET_FELLOW_LIST_ITEM( jsonNoFriend[i] );
						}
				} else {
						noFriend = new response_WORLD_GET_FELLOW_LIST_ITEM[0];
				}
		}

		public DungeonFellowListItem[] CreateDungeonFellowListItems()
		{
				// Example: 2 friends and 3 others give 5 items, with friends at indices 0 and 1
				// (FriendFlg 1) and others at 2 to 4 (FriendFlg 0).
				int num = friend.Length + noFriend.Length;
				var items = new DungeonFellowListItem[num];
				int n = 0;
				for ( int i = 0; i < friend.Length; ++i ) {
						items[n++] = friend[i].CreateDungeonFellowListItem( true );
				}
				for ( int i = 0; i < noFriend.Length; ++i ) {
						items[n++] = noFriend[i].CreateDungeonFellowListItem( false );
				}
				return items;
		}

		public int GetFriendNum()
		{
				return friendCount;
		}
}

public class response_WORLD_GET_FELLOW_LIST_ITEM : responseBase
{
		public response_USER_DATA userData;
		public response_MONSTER_DATA monsterData;
		public int fellowUsed;
		public int fellowResetRemainingTime;

		public response_WORLD_GET_FELLOW_LIST_ITEM( JSONObject json )
		{
				fellowUsed = json.GetInt( "fellowUsed" );
				fellowResetRemainingTime = json.GetInt( "fellowResetRemainingTime" );
				userData = new response_USER_DATA( json.GetJSONObject( "userData" ) );
				monsterData = new response_MONSTER_DATA( json.GetJSONObject( "monsterData" ) );		// リーダーモンスター情報
		}
	
		public DungeonFellowListItem CreateDungeonFellowListItem( bool isFriend )
		{
				var item = new DungeonFellowListItem();
				item.UserId = userData.userId;
				item.UserName = userData.nickname;
				item.UserLevel = userData.level;
				item.FriendFlg = isFriend ? 1 : 0;
				// Friend points are set only for a candidate not yet used: 20 for a friend, 10
				// otherwise. A used candidate keeps the item's default value.
				if ( fellowUsed == 0 ) {
						if ( isFriend ) {
								item.FriendPoint = 20;
						} else {
								item.FriendPoint = 10;
						}
				}
				item.LoginTime = userData.loginTime;
				item.LoginTimeSort = userData.loginTimeSort;
				item.LeaderMonster = monsterData.CreateUserMonsterData();
				item.Description = userData.description;
				// The remaining reset time passes through unchanged from
				// "fellowResetRemainingTime".
				item.ResetTimeForNext = fellowResetRemainingTime;
				return item;
		}
}
