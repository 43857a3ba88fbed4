/*
 * Shows a colosseum league ranking dialog with a current-ranking tab (id 1) and a previous-ranking
 * tab (id 0). ShowGUI fills the league name labels and builds the list panel and its clips through
 * SetCommonUI. ShowPopUpView then selects startTab and scales the dialog up from a tiny size, and
 * FinishShow reveals the list once that tween ends. SetTab rebuilds the list and the player's own
 * row through SetMyInfo; the previous ranking is requested from the server once and then cached.
 * HideFriendGUI shrinks the dialog, and FinishHide destroys it.
 */
using UnityEngine;
using System.Collections;

public class GUIVIewBattleColosseumRanking : GUICommonMultiView
{
	/// <summary>
	/// ページ遷移時の指標
	/// </summary>
	public static bool gotoPage = false;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened dialog.
	/// </summary>
	public static GUIVIewBattleColosseumRanking instance;
	
	/// <summary>
	/// 1 selects the current ranking and 0 the previous one; any other value only refreshes the
	/// own-row info as current, without rebuilding the list.
	/// </summary>
	private int tabId = 1;
	
	[SerializeField]
	private GUITripleTab tripleTab;
	
	private GUISelectPanelBattleColosseumRanking stageRankingPanel;
	
	[SerializeField]
	private GameStringsFont LabelKaisou;
	[SerializeField]
	private GameStringsFont LabelLevel;
	[SerializeField]
	private GameStringsFont LabelName;
	[SerializeField]
	private GameStringsFont LabelRank;
	[SerializeField]
	private exSprite monstericon;
	[SerializeField]
	private exSprite sp_rankicon;
	[SerializeField]
	private GameStringsFont gsfRank;
	
	[SerializeField]
	private GameObject go_rank;
	
	[SerializeField]
	private exSprite sp_window;
	
	[SerializeField]
	private GameObject go_floor;
	
	[SerializeField]
	private GameObject sp_window_bl;
	
	public static int startTab = 1;
	
	[SerializeField]
	private GameObject _TopBorder;
	[SerializeField]
	private GameObject _BottomBorder;
	/// <summary>
	/// Replaced with -400 in Awake.
	/// </summary>
	private float offsetZ = -150.0f;
	
	/// <summary>
	/// 最新(前回)のランキング
	/// </summary>
	private ColosseumLeagueRankingItem[] latestRankings;

	[SerializeField]
	private exSpriteFont LabelRankCurrent1;
	[SerializeField]
	private exSpriteFont LabelRankCurrent2;
	[SerializeField]
	private exSpriteFont LabelRankLatest1;
	[SerializeField]
	private exSpriteFont LabelRankLatest2;

