/*
 * Shows the user's favorites list. ShowGUI loads the list panel and its item template, stores the
 * panel in the first multi-list slot, then builds each panel-named view object from the profile
 * data. GetSelectPanel returns that panel once ShowGUI has run.
 */
using UnityEngine;

using System;

public class GUIViewUserFave : GUICommonMultiView {

	public static GUIViewUserFave instance;
	
	bool showFriend = false;
	
	GameObject panelbg;

	GUISelectPanelUserFave commentPanel;
	GameObject goUPClip;
	DrawClip csUPClip;
	GameObject goDWClip;
	DrawClip csDWClip;
	int tabId = 1;
	
	float offsetZ = -150f;
	Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1);
	

	void Awake()
	{
		instance = this;
		base.Awake();
	}
	
	
	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	void Start()
	{
	}
	
	 void SetCommonUI()
	{
		Debug.Log("UserFave SetCommonUI");
		
		GameObject initnamePrefab = GUIManager.LoadCommonGUI("UserFave/FaveListParts", this.gameObject);
		var initnameGO = GUIManager.LoadCommonGUI("UserFave/FaveSelectListPanel", this.gameObject);
		commentPanel = initnameGO.GetComponent<GUISelectPanelUserFave>();
		commentPanel.SetParentListView2(this.gameObject);
		// Sets the panel to a local z of 10 within this view.
		Util.SetLocalZ(initnameGO.transform,10);
		
		foreach (Transform child in initnamePrefab.transform)
		{
			// The child named "FaveList" becomes the template the panel copies for each row.
			if (child.gameObject.name == "FaveList")initnameGO.GetComponent<GUISelectPanelUserFave>().selectParts = child.gameObject;
		}
		// Slot 0 of the multi-list views is replaced by the newly loaded panel each time ShowGUI
		// runs.
		multilistViewObject[0] = initnameGO;
	}
	public override void ShowGUI ()
	{
		base.ShowGUI();
		
		SetCommonUI();
	
		foreach(GameObject partObject in multilistViewObject) 
		{
			// Only objects whose name ends in "Panel" are built, and initLocation is set before
			// AllBuild runs.
			if(partObject.name.EndsWith("Panel"))
			{
				GUISelectPanelUserFave panel = partObject.GetComponent<GUISelectPanelUserFave>();
				if(panel!=null){
				panel.initLocation = true;
				panel.AllBuild(masterDataManager.Instance.profileData);
				}
			}
		}
	}
	
	
	public GUISelectPanelUserFave GetSelectPanel()
	{
		return commentPanel;
	
	}



}
