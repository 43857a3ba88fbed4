/*
 * Fills a three-team view for the endless dungeon from either a history item or a ranking item.
 * Each setter stores its item and at once writes HP, attack and magic texts and five monster icons
 * for decks 0, 1 and 2, then fills the header. The history path shows the second info panel with
 * the arrival floor, the clear time and a floor-based title. The ranking path shows the first
 * panel with name, level, score, leader icon and rank art. Both paths write the same team fields,
 * so the setter called last decides what is shown.
 */
using UnityEngine;


public class GUIDialogEndlesDungeonTeamView : CommonDialog {

	/// <summary>
	/// PARAM values index the text entries of each team, so each textmesh_team*_params array needs
	/// three elements in HP, ATK, MGK order.
	/// </summary>
	enum PARAM
	{
		HP = 0,
		ATK,
		MGK
	}

	/// <summary>
	/// TYPE values index infos: element 0 is the ranking panel and element 1 is the history panel.
	/// </summary>
	enum TYPE
	{
		PLAYER = 0,
		OTHER
	}

	[SerializeField] private GameObject[] infos;
	[SerializeField] private GameStringsFont[] textmesh_teama_params;
	[SerializeField] private GameStringsFont[] textmesh_teamb_params;
	[SerializeField] private GameStringsFont[] textmesh_teamc_params;
	[SerializeField] private MeshRenderer[] mrenderer_teama_params;
	[SerializeField] private MeshRenderer[] mrenderer_teamb_params;
	[SerializeField] private MeshRenderer[] mrenderer_teamc_params;
	[SerializeField] private TextMesh   player_name;
	[SerializeField] private exSpriteFont player_lv;
	[SerializeField] private exSpriteFont player_score;
	[SerializeField] private MeshRenderer   player_icon;

	[SerializeField] private exSprite sp_window;
	[SerializeField] private exSprite sp_rankicon;
	[SerializeField] private GameStringsFont gsfRank;
	[SerializeField] private GameObject go_rank;
	
	[SerializeField] private GameStringsFont other_time;
	[SerializeField] private exSpriteFont other_score;
	[SerializeField] private GameObject other_titleA;
	[SerializeField] private GameObject other_titleB;

	private EndlessDungeonHistoryListItem historyData;	//!< 表示する内容

	private DungeonEndlessRankingListItem rankingData;	//!< 表示する内容

	public static string dialogStr;
	private GameStringsFont dialogTextFont;

	//ランキング以外用
	private bool isMyParam = true;
	public EndlessDungeonHistoryListItem HistoryData
	{
		set { 
			historyData = value; 
			SetUpHistoryData();
		}
	}

	//ランキング用
	public DungeonEndlessRankingListItem RankingData
	{
		set { 
			rankingData = value; 
			SetUpRankingData();
		}
	}

	public bool IsMyParam
	{
		set { isMyParam = value; }
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild( tran );
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}

	private void SetUpHistoryData()
	{
		// Only null is checked here. Decks must hold at least three entries and each MonsterList
		// at least five, or an index error stops the fill partway.
		if(historyData == null || historyData.Decks == null){
			return;
		}

		// i selects the deck: 0 for team a, then it is incremented to 1 and 2 for teams b and c.
		int i = 0;

		textmesh_teama_params[(int)PARAM.HP].text = historyData.Decks[i].Hp.ToString();
		textmesh_teama_params[(int)PARAM.ATK].text = historyData.Decks[i].Attack.ToString();
		textmesh_teama_params[(int)PARAM.MGK].text = historyData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(historyData.Decks[i].MonsterList[j],mrenderer_teama_params[j], false);
		}

