/*
 * Runs the endless-dungeon ranking popup. ShowGUI loads the parts and the list panel, clips the
 * list between two border objects, then calls ShowPopUpView. ShowPopUpView fills the list and the
 * player's own row for the start tab, then grows the popup from a tiny scale with iTween. iTween
 * calls FinishShow and FinishHide back by name once the scale animation ends. The static instance,
 * gotoPage and startTab fields are shared with code outside this class.
 */
using UnityEngine;
using System.Collections;

public class GUIVIewEndlesDungeonRanking : GUICommonMultiView
{
	/// <summary>
	/// Cleared in FinishShow once the show animation completes; nothing in this class sets it.
	/// </summary>
	public static bool	gotoPage = false;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it tracks only the most recently woken view.
	/// </summary>
	public static GUIVIewEndlesDungeonRanking instance;
	private GUISelectPanelEndlesDungeonRanking stageRankingPanel;

	[SerializeField]
	GUITripleTab tripleTab;

	[SerializeField] GameStringsFont LabelKaisou;
	[SerializeField] GameStringsFont LabelLevel;
	[SerializeField] GameStringsFont LabelName;
	[SerializeField] GameStringsFont LabelRank;
	[SerializeField] exSprite monstericon;
	[SerializeField] exSprite sp_rankicon;
	[SerializeField] GameStringsFont gsfRank;
	[SerializeField] GameObject go_rank;

	[SerializeField] exSprite sp_window;
	[SerializeField] GameObject go_floor;
	[SerializeField] GameObject sp_window_bl;

	[SerializeField] GameObject _TopBorder;
	[SerializeField] GameObject _BottomBorder;

	/// <summary>
	/// 1 selects the world lists and 0 the friend lists; SetMyInfo reads the player record that
	/// matches this value.
	/// </summary>
	private int tabId = 1;

	private float offsetZ = -150;

	/// <summary>
	/// Collapsed local scale: the popup starts at 0.01 and tweens to 1, and hiding shrinks it back
	/// to 0.01, with z left at 1.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1f); 

	/// <summary>
	/// Tab that ShowPopUpView opens with.
	/// </summary>
	public static int startTab = 1;

	/// <summary>
	/// Adds a DrawClip under this object at one edge of the border's BoxCollider. It returns
	/// silently if the border has no BoxCollider or if the prefab or component fails to load.
	/// </summary>
	private void SetDrawClip(GameObject BorderObject,DrawClip.STATE state,float zoffset,float zsize)
	{
		GameObject dwClip = null;
		BoxCollider col = BorderObject.collider as BoxCollider;
		if(col == null) return;

		dwClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",this.gameObject);
		if(dwClip == null) return;

		DrawClip targetDrawClip = dwClip.GetComponent<DrawClip>();
		if(targetDrawClip == null) return;

		// Example: a border at y=100 with extents.y=10 gives 90 for CLIP_UP and 110 for CLIP_DW.
		float dir = (state == DrawClip.STATE.CLIP_UP ? -1.0f : 1.0f);
		// CLIP_UP takes the lower edge of the border's collider and every other state takes the
		// upper edge, so the visible list lies between the two borders.
		float setY = BorderObject.transform.position.y + (col.extents.y * dir);
		targetDrawClip.SetUpUDRLParam(state,setY,zoffset,zsize);
	}

	// Use this for initialization
	void Awake()
	{
		instance = this;
		base.Awake();

		offsetZ = -400;
	}

	/// <summary>
	/// The panel's PanelParts child goes to the list panel as selectParts, the panel fills slot 0
	/// of multilistViewObject, and the parts container is then hidden. ShowGUI calls this on every
	/// show, so each call loads fresh copies.
	/// </summary>
	private void SetCommonUI()
	{
		GameObject bases = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/Dialog/Ranking/Parts", this.gameObject);

		GameObject prefab = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/Dialog/Ranking/SelectListPanel", this.gameObject);
		prefab.name = "rankingSelectListPanel";
		stageRankingPanel = prefab.GetComponent<GUISelectPanelEndlesDungeonRanking>();
		stageRankingPanel.SetParentListView2(this.gameObject);

		stageRankingPanel.TopBorder = _TopBorder;
		stageRankingPanel.BottomBorder = _BottomBorder;
		Util.SetLocalZ(stageRankingPanel.transform, -1f);

		// If no child is named PanelParts, selectParts stays unset; if several are, the last one
		// wins.
		foreach(Transform child in bases.transform)
		{
			if(child.gameObject.name == "PanelParts")
			{
				prefab.GetComponent<GUISelectPanelEndlesDungeonRanking>().selectParts = child.gameObject;
			}
		}

		multilistViewObject[0] = prefab;
		bases.SetActive(false);

		SetDrawClip(_TopBorder,DrawClip.STATE.CLIP_UP,  -5f, 20f);
		SetDrawClip(_BottomBorder,DrawClip.STATE.CLIP_DW,  -5f, 20f);
	}

