/*
 * Shows a stage confirmation made of a dungeon panel, a party panel and a go-to-dungeon button.
 * ShowGUI loads all three hidden, and the button's touch starts the dungeon. Callers feed the
 * stage with setStageData and the party with setMonsterParty, which need ShowGUI to have run
 * first. ShowConfirm slides both panels in from x = 1000, and the party panel's finished tween
 * reveals the button and clears the stage screen's transition flag. HideConfirm slides them back
 * out and FinishHide deactivates everything; the showConfirm flag keeps each direction from
 * starting twice.
 */
using UnityEngine;
using System.Collections;

public class GUIViewStageConfirm : GUICommon
{
	public static GUIViewStageConfirm instance;

	public MonsterParty monsterData;

	private GameObject dungeonPanel;
	private GameObject partyPanel;
	private GameObject gotoDungeonButton;

	private bool showConfirm;

	protected override void Awake()
	{
		// カードパーティタッチイベントをクリア
		MonsterManager.monsterIconTouchEnded = null;

		instance = this;
		base.Awake();
	}

	void SetCommonUI()
	{
		dungeonPanel = GUIManager.LoadCommonGUI("Stage/Confirm/DungeonConfirm", this.gameObject);
		partyPanel = GUIManager.LoadCommonGUI("Party/MonsterSelectLRPartyPanel", this.gameObject);
		gotoDungeonButton = GUIManager.LoadCommonGUI("Stage/Confirm/GotoDungeonButton", this.gameObject);
		dungeonPanel.SetActive(false);
		partyPanel.SetActive(false);
		gotoDungeonButton.SetActive(false);

		GUICollider gotobutton = gotoDungeonButton.GetComponent<GUICollider>();
		gotobutton.onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag)
		{
			GUIScreenStageCommon.GotoDungeon();
		};

		showConfirm = false;
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	public void setStageData(UserDungeonData sdata)
	{
		// ダンジョン
		GameObject dparts = dungeonPanel.transform.GetChild(0).gameObject;
		GUIPanelStageConfirmDungeon pdun = dparts.GetComponent<GUIPanelStageConfirmDungeon>();
		pdun.stageData = sdata;
	}

	public void setMonsterParty(int id)
	{
		// カード
		GUIListPartsMonsterParty pmon = partyPanel.GetComponent<GUIListPartsMonsterParty>();
		// The party panel sits at y = -100, z = -5, and its monster icons are shown without touch
		// handling.
		partyPanel.transform.localPosition = new Vector3(0.0f, -100.0f, -5.0f);
		pmon.partyNum = id;
		pmon.monsterIconsEnabled = false;
		pmon.ShowGUI();
	}

	public void ShowConfirm()
	{
		if(!showConfirm) 
		{
			showConfirm = true;
			dungeonPanel.SetActive(true);
			partyPanel.SetActive(true);
			// Both panels jump to x = 1000 at z = -15 before tweening back to x = 0.
			dungeonPanel.transform.position = new Vector3(1000.0f, dungeonPanel.transform.position.y, -15.0f);
			partyPanel.transform.position = new Vector3(1000.0f, partyPanel.transform.position.y, -15.0f);
			Hashtable hash = new Hashtable();
			hash.Add("x", 0);
			hash.Add("time", 1.0f);
			hash.Add("delay", 0.3f);
			iTween.MoveTo(dungeonPanel, hash);
			Hashtable hash2 = new Hashtable();
			hash2.Add("x", 0);
			// The party panel takes 0.4 s against the dungeon's 1.0 s, so FinishShow runs at about
			// 0.7 s while the dungeon panel is still moving until 1.3 s.
			hash2.Add("time", 0.4f);
			hash2.Add("delay", 0.3f);
			hash2.Add("oncompletetarget", this.gameObject);
			hash2.Add("oncomplete", "FinishShow");
			iTween.MoveTo(partyPanel, hash2);
		}
	}
	public void FinishShow()
	{
		gotoDungeonButton.SetActive(true);
		// The button appears only once the party panel has arrived.
		GUIScreenStageCommon.isInTransition = false;
	}
	public void FinishHide()
	{
		dungeonPanel.SetActive(false);
		partyPanel.SetActive(false);
		gotoDungeonButton.SetActive(false);
	}

	public void HideConfirm()
	{
		if(showConfirm) 
		{
			showConfirm = false;
			Hashtable hash = new Hashtable();
			hash.Add("x", 1000);
			hash.Add("time", 1.0f);
			hash.Add("delay", 0.1f);
			iTween.MoveTo(dungeonPanel, hash);
			Hashtable hash2 = new Hashtable();
			// Both tweens last 1.0 s after a 0.1 s delay, so FinishHide fires as both panels reach
			// x = 1000.
			hash2.Add("x", 1000);
			hash2.Add("time", 1.0f);
			hash2.Add("delay", 0.1f);
			hash2.Add("oncompletetarget", this.gameObject);
			hash2.Add("oncomplete", "FinishHide");
			iTween.MoveTo(partyPanel, hash2);
		}
	}

	void OnDestroy()
	{
		base.OnDestroy();

		instance = null;
	}
	
}