		i++;
		textmesh_teamb_params[(int)PARAM.HP].text = historyData.Decks[i].Hp.ToString();
		textmesh_teamb_params[(int)PARAM.ATK].text = historyData.Decks[i].Attack.ToString();
		textmesh_teamb_params[(int)PARAM.MGK].text = historyData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(historyData.Decks[i].MonsterList[j],mrenderer_teamb_params[j], false);
		}

		i++;
		textmesh_teamc_params[(int)PARAM.HP].text = historyData.Decks[i].Hp.ToString();
		textmesh_teamc_params[(int)PARAM.ATK].text = historyData.Decks[i].Attack.ToString();
		textmesh_teamc_params[(int)PARAM.MGK].text = historyData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(historyData.Decks[i].MonsterList[j],mrenderer_teamc_params[j], false);
		}

		SetHistryTopData();
	}

	private void SetUpRankingData()
	{
		if(rankingData == null || rankingData.Decks == null){
			return;
		}

		int i = 0;

		textmesh_teama_params[(int)PARAM.HP].text = rankingData.Decks[i].Hp.ToString();
		textmesh_teama_params[(int)PARAM.ATK].text = rankingData.Decks[i].Attack.ToString();
		textmesh_teama_params[(int)PARAM.MGK].text = rankingData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(rankingData.Decks[i].MonsterList[j], mrenderer_teama_params[j], false);
		}
		
		i++;
		textmesh_teamb_params[(int)PARAM.HP].text = rankingData.Decks[i].Hp.ToString();
		textmesh_teamb_params[(int)PARAM.ATK].text = rankingData.Decks[i].Attack.ToString();
		textmesh_teamb_params[(int)PARAM.MGK].text = rankingData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(rankingData.Decks[i].MonsterList[j],mrenderer_teamb_params[j], false);
		}
		
		i++;
		textmesh_teamc_params[(int)PARAM.HP].text = rankingData.Decks[i].Hp.ToString();
		textmesh_teamc_params[(int)PARAM.ATK].text = rankingData.Decks[i].Attack.ToString();
		textmesh_teamc_params[(int)PARAM.MGK].text = rankingData.Decks[i].Magic.ToString();
		for(int j=0; j<5; j++){
			ChangeMonsterImage(rankingData.Decks[i].MonsterList[j],mrenderer_teamc_params[j], false);
		}

		SetRankingData();
	}

	private void SetRankingData()
	{
		infos[(int)TYPE.PLAYER].SetActive(true);
		infos[(int)TYPE.OTHER].SetActive(false);
		
		player_name.text = rankingData.UserName.ToString();
		player_lv.text = rankingData.Level.ToString();
		player_score.text = rankingData.Score.ToString();

		if (sp_rankicon != null) 
		{
			string spName = string.Empty;
			// Ranks 1 to 3 get their own icon and window sprite. Any other rank keeps the
			// fourth-place window and an empty icon name; for example, rank 7 leaves spName empty.
			string winName = "GameRanking01_quest_ranking_panel_no4";

			switch(rankingData.Rank)
			{
				case 1:
				spName = "GameRanking01_quest_rank_1";
				winName = "GameRanking01_quest_ranking_panel_no1";
				break;
				case 2:
				spName = "GameRanking01_quest_rank_2";
				winName = "GameRanking01_quest_ranking_panel_no2";
				break;
				case 3:
				spName = "GameRanking01_quest_rank_3";
				winName = "GameRanking01_quest_ranking_panel_no3";
				break;
			}

			// An empty spName means a rank outside 1 to 3. The icon is cleared and the number is
			// printed instead, with go_rank moved to z -5 to bring it forward. go_rank must be
			// assigned whenever gsfRank is.
			if(spName == string.Empty)
			{
				sp_rankicon.Clear();
				if(gsfRank != null)
				{
					gsfRank.text = rankingData.Rank.ToString();

					Vector3 localPos = go_rank.transform.localPosition;
					localPos.z = -5f;
					go_rank.transform.localPosition = localPos;
				}
			}else{
				Ex2DUtil.ChangeSpriteExSprite( sp_rankicon, spName );
			}

			if(sp_window != null)
			{
				Ex2DUtil.ChangeSpriteExSprite( sp_window, winName );
			}
		}
			
		ChangeMonsterImage(rankingData.LeaderMonsterId,player_icon, true);
	}

	private void SetHistryTopData()
	{
		infos[(int)TYPE.PLAYER].SetActive(false);
		infos[(int)TYPE.OTHER].SetActive(true);

		other_score.text = historyData.ArrivalFloor.ToString();
		other_time.text = historyData.ClearTime;
		// Floors up to 30 show title A and floors 31 to 60 show title B; for example, floor 45
		// activates title B. Above 60 neither branch runs, so both titles keep their earlier
		// active state.
		if (historyData.ArrivalFloor <= 30){
			other_titleA.SetActive(true);
			other_titleB.SetActive(false);
		}else if (historyData.ArrivalFloor <= 60){
			other_titleA.SetActive(false);
			other_titleB.SetActive(true);
		}
	}

	/// <summary>
	/// Only the icon texture is set on the renderer's material. The renderer's active state is left
	/// unchanged, even for an id with no monster parameter.
	/// </summary>
	private void ChangeMonsterImage(int id, MeshRenderer mrenderer, bool is_ranking)
	{
		MonsterParameter mparam = MonsterManager.GetMonsterParamByMID(id);
		MonsterManager.SetMonsterIconTexture(mrenderer.material, id);
	}
	
	
	public void Close()
	{
		ClosePanel (true);
	}
}
