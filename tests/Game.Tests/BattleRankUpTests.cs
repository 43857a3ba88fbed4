// The rank-up on a battle's result, on the fixture of ApiJobTests.cs: a player ten exp short of level 2
// clears the first dungeon; the server raises the level, and GameBattle2's result (resultMain) counts the
// battle's exp over the level's border: the level-up animation, the level-up info with the level and the
// stamina before and after, then it waits for its OK button (resultOkButtonEvent) before the gold.
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void AClearPastTheLevelsBorderShowsTheRankUpAndWaitsForItsOk()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_USER_EXPERIENCE));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_USER_ENHANCE));
		lock (server.State.Lock) player.Exp = 90;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int level = masterDataManager.Instance.userDataInfo.Lv, exp = masterDataManager.Instance.userDataInfo.Exp;	// as the battle's start reads them
		Assert.Equal(90, exp);
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESULT, new APIAccessParameter {
			m_nWorldDungeonBattleResult = 1, m_nWorldDungeonBattleScore = 1500, m_nWorldDungeonBattleFloorReached = 3 }));
		Assert.Equal(2, player.Level);

		// the battle as the scene holds it (blank prefab parts), left before its start, at its result;
		// the result's header shown (the level-up animation plays in it)
		new GameObject("sound").AddComponent<GameSoundManager>();
		GUIFaceIndicator.instance = null;	// the face bar (the level-up refills its stamina gauge at once)
		new GameObject("FaceIndicator").AddComponent<GUIFaceIndicator>().guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		GameObject root = Placeholder.Create("GameBattle2", typeof(GameBattle2));
		root.SetActive(false);
		var battle = root.GetComponent<GameBattle2>();
		const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		typeof(GameBattle2).GetField("headerPanel2", any).SetValue(battle, new GameObject("headerPanel2"));
		FieldInfo party = typeof(GameBattle2).GetField("playerData", any);
		var data = (GameBattle2.PLAYER_DATA)party.GetValue(battle);
		data.lv = level;
		data.exp = exp;
		party.SetValue(battle, data);
		typeof(GameBattle2).GetField("getExpNum", any).SetValue(battle, 15);	// three floors' exp (getExp)
		typeof(GameBattle2).GetField("getExpNumSave", any).SetValue(battle, 15);
		battle.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_GAME_END;
		battle.mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_INIT;

		MethodInfo result = typeof(GameBattle2).GetMethod("resultMain", any);
		bool animated = false;
		for (int frame = 0; frame < 1000 && battle.mSubSeq != GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT; frame++)
		{
			if (battle.mSubSeq == GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_MOVE)
				typeof(GameBattle2).GetMethod("finishPlayerInfoMove", any).Invoke(battle, null);	// the info panel's tween ends
			animated |= battle.mSubSeq == GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP;
			result.Invoke(battle, null);
			EngineHost.Step(0.05f);
		}
		Assert.Equal(GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT, battle.mSubSeq);
		Assert.True(animated);
		string Label(string field) => ((GameObject)typeof(GameBattle2).GetField(field, any).GetValue(battle)).GetComponent<UILabel>().text;
		Assert.Equal("2", Label("resultLevelUpLevelObj"));
		Assert.Equal("2", Label("currentLevelNumLabel"));
		Assert.Equal("20", Label("resultLevelUpLifeBeforeObj"));
		Assert.Equal("21", Label("resultLevelUpLifeAfterObj"));

		typeof(GameBattle2).GetMethod("resultOkButtonEvent", any).Invoke(battle, null);
		Assert.Equal(GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_INIT, battle.mSubSeq);
	}
}