	private void SetMyInfo()
	{
		DungeonEndlessRankingListItem data;
		if(tabId == 1)
			data = masterDataManager.Instance.worldQuestData.playerEndlessRankForAll;
		else
			data = masterDataManager.Instance.worldQuestData.playerEndlessRrankForFriend;
		MonsterManager.SetMonsterIconTexture(monstericon.renderer.material, data.LeaderMonsterId);

		LabelRank.gameObject.SetActive(false);
		sp_window.gameObject.SetActive(true);
		sp_window_bl.SetActive(false);
		sp_rankicon.gameObject.SetActive(true);

		// This branches on the overall endlessDungeonRank, not on the tab record's Rank. Here the
		// placeholder text is replaced by the score whenever endlessDungeonMaxFloor is zero or
		// more.
		if (masterDataManager.Instance.worldQuestData.endlessDungeonRank <= 0)
		{
			LabelKaisou.text = "未挑戦";
			LabelRank.text = "圏外";
			go_floor.SetActive(false);
			sp_rankicon.gameObject.SetActive(false);
			if (masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor >= 0)
			{
				LabelKaisou.text = data.Score.ToString();
			}
		}
		else
		{	
			// A rank of 10000 or more gets the same label text as an unranked player.
			if (data.Rank >= 10000)
			{
				LabelRank.text = "圏外";
				go_floor.SetActive(false);
				sp_rankicon.gameObject.SetActive(false);
			}
			else
			{
				LabelRank.text = data.Rank.ToString();
				go_floor.SetActive(true);
			}

			LabelKaisou.text = data.Score.ToString();
		}
		LabelLevel.text = data.Level.ToString();
		LabelName.text = data.UserName;
		Debug.Log("LabelName.text : " + LabelName.text);

		if(sp_rankicon != null)
		{
			Debug.Log(" sp_rankicon != null ");
			string iconName = string.Empty;
			// This default applies to every rank other than 1 to 3, although the default case
			// hides sp_window.
			string windowImage = "GameRanking01_quest_ranking_panel_no4";
			// Ranks 1 to 3 get a medal icon and matching window art with the floor hidden. Any
			// other rank shows the numeric label on the alternate window. For example, rank 57
			// shows the floor, while rank 0 or 12000 leaves it hidden.
			switch (data.Rank)
			{
				case 1:
					iconName = "GameRanking01_quest_rank_1";
					windowImage = "GameRanking01_quest_ranking_panel_no1";
					go_floor.SetActive(false);
				break;
				
				case 2:
					iconName = "GameRanking01_quest_rank_2";
					windowImage = "GameRanking01_quest_ranking_panel_no2";
					go_floor.SetActive(false);
				break;
				
				case 3:
					iconName = "GameRanking01_quest_rank_3";
					windowImage = "GameRanking01_quest_ranking_panel_no3";
					go_floor.SetActive(false);
				break;
				default:
					LabelRank.gameObject.SetActive(true);
					sp_window.gameObject.SetActive(false);
					sp_window_bl.SetActive(true);
					sp_rankicon.gameObject.SetActive(false);
					if (data.Rank > 0 && data.Rank < 10000)
					{
						go_floor.SetActive(true);
					}
				break;
			}

			// An empty iconName means the default case ran, so the rank object is moved forward to
			// local z -5 instead of changing the icon.
			if(iconName == string.Empty)
			{
				if(gsfRank != null)
				{
					Vector3 buf = go_rank.transform.localPosition;
					buf.z = -5;
					go_rank.transform.localPosition = buf;
				}
			}
			else
			{
				Ex2DUtil.ChangeSpriteExSprite(sp_rankicon,iconName);
			}

			if (sp_window != null)
			{
				Ex2DUtil.ChangeSpriteExSprite(sp_window, windowImage);
			}
		}
	}
	/// <summary>
	/// Also records the tab in GUIScreenStageCommon.startOpenRankingTab. A value other than 0 or 1
	/// rebuilds no list, but SetMyInfo still runs and reads the friend record.
	/// </summary>
	private void SetTab(int friendFlag)
	{
		tabId = friendFlag;
		GUIScreenStageCommon.startOpenRankingTab = tabId;
		switch(tabId)
		{
			case 1:
				stageRankingPanel.AllBuild(masterDataManager.Instance.worldQuestData.rankingEndlessListItemsForAll);
				break;
			case 0:
				stageRankingPanel.AllBuild(masterDataManager.Instance.worldQuestData.rankingEndlessListItemsForFriend);
				break;
		}

		SetMyInfo();
	}
	
	
	/// <summary>
	/// Ignored until SetCommonUI has created the panel. A button named "world" opens the world tab,
	/// and any other name opens the friend tab.
	/// </summary>
	private void ActionTab(GameObject go)
	{
		if (null == stageRankingPanel)
		{
			return;
		}

		int nextTabId = 1 ;
		switch (go.name)
		{
		case "world":
			nextTabId = 1;
			break;
		case "other":
		default:
			nextTabId = 0;
			break;
		}
		SetTab(nextTabId);
	}
	
