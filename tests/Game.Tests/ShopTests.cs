// The game's shop, present, login-bonus and mission jobs, on the fixture of ApiJobTests.cs: the
// screens' accesses (GUIFace's 1700, GUIViewPresentBox's 510/511, GUIScreenShop's 1702, the
// my-page status, WorldSelectMain's and GUIScreenPanelMission's 2100/2101) against the server
// stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// the error dialog that a refusal shows is closed as the player closes it
	static void CloseAlert()
	{
		if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
	}

	[Fact]
	public void ReceivingOnePresentLeavesTheOthersInTheBox()
	{
		player.Presents.Add(new GameServer.Present { PresentId = 900, AssetCategoryId = GameServer.ServerState.ASSET_MONEY, AssetNum = 500, Message = "コイン" });
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PRESENT_LIST));
		Assert.Equal(2, masterDataManager.Instance.userPresent.presentListItems.Length);
		int coins = masterDataManager.Instance.userDataInfo.Gamemoney;

		// GUIViewPresentBox.ListPartsPresentBoxManagement: one row's present
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, new APIAccessParameter { m_nPresentRecieveType = 2, m_naPresentRecieveIds = new[] { 900 } }));

		Assert.Single(masterDataManager.Instance.userPresent.presentListItems);
		Assert.NotEqual(900, masterDataManager.Instance.userPresent.presentListItems[0].RecieveId);
		Assert.Equal(coins + 500, masterDataManager.Instance.userDataInfo.Gamemoney);
	}

	[Fact]
	public void ShopListHoldsTheStarPiecesOnSaleAndTheExchanges()
	{
		Assert.Equal("ok", Access(APIAccessId.SHOP_GET_LIST));
		ShopData shop = masterDataManager.Instance.shopData;
		Assert.Equal(GameServer.ServerState.ShopProducts.Select(p => p.Item2), shop.shopStarPieceUserDataArray.Select(p => p.ProductId));
		Assert.Equal(2, shop.shopGameMoneyUserDataArray.Length);	// the coin exchanges
	}

	// The shop screen (GUIScreenShop) shows the store's prices of the server's star pieces; each confirm
	// dialog's yes goes to the store, which refuses it unpaid: the game ends it as a cancel (the next
	// product can be chosen) and the next user info credits nothing.
	[Fact]
	public void StarPiecesBoughtInTheShopAreRefusedByTheStoreAsUnpaid()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int stars = player.StarPiece;
		StageScene();
		Camera camera = GameObject.Find("GUI").GetComponent<Camera>();
		GUIMain.ConnectReqScreen("UIShop", APIAccessId.SHOP_GET_LIST, null, false);
		for (int frame = 0; frame < 500 && GameObject.Find("ShopFirstDialog") == null; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Tap(camera, GameObject.Find("ShopFirstDialog").transform.Find("Button1"));	// the first-purchase offer declined
		Assert.Equal(new[] { "￥100", "￥500", "￥900" }, GUIScreenShop.instance.ListPageNow.GetComponentsInChildren<GameStringsFont>()
			.Where(f => f.name == "V_PRICE" && f.transform.parent.gameObject.activeInHierarchy).Select(f => f.text));

		foreach (string price in new[] { "￥500", "￥900" })
		{
			GUIScreenShop.instance.SendMessage(price == "￥500" ? "Button_PurchaseNow_1" : "Button_PurchaseNow_2");
			for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
			GameObject confirm = GameObject.Find("ShopConfirmDialog");
			Assert.Equal(price, confirm.transform.Find("Item/V_PRICE").GetComponent<GameStringsFont>().text);
			Tap(camera, confirm.transform.Find("Button0"));
			for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
			Assert.False(APIAgent.Instance.IsBlockUI());
		}
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal(stars, masterDataManager.Instance.userDataInfo.StarPiece);
	}

	[Fact]
	public void ExchangeWithTooFewStarPiecesIsRefusedAndChangesNothing()
	{
		player.StarPiece = 2;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SHOP_GET_LIST));
		int coins = player.Gamemoney;

		// 35000 coins for 3 star pieces: the game's own check refuses it
		Assert.Equal("ng", Access(APIAccessId.SHOP_EXCHANGE, new APIAccessParameter { m_nShopAssetIdForExchange = 2 }, CloseAlert));
		Assert.Equal(2, player.StarPiece);
		Assert.Equal(coins, player.Gamemoney);

		// 10000 coins for 1 star piece goes through
		Assert.Equal("ok", Access(APIAccessId.SHOP_EXCHANGE, new APIAccessParameter { m_nShopAssetIdForExchange = GameServer.ServerState.SHOP_EXCHANGE_MONEY }));
		Assert.Equal(1, masterDataManager.Instance.userDataInfo.StarPiece);
		Assert.Equal(coins + GameServer.ServerState.SHOP_EXCHANGE_MONEY_NUM, masterDataManager.Instance.userDataInfo.Gamemoney);
	}

	[Fact]
	public void LoginBonusComesOnTheFirstStartOfADayOnly()
	{
		player.TutorialStatus = 1;	// past the tutorial, where the my-page status is asked
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_LOGIN_BONUS));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_LOGIN_BONUS_REWARD));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_LOGIN));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_MY_PAGE_STATUS));
		LoginBonusItem[] days = masterDataManager.Instance.userEtcData.loginBonusItems;
		Assert.Equal(7, days.Length);
		Assert.Equal(1, days.Single(d => d.Status == LoginBonusItem.STATUS.GET).LoginCount);
		Assert.Contains(player.Presents, p => p.Message.StartsWith("ログインボーナス"));

		// the second start of the day: no login bonus
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_LOGIN));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_MY_PAGE_STATUS));
		Assert.Empty(masterDataManager.Instance.userEtcData.loginBonusItems);
	}

	[Fact]
	public void PanelMissionRewardAfterAClearedQuestGoesToThePresentBox()
	{
		Assert.Equal("ok", Access(APIAccessId.MISSION_GET_PANEL_MISSION_INFO));
		PanelMission quest = masterDataManager.Instance.panelMissionData.sheet.missions.Single(m => m.id == 2);
		Assert.Equal(PanelMission.STATUS.NO_CLEAR, quest.status);
		Assert.Equal("ng", Access(APIAccessId.MISSION_GET_PANEL_MISSION_REWARD, new APIAccessParameter { m_nPanelMissionId = 2 }, CloseAlert));

		// a quest cleared
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_MONSTER));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_WORLD_DUNGEON));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = GameServer.ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESULT, new APIAccessParameter {
			m_nWorldDungeonBattleResult = 1, m_nWorldDungeonBattleScore = 2000, m_nWorldDungeonBattleFloorReached = 3 }));
		Assert.Equal("ok", Access(APIAccessId.MISSION_GET_PANEL_MISSION_INFO));
		Assert.Equal(PanelMission.STATUS.CLEAR, masterDataManager.Instance.panelMissionData.sheet.missions.Single(m => m.id == 2).status);

		int presents = player.Presents.Count;
		Assert.Equal("ok", Access(APIAccessId.MISSION_GET_PANEL_MISSION_REWARD, new APIAccessParameter { m_nPanelMissionId = 2 }));
		Assert.Equal(presents + 1, masterDataManager.Instance.userEtcData.myPageStatus.NumPrize);
		Assert.Equal("ok", Access(APIAccessId.MISSION_GET_PANEL_MISSION_INFO));
		Assert.Equal(PanelMission.STATUS.COMPLETE, masterDataManager.Instance.panelMissionData.sheet.missions.Single(m => m.id == 2).status);
	}
}
