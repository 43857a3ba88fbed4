// The colosseum league as its screens run it (APIAccessForColosseum), on the fixture of ApiJobTests.cs:
// matching, the battle and its result on the league header, the history and the ranking.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// 自動マッチングで3人の相手、1人目と対戦: 結果は BP とリーグポイントを動かし、次の情報と履歴に出る。
	// 同じマッチングでもう一度同じ相手に挑むのは、サーバーが断る (ダイアログを閉じると画面のエラー側に戻る)。
	[Fact]
	public void LeagueBattleMovesPointsAndShowsInHistoryAndRanking()
	{
		ColosseumQuestData data = masterDataManager.Instance.colosseumQuestData;
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		Assert.Equal(ColosseumLeagueHeader.OPEN_STATUS.OPEN, data.leagueHeader.OpenStatus);
		int bp = data.leagueBp.Bp, point = data.leagueHeader.LeaguePoint;

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO));
		ColosseumLeagueUserHeader[] found = data.leagueSearchResult.Items;
		Assert.Equal(3, found.Length);

		var param = new APIAccessParameter { m_nColosseumLeagueUserId = found[0].UserId, m_naColosseumMonsterDeck = new ColosseumLeagueDisplayMonsterDeck() };
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_START, param));
		ColosseumLeagueBattleResult result = data.leagueBattleResult;
		Assert.NotEmpty(result.DetailBattle.Turns);
		Assert.Equal(bp - 1, data.leagueBp.Bp);
		Assert.Equal(point + result.MovePoint, data.leagueHeader.LeaguePoint);
		Assert.Equal(player.LeaguePoint, data.leagueHeader.LeaguePoint);

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY));
		Assert.Single(data.leagueSummaryHistory.AttackHistory.Items);

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST, new APIAccessParameter()));
		Assert.True(data.leagueRankings.Any(r => r != null && r.rankings.Length > 1 && r.rankings.Any(i => i.UserId == player.UserId)));

		Assert.Equal("ng", Access(APIAccessId.COLOSSEUM_LEAGUE_START, param, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-CL02", client.errorCode);
		Assert.Equal(bp - 1, player.Bp);
	}
}
