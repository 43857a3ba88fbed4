/*
 * Main sub-story list dialog. Show reads the story list from the master data and builds a
 * scrolling select panel with one row per item. It adds a return button that closes the dialog,
 * then hands the callback, size and animation time to the base Show. SetCommonUI must run before
 * AllBuild, because it assigns csSelectPanel.
 */
using UnityEngine;
using System;

public class CMDSStoryListMain : CommonDialog {

	SubStoryList	 SSList;

	GameObject goSelectPanel;
	GUISLPanelSStoryMain		csSelectPanel;

	GameObject goListParts;

	GameObject goRetButton;
	GUIUtilButton csRetButton;

	protected override void Awake ()
	{
		base.Awake ();

	}
	
	protected override void InitChild(Transform tm){
		base.InitChild (tm);
		if (tm.name == "")
		{		
			
		}
		else if (tm.name == "")
		{		
			
		}	
	}

	/// <summary>
	/// Loads the select panel and its row template as children of this dialog, centres the panel on
	/// x, and gives it its visible window.
	/// </summary>
	private void SetCommonUI()
	{
		goSelectPanel = GUIManager.LoadCommonGUI ("SubStory/SLPanelSStoryMain", gameObject);
		Vector3 v = goSelectPanel.transform.localPosition;
		v.x = 0;		
		goSelectPanel.transform.localPosition = v;
		GUICollider gc = goSelectPanel.GetComponent ("GUICollider") as GUICollider;
		// Recorded after the x reset, so the collider's original position is the centred one.
		gc.SetOriginalPos (goSelectPanel.transform.localPosition);
		csSelectPanel = goSelectPanel.GetComponent ("GUISLPanelSStoryMain") as GUISLPanelSStoryMain;		
		goListParts = GUIManager.LoadCommonGUI ("SubStory/ListPartsSStoryMain", gameObject);
		csSelectPanel.selectParts = goListParts;
		Rect r;

		// Built from edges rather than size: x from -320 to 320 (640 wide) and y from -270 to 246
		// (516 high).
		r = new Rect ();
		r.xMin = -320;
		r.xMax = 320;
		r.yMin = -270;
		r.yMax = 246;
		csSelectPanel.ListWindowViewRect = r;

	}
	
	public override void Show (Action<int> f, float sizeX, float sizeY,float aT)
	{
		SubStoryData ss = masterDataManager.Instance.subStoryData;
		SSList = ss.listData;
		
		SetCommonUI ();
		csSelectPanel.initLocation = true;
		csSelectPanel.AllBuild (SSList.Items);

		// 戻るボタン
		goRetButton = GUIManager.LoadCommonGUI ("Util/Button", gameObject);
		csRetButton = goRetButton.GetComponent<GUIUtilButton>();
		csRetButton.ChangeSpriteAndBoxCollider("CommonUI01_Btn_s_01");
		// The callback is given as a method name on this GameObject, so renaming OnClickedRet
		// breaks the button.
		csRetButton.SetTouchCallBack (gameObject, "OnClickedRet");
		csRetButton.SetPos (new Vector3 (0, -335, -80));
		csRetButton.SetText ("もどる", 0, 0);

		// Called last, after the panel and button exist.
		base.Show (f, sizeX, sizeY, aT);
	}
	
	private void OnClickedRet()
	{
		ClosePanel();
	}

	protected override void Update ()
	{
		base.Update ();
		return;
	}
	
	public override void ClosePanel (bool animation = true) {
		base.ClosePanel(animation);
	}
	
}
