// The league's history view (GUIViewColosseumLeagueHistorySelect) after a league battle: it opens on
// its attack tab (the tab bar's first tab), its list panel builds a row per attack from the history
// (GUIColosseumLeagueHistorySelectPanel.AllBuild) with the battle's points before and after, and a row opens
// the battle's detail dialog; and the league's ranking dialog.
using System.Reflection;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TheLeagueHistoryShowsARowPerAttackAndARowOpensItsDetail()
	{
		SceneMonsterManager();
		ColosseumQuestData data = masterDataManager.Instance.colosseumQuestData;
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO));
		var param = new APIAccessParameter { m_nColosseumLeagueUserId = data.leagueSearchResult.Items[0].UserId, m_naColosseumMonsterDeck = new ColosseumLeagueDisplayMonsterDeck() };
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_START, param));
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY));
		// the row's points are the battle's own move, as its result gave it
		ColosseumLeagueUserDetail own = data.leagueSummaryHistory.AttackHistory.Items[0].DetailOwn;
		Assert.Equal(new[] { data.leagueBattleResult.BeforeLeaguePoint, data.leagueBattleResult.LeaguePoint }, new[] { own.BeforeLeaguePoint, own.AfterLeaguePoint });

		FieldInfo screen = typeof(GUIMain).GetField("gUIScreen_", BindingFlags.Static | BindingFlags.NonPublic);
		screen.SetValue(null, "UIColosseumLeagueTop");	// the view stays on the league top only
		try
		{
			GameObject go = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueHistorySelectView", client.gameObject);
			EngineHost.Step();		// the tab bar's Start selects its first tab
			var view = go.GetComponent<GUIViewColosseumLeagueHistorySelect>();
			view.FinishShow();		// the end of the opening, which the missing prefab's animation calls
			Transform panel = go.transform.Find("UIColosseumLeagueHistorySelectListPanel");
			Assert.Single(data.leagueSummaryHistory.AttackHistory.Items);
			Assert.Equal(1, panel.GetComponent<GUIColosseumLeagueHistorySelectPanel>().partObjs.Count);
			Transform row = panel.Find("data_ (0)");

			row.SendMessage("ShowDetail");
			Assert.NotNull(BattleColosseumLeagueHistoryDetailDialog.instance);
		}
		finally { screen.SetValue(null, string.Empty); }
	}

	// The league top's ranking button (ButtonWebRanking): its dialog is the EndlessDialog whose view its caller names,
	// and the view, shown by GUIManager, lists a row per ranked player
	[Fact]
	public void TheLeagueRankingDialogListsARowPerPlayer()
	{
		SceneMonsterManager();
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		var top = Placeholder.Create("UIColosseumLeagueTop", typeof(GUIScreenColosseumLeagueTop)).GetComponent<GUIScreenColosseumLeagueTop>();
		top.showFlag = true;	// the league top shown: its accesses wait for that
		top.ButtonWebRanking();
		GameObject view = null;
		for (int frame = 0; frame < 500 && view == null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			view = GameObject.Find("BattleColosseumRankingDialog/View");
		}
		Assert.NotNull(view.transform.parent.GetComponent<EndlessDialog>());
		EngineHost.Step();	// the loaded view is shown at the next frame
		var rows = view.GetComponentsInChildren<GUIListPartsBattleColosseumRanking>(true);
		Assert.Equal(masterDataManager.Instance.colosseumQuestData.leagueRankings[0].rankings.Length, rows.Length);
		Assert.True(rows.Length > 1);
	}
}
