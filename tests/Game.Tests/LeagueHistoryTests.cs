// The league's history view (GUIViewColosseumLeagueHistorySelect) after a league battle: it opens on
// its attack tab (the tab bar's first tab), its list panel builds a row per attack from the history
// (GUIColosseumLeagueHistorySelectPanel.AllBuild), and a row opens the battle's detail dialog.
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
}
