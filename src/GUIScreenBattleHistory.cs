/*
 * Shows PvP battle history with an "auto" tab and a "search" tab. On each show, SetCommonUI loads
 * the two tab part sets and the list panel once, and ShowGUI finds the panel and shows the return
 * button. ActionTab switches the data list and row parts to the touched tab, raises that tab and
 * rebuilds the panel. The panel and the data list are static, so they are shared between instances
 * of this screen.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUIScreenBattleHistory : GUIScreenMultiView
{
	public static GUIScreenBattleHistory instance = null;

	[SerializeField]
	static GUISelectPanelBattleHistory historySelectPanel;

	/// <summary>
	/// Index 0 holds the auto parts and index 1 the search parts. ActionTab depends on the Add
	/// order in SetCommonUI.
	/// </summary>
	private List<GameObject> partTabs = new List<GameObject>();
	[SerializeField]
	GUITripleTab doubeTab = null;
	[SerializeField]
	GameObject goSelectTab = null;

	/// <summary>
	/// History list shown now, taken from PVPManager's auto or search list.
	/// </summary>
	static List<ColosseumData> colosseumList;

	private GameObject goUPClip = null;
	private DrawClip csUPClip = null;
	private int sortId = 0;
	static Dictionary<string, int> agh;

	//=========================================================================================
	protected override void Awake()
	{
		// The static instance is set before base.Awake. The clip object is loaded as a child of
		// this screen.
		instance = this;
		base.Awake();
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
  	}
	
	//=========================================================================================
	protected override void Start()
	{
		base.Start();
	}
	
	//=========================================================================================
	protected override void Update()
	{
		base.Update();
	}

	//=========================================================================================
	void ActionTab(GameObject go) {
		goSelectTab = go;
		Debug.Log ("go.name:" + go.name);
		switch(go.name) {
			case "auto":
				colosseumList = PVPManager.autoHistoryColosseumList;
				SetParts(partTabs[0]);
				break;
			case "search":
			default:
				colosseumList = PVPManager.searchHistoryColosseumList;
				SetParts(partTabs[1]);
				break;
		}

		// doubletab
		SetTabZ(doubeTab, go.name);

		Debug.Log("AllBuild:" + colosseumList.Count);
		historySelectPanel.initLocation = true;
		historySelectPanel.AllBuild(colosseumList);
	}

	//=========================================================================================
	void SetTabZ(GUITripleTab tripleTab, string active) {
		foreach(GameObject go in tripleTab.TabList) {
			if (active == go.name) {
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -2f);
			}else {
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0f);				
			}
		}
	}

	//=========================================================================================
	private void SetCommonUI()
	{
		// SetCommonUI runs on every ShowGUI, but the parts and view slot 0 are only loaded on the
		// first show.
		if(GUIManager.IsLoadedGUI("UIBattleHistory"))
		{
			// The list is reset to the auto history on every show, even when the parts are already
			// loaded.
			colosseumList = PVPManager.autoHistoryColosseumList;
			if(partTabs.Count > 0) return;

			partTabs.Add(GUIManager.LoadCommonGUI("BattleHistory/HistoryAutoParts", this.gameObject));
			partTabs.Add(GUIManager.LoadCommonGUI("BattleHistory/HistorySearchParts", this.gameObject));

			GameObject matchingHistory = GUIManager.LoadCommonGUI("BattleHistory/SelectListPanel", this.gameObject);
			matchingHistory.GetComponent<GUISelectPanelBattleHistory>().SetParentListView(this.gameObject);
			matchingHistory.GetComponent<GUISelectPanelBattleHistory>().PanelMode = (int)GUISelectPanel.eMode.USER;
			matchingHistory.GetComponent<GUISelectPanelBattleHistory>().upBtnOfs = 30f;
			Debug.Log("multilistViewObject:" + multilistViewObject.Count);
			// The loaded panel replaces view slot 0, so the list must already have at least one
			// slot.
			multilistViewObject[0] = matchingHistory;
		}
	}

	//=========================================================================================
	private void SetParts(GameObject parts)
	{
		foreach(Transform child in parts.transform)
		{
			if(child.gameObject.name == "HistoryList")
			{
				multilistViewObject[0].GetComponent<GUISelectPanelBattleHistory>()
					.selectParts = child.gameObject;
			}
		}
	}
	
	//=========================================================================================
	public override void ShowGUI()
	{
		// Clips the top edge at 237 plus the device's extra vertical space.
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 237.0f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);

		SetCommonUI();
		
		if(multilistViewObject != null)
		{
			// The last view whose name ends in "Panel" becomes historySelectPanel.
			foreach(GameObject view in multilistViewObject)
			{
				if(view.name.EndsWith("Panel"))
				{
					historySelectPanel = view.GetComponent<GUISelectPanelBattleHistory>();
				}
			}
		}
		GUIFaceIndicator.ShowReturnButton();

		base.ShowGUI();
	}

	//=========================================================================================
	public static void ListPartsAutoSelected(ColosseumData colosseumData) {
		Debug.Log ("ListPartsAutoSelected");
		GUIMain.ReqScreen ("UIPvPInformation", true);
	}

	//=========================================================================================
	public static void ListPartsSearchSelected(ColosseumData colosseumData) {
		Debug.Log ("ListPartsAutoSelected");
		GUIMain.ReqScreen ("UIPvPInformation", true);
	}
	
}
