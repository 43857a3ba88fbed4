// The album's and the box's jobs beyond MonsterTests.cs: an album reward received as
// GUIScreenMonsterAlbumReward.PartsCall asks for it, a gacha draw for a box with no room as
// GUIGachaWeb's PlayGacha makes it, through the game's own access classes on the fixture of ApiJobTests.cs;
// the box's list sorted as the sort dialog's tabs sort it (CMDSortDialog.ChangeSort); the favourite list
// whose leaders' pages (UIMonsterInformation) GUIListPartsUserFave opens, one removed as GUIUserFave does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// 図鑑の報酬: 出会った数が足りた報酬を受け取ると、スターピースが入り、次の一覧で受け取り済み (2) になる。
	// もう一度受け取ろうとするとサーバーが断り、ゲームのダイアログが出る
	[Fact]
	public void AnAlbumRewardReceivedGivesItsStarPieceAndIsSeenAsReceivedInTheNextList()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_ALBUM_PRESENT_LIST));
		AlbumPresentListItem[] rewards = masterDataManager.Instance.userPresent.albumPresentListItems;
		// The server's starting statuses are 1 for the first reward and 0 for the other two, so
		// rewards[0] is the one received, and only its status moves to 2.
		Assert.Equal(new[] { 1, 0, 0 }, rewards.Select(r => r.Status));
		int starPieces = masterDataManager.Instance.userDataInfo.StarPiece;

		// The same parameter object is sent again below, so the second access asks for the very
		// reward already received.
		var reward = new APIAccessParameter { m_nAlbumPresentRewardId = rewards[0].RewardId };
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT, reward));
		Assert.Equal(new[] { 2, 0, 0 }, masterDataManager.Instance.userPresent.albumPresentListItems.Select(r => r.Status));
		Assert.Equal(starPieces + 1, masterDataManager.Instance.userDataInfo.StarPiece);

		// The refusal opens CMDConnectAlert, and the tap closes it on each frame once it exists;
		// the error callback only reaches the client after that, so without the tap Access would
		// run all 500 frames and return null.
		Assert.Equal("ng", Access(APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT, reward, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-MO09", client.errorCode);
		// This is checked on the server's own player rather than the client copy, which shows the
		// refused receive added nothing at the source.
		Assert.Equal(starPieces + 1, player.StarPiece);
	}

	// BOX がいっぱい: 入りきらない数を引こうとするとサーバーが断り (ゲームのダイアログ)、ガチャポイントもモンスターもそのまま
	[Fact]
	public void ADrawForMoreMonstersThanTheBoxHoldsIsRefusedAndTakesNothing()
	{
		// This leaves room for exactly one more monster, so the draw of two below overflows the
		// box by one.
		player.UnitLimitMax = player.Monsters.Count + 1;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		// Both counts are taken after the info access and before the draw, so they can be compared
		// once the draw is refused.
		int points = player.FriendPoint, monsters = player.Monsters.Count;

		Assert.Equal("ng", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_NORMAL_THEME_ID, 2, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND), () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-MO07", client.errorCode);
		Assert.Equal(points, player.FriendPoint);
		Assert.Equal(monsters, player.Monsters.Count);
		// The client's monster list keeps the same count too, so the refused draw changed neither
		// side.
		Assert.Equal(monsters, masterDataManager.Instance.userMonster.getMonsterDataNum());
	}

	// 場面の MonsterManager に、マスターと自分のモンスターを読み込む
	void PlayersMonsters()
	{
		// The manager is made before the accesses, and setMonsterManagerData then fills it from
		// the master and the player's monsters.
		SceneMonsterManager();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_MONSTER));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
	}

	// BOX の並べ替え (CMDSortDialog の昇順・降順のタブ): 一覧のモンスターが小さい順、大きい順に並ぶ
	[Fact]
	public void TheBoxListIsSortedUpAndDownAsTheSortDialogsTabsSay()
	{
		PlayersMonsters();
		var list = MonsterManager.GetMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, true);
		Assert.Equal(player.Monsters.Count, list.Count);
		// Sort_StoL is static and seen by every test, so its value is kept here and put back in
		// finally.
		bool before = GUISortBehaviourButton.Sort_StoL;
		try
		{
			GUISortBehaviourButton.Sort_StoL = true;
			// With the same key, the uniqueIDs come out ascending while Sort_StoL is true and
			// descending once it is false.
			MonsterManager.SortMonsterData(list, 9);
			Assert.Equal(player.Monsters.Select(m => m.UserMonsterId).OrderBy(x => x), list.Select(m => m.uniqueID));
			GUISortBehaviourButton.Sort_StoL = false;
			MonsterManager.SortMonsterData(list, 9);
			Assert.Equal(player.Monsters.Select(m => m.UserMonsterId).OrderByDescending(x => x), list.Select(m => m.uniqueID));
		}
		finally { GUISortBehaviourButton.Sort_StoL = before; }
	}

	// お気に入り一覧 (UIUserFave: 行のリーダーからモンスターのページへ): 二人が並び、一人を消すと次の一覧に一人
	[Fact]
	public void AFavouriteRemovedFromTheFavouriteListIsGoneInTheNextList()
	{
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_FAVORITE_LIST));
		ProfileFavoriteUserListItem[] faves = masterDataManager.Instance.profileData.favoriteUserListItems;
		// The fixture's player has exactly two friends, and both appear as favourites in the
		// server's order.
		Assert.Equal(player.Friends, faves.Select(f => f.UserId));
		Assert.Equal(2, faves.Length);
		// Each row carries a leader with a real monster id, which is what the row's monster page
		// opens with.
		Assert.All(faves, f => Assert.True(f.LeaderMonster.MonsterId > 0));

		// Setting OFF with the FAVORITE_LIST update type removes the second favourite, as the list
		// screen does.
		Assert.Equal("ok", Access(APIAccessId.PROFILE_SET_FAVORITE_FRIEND, new APIAccessParameter { m_nProfileTargetUserId = faves[1].UserId,
			m_nProfileFavoriteSetType = (int)APIAccessParameter.PUT_PROFILE_FAVORITE_SET_TYPE.OFF, m_nProfileFavoriteSetUpdateType = APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.FAVORITE_LIST }));
		Assert.Equal(new[] { faves[0].UserId }, masterDataManager.Instance.profileData.favoriteUserListItems.Select(f => f.UserId));
	}

	// 他人の図鑑 (GUIScreenMonsterAlbum4 の BuildAlbumList): 出会いが一つも無い相手の図鑑も、自分の図鑑があれば組み立てられる
	[Fact]
	public void AnotherPlayersAlbumWithNoEncounterIsBuilt()
	{
		FreshAlbumStatics();
		PlayersMonsters();
		UserMonster album = masterDataManager.Instance.userMonster;
		album.addMonsterAlbumData(new monsterAlbumData(player.Monsters[0].MonsterId, (int)monsterAlbumData.STATUS.GET));
		// The other player's list is emptied while the player's own album still holds one met
		// monster.
		album.clearMonsterAlbumListForOther();
		Assert.NotEqual(8000, GUIScreenMonsterAlbum4.BuildAlbumList(false));
	}

	// 自分の図鑑 (GUIScreenMonsterAlbum4 の BuildAlbumList): 組み立て後に出会ったモンスターのアイコンは、更新でタッチと長押しの情報が効くようになる
	[Fact]
	public void AMonsterMetAfterTheAlbumIsBuiltGetsATouchableIconOnTheNextUpdate()
	{
		FreshAlbumStatics();
		PlayersMonsters();
		UserMonster album = masterDataManager.Instance.userMonster;
		// The own album is emptied and then given one monster, so the build starts from a known
		// state.
		album.clearMonsterAlbumList();
		album.addMonsterAlbumData(new monsterAlbumData(player.Monsters[0].MonsterId, (int)monsterAlbumData.STATUS.GET));
		// BuildAlbumList is called for as long as IsFirst holds and the result is not 8000; the
		// single call after the loop is one more update over the built list.
		while (GUIScreenMonsterAlbum4.IsFirst() && GUIScreenMonsterAlbum4.BuildAlbumList(true) != 8000) { }
		GUIScreenMonsterAlbum4.BuildAlbumList(true);
		// This picks any master monster other than the one already met, so it is met only after
		// the build.
		int met = MonsterManager.GetMonsterParameterS().Keys.First(id => id != player.Monsters[0].MonsterId);
		album.addMonsterAlbumData(new monsterAlbumData(met, (int)monsterAlbumData.STATUS.GET));
		GUIScreenMonsterAlbum4.BuildAlbumList(true);

		// The built icons sit in a private static list, so it is read by reflection.
		var icons = (List<MonsterData>)typeof(GUIScreenMonsterAlbum4).GetField("albumMonsterDataList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		GUIListPartMonsterA icon = icons.Single(m => m.monsterId == met).MonsterPrefab.GetComponent<GUIListPartMonsterA>();
		Assert.False(icon.disableInformation);
		Assert.Equal(GUICollider.TouchBehavior.ChangeSize, icon.touchBehavior);
	}

	// 図鑑の組み立ては静的に持たれ、そのアイコンは前のテストの場面と一緒に消えているので、始めからにする
	static void FreshAlbumStatics()
	{
		// Each private static field is reset to its type's default (zero or null), then the static
		// constructor is run again so the field initialisers restore their starting values.
		foreach (FieldInfo field in typeof(GUIScreenMonsterAlbum4).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		typeof(GUIScreenMonsterAlbum4).TypeInitializer.Invoke(null, null);
	}
}
