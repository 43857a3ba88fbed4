/*
 * Shows the star-collection counters and a scrollable select panel, and animates the whole screen
 * in and out as a dialog. Awake caches the world quest data, creates two DrawClip objects, finds
 * the two counter labels and fills them in. ShowGUI then calls SetCommonUI, which rebuilds the
 * list parts and the panel, and after it SetTab, which positions the clips and builds the panel
 * from the quest data. ShowRankGUI and HideFriendGUI scale the screen with iTween between
 * mockDialogOffset and full size, and iTween calls FinishShow or FinishHide by name when done.
 * Update pins the clip heights and applies the fake-window flag on every frame.
 */
using UnityEngine;
using System.Collections;

public class GUIScreenStarCollect : GUICommonMultiView {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so SetTab and UpdateComponent only work between those
	/// two calls.
	/// </summary>
	private static WorldQuestData s_QuestData = null;
	public static GUIScreenStarCollect instance = null;
		
	public static int startTab = 1;
	private int tabId = 1;
	float offsetZ = -150.00f;
	/// <summary>
	/// Collapsed scale of the dialog: x and y shrink to 1% while z stays 1. ShowRankGUI grows from
	/// it to 1, and HideFriendGUI shrinks back to it.
	/// </summary>
	Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1f);
	
	private GUISelectPanelStarCollect selectPanel = null;
	
	GameObject goLoadListPart = null;
	GameObject goLoadSelectPanel = null;
	
	private GameStringsFont V_STARNOW = null;
	private GameStringsFont V_STARLEFT = null;
	
	GameObject goUPClip = null;
	DrawClip csUPClip = null;
	GameObject goDWClip = null;
	DrawClip csDWClip = null;
	
	GameObject goFakeWin = null;
	/// <summary>
	/// Only Update pushes this flag to goFakeWin, so ShowFakeWindow takes effect on the next frame.
	/// </summary>
	bool m_bShowFakeWin = false;
	
	private void Awake()
	{
		instance = this;
		
		base.Awake ();
		s_QuestData = masterDataManager.Instance.worldQuestData;
		
		{
			// Both clips come from the same prefab; SetTab gives one the CLIP_UP role and the
			// other the CLIP_DW role.
			goUPClip = (GameObject)GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
			csUPClip = goUPClip.GetComponent<DrawClip>();
			goDWClip = (GameObject)GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
			csDWClip = goDWClip.GetComponent<DrawClip>();

			// FindChild returns null for a missing child, and the GetComponent call would then
			// throw, so both labels must exist under this transform.
			this.V_STARNOW = this.transform.FindChild("V_STARNOW").GetComponent<GameStringsFont>();
			this.V_STARLEFT = this.transform.FindChild("V_STARLEFT").GetComponent<GameStringsFont>();
		}

		{
			goFakeWin = this.transform.FindChild("FakeWindow").gameObject;
			goFakeWin.SetActive(m_bShowFakeWin);
		}

		UpdateComponent();
	}
	
	private void OnDestroy() {
		base.OnDestroy();
		
		s_QuestData = null;
		instance = null;
	}
	
	private void SetCommonUI()
	{
		Debug.Log("Ranking SetCommonUI");
		
		// Destroys the copies from an earlier call, so calling ShowGUI again does not stack list
		// parts or panels.
		if (goLoadListPart != null) {
			Destroy(goLoadListPart);
		}
		if (goLoadSelectPanel != null) {
			Destroy(goLoadSelectPanel);
		}
		if (selectPanel != null) {
			selectPanel = null;
		}
		
		goLoadListPart =  (GameObject)GUIManager.LoadCommonGUI("StarCollect/StarCollectListParts", this.gameObject);
		goLoadSelectPanel =  (GameObject)GUIManager.LoadCommonGUI("StarCollect/SelectListPanel", this.gameObject);
		selectPanel = goLoadSelectPanel.GetComponent<GUISelectPanelStarCollect>();
		selectPanel.SetParentListView2(this.transform.gameObject);
		Util.SetLocalZ( selectPanel.transform, -10f );
		
		// Hands the panel the direct child named "ListPart". If several children share that name,
		// the last one wins; if none do, selectParts is left unchanged.
		foreach (Transform paneltransform in goLoadListPart.transform)
		{
			if (paneltransform.gameObject.name == "ListPart")
			{
				goLoadSelectPanel.GetComponent<GUISelectPanelStarCollect>().selectParts = paneltransform.gameObject;
			}
		}
		
		// Registers the new panel as the first view of the multi-view base.
		multilistViewObject[0] = goLoadSelectPanel;
		UpdateComponent();
	}

	private void SetTab() {
		// With VerticalSpaceSize 20, the top clip sits at y 261 and the bottom clip at y -244.
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP,+241f+GUIMain.VerticalSpaceSize,-4f,40);
		csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW,-224f-GUIMain.VerticalSpaceSize,-4f,40);
		
		Vector3 v = new Vector3(1f, 2f, 1);
		csUPClip.transform.localScale = v;
		Util.SetLocalZ( csUPClip.transform, -9.0f );
		Util.SetLocalZ( csDWClip.transform, -9.0f );

		selectPanel.initLocation = true;
		selectPanel.AllBuild( s_QuestData );
	}
	
	protected override void Update()
	{
		base.Update();

		// Re-applies the same clip heights as SetTab on every frame, so any other change to y is
		// overwritten; x and z are kept.
		if (csUPClip != null) {
			Vector3 ShowPos = csUPClip.transform.localPosition;
			if (Mathf.Abs(ShowPos.y) >= 10000f) {
				ShowPos.y /= 100f;
			}
			ShowPos.y = 241f+GUIMain.VerticalSpaceSize;
			csUPClip.transform.localPosition = ShowPos;
		}
		if (csDWClip != null) {
			Vector3 ShowPos = csDWClip.transform.localPosition;
			if (Mathf.Abs(ShowPos.y) >= 10000f) {
				ShowPos.y /= 100f;
			}
			ShowPos.y = -224f-GUIMain.VerticalSpaceSize;
			csDWClip.transform.localPosition = ShowPos;
		}

		{
			if (goFakeWin != null) {
				goFakeWin.SetActive(m_bShowFakeWin);
			}
		}
	}
	
	void UpdateComponent()
	{
		if (this.V_STARNOW != null)
		{
			this.V_STARNOW.text = s_QuestData.starCollectionData.TotalNum.ToString();
		}
		
		if (this.V_STARLEFT != null)
		{
			this.V_STARLEFT.text = s_QuestData.starCollectionData.NeedNum.ToString();
		}
	}
	
	private void ActionTab(GameObject go)
	{
		if (null == this.selectPanel)
		{
			return;
		}

		SetTab();
	}

	/// <summary>
	/// SetCommonUI must run before SetTab, because SetTab uses the selectPanel that SetCommonUI
	/// creates.
	/// </summary>
	public override void ShowGUI()
	{
		Debug.Log("ranking show gui");
		base.ShowGUI();
		SetCommonUI();
		SetTab();
	}

	void DeleteiTween( GameObject go )
	{
		iTween kit = go.GetComponent<iTween>();
		if (null != kit)
		{
			Destroy(kit);
		}
	}

	/// <summary>
	/// Does nothing without a panel. Otherwise it removes any running iTween so a show and a hide
	/// don't fight. It then activates the screen and panel, rebuilds, moves to z -150 and grows
	/// from 0.01 to 1 in 0.3 s.
	/// </summary>
	public void ShowRankGUI()
	{
		Hashtable table = new Hashtable();
		if (selectPanel != null)
		{
			DeleteiTween( this.gameObject );

			this.gameObject.SetActive(true);
			selectPanel.gameObject.SetActive(true);
			Debug.Log("ShowRankGUI start");
			SetTab();

			Util.SetLocalZ( this.gameObject.transform, offsetZ );
			
			this.gameObject.transform.localScale = mockDialogOffset;
			table.Add("x", 1);
			table.Add("y", 1);
			table.Add("time", 0.30f);
			table.Add("delay", 0);
			table.Add("oncompletetarget", this.gameObject );
			table.Add("oncomplete", "FinishShow" );
			table.Add("islocal", true);
			iTween.ScaleTo(this.gameObject, table);
		}
	}

	public void CloseView()
	{
		HideFriendGUI();
	}

	/// <summary>
	/// Shrinks back to 0.01 over 0.3 s, and FinishHide then deactivates the screen. Like the show,
	/// it is skipped when there is no panel.
	/// </summary>
	public   void HideFriendGUI()
	{
		Hashtable table = new Hashtable();
		if (selectPanel != null)
		{
			DeleteiTween( this.gameObject );

			table.Add("x", mockDialogOffset.x);
			table.Add("y", mockDialogOffset.y);
			table.Add("time", 0.30f);
			table.Add("oncompletetarget", this.gameObject );
			table.Add("oncomplete", "FinishHide" );
			table.Add("islocal", true);
			iTween.ScaleTo(this.gameObject, table);
		}
	}

	public void FinishShow()
	{
		// Ends the shared transition state started elsewhere, once the show animation is complete.
		GUIScreenStageCommon.isInTransition = false;
	}

	public void FinishHide()
	{
		this.gameObject.SetActive(false);
	}

	public void Button_Close()
	{
		// Unity destroys objects at the end of the frame, so transform.parent can still be read
		// below.
		Destroy(transform.gameObject);

		{
			if (transform.parent != null) {
				CommonDialog parent = transform.parent.GetComponent<CommonDialog>();
				parent.ClosePanel(true);
			}
		}
	}

	/// <summary>
	/// Stores the flag only; Update applies it.
	/// </summary>
	public void ShowFakeWindow( bool bOn )
	{
		m_bShowFakeWin = bOn;
	}

	public void CloseFakeWindow()
	{
		ShowFakeWindow( false );
	}
}
