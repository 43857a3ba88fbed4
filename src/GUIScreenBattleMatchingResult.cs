/*
 * Lists PvP matching candidates from PVPManager.ColosseumShakeList. When the screen is loaded,
 * ShowGUI loads the row parts and list panel and puts the panel in view slot 0. It then builds
 * every view named "...Panel" from the list and shows the return button. Touching a row opens the
 * party screen. The research action sends an API request that reports back through callbacks found
 * by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenBattleMatchingResult : GUIScreenMultiView
{
	public static GUIScreenBattleMatchingResult instance = null;

	[SerializeField]
	static GUISelectPanelBattleMatchingResult battleMatchingResultSelectPanel;

	[SerializeField]
	GameObject goSelectTab = null;

	private GameObject goUPClip = null;
	private DrawClip csUPClip = null;
	private int sortId = 0;


	//=========================================================================================
	static List<ColosseumData> colosseumList = PVPManager.ColosseumShakeList;



	//=========================================================================================
	protected override void Awake()
	{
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
	private void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIBattleMatchingResult"))
		{
			// Both the parts and the panel are loaded as children of this screen. The panel fills
			// view slot 0, so the list must already have that slot.
			GameObject parts = GUIManager.LoadCommonGUI("BattleMatchingResult/Parts", this.gameObject);

			GameObject battleMatchingResult = GUIManager.LoadCommonGUI("BattleMatchingResult/SelectListPanel", this.gameObject);
			battleMatchingResult.GetComponent<GUISelectPanelBattleMatchingResult>().SetParentListView(this.gameObject);
			battleMatchingResult.GetComponent<GUISelectPanelBattleMatchingResult>().PanelMode = (int)GUISelectPanel.eMode.USER;
			battleMatchingResult.GetComponent<GUISelectPanelBattleMatchingResult>().upBtnOfs = 30f;
			multilistViewObject[0] = battleMatchingResult;
			// The direct child named "BattleMatchingResult" becomes the panel's row template.
			foreach(Transform child in parts.transform)
			{
				if(child.gameObject.name == "BattleMatchingResult")
				{
					multilistViewObject[0].GetComponent<GUISelectPanelBattleMatchingResult>()
						.selectParts = child.gameObject;
				}
			}
		}
	}
	
	//=========================================================================================
	public override void ShowGUI()
	{
		// Clips the top edge at 221 plus the device's extra vertical space.
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 221.0f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);

		SetCommonUI();
		
		if(multilistViewObject != null)
		{
			foreach(GameObject view in multilistViewObject)
			{
				if(view.name.EndsWith("Panel"))
				{
					battleMatchingResultSelectPanel = view.GetComponent<GUISelectPanelBattleMatchingResult>();
					// Views named "...Panel" without the result panel component are skipped.
					// initLocation is set before each AllBuild.
					if(battleMatchingResultSelectPanel != null){
						battleMatchingResultSelectPanel.initLocation = true;
						battleMatchingResultSelectPanel.AllBuild(colosseumList);
					}
				}
			}
		}
		GUIFaceIndicator.ShowReturnButton();

		base.ShowGUI();
	}
	
	//=========================================================================================
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	//=========================================================================================
	private void SendMessage(GUICollider col)
	{
		Debug.Log("SendMessage");
	}

	//=========================================================================================
	public static void ListPartsEnemy(ColosseumData colosseumData) {
		Debug.Log ("ListPartsEnemy:" + colosseumData.battlePoint);
		GUIMain.ReqScreen ("UIBattleMatchingParty", true);
	}
	
	//=========================================================================================
	private void researchBtn (){
		requestPvpResearchByAuto ();
	}
	/// <summary>
	/// Sends API call 1 with an empty parameter object. Results come back through methods named by
	/// string, so renaming pvpResearchByAutoSuccess or pvpResearchByAutoError breaks the callbacks.
	/// </summary>
	private void requestPvpResearchByAuto (){
		APIAccessParameter cppData = new APIAccessParameter();
		APIAgent.Instance.Access(1, this, "pvpResearchByAutoSuccess", "pvpResearchByAutoError", cppData, false, false);
	}

	private void pvpResearchByAutoSuccess(){
		print ("call pvpResearchByAutoSuccess");
	}
	
	private void pvpResearchByAutoError(){
		print ("call pvpResearchByAutoError");
	}
}
