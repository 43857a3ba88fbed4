/*
 * Shows the shake history screen with two switchable list panels, one for users and one for
 * monsters. ShowGUI calls SetCommonUI, which loads both panels and their row templates and picks
 * the starting tab from the stored history type. ActionTab matches the tab object's name to "User"
 * or "Monster". It then refills the local copy of the matching history list from shakeData,
 * rebuilds that panel, and shows it with its scroll bar while hiding the other. SetCommonUI has to
 * run before ActionTab, since the panel fields are null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenShakeMonsterUserHistoryList : GUIScreenMultiView
{
	[SerializeField]
	private GUITripleTab TripleTab;
	private GameObject PanelUser;
	private GameObject PanelMonster;

	private List<ShakeMonsterUserHistoryListItem> shakeMonsterUserHistoryListItemList = new List<ShakeMonsterUserHistoryListItem>();
	private List<ShakeMonsterHistoryListItem> shakeMonsterHistoryListItemList = new List<ShakeMonsterHistoryListItem>();

	public GUIScreenShakeMonsterUserHistoryList()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		GUIFace.HideLocator(false);
		SetCommonUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	protected override void Update()
	{
		base.Update();
	}

	private void screenReturnBtn()
	{
		GUIMain.BackScreen(true);
	}
	
	/// <summary>
	/// Opens help only when the title reports that help is available.
	/// </summary>
	private void UIHelp()
	{
		if (GUITitle.instance.checkTitleHelp())
		{
			GUITitle.instance.ButtonHelp();
		}
	}

	private void SetCommonUI()
	{
		// Panels are loaded only when this GUI is registered as loaded; otherwise PanelUser and
		// PanelMonster stay null.
		if (GUIManager.IsLoadedGUI("UIShakeMonsterUserHistoryList"))
		{
			PanelUser = GUIManager.LoadCommonGUI("Shake/UserHistorySelectListPanel", base.gameObject);
			PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().SetParentListView(base.gameObject);
			GameObject userPartsObject = GUIManager.LoadCommonGUI("Shake/UIMShakeUserInfoBaseListParts", base.gameObject);
			// Picks the child named UIMShakeUserInfoBaseList as the row template. If several
			// match, the last one wins; if none match, selectParts is left unchanged.
			foreach (Transform child in userPartsObject.transform)
			{
				if (child.gameObject.name == "UIMShakeUserInfoBaseList")
				{
					PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().selectParts = child.gameObject;
				}
			}
			
			PanelMonster = GUIManager.LoadCommonGUI("Shake/SelectListPanel", base.gameObject);
			PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().SetParentListView(base.gameObject);
			GameObject monsterPartsObject = GUIManager.LoadCommonGUI("Shake/ShakeMonsterHistoryListParts", base.gameObject);
			// Same template lookup for the monster panel, matching children named
			// ShakeMonsterHistoryList.
			foreach (Transform child in monsterPartsObject.transform)
			{
				if (child.gameObject.name == "ShakeMonsterHistoryList")
				{
					PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().selectParts = child.gameObject;
				}
			}
			
			// Selection USER opens on tab 0 and MONSTER on tab 1; any other value leaves
			// startTabId as it was.
			switch(masterDataManager.Instance.userTemporary.m_nShakeHistoryTypeSelection)
			{
				case UserTemporary.SHAKEHISTORY_TYPE.USER :
						TripleTab.startTabId = 0;
					break;
				case UserTemporary.SHAKEHISTORY_TYPE.MONSTER :
						TripleTab.startTabId = 1;
					break;
			}
		}
	}

	private void ChangePanelUser()
	{
		// Points the first multi-view slot of the base class at the user panel so that panel is
		// the one in use.
		this.multilistViewObject[0] = PanelUser;
		// Clearing first keeps items from an earlier tab switch from being added twice.
		shakeMonsterUserHistoryListItemList.Clear();
		
		foreach (ShakeMonsterUserHistoryListItem shakeMonsterUserHistoryListItem in masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems)
		{
			shakeMonsterUserHistoryListItemList.Add( shakeMonsterUserHistoryListItem );
		}
		
 		// initLocation is set before AllBuild so the rebuild sees it.
 		PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().initLocation = true;
		PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().AllBuild(shakeMonsterUserHistoryListItemList);
	}
	
	private void ChangePanelMonster()
	{	
		// Same slot swap as for the user panel, here to the monster panel.
		this.multilistViewObject[0] = PanelMonster;
		shakeMonsterHistoryListItemList.Clear();
		
		foreach (ShakeMonsterHistoryListItem shakeMonsterHistoryListItem in masterDataManager.Instance.shakeData.shakeMonsterHistoryListItems)
		{
			shakeMonsterHistoryListItemList.Add( shakeMonsterHistoryListItem );
		}
		
 		PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().initLocation = true;
		PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().AllBuild(shakeMonsterHistoryListItemList);

	}
	
	private void ActionTab(GameObject InGameObject)
	{
		// Only tab objects named "User" or "Monster" do anything; any other name is ignored.
		switch(InGameObject.name)
		{
			case "User" :
					ChangePanelUser();
					// Active state and scroll bar are switched together, so only the visible panel
					// scrolls.
					PanelUser.SetActive(true);
					PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().EnableScrollBar(true);
					PanelMonster.SetActive(false);
					PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().EnableScrollBar(false);
					
				break;
				
			case "Monster" :
					ChangePanelMonster();
					PanelUser.SetActive(false);
					PanelUser.GetComponent<GUISelectPanelShakeMonsterUserHistoryList>().EnableScrollBar(false);
					PanelMonster.SetActive(true);
					PanelMonster.GetComponent<GUISelectPanelShakeMonsterHistory>().EnableScrollBar(true);

				break;
		}
	}
	
}
