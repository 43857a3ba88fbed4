/*
 * Drives the gold-gate screen. Awake searches the whole child hierarchy for three rank text
 * components. ShowGUI loads three game background views and a friend-news list panel and parks the
 * screen at x = 8000. ShowGameUI brings the screen to x = 0 and shows the background that matches
 * the chosen game. The reward and start buttons load popup prefabs, and after 0.1 s a coroutine
 * calls each popup's show method. The static Close methods, which the popups call when they finish
 * hiding, destroy those popups through the static instance.
 */
using UnityEngine;
using System.Collections;

public class GUIViewGoldGate : GUICommonMultiViewLR
{
	GameObject[] gameBG;
	public static GUIViewGoldGate instance;

	GoldGateGame game;

	exSpriteFont RANK_PLACE;
	exSpriteFont RANK_SCORE;
	GameStringsFont RANK_NAME;

	GUISelectPanelFriendNews friendNewsPanel;
	GameObject leftArrow;
	GameObject rightArrow;

	public GameObject RewardPopup;
	public GameObject ConfirmPopup;

	protected override void Awake(){
		instance = this;
		base.Awake();

		foreach(Transform child in this.transform){
			InitChild(child);
		}
	}


	void OnDestroy()
	{
		base.OnDestroy();
		
		instance = null;
	}
	
	/// <summary>
	/// Searches depth-first and handles each node's children before the node itself. If several
	/// objects share one of the names, the last one visited is kept.
	/// </summary>
	protected void InitChild(Transform child){
		foreach(Transform childIn in child){
			InitChild(childIn);
		}
		if(child.name == "rank1"){
			RANK_PLACE = child.gameObject.GetComponent<exSpriteFont>();
		}
		else if(child.name == "rank2"){
			RANK_NAME = child.gameObject.GetComponent<GameStringsFont>();
		}
		else if(child.name == "rank3"){
			RANK_SCORE = child.gameObject.GetComponent<exSpriteFont>();
		}
	}

	void SetCommonUI()
	{
		float SingleHeight = 480 + GUIMain.VerticalSpaceSize;
		float DownBorder = -SingleHeight;


		// The array is indexed by the GoldGateGame value cast to int, so ShowGameUI only accepts
		// values 0 to 2: 0 loads ViewCrash, 1 loads ViewSpeed and 2 loads ViewLimit.
		gameBG = new GameObject[3];
		gameBG[0] = GUIManager.LoadCommonGUI("GoldGate/ViewCrash",this.gameObject);
		gameBG[2] = GUIManager.LoadCommonGUI("GoldGate/ViewLimit",this.gameObject);
		gameBG[1] = GUIManager.LoadCommonGUI("GoldGate/ViewSpeed",this.gameObject);
		GameObject friendSelect = GUIManager.LoadCommonGUI("GoldGate/FriendNewsSelectListPanel",this.gameObject);
		GameObject friendNewsParts = GUIManager.LoadCommonGUI("GoldGate/FriendNewsParts",this.gameObject);
		leftArrow = friendSelect.transform.Find("MoveLeftBtn").gameObject;
		rightArrow = friendSelect.transform.Find("MoveRightBtn").gameObject;


		friendNewsPanel = friendSelect.GetComponent<GUISelectPanelFriendNews>();
		friendNewsPanel.selectParts = friendNewsParts;


		Vector3 pos = friendSelect.transform.localPosition;
		pos.x = 0;
		// Worked example: with a VerticalSpaceSize of 0 the list sits at y = -480 + 80 = -400.
		pos.y = DownBorder + 80;
		pos.z = -20;
		friendSelect.transform.localPosition = pos;
		GUICollider collider = friendSelect.GetComponent<GUICollider>();
		
		collider.SetOriginalPos(pos);
			
		multilistViewObject[0] = friendSelect;

		friendNewsParts.transform.SetLocalZ(-100000);


		// Must come after gameBG and the arrows are assigned, because HideGameGUI iterates gameBG
		// and deactivates both arrows.
		HideGameGUI();
		this.gameObject.transform.localPosition = new Vector3(8000,0,-10);

	}

	public override void ShowGUI()
	{
		SetCommonUI();
	}

	public override void HideGUI(){
		base.HideGUI();
	}

	public void ShowGameUI(GoldGateGame _game){
		game = _game;
		// Moves the screen back to x = 0 from x = 8000, where HideGameGUI parks it.
		this.gameObject.transform.localPosition = new Vector3(0,0,-10);
		gameBG[(int)game].SetActive(true);
		gameBG[(int)game].transform.SetLocalZ(-10);
		leftArrow.SetActive(true);
		rightArrow.SetActive(true);
		
		friendNewsPanel.AllBuild();
		GUIFace.HideLocator(false);
	}

	public void HideGameGUI(){
		// Throws if called before ShowGUI, because gameBG is still null then.
		foreach(GameObject obj in gameBG){
			obj.SetActive(false);
		}
		this.gameObject.transform.localPosition = new Vector3(8000,0,-10);
		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
		GUIFace.ShowLocator(false);
	}

	public void BtnBackToGate(){
		GUIScreenGoldenGate.BackToGate();
	}

	public static void CloseReward(){
		// Reads the static instance, so this needs a live GUIViewGoldGate. The null check makes
		// repeated calls harmless.
		if(instance.RewardPopup != null){
			Destroy(instance.RewardPopup);
			instance.RewardPopup = null;
		}
	}
	
	public void BtnRewards(){
		RewardPopup = GUIManager.LoadCommonGUI("GoldGate/Reward/View",this.gameObject);
		// After 0.1 s the coroutine gets GUIViewGateReward from the popup and calls ShowRewardGUI.
		// That call does nothing unless the popup's ShowGUI has already assigned its panel.
		StartCoroutine("RewardCallbackOK");
	}
	IEnumerator RewardCallbackOK(){
			yield return new WaitForSeconds(0.1f);
			GUIViewGateReward rewardPanel = RewardPopup.GetComponent<GUIViewGateReward>();
			
			rewardPanel.ShowRewardGUI();	
	}
	
	public void BtnHowToPlay()
	{
		
	}
	
	public void BtnStart(){
		ConfirmPopup = GUIManager.LoadCommonGUI("GoldGate/Confirm/View",this.gameObject);
		// Works the same way as BtnRewards, but with the confirm popup and ShowConfirmGUI.
		StartCoroutine("ConfirmCallbackOK");
	}
	IEnumerator ConfirmCallbackOK(){
			yield return new WaitForSeconds(0.1f);
			GUIViewGateConfirm confirmPanel = ConfirmPopup.GetComponent<GUIViewGateConfirm>();
			
			confirmPanel.ShowConfirmGUI();	
	}
	
	public static void CloseConfirm(){
		// The confirm popup's FinishHide reaches this method, and clearing the field lets the next
		// BtnStart store a new popup.
		if(instance.ConfirmPopup != null){
			Destroy(instance.ConfirmPopup);
			instance.ConfirmPopup = null;
		}
	}
 }
