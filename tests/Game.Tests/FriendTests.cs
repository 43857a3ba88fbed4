// The friends' and profile's jobs (the friend list, requests, search by id, the profile's message),
// through the game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	/// <summary>
	/// Reads the singleton's userFriend on each use, so assertions after an access see whatever
	/// that access stored there.
	/// </summary>
	PlayerFriendData Friends { get { return masterDataManager.Instance.userFriend; } }

	// 一覧 (GUIScreenFriend の三つのタブ): 承認・拒否・申請取り消し・フレンド解除が次の一覧に出る
	[Fact]
	public void FriendListTabsChangeWithAcceptDeclineCancelAndRemove()
	{
		// The starting state is two friends, two requests sent and two received; the counts
		// asserted after the four changes below are traced from these.
		Assert.Equal("ok", Access(APIAccessId.FRIEND_GET_LIST_ALL));
		Assert.Equal(2, Friends.friendList.Count);
		Assert.Equal(2, Friends.friendRequestList.Count);
		Assert.Equal(2, Friends.friendRequestedList.Count);

		// Each call changes one entry. Accepting the first applicant adds a friend and rejecting
		// the second drops a received request. Cancelling removes a sent request, and removing
		// drops a friend. So friends stay at 2 (2 - 1 + 1), sent requests fall to 1 and received
		// requests fall to 0.
		Func(APIAccessId.FRIEND_RESPONSE, GameServer.ServerState.APPLICANT_USER_ID, PlayerFriendData.RESPONSE_TYPE.ACCEPT);
		Func(APIAccessId.FRIEND_RESPONSE, GameServer.ServerState.APPLICANT2_USER_ID, PlayerFriendData.RESPONSE_TYPE.REJECT);
		Func(APIAccessId.FRIEND_CANCEL_REQUEST, GameServer.ServerState.ASKED_USER_ID);
		Func(APIAccessId.FRIEND_REMOVE, GameServer.ServerState.FRIEND2_USER_ID);

		Assert.Equal("ok", Access(APIAccessId.FRIEND_GET_LIST_ALL));
		// OrderBy keeps the check independent of the order in which the reply lists friends.
		Assert.Equal(new[] { GameServer.ServerState.FRIEND_USER_ID, GameServer.ServerState.APPLICANT_USER_ID }, Friends.friendList.Select(f => f.UserId).OrderBy(x => x));
		Assert.Equal(new[] { GameServer.ServerState.ASKED2_USER_ID }, Friends.friendRequestList.Select(f => f.UserId));
		Assert.Empty(Friends.friendRequestedList);
	}

	// ID検索 (GUIScreenFriendSearchId): 正しい ID で見つかって申請でき、違う ID では見つからない (ゲームの「ID検索エラー」)
	[Fact]
	public void SearchByIdFindsThePlayerAndAWrongIdFindsNobody()
	{
		// A code that matches nobody still answers "ok"; the miss shows only as an empty result
		// list.
		Assert.Equal("ok", Access(APIAccessId.FRIEND_SEARCH_BY_ID, new APIAccessParameter { m_oStrFriendCodeForSearch = "999999999" }));
		Assert.Empty(Friends.searchResultList);

		// The searched code is the stranger's id followed by "0001", and the single result carries
		// the bare id.
		Assert.Equal("ok", Access(APIAccessId.FRIEND_SEARCH_BY_ID, new APIAccessParameter { m_oStrFriendCodeForSearch = GameServer.ServerState.STRANGER_USER_ID + "0001" }));
		Assert.Equal(GameServer.ServerState.STRANGER_USER_ID, Friends.searchResultList.Single().UserId);

		// A request sent to the found player must then appear among the sent requests.
		Assert.Equal("ok", Access(APIAccessId.FRIEND_REQUEST_AT_ONCE, new APIAccessParameter { m_naFriendTargetUserIds = new[] { GameServer.ServerState.STRANGER_USER_ID } }));
		Assert.Contains(GameServer.ServerState.STRANGER_USER_ID, Friends.friendRequestList.Select(f => f.UserId));
	}

	// ひとことメッセージ (EditProfileDialog): 変えたものが次のプロフィールの返事に出る
	[Fact]
	public void ProfileMessageChangedIsSeenInTheNextReply()
	{
		// The message is checked on the server's player record and again, after PROFILE_GET_TOP,
		// in the client's profile data, so both the save and the read-back are covered.
		Assert.Equal("ok", Access(APIAccessId.PROFILE_SET_MESSAGE, new APIAccessParameter { m_oStrProfileMessage = "きょうもがんばる" }));
		Assert.Equal("きょうもがんばる", player.Description);
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_TOP));
		Assert.Equal("きょうもがんばる", masterDataManager.Instance.profileData.detailData.Message);
	}

	// メッセージ (UIFriendMessage): フレンド一覧の一人ずつが一行になる
	[Fact]
	public void TheFriendMessageScreenListsEachFriend()
	{
		Assert.Equal("ok", Access(APIAccessId.FRIEND_GET_LIST_ALL));
		StageScene();
		GUIMain.ReqScreen("UIFriendMessage", false);
		// Ten 0.1-second steps let the screen open and build its rows before they are counted.
		for (int i = 0; i < 10; i++) UnityEngine.EngineHost.Step(0.1f);
		// There is one list part per friend, so the row count must equal the friend list loaded at
		// the start.
		Assert.Equal(Friends.friendList.Count, GUIManager.GetGUI("UIFriendMessage").GetComponentsInChildren<GUIListPartsFriendMessageSelect>().Length);
	}

	/// <summary>
	/// Sends a friend access for one target user; NONE is the default for accesses that take no
	/// response type, and every call must answer "ok".
	/// </summary>
	void Func(int id, int target, PlayerFriendData.RESPONSE_TYPE type = PlayerFriendData.RESPONSE_TYPE.NONE)
	{
		Assert.Equal("ok", Access(id, new APIAccessParameter { m_nFriendTargetUserId = target, m_nFriendResponseType = type }));
	}
}

