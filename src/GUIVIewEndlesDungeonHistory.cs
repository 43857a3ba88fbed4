/*
 * Shows a popup listing endless-dungeon history records, with the player's best arrival floor and
 * clear time, all read from masterDataManager's worldQuestData. ShowGUI loads the list panel and
 * its row template through SetCommonUI, then ShowPopUpView fills the list and scales the view up
 * with iTween; FinishShow then clears the stage transition flag. HideFriendGUI scales the view
 * back down, and FinishHide destroys it and hides the common dialog. The static instance is set in
 * Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class GUIVIewEndlesDungeonHistory : GUICommonMultiView {

	public GameStringsFont NoChallengeLabel;

	GameObject panel = null;
	GameObject noworldrank = null;
	GameObject nofriendrank = null;

	public static bool gotoPage = false;
	public static GUIVIewEndlesDungeonHistory	instance;
	public static int 							startTab = 1;

	GUISelectPanelEndlesDungeonHistory m_hist_panel;

	int							tabId = 1;
	GameObject panelbg;

	float offsetZ = -150.0f;
	/// <summary>
	/// A near-zero scale used as the collapsed size: the show tween starts from it and the hide
	/// tween ends at it, while z stays 1.
	/// </summary>
	Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1.0f);

	[SerializeField] private GameObject		_TopBorder;
	[SerializeField] private GameObject		_BottomBorder;

	/// <summary>
	/// Aligns a DrawClip with one edge of the border's box collider. For CLIP_UP the sign is -1, so
	/// a border centred at y 100 with extents.y 10 gives a target of 90; any other state gives 110.
	/// The method returns without doing anything if the collider, prefab or component is missing.
	/// </summary>
	void SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize)
	{
		// 上下に引くクリップを生成
		GameObject DrawClipObject = null;
		
		BoxCollider Collider = BorderObject.collider as BoxCollider;
		if (Collider == null) {
			return;
		}
		
		DrawClipObject = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		if (DrawClipObject == null) {
			return;
		}
		
		DrawClip Clip = DrawClipObject.GetComponent<DrawClip>();
		if (Clip == null) {
			return;
		}
		
		// 符号を求める
		float WorldSign = state == DrawClip.STATE.CLIP_UP ? -1f : 1f;
		
		// 揃える先のY座標
		float TargetY = BorderObject.transform.position.y + (Collider.extents.y * WorldSign);
		Clip.SetUpUDRLParam(state, TargetY, zoffset, zsize);
	}
	
	void Awake() {
		// The static instance is set before base.Awake runs.
		instance = this;
		base.Awake();
		offsetZ = -400.0f;
	}
	void SetCommonUI() {
		GameObject groupPanel = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/Dialog/History/Parts" , this.gameObject);
		GameObject panel = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/Dialog/History/SelectListPanel" , this.gameObject);
		m_hist_panel = panel.GetComponent<GUISelectPanelEndlesDungeonHistory>();
		m_hist_panel.SetParentListView2(this.gameObject);

		m_hist_panel.TopBorder = _TopBorder;
		m_hist_panel.BottomBorder = _BottomBorder;
	
		Util.SetLocalZ(m_hist_panel.transform, -1.0f);
		// Each child named "PanelParts" becomes the row template, so the last match wins; if there
		// is no match, selectParts stays as it was.
		foreach(Transform child_parts in groupPanel.transform){
			if(child_parts.gameObject.name == "PanelParts"){
	    		panel.GetComponent<GUISelectPanelEndlesDungeonHistory>().selectParts = child_parts.gameObject;
			}
		}
		multilistViewObject[0] = panel;

		panelbg = transform.FindChild("Highest/LabelRank").gameObject;
		string rankText = masterDataManager.Instance.worldQuestData.historyMyBest.ArrivalFloor.ToString();

		// A negative ArrivalFloor means there is no best record, so B1 is shown instead of B0;
		// Select uses the same check.
		if(masterDataManager.Instance.worldQuestData.historyMyBest.ArrivalFloor < 0){
			transform.FindChild("Highest/Button/B0CancelButton").gameObject.SetActive(false);
			transform.FindChild("Highest/Button/B1CancelButton").gameObject.SetActive(true);
		}else{
			transform.FindChild("Highest/Button/B0CancelButton").gameObject.SetActive(true);
			transform.FindChild("Highest/Button/B1CancelButton").gameObject.SetActive(false);
		}

		// With no history, the floor suffix object is hidden, the rank text is replaced with a
		// fixed label, and the list collider is disabled.
		if(masterDataManager.Instance.worldQuestData.historyListItems.Length <= 0){
			transform.FindChild("Highest/F").gameObject.SetActive(false);
			rankText = "未挑戦";
			NoChallengeLabel.text = "まだ記録はありません";
			m_hist_panel.activeCollider = false;
		}else{
			NoChallengeLabel.text = string.Empty;
		}

		panelbg.GetComponent<exSpriteFont>().text = rankText;
		transform.FindChild("Highest/Time").GetComponent<exSpriteFont>().text = masterDataManager.Instance.worldQuestData.historyMyBest.ClearTime;

		
		// The parts group is hidden once its PanelParts child has been handed to the panel as a
		// template.
		groupPanel.SetActive(false);
		
		// 境界線の生成
		SetDrawClip(_TopBorder, DrawClip.STATE.CLIP_UP  , -5.0f, 20.0f);
		SetDrawClip(_BottomBorder, DrawClip.STATE.CLIP_DW , -5.0f, 20.0f);
	}

	public override void ShowGUI() {
		base.ShowGUI();
		SetCommonUI();
		
		ShowPopUpView(true);
	}

	void DeleteiTween(GameObject go) {
		iTween check = go.GetComponent<iTween>();
		if(check != null){
			Destroy(check);
		}
	}
	
	public void ShowPopUpView(bool anim) {
		Hashtable	args = new Hashtable();

		if(m_hist_panel != null){
			m_hist_panel.gameObject.SetActive(false);

			// Removes any running iTween so the new scale tween does not compete with an earlier
			// show or hide.
			DeleteiTween(gameObject);
			
			gameObject.SetActive(true);
			m_hist_panel.gameObject.SetActive(true);

			m_hist_panel.AllBuild(masterDataManager.Instance.worldQuestData.historyListItems);
			// An empty build also disables the list's collider.
			if(m_hist_panel.partsCount <= 0){
				m_hist_panel.activeCollider = false;
			}

			// The view starts collapsed and tweens to scale 1. The non-animated path still tweens
			// for 0.0001 s so that oncomplete still calls FinishShow.
			gameObject.transform.localScale = mockDialogOffset;
			args.Add("x", 1);
			args.Add("y", 1);
			if(anim){
				args.Add("time", 0.3f);
				args.Add("easeType", "spring");
				args.Add("delay", 0.2f);
			} else {
				args.Add("time", 0.0001f);
				args.Add("easeType", "linear");
				args.Add("delay", 0.0f);
			}
			args.Add("oncompletetarget", gameObject);
			args.Add("oncomplete", "FinishShow");
			args.Add("islocal", true);		
			iTween.ScaleTo(gameObject, args);
		}
	}
	
	public void CloseView() {
		EndlessDialog dialog = transform.parent.gameObject.GetComponent<EndlessDialog>();
		Debug.Log ("EndlessDialog = " + dialog + ", Name = " + transform.parent.gameObject.name);
		if(dialog != null){
			dialog.ClosePanel(true);
		}
	}
		
	
	public void AddRecords(){
	}
	public void HideFriendGUI() {
		Hashtable	args = new Hashtable();
		
		if(m_hist_panel != null){
			// The list is hidden before the view shrinks; FinishShow is what turns it back on
			// after the next show.
			m_hist_panel.gameObject.SetActive(false);
			DeleteiTween(gameObject);

			args.Add("x", mockDialogOffset.x);
			args.Add("y", mockDialogOffset.y);
			args.Add("time", 0.16f);
			args.Add("easeType", "easeInSine");
			args.Add("oncompletetarget", gameObject);
			args.Add("oncomplete", "FinishHide");
			args.Add("islocal", true);		
			iTween.ScaleTo(gameObject, args);
		}
	}
	
	public void FinishShow() {
		GUIScreenStageCommon.isInTransition = false;
		gotoPage = false;
		m_hist_panel.gameObject.SetActive(true);
	}
	
	public void FinishHide() {
		// Destroy only takes effect at the end of the frame, so the next lines can still use this
		// transform and its parent.
		Destroy(this.gameObject);
		transform.parent.gameObject.SetActive(false);
		GUIManager.HideCommonDialog(true);
	}
	
	void OnDestroy() {
		base.OnDestroy();
		instance = null;
	}
	
	public void Select() {

		if(masterDataManager.Instance.worldQuestData.historyMyBest.ArrivalFloor < 0){
			return;
		}

		// Opens the team-view dialog, finds it by object name and passes the best record to it; if
		// the component is not found, the dialog opens without data.
		GUIMain.ShowCommonDialog(null, "EndlesDungeonTeamViewDialog", true);
		GUIDialogEndlesDungeonTeamView DialogEndless = GameObject.Find("EndlesDungeonTeamViewDialog").GetComponent<GUIDialogEndlesDungeonTeamView>();
		if(DialogEndless != null){
			DialogEndless.HistoryData = masterDataManager.Instance.worldQuestData.historyMyBest;
		}
	}
}
