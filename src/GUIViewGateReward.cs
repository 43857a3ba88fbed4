/*
 * Runs a reward popup. ShowGUI loads a reward list panel and its parts prefab, takes the child
 * "PanelParts" as the row template, enlarges the background sprite and places a copy of the parts
 * under panelbg. ShowRewardGUI builds the panel from a fixed four-entry reward array and scales
 * the view up from 0.01 to 1 with iTween. HideRewardGUI scales it back down, and FinishHide
 * deactivates the view and calls GUIViewGoldGate.CloseReward. ShowGUI must run first, because
 * gateRewardPanel and panelbg are set there.
 */
using UnityEngine;
using System.Collections;

public class GUIViewGateReward : GUICommonMultiView
{
	/// <summary>
	/// Holds four reward entries created in Awake, each with a flag, two texts and two numbers,
	/// which are passed as they are to AllBuild.
	/// </summary>
	DummyGateRewardData[] rewardData;
	[SerializeField] private exSpriteBorder exsbPanelbg;
	public static GUIViewGateReward instance;

	GUISelectPanelGateReward gateRewardPanel;
	GameObject panelbg;
	float offsetZ = -150f;
	/// <summary>
	/// Serves as the start scale of the pop-in and the end scale of the pop-out, so the view grows
	/// from 0.01 to 1 and back.
	/// </summary>
	Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1f);


	// Use this for initialization
	void Awake(){
		instance = this;
		base.Awake();

		rewardData = new DummyGateRewardData[4];
		rewardData[0] = new DummyGateRewardData(true,"Easyを初めてクリア",1,0,"初心者あらわる");
		rewardData[1] = new DummyGateRewardData(true,"Easyを5ステージクリア",1,0,"初心者あらわる");
		rewardData[2] = new DummyGateRewardData(false,"Easyを初めてクリア",1,0,"アップデートまだ？");
		rewardData[3] = new DummyGateRewardData(false,"Easyを10ステージクリア",1,0,"アップデートまだ？");
	}

	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	void SetCommonUI()
	{
		Debug.Log("Reward SetCommonUI");

		GameObject rewardParts = GUIManager.LoadCommonGUI("GoldGate/Reward/Parts",this.gameObject);

		GameObject rewardSelect = GUIManager.LoadCommonGUI("GoldGate/Reward/SelectListPanel",this.gameObject);

		gateRewardPanel = rewardSelect.GetComponent<GUISelectPanelGateReward>();
		gateRewardPanel.SetParentListView2(this.gameObject);

		// Only a direct child named "PanelParts" becomes the row template. With duplicate names
		// the last one wins, and with none selectParts stays unset.
		foreach(Transform child in rewardParts.transform){
			if(child.gameObject.name == "PanelParts"){
				gateRewardPanel.selectParts = child.gameObject;
			}
		}

		multilistViewObject[0] = rewardSelect;

		// Worked example: a VerticalSpaceSize of 40 adds 80 to the height. Each ShowGUI call adds
		// the amount again, because the height is never reset.
		exsbPanelbg.height += GUIMain.VerticalSpaceSize*2;

		panelbg = this.transform.FindChild("panelbg").gameObject;
		panelbg.transform.SetLocalX(0);

		panelbg.SetActive(false);

		// Clones the whole parts prefab and centers the clone under panelbg, while the original
		// stays a child of this object.
		GameObject partsCopy = Instantiate(rewardParts) as GameObject;
		partsCopy.transform.parent = panelbg.transform;
		partsCopy.transform.localPosition = Vector3.zero;
		rewardSelect.SetActive(false);
	}
	public override void ShowGUI()
	{
		Debug.Log("ranking show gui");
		base.ShowGUI();


		SetCommonUI();

	}

	private void DeleteiTween(GameObject go){
		iTween tween = go.GetComponent<iTween>();
		if(null != tween){
			Destroy(tween);
		}
	}

	public void ShowRewardGUI(){

		Hashtable ht = new Hashtable();

		if(gateRewardPanel != null){

			// Clears any running scale tween so it cannot act together with the new one.
			DeleteiTween(this.gameObject);

			this.gameObject.SetActive(true);
			panelbg.SetActive(true);
			gateRewardPanel.gameObject.SetActive(true);

			Debug.Log("ShowRankGUI start");
			gateRewardPanel.initLocation = true;
			gateRewardPanel.AllBuild(rewardData);
			// The small scale is set before ScaleTo, so the tween runs from 0.01 to 1 over 0.3 s
			// in local space and then calls the empty FinishShow.
			this.gameObject.transform.SetLocalZ(offsetZ);
			this.gameObject.transform.localScale = mockDialogOffset;
			ht.Add("x",1);
			ht.Add("y",1);
			ht.Add("time",0.3f);
			ht.Add("delay",0);
			ht.Add("oncompletetarget",this.gameObject);
			ht.Add("oncomplete","FinishShow");
			ht.Add("islocal",true);
			
			iTween.ScaleTo(this.gameObject,ht);

		}
	}
	public void CloseView(){
		HideRewardGUI();
	}
	public void HideRewardGUI(){

		Hashtable ht = new Hashtable();

		// If ShowGUI has not run, gateRewardPanel is null and both show and hide do nothing.
		if(gateRewardPanel != null){

			DeleteiTween(this.gameObject);
			ht.Add("x",mockDialogOffset.x);
			ht.Add("y",mockDialogOffset.y);
			ht.Add("time",0.3f);
			ht.Add("oncompletetarget",this.gameObject);
			ht.Add("oncomplete","FinishHide");
			ht.Add("islocal",true);
			
			iTween.ScaleTo(this.gameObject,ht);
		}
	}

	public void FinishShow(){
	}
	public void FinishHide(){
		// Deactivates this view and then lets GUIViewGoldGate destroy the popup it stored in
		// RewardPopup.
		this.gameObject.SetActive(false);
		GUIViewGoldGate.CloseReward();
	}
}
