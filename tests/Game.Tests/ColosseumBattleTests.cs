// The colosseum league's battle as the confirm screen starts it: the battle's detail from
// COLOSSEUM_LEAGUE_START, the scene BattleColosseumMain as the Player builds it (Player/ColosseumScene.cs),
// its opening with both sides' skill panels closed by taps, the turns played, and the result window
// (NGUIBattleColosseumResult_Win) through its points to the reward of a won season milestone, after
// which the battle asks for the startup scene again.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void LeagueBattlePlaysItsTurnsAndShowsTheResultWithTheReward()
	{
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		new GameObject("GUIBand").AddComponent<GUIBand>();
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_MONSTER_AUTO_SKILL,
			APIAccessId.MASTER_GET_MONSTER_ACTION_SKILL, APIAccessId.MASTER_GET_MONSTER_SCALE })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO));
		ColosseumLeagueUserHeader weakest = masterDataManager.Instance.colosseumQuestData.leagueSearchResult.Items.First(u => u.UserId == GameServer.ServerState.APPLICANT_USER_ID);	// one ヒヨコン
		int starPieces = player.StarPiece;
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_START,
			new APIAccessParameter { m_nColosseumLeagueUserId = weakest.UserId, m_naColosseumMonsterDeck = weakest.Deck }));
		Assert.Equal(starPieces + 1, player.StarPiece);		// the first win's season milestone

		string scene = null;
		EngineHost.LoadLevelHandler = name => scene = name;
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM;
		ColosseumScene.Load();
		var seen = new HashSet<string>();
		FieldInfo win = typeof(NGUIBattleColosseumResult_Win).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
		FieldInfo state = typeof(NGUIBattleColosseumResult_Win).GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int frame = 0; frame < 3000 && scene == null; frame++)
		{
			// a tap every second: the skill panels, then each step of the result
			Input.SetTouches(frame % 20 == 19 ? new[] { new Touch { fingerId = 0, position = new Vector2(320, 480), phase = TouchPhase.Began } } : new Touch[0]);
			EngineHost.Step(0.05f);
			BattleColosseumMain battle = Object.FindObjectOfType<BattleColosseumMain>();
			if (battle != null) seen.Add(battle.seqBattleColosseum.ToString());
			object result = win.GetValue(null);
			if (result != null) seen.Add(state.GetValue(result).ToString());
		}
		Input.SetTouches();
		Assert.Equal("MEMain", scene);
		Assert.Contains("_BATTLE_START", seen);
		Assert.Contains("POINT", seen);
		Assert.Contains("REWARD", seen);
	}

	// a turn whose end has no auto-skill object for either side (no skill fired) is still built
	[Fact]
	public void ATurnEndWithNoAutoSkillObjectIsBuiltWithNoSkill()
	{
		ColosseumLeagueBattleDetailTurn turn = new response_BATTLE_DETAIL_TURN(new JSONObject("{\"first\":[],\"post\":[],\"end\":{\"user\":[],\"targetUser\":[]}}")).Create();
		Assert.Equal(0, turn.End.User.AutoSkill.AutoSkillId);
		Assert.Equal(0, turn.End.TargetUser.AutoSkill.AutoSkillId);
	}

	// a PvP search reply with the three-entry money list of its documented format sets the player's game money
	[Fact]
	public void APvpSearchReplyWithThreeMoneyEntriesSetsTheGameMoney()
	{
		var reply = new response_PVP_SEARCH_RESULT(new JSONObject("{\"result\":0,\"moneyInfo\":[1900000000,1900000000,11000000]}"));
		var data = new userData();
		Assert.True(reply.UpdatePlayerGameMoney(data));
		Assert.Equal(1900000000, data.Gamemoney);
	}

	// a tap in the party panel's first second (INIT) skips its reveal: the knocked-out slots are marked at once, and it stays finished
	[Fact]
	public void ASkipBeforeThePartyRevealStartsMarksTheKnockedOutSlots()
	{
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		var party = Placeholder.Create("Party", typeof(NGUIBattleColosseumResult_Party)).GetComponent<NGUIBattleColosseumResult_Party>();
		party.SetDummyData();
		party.StartAnim();
		EngineHost.Step(0.05f);
		party.DoShortcut();
		var rival = (NGUIBattleColosseumResult_PartyItem2)typeof(NGUIBattleColosseumResult_Party).GetField("RivalParty", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(party);
		var marks = (List<UISprite>)typeof(NGUIBattleColosseumResult_PartyItem2).GetField("sprNockouts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rival);
		Assert.NotEmpty(marks);
		Assert.All(marks, m => Assert.True(m.enabled));
		for (int frame = 0; frame < 40; frame++)
		{
			EngineHost.Step(0.05f);
			Assert.True(party.IsFinished);
		}
	}
}
