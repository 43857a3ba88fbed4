/*
 * Drives the dungeon list on the stage screen. ShowGUI loads the shared parts and list panel
 * prefabs, records the panel's starting x and picks up its GUISelectPanelStageDungeon component.
 * ShowDungeon rebuilds the list from userStageData and slides the panel to x 0 with iTween.
 * HideDungeon slides it back to the recorded x. The iTween completion callbacks clear the stage
 * screen's transition flag after showing and deactivate the background after hiding.
 */
using UnityEngine;
using System.Collections;

// ステージ
public class GUIViewStageDungeon : GUICommonMultiView {
		
	public UserStageData userStageData;
	public GUIViewStageDungeon instance;

	private GUISelectPanelStageDungeon stageDungeonPanel;
	private bool showDungeon = false;
	private float panelOffsetX = 0f;

	private GameObject panelbg;
	
	public bool isBack = false;
	
	protected override void Awake() {
			instance = this;
			base.Awake();
	}
	
	private void SetCommonUI() {

			GameObject dungeonPartsObj = GUIManager.LoadCommonGUI("Stage/Dungeon/Parts", gameObject);
			GameObject listPanel = GUIManager.LoadCommonGUI("Stage/Dungeon/SelectListPanel", gameObject);
			listPanel.GetComponent<GUISelectPanelStageDungeon>().SetParentListView2(gameObject);

			// The prefab's own x is the position HideDungeon later moves the panel back to.
			panelOffsetX = listPanel.transform.localPosition.x;
			showDungeon = false;
			
			panelbg = transform.Find("panelbg").gameObject;
	
			float spaceOffset = GUIMain.VerticalSpaceSize;
			Transform topParts = panelbg.transform.Find("Top");
			// The top bar sits 320 units up plus the vertical space size, so a space size of 40
			// puts it at y 360.
			topParts.localPosition = new Vector3(0, 320 + spaceOffset,-50);
			foreach (Transform go in dungeonPartsObj.transform) {
					if (go.gameObject.name == "DungeonParts") {
							listPanel.GetComponent<GUISelectPanelStageDungeon>().selectParts = go.gameObject;
					}
			}

			// ShowGUI then scans multilistViewObject for a name ending in "Panel" to find the
			// panel component.
			multilistViewObject[0] = listPanel;
			
			panelbg.SetActive(false);
	}
	
	public override void ShowGUI() {
			base.ShowGUI();
			SetCommonUI();

			if (multilistViewObject != null) {
					foreach (GameObject panel in multilistViewObject) {
							if (panel.name.EndsWith("Panel")) {
									stageDungeonPanel = panel.GetComponent<GUISelectPanelStageDungeon>();
							}
					}
			}
	}
	
	public void HideDungeon() {
			Debug.Log("areaOffsetX:" + panelOffsetX);
			Hashtable move = new Hashtable();
			showDungeon = false;
			
			move.Add("x",  panelOffsetX);
			move.Add("time", 0.2f);
			move.Add("delay", 0.1f);
			move.Add("oncompletetarget", gameObject);
			// iTween invokes FinishHide on this object by name, so renaming that method silently
			// drops the callback.
			move.Add("oncomplete", "FinishHide");
			
			iTween.MoveTo(stageDungeonPanel.gameObject, move);
	}
	
	public void ShowDungeon() {
			Hashtable move = new Hashtable();
			
			// Nothing happens until ShowGUI has found the panel.
			if (this.stageDungeonPanel != null) {
					panelbg.SetActive(true);
					stageDungeonPanel.initLocation = true;
					stageDungeonPanel.AllBuild(userStageData.DungeonDataList);
		
					showDungeon = true;
		
					move.Add("x",  0);
					// When isBack is set, the slide takes 0.4 s after a 0.3 s delay instead of 0.2
					// s after 0.1 s.
					if( isBack )
					{

							move.Add("time", 0.4f);
							move.Add("delay", 0.3f);
					}
					else
					{
							move.Add("time", 0.2f);
							move.Add("delay", 0.1f);
					}
					move.Add("oncompletetarget", gameObject);
					move.Add("oncomplete", "FinishShow");
			
					iTween.MoveTo(stageDungeonPanel.gameObject, move);
			}
	}
	
	public override void HideGUI() {
			base.HideGUI();
	}

	
	public void FinishShow() {
			GUIScreenStageCommon.isInTransition = false;
	}
	
	public void FinishHide() {
		panelbg.SetActive(false);
	}
	
	void OnDestroy () {
			base.OnDestroy();
			instance = null;
	}
	
}
