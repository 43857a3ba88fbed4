/*
 * Dialog that lists sub-story entries. Show takes the sub list from the master data's sub-story
 * data. SetCommonUI then loads a select panel and a list-part template as children of this dialog
 * and links them. Finally the panel's AllBuild creates one row per item.
 */
using UnityEngine;
using System;

public class CMDSStoryList : CommonDialog {

	SubStorySubList	 SSSubList;

	GameObject goSelectPanel;
	GUISLPanelSStory		csSelectPanel;

	GameObject goListParts;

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
	/// Must run before AllBuild, because csSelectPanel is only assigned here.
	/// </summary>
	private void SetCommonUI()
	{
		goSelectPanel = GUIManager.LoadCommonGUI ("SubStory/SLPanelSStory", gameObject);
		Vector3 v = goSelectPanel.transform.localPosition;
		v.x = 0;		
		// The collider's original position is recorded after the x reset, so it stores the centred
		// position.
		goSelectPanel.transform.localPosition = v;
		GUICollider gc = goSelectPanel.GetComponent ("GUICollider") as GUICollider;
		gc.SetOriginalPos (goSelectPanel.transform.localPosition);
		csSelectPanel = goSelectPanel.GetComponent ("GUISLPanelSStory") as GUISLPanelSStory;		
		goListParts = GUIManager.LoadCommonGUI ("SubStory/ListPartsSStory", gameObject);
		csSelectPanel.selectParts = goListParts;
		// The Rect constructor takes x, y, width and height, so this view spans x from -320 to 0
		// and y from -360 to 0.
		csSelectPanel.ListWindowViewRect = new Rect(-320,-360,320, 360);

	}

	public override void Show (Action<int> f, float sizeX, float sizeY,float aT)
	{
		SubStoryData ss = masterDataManager.Instance.subStoryData;
		SSSubList = ss.subListData;

		SetCommonUI ();
		csSelectPanel.AllBuild (SSSubList.Items);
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