	public override void ShowGUI()
	{
		Debug.Log ("ranking show gui");
		base.ShowGUI();

		SetCommonUI();

		ShowPopUpView(true);
	}
	
	private void DeleteiTween(GameObject go)
	{
		iTween tween = go.GetComponent<iTween>();
		if (null != tween)
		{
			Destroy(tween);
		}
	}
	
	/// <summary>
	/// The list stays hidden during the animation, and any running iTween is removed so tweens do
	/// not stack. With anim false the tween lasts 0.0001 s, so the popup appears almost at once.
	/// Nothing happens if the panel has not been created.
	/// </summary>
	public void ShowPopUpView(bool anim)
	{
		Hashtable args = new Hashtable();
		
		if (null != stageRankingPanel)
		{
			stageRankingPanel.gameObject.SetActive(false);
			DeleteiTween(this.gameObject);

			this.gameObject.SetActive(true);

			SetTab(startTab);

			this.gameObject.transform.localScale = mockDialogOffset;
			
			args.Add("x", 1);
			args.Add("y", 1);
			if (!anim)
			{
				args.Add("time", 0.0001f);
				args.Add("easeType", "linear");
				args.Add("delay", 0.0f);
			}
			else
			{
				args.Add("time", 0.3f);
				args.Add("easeType", "spring");
				args.Add("delay", 0.2f);
			}
			args.Add("oncompletetarget", this.gameObject);
			args.Add("oncomplete", "FinishShow");
			args.Add("islocal", true);
			iTween.ScaleTo(this.gameObject, args);
		}
	}

	/// <summary>
	/// Closes without animation through the parent's EndlessDialog; this expects the panel and a
	/// parent to exist.
	/// </summary>
	public void CloseView()
	{
		stageRankingPanel.gameObject.SetActive(false);
		EndlessDialog dialog = this.transform.parent.gameObject.GetComponent<EndlessDialog>();
		Debug.Log("EndlessDialog = " + dialog + ", Name = " + this.transform.parent.gameObject.name);
		if(dialog != null)
		{
			dialog.ClosePanel(true);
		}
	}
	
	/// <summary>
	/// Shrinks the popup to the collapsed scale in 0.16 s, then FinishHide runs.
	/// </summary>
	public void HideFriendGUI()
	{
		Hashtable args = new Hashtable();
		
		if (null != stageRankingPanel)
		{
			stageRankingPanel.gameObject.SetActive(false);
			DeleteiTween(this.gameObject);
			
			args.Add("x", this.mockDialogOffset.x);
			args.Add("y", this.mockDialogOffset.y);
			args.Add("time", 0.16f);
			args.Add("easeType", "easeInSine");
			args.Add("oncompletetarget", this.gameObject);
			args.Add("oncomplete", "FinishHide");
			args.Add("islocal", true);
			iTween.ScaleTo(this.gameObject, args);
		}
	}

	public void FinishShow()
	{
		GUIScreenStageCommon.isInTransition = false;
		gotoPage = false;
		stageRankingPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so the parent is still reachable on the
	/// following lines.
	/// </summary>
	public void FinishHide()
	{
		Destroy(this.gameObject);
		this.transform.parent.gameObject.SetActive(false);
		GUIManager.HideCommonDialog(true);
	}

	
	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
}
