/*
 * Runs a confirmation popup. ShowGUI loads a list panel and its row-part prefab, positions them
 * and leaves them hidden. ShowConfirmGUI then fills the panel with a fixed four-entry friend-rank
 * array and scales the view up with iTween. HideConfirmGUI scales it back down, and its completion
 * callback FinishHide deactivates the view and calls GUIViewGoldGate.CloseConfirm. ShowGUI must
 * run before ShowConfirmGUI, because rankPanel and panelbg are assigned there.
 */
using UnityEngine;
using System.Collections;

public class GUIViewGateConfirm : GUICommonMultiView
{
	/// <summary>
	/// Holds four rank entries that are built once in Awake and passed unchanged to every AllBuild
	/// call.
	/// </summary>
	DummyGateFriendRankData[] frankData;
	public static GUIViewGateConfirm instance;

	GUISelectPanelGateConfirm rankPanel;
	GameObject panelbg;
	float offsetZ = -150f;
	/// <summary>
	/// Serves as the start scale for the pop-in and the end scale for the pop-out, so the view
	/// grows from 0.5 to 1 and shrinks back to 0.5.
	/// </summary>
	Vector3 mockDialogOffset = new Vector3(0.5f,0.5f,1f);


	// Use this for initialization
	void Awake(){
		instance = this;
		base.Awake();

		frankData = new DummyGateFriendRankData[4];
		frankData[0] = new DummyGateFriendRankData(1,9999,1,"friend1");
		frankData[1] = new DummyGateFriendRankData(2,8999,2,"friend2");
		frankData[2] = new DummyGateFriendRankData(3,7999,3,"friend3");
		frankData[3] = new DummyGateFriendRankData(4,6999,4,"friend4");
	}

	void OnDestroy()
	{
		base.OnDestroy();

		instance = null;
	}

	void SetCommonUI()
	{
		Debug.Log("Confirm SetCommonUI");
		// Worked example: with a VerticalSpaceSize of 0 this is 480, so the panel is placed at y =
		// -480 + 120 = -360.
		float SingleHeight = 480 + GUIMain.VerticalSpaceSize;
		float DownBorder = -SingleHeight;

		GameObject rankParts = GUIManager.LoadCommonGUI("GoldGate/Confirm/Parts",this.gameObject);

		GameObject rankSelect = GUIManager.LoadCommonGUI("GoldGate/Confirm/SelectListPanel",this.gameObject);

		rankPanel = rankSelect.GetComponent<GUISelectPanelGateConfirm>();
		rankPanel.selectParts = rankParts;

		Vector3 pos = rankPanel.transform.localPosition;
		pos.x = 0;
		pos.y = DownBorder + 120;
		pos.z = -20;
		rankPanel.transform.localPosition = pos;
		GUICollider collider = rankPanel.GetComponent<GUICollider>();
		
		// The collider is given the same position, so its stored origin matches the moved panel.
		collider.SetOriginalPos(pos);
		

		multilistViewObject[0] = rankSelect;

		panelbg = this.transform.FindChild("panelbg").gameObject;
		panelbg.transform.SetLocalX(0);

		panelbg.SetActive(false);


		// Moves the loaded row template to z = -100000, while the panel itself stays inactive
		// until ShowConfirmGUI.
		rankParts.transform.SetLocalZ(-100000);
		rankSelect.SetActive(false);
	}
	public override void ShowGUI()
	{
		Debug.Log("ranking show gui");
		base.ShowGUI();


		SetCommonUI();



	}

	private void DeleteiTween(GameObject go){
		iTween iobj = go.GetComponent<iTween>();
		// Removing any running iTween first keeps an unfinished show or hide tween from acting on
		// the scale together with the new one.
		if(null != iobj){
			Destroy(iobj);
		}
	}

	public void ShowConfirmGUI(){

		Hashtable ht = new Hashtable();

		if(rankPanel != null){

			DeleteiTween(this.gameObject);

			this.gameObject.SetActive(true);
			panelbg.SetActive(true);
			rankPanel.gameObject.SetActive(true);

			Debug.Log("ShowRankGUI start");
			rankPanel.initLocation = true;
			rankPanel.AllBuild(frankData);
			// The z offset and the small scale are applied before the tween, so ScaleTo animates
			// from 0.5 to 1 in local space over 0.3 s. When it finishes, iTween calls FinishShow
			// on this object, which is empty.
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
		HideConfirmGUI();
	}
	public void HideConfirmGUI(){

		Hashtable ht = new Hashtable();

		// If ShowGUI has not run, rankPanel is null and both show and hide do nothing.
		if(rankPanel != null){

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
	/// <summary>
	/// Deactivates this view and then asks GUIViewGoldGate to destroy the popup it stored in
	/// ConfirmPopup.
	/// </summary>
	public void FinishHide(){
		this.gameObject.SetActive(false);
		GUIViewGoldGate.CloseConfirm();
	}
}