	// アニメーションオフセット
	private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);

	/// <summary>
	/// タブアクション
	/// </summary>
	private bool isActionTab = true;
	public GUIVIewBattleColosseumRanking()
	{}

	/// <summary>
	/// DrawClip作成
	/// </summary>
	/// <param name="BorderObject">クリップさせたいオブジェクト</param>
	/// <param name="state">UPかDWのクリップ</param>
	/// <param name="zoffset">座標のZオフセット</param>
	/// <param name="zsize">クリップのサイズ（PixelScroll.csの初期数値を使用）</param>
	private void SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize)
	{
		GameObject go = null;
		
		// Without a BoxCollider on the border, the failed prefab load or a missing DrawClip
		// component, no clip is set up and the method returns quietly.
		BoxCollider col = BorderObject.collider as BoxCollider;
		if(col == null){
			return;
		}
		
		go = GUIManager.LoadCommonGUI("ClipParts/DrawClip" , gameObject);
		if(go == null){
			return;
		}
		
		DrawClip clip = go.GetComponent<DrawClip>();
		if(clip == null){
			return;
		}
		
		// CLIP_UP uses the border's lower edge and CLIP_DW its upper edge; e.g. y = 100 and
		// extents.y = 10 give 90 for CLIP_UP and 110 for CLIP_DW.
		float dir = (state == DrawClip.STATE.CLIP_UP )? -1.0f : 1.0f;
		float borderPos = BorderObject.transform.position.y+(col.extents.y*dir);
		
		clip.SetUpUDRLParam(state, borderPos, zoffset, zsize);
	}



	private void Awake()
	{
		// Assigned before base.Awake so the static reference is available during base
		// initialisation.
		instance = this;
		base.Awake();
		offsetZ = -400.0f;
	}
	
	void SetCommonUI()
	{
		// Parts is only a template holder: its PanelParts child is handed to the list panel as
		// selectParts, and the holder is then deactivated.
		GameObject parts = GUIManager.LoadCommonGUI ("Stage/Dungeon/BattleColosseum/Dialog/Ranking/Parts" , gameObject);
		GameObject page;
		
		page = GUIManager.LoadCommonGUI("Stage/Dungeon/BattleColosseum/Dialog/Ranking/SelectListPanel" , gameObject);
		page.name = "rankingSelectListPanel";
		stageRankingPanel = page.GetComponent<GUISelectPanelBattleColosseumRanking>();
		stageRankingPanel.SetParentListView2(gameObject);
		
		stageRankingPanel.TopBorder = _TopBorder;
		stageRankingPanel.BottomBorder = _BottomBorder;
		
		Util.SetLocalZ(stageRankingPanel.transform, -1.0f);
		
		foreach(Transform t in parts.transform){
			if(t.gameObject.name == "PanelParts"){
				page.GetComponent<GUISelectPanelBattleColosseumRanking>().selectParts = t.gameObject;
			}
		}

		// Registers the list page in slot 0 of the inherited multi-view array.
		multilistViewObject[ 0 ] = page;
		
		parts.SetActive(false);
		
		
		// Sets up one clip at the top border and one at the bottom border, so list rows are
		// clipped at both edges.
		SetDrawClip(_TopBorder, DrawClip.STATE.CLIP_UP, -5.0f, 20.0f);
		SetDrawClip(_BottomBorder, DrawClip.STATE.CLIP_DW, -5.0f, 20.0f);
	}

	private void SetMyInfo(ColosseumQuestData.RANKING_TYPE rankType)
	{
		// leagueRankings is indexed by the enum's integer value; SetTab reads index 0 for CURRENT
		// and the success callback reads index 1 for LATEST.
		ColosseumLeagueRankingItem myItem = masterDataManager.Instance.colosseumQuestData.leagueRankings[(int)rankType].myrank;
		MonsterManager.SetMonsterIconTexture(monstericon.renderer.material, myItem.LeaderMonsterId);
		
		LabelRank.gameObject.SetActive(false);
		
		sp_window.gameObject.SetActive(true);
		sp_window_bl.SetActive(false);
		
		sp_rankicon.gameObject.SetActive(true);	
		
		// A rank of 0 or below, or 10000 and above, counts as outside the ranking: the label gets
		// "圏外" and the floor and rank icon are hidden. The score is written in every case.
		if(myItem.Rank <= 0)
		{
			LabelKaisou.text = myItem.Score.ToString(); 
			LabelRank.text = "圏外";
			go_floor.SetActive(false);
			sp_rankicon.gameObject.SetActive(false);
		}
		else
		{
			if(myItem.Rank >= 10000)
			{
				LabelRank.text = "圏外";
				go_floor.SetActive(false);
				sp_rankicon.gameObject.SetActive(false);
			}
			else 
			{
				LabelRank.text = myItem.Rank.ToString();
				go_floor.SetActive(true);
			}
		
			LabelKaisou.text = myItem.Score.ToString();
		}
		
		LabelLevel.text = myItem.Level.ToString();
		LabelName.text = myItem.NickName;
		
		Debug.Log ("LabelName.text : " + LabelName.text);
		
		if (sp_rankicon != null)
		{
			Debug.Log (" sp_rankicon != null ");
			// Stays empty for every rank except 1–3, and the check further down relies on that.
			string iconname = new string(string.Empty.ToCharArray());
			string windowname = "GameRanking01_quest_ranking_panel_no4";

			// Ranks 1–3 get a medal icon and their own window sprite, with the rank label hidden.
			// Any other rank shows the rank label and swaps sp_window for sp_window_bl. E.g. rank
			// 5 shows "5" with the floor, while rank 0 shows "圏外" without it.
			switch(myItem.Rank)
			{
			case 1:
				iconname = "GameRanking01_quest_rank_1";
				windowname = "GameRanking01_quest_ranking_panel_no1";
				go_floor.SetActive(false);
				break;
			case 2:
				iconname = "GameRanking01_quest_rank_2";
				windowname = "GameRanking01_quest_ranking_panel_no2";
				go_floor.SetActive(false);
				break;
			case 3:
				iconname = "GameRanking01_quest_rank_3";
				windowname = "GameRanking01_quest_ranking_panel_no3";
				go_floor.SetActive(false);
				break;
			default:			
				LabelRank.gameObject.SetActive(true);				
				sp_window.gameObject.SetActive(false);
				sp_window_bl.SetActive(true);
				sp_rankicon.gameObject.SetActive(false);

				if(myItem.Rank > 0 && myItem.Rank < 10000)
				{	
					go_floor.SetActive(true);
				}
				break;
			}
		
			// Without a medal the rank text would overlap the icon position, so go_rank is moved
			// to z = -5.
			if(iconname == string.Empty)
			{
				// アイコンのスプライトなしの場合、文字とかぶるため座標を移動させる
				if(gsfRank != null)
				{
					Vector3 pos = go_rank.transform.localPosition;
					pos.z = -5.0f;
					go_rank.transform.localPosition = pos;
				}
			}
			else
			{
				Ex2DUtil.ChangeSpriteExSprite (sp_rankicon, iconname);
			}
			
			if(sp_window != null)
			{
				Ex2DUtil.ChangeSpriteExSprite (sp_window, windowname);
			}
		}
	}

	/// <summary>
	/// The argument is a tab id (1 or 0), and it is also stored so the screen can reopen on the
	/// same tab.
	/// </summary>
	private void SetTab(int friendFlag)
	{
		tabId = friendFlag;
		GUIScreenStageCommon.startOpenRankingTab = tabId;

		switch (tabId) {
		case 1: // 今回ランキング
			stageRankingPanel.AllBuild (masterDataManager.Instance.colosseumQuestData.leagueRankings [0].rankings, ColosseumQuestData.RANKING_TYPE.CURRENT);
			isActionTab = true;
			SetMyInfo(ColosseumQuestData.RANKING_TYPE.CURRENT);
			break;
		case 0: // 前回ランキング
			// A null cache means the previous ranking was never fetched, so a request is sent
			// instead. isActionTab stays false until one of the named callbacks runs, which blocks
			// further tab taps. Both callback names are strings, so renaming those methods breaks
			// the response.
			if (latestRankings != null) {
				stageRankingPanel.AllBuild (latestRankings, ColosseumQuestData.RANKING_TYPE.LATEST);
				SetMyInfo(ColosseumQuestData.RANKING_TYPE.LATEST);
				isActionTab = true;
			} else {
				APIAccessParameter param = new APIAccessParameter();
				param.m_nColosseumRankingType = ColosseumQuestData.RANKING_TYPE.LATEST;
				APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST, this, "CallBackRankingSuccessLatest", "CallBackFaild", param);
			}

			break;
		default:
			isActionTab = true;
			SetMyInfo(ColosseumQuestData.RANKING_TYPE.CURRENT);
			break;
		}
	}
	
	private void CallBackRankingSuccessLatest()
	{
		// Caches the fetched list so later switches to tab 0 skip the request.
		latestRankings = masterDataManager.Instance.colosseumQuestData.leagueRankings [1].rankings;
		stageRankingPanel.AllBuild (latestRankings, ColosseumQuestData.RANKING_TYPE.LATEST);
		isActionTab = true;
		SetMyInfo(ColosseumQuestData.RANKING_TYPE.LATEST);
	}
	private void CallBackFaild()
	{
		// On failure an empty list is shown and SetMyInfo is not called, so the own-row still
		// shows the previous tab's data.
		ColosseumLeagueRankingItem[] rankings = new ColosseumLeagueRankingItem[0];
		stageRankingPanel.AllBuild (rankings, ColosseumQuestData.RANKING_TYPE.LATEST);
		isActionTab = true;
	}
	void ActionTab(GameObject go)
	{
		// Ignores taps while a tab switch is pending or before SetCommonUI has created the panel.
		if(false == isActionTab)
		{
			return;
		}	
		
		if(null == stageRankingPanel)
		{
			return;
		}
		
		isActionTab = false;
		
		int friendFlag = 1;
		// A tab object named "world" selects the current ranking; any other name selects the
		// previous one.
		switch (go.name) {
		case "world":
			friendFlag = 1;
			break;
		case "other":
		default:
			friendFlag = 0;
			break;
		}
		
		SetTab(friendFlag);
	}
	
	public override void ShowGUI ()
	{
		Debug.Log("ranking show gui");
		
		// Name 0 is the current league and name 1 the previous one; each goes to two labels.
		LabelRankCurrent1.text = masterDataManager.Instance.colosseumQuestData.leagueRankingNames[0];
		LabelRankCurrent2.text = masterDataManager.Instance.colosseumQuestData.leagueRankingNames[0];
		LabelRankLatest1.text = masterDataManager.Instance.colosseumQuestData.leagueRankingNames[1];
		LabelRankLatest2.text = masterDataManager.Instance.colosseumQuestData.leagueRankingNames[1];

		base.ShowGUI();
		// Must run before ShowPopUpView, because that method does nothing while stageRankingPanel
		// is null.
		SetCommonUI();
		
		ShowPopUpView(true);
	}
	
	private void DeleteiTween(GameObject go)
	{
		iTween prevTween = go.GetComponent<iTween>();
		if (null != prevTween)
		{
			// 前に着けられたtweenは削除しておく
			GameObject.Destroy(prevTween);
		}
	}
	
	/// <summary>
	/// Hides the list, drops any running scale tween, selects startTab and scales from 0.01 to 1.
	/// With anim false, the near-zero time applies the final scale almost at once, but FinishShow
	/// still fires.
	/// </summary>
	public void ShowPopUpView(bool anim)
	{
		
		Hashtable table = new Hashtable();
	
		if (stageRankingPanel != null )
		{
			stageRankingPanel.gameObject.SetActive(false);
			DeleteiTween(gameObject);
			gameObject.SetActive(true);
			SetTab(startTab);
			
			// Only x and y are tweened, so z keeps the value 1.
			gameObject.transform.localScale = mockDialogOffset;
			
			table.Add("x", 1);
			table.Add("y", 1);
			
			if(anim == false)
			{
				table.Add("time", 0.0001f);
				table.Add("easeType", "linear");
				table.Add("delay", 0.0f);
			}
			else
			{
				table.Add("time", 0.30f);
				table.Add("easeType", "spring");
				table.Add("delay", 0.2f);
			}

			table.Add("oncompletetarget", gameObject);
			table.Add("oncomplete", "FinishShow");
			table.Add("islocal", true);

			iTween.ScaleTo(gameObject, table);
		}
	}
	
	/// <summary>
	/// If the parent has no EndlessDialog, only the list is hidden and the dialog stays open.
	/// </summary>
	public void CloseView()
	{
		stageRankingPanel.gameObject.SetActive(false);
		
		EndlessDialog ed = transform.parent.gameObject.GetComponent<EndlessDialog>();
		Debug.Log("EndlessDialog = "+ed+", Name = "+transform.parent.gameObject.name);
		if(ed != null)
		{
			ed.ClosePanel(true);
		}	
	}
	
	/// <summary>
	/// Runs the reverse of ShowPopUpView, shrinking back to 0.01 in 0.16 s, and then calls
	/// FinishHide by name.
	/// </summary>
	public void HideFriendGUI()
	{
		Hashtable table = new Hashtable();
		if (stageRankingPanel != null)
		{
			stageRankingPanel.gameObject.SetActive(false);
			DeleteiTween(gameObject);
					
			table.Add("x", mockDialogOffset.x);
			table.Add("y", mockDialogOffset.y);
			table.Add("time", 0.16f);
			table.Add("easeType", "easeInSine");
					
			table.Add("oncompletetarget", gameObject);
			table.Add("oncomplete", "FinishHide");
			table.Add("islocal", true);
				
			iTween.ScaleTo(gameObject, table);
		}
	}

	public void FinishShow()
	{
		GUIScreenStageCommon.isInTransition = false;
		
		gotoPage = false;
		// The list becomes visible only after the scale tween completes, so it never shows while
		// the dialog is still growing.
		stageRankingPanel.gameObject.SetActive(true);
	}
	
	public void FinishHide()
	{
		// Unity defers Destroy until the end of the frame, so the following lines can still reach
		// transform.parent.
		Destroy(gameObject);
		transform.parent.gameObject.SetActive(false);
		GUIManager.HideCommonDialog(true);
	}	


	
	/// <summary>
	/// Clears the static instance, then calls Util.ex2dGoClear on every serialized object that is
	/// still assigned.
	/// </summary>
	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		
		if(tripleTab != null) {
			Util.ex2dGoClear(tripleTab.gameObject);
		}
		if(LabelKaisou != null) {
			Util.ex2dGoClear(LabelKaisou.gameObject);
		}
		if(LabelLevel != null) {
			Util.ex2dGoClear(LabelLevel.gameObject);
		}
		if(LabelName != null) {
			Util.ex2dGoClear(LabelName.gameObject);
		}
		if(LabelRank != null) {
			Util.ex2dGoClear(LabelRank.gameObject);
		}
		if(monstericon != null) {
			Util.ex2dGoClear(monstericon.gameObject);
		}
		if(sp_rankicon != null) 
		{
			Util.ex2dGoClear(sp_rankicon.gameObject);
		}
		if(gsfRank != null)
		{
			Util.ex2dGoClear(gsfRank.gameObject);
		}
		if(go_rank != null)
		{
			Util.ex2dGoClear(go_rank.gameObject);
		}
		if(sp_window != null)
		{
			Util.ex2dGoClear(sp_window.gameObject);
		}
		if(go_floor != null)
		{
			Util.ex2dGoClear(go_floor.gameObject);
		}
		if(sp_window_bl != null)
		{
			Util.ex2dGoClear(sp_window_bl.gameObject);
		}
		if(_TopBorder != null)
		{
			Util.ex2dGoClear(_TopBorder.gameObject);
		}
		if(_BottomBorder != null)
		{
			Util.ex2dGoClear(_BottomBorder.gameObject);
		}
		if(LabelRankCurrent1 != null) {
			Util.ex2dGoClear(LabelRankCurrent1.gameObject);
		}
		if(LabelRankCurrent2 != null) {
			Util.ex2dGoClear(LabelRankCurrent2.gameObject);
		}
		if(LabelRankLatest1 != null) {
			Util.ex2dGoClear(LabelRankLatest1.gameObject);
		}
		if(LabelRankLatest2 != null) {
			Util.ex2dGoClear(LabelRankLatest2.gameObject);
		}
	}
}
