// A lost battle's continue on the fixture of ApiJobTests.cs: in a dungeon started at the server, the
// continue window's YES (GameBattle2.ContinueWindowButtonClickHandler, as its prefab's button sends it)
// sends the continue with the player's data when the player has a star piece: one is spent at the server,
// the client reads the new count, and the party is back at full HP; with none left, the same YES asks
// for the shop's list instead (the battle's way to the shop) and nothing is spent.
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void AContinueSpendsAStarPieceAndRevivesThePartyAndWithNoneLeftGoesToTheShop()
	{
		WorldMasters();
		new GameObject("sound").AddComponent<GameSoundManager>();
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID + 2, m_nWorldDeckNoForStart = 1 }));

		// the battle as the scene holds it (blank prefab parts), left before its start; the party lost,
		// the continue window open, the battle already saved for resume at an earlier continue
		GameObject root = Placeholder.Create("GameBattle2", typeof(GameBattle2));
		root.SetActive(false);
		var battle = root.GetComponent<GameBattle2>();
		const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		var continueWindow = (GameObject)typeof(GameBattle2).GetField("continueWindowGO", any).GetValue(battle);
		typeof(GameBattle2).GetField("continueWindowUI", any).SetValue(battle, continueWindow.GetComponent<GUIGB2QuestContinueWindow>());
		var hpBar = (GameObject)typeof(GameBattle2).GetField("HpBarParent", any).GetValue(battle);
		typeof(GameBattle2).GetField("unitHpBarUisp", any).SetValue(battle, hpBar.transform.FindChild("HpBar").GetComponent<UISprite>());
		typeof(GameBattle2).GetField("unitData", any).SetValue(battle, new gb2PlayerUnit[0]);
		typeof(GameBattle2).GetField("nowContinue", any).SetValue(battle, 1);
		FieldInfo party = typeof(GameBattle2).GetField("playerData", any);
		var lost = (GameBattle2.PLAYER_DATA)party.GetValue(battle);
		lost.maxHp = 1000;
		lost.hp = 0;
		party.SetValue(battle, lost);
		battle.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
		Assert.Equal(5, masterDataManager.Instance.userDataInfo.StarPiece);

		typeof(GameBattle2).GetMethod("ContinueWindowButtonClickHandler", any).Invoke(battle, new object[] { new GameObject("YesButton") });
		for (int frame = 0; frame < 500 && battle.mSeq == GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE; frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.Equal(GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE_ANIM_END, battle.mSeq);
		Assert.Equal(4, player.StarPiece);
		Assert.Equal(4, masterDataManager.Instance.userDataInfo.StarPiece);
		Assert.Equal(1000, ((GameBattle2.PLAYER_DATA)party.GetValue(battle)).hp);
		Assert.Equal(1, (int)typeof(GameBattle2).GetField("continueCount", any).GetValue(battle));

		// no star piece left (spent elsewhere, read at the next start): the shop's list, nothing spent
		lock (server.State.Lock) player.StarPiece = 0;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		battle.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
		typeof(GameBattle2).GetMethod("ContinueWindowButtonClickHandler", any).Invoke(battle, new object[] { new GameObject("YesButton") });
		for (int frame = 0; frame < 500 && battle.mSeq == GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE; frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.Equal(GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT, battle.mSeq);
		Assert.True(masterDataManager.Instance.shopData.IsFirstSaleValid);	// the shop's first offer: its dialog comes first
		Assert.Equal(0, player.StarPiece);
		Assert.Equal(1, (int)typeof(GameBattle2).GetField("continueCount", any).GetValue(battle));
	}
}