public partial class ApiJobTests
{
	// プッシュ設定 (GUIScreenPushSettings / UISettingNewDialog): 送った設定はサーバーが覚え、次の LOGIN で返る
	[Fact]
	public void PushSettingsSavedAtTheServerComeBackAtTheNextLogin()
	{
		// The event flag is turned off and saved, which stores 0 at index 1 of the server's push
		// flags. It is then turned on only locally, so the LOGIN reply turning it off shows the
		// client takes the server's value.
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_EVENT, false);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_SET_OPTION));
		Assert.Equal(0, player.PushFlags[1]);

		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_EVENT, true);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_LOGIN));
		Assert.False(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.PUSH_EVENT));
	}

	// モンスターシェイク (UIMShakeTop から): 近くの人、相手を選んでモンスターが来る、履歴と報酬。近くにいない相手は選べない
	[Fact]
	public void MonsterShakeWithAPartnerNearByGivesAMonsterAndFillsTheHistories()
	{
		ShakeData shake = masterDataManager.Instance.shakeData;
		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_SEND_REQUEST));
		Assert.True(shake.shakeMonsterUserListItems.Length > 1);

		// An id outside the nearby list still answers "ok" but leaves the status INVALID.
		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_SELECT_USER, new APIAccessParameter { m_nShakeMonsterTargetUserId = 99999 }));
		Assert.Equal(ShakeData.SHAKE_STATUS.INVALID, shake.ShakeMonsterStatus);

		int monsters = player.Monsters.Count;
		// Each partner goes to WAIT after selection and to SUCCESS after waiting, and each success
		// adds one monster, hence the +2 checked after the loop.
		foreach (int partner in new[] { GameServer.ServerState.FRIEND2_USER_ID, GameServer.ServerState.APPLICANT_USER_ID })
		{
			Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_SELECT_USER, new APIAccessParameter { m_nShakeMonsterTargetUserId = partner }));
			Assert.Equal(ShakeData.SHAKE_STATUS.WAIT, shake.ShakeMonsterStatus);
			Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_WAIT_RESULT));
			Assert.Equal(ShakeData.SHAKE_STATUS.SUCCESS, shake.ShakeMonsterStatus);
		}
		Assert.Equal(monsters + 2, player.Monsters.Count);

		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_GET_TOP_INFO));
		Assert.Equal(3, shake.shakeMonsterTopInfo.ShakePartnerCount);
		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST));
		Assert.Equal(4, shake.shakeMonsterHistoryListItems.Length);
		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_GET_USER_HISTORY_LIST));
		Assert.Equal(3, shake.shakeMonsterUserHistoryListItems.Length);
		// The quest master is loaded before the reward list is asked for.
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_SHAKE_MONSTER_QUEST));
		Assert.Equal("ok", Access(APIAccessId.SHAKE_MONSTER_GET_REWARD_LIST));
		Assert.Equal(2, shake.shakeMonsterRewardListItems.Length);
		Assert.Equal(new[] { "1回シェイクする", "3回シェイクする" }, shake.shakeMonsterRewardListItems.Select(r => r.ShakeQuestName));	// the rows' names, from the quest master
	}
}
