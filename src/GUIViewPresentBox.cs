/*
 * Shows the list of presents not yet received and lets the player receive them all at once or one
 * at a time. ShowGUI calls SetCommonUI, which loads the list panel and item-part prefabs. It then
 * calls cbSuccess to fill the panel from the user's present data and to switch between the window
 * for a non-empty list and the window for an empty one. Receiving sends SYSTEM_RECIEVE_PRESENT
 * through APIAgent, naming success and error handlers on this class by string. On success the list
 * is rebuilt from master data, NumPrize is updated and the panel is rebuilt after a short delay.
 * bDisableButton and BarrierObject block further input while a request or result dialog is
 * pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIViewPresentBox : GUICommonMultiViewAppend
{
	public static GUIViewPresentBox instance;

	[SerializeField]
	private static GUISelectPanelPresentBoxDialog presentBoxPanel;

	private List<PresentListItem> presentList;

	private GameObject SelectedObject;

	[SerializeField]
	private GameObject ActivateWindow;

	[SerializeField]
	private GameObject DeactivateWindow;

	private bool bDisableButton;

	protected override void Awake()
	{
		// The static instance is set before base.Awake so the static receive methods can reach
		// this view; OnDestroy clears it again.
		instance = this;
		base.Awake();
		// A zero scale keeps the view invisible until SetCommonUI sets the scale back to 1 when
		// ShowGUI runs.
		base.transform.position = new Vector3(0f, 0f, -200f);
		base.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	private void SetParts(GameObject parts)
	{
		foreach (Transform item in parts.transform)
		{
			if (item.gameObject.name == "PresentList")
			{
				multilistViewObject[0].GetComponent<GUISelectPanelPresentBoxDialog>().selectParts = item.gameObject;
			}
		}
	}

	private void SetCommonUI()
	{
		base.transform.localScale = new Vector3(1f, 1f, 1f);
		GameObject panelObject = GUIManager.LoadCommonGUI("PresentBox/PresentBoxDialogSelectListPanel", base.gameObject);
		GameObject partsObject = GUIManager.LoadCommonGUI("PresentBox/GUIListPartsPresentBoxDialog", base.gameObject);
		presentBoxPanel = panelObject.GetComponent<GUISelectPanelPresentBoxDialog>();
		presentBoxPanel.SetParentListView2(base.gameObject);
		// Only a child named "PresentList" becomes the item template for the panel; if several
		// children match, the last one wins.
		foreach (Transform item in partsObject.transform)
		{
			if (item.gameObject.name == "PresentList")
			{
				panelObject.GetComponent<GUISelectPanelPresentBoxDialog>().selectParts = item.gameObject;
			}
		}
		// The panel goes into the first list slot, where cbSuccess finds it through the "Panel"
		// suffix on its name.
		multilistViewObject[0] = panelObject;
		if (BarrierObject != null)
		{
			BarrierObject.SetActive(false);
		}
		cbSuccess();
	}

	private void cbSuccess()
	{
		if (multilistViewObject != null)
		{
			foreach (GameObject listObject in multilistViewObject.ToArray())
			{
				UnityEngine.Debug.Log("listViewObj : " + listObject);
				// Only list objects whose name ends in "Panel" are set up and filled, each with a
				// fresh copy of the pending presents.
				if (listObject.name.EndsWith("Panel"))
				{
					presentBoxPanel = listObject.GetComponent<GUISelectPanelPresentBoxDialog>();
					if (presentBoxPanel != null)
					{
						presentBoxPanel.initLocation = true;
						presentBoxPanel.verticalBorder = 64f;
						presentBoxPanel.horizontalBorder = -2f;
						presentList = GetPresentManagement();
						presentBoxPanel.AllBuild(presentList);
					}
				}
			}
		}
		CheckActivateWindow();
		// The scroll bar renderers stay hidden while the dialog opens; FinishShow turns them and
		// the panel back on.
		Transform scrollBar = base.transform.FindChild("ScrollBar");
		if (null != scrollBar)
		{
			scrollBar.renderer.enabled = false;
		}
		scrollBar = base.transform.FindChild("ScrollBarBack");
		if (null != scrollBar)
		{
			scrollBar.renderer.enabled = false;
		}
		ShowDialog();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	private void GetAll(GUICollider col)
	{
		// Repeat presses are ignored while a request or rebuild is pending, and so is a press on
		// an empty list.
		if (!bDisableButton && presentList.Count >= 1)
		{
			APIAccessParameter parameter = new APIAccessParameter();
			// Receive type 1 is sent with no ids for the whole box, while the single-item methods
			// send type 2 with exactly one RecieveId.
			parameter.m_nPresentRecieveType = 1;
			APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, this, "SuccessGetPresentAll", "ErrorGetPresentAll", parameter, false, false);
		}
	}

	/// <summary>
	/// This method is static and goes through instance, so the view must already be open when it is
	/// called.
	/// </summary>
	public static void ListPartsPresentBoxFriend(PresentListItem item)
	{
		APIAccessParameter parameter = new APIAccessParameter();
		parameter.m_nPresentRecieveType = 2;
		parameter.m_naPresentRecieveIds = new int[1];
		parameter.m_naPresentRecieveIds[0] = item.RecieveId;
		APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, instance, "SuccessGetPresentOne", "ErrorGetPresentOne", parameter, false, false);
	}

	public static void ListPartsPresentBoxManagement(GameObject InObj, PresentListItem item)
	{
		APIAccessParameter parameter = new APIAccessParameter();
		parameter.m_nPresentRecieveType = 2;
		parameter.m_naPresentRecieveIds = new int[1];
		parameter.m_naPresentRecieveIds[0] = item.RecieveId;
		APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, instance, "SuccessGetPresentOne", "ErrorGetPresentOne", parameter, false, false);
		// SelectedObject is stored so that the single-result dialog can anchor on it and a failure
		// can be passed back to it.
		instance.SelectedObject = InObj;
	}

	private void SuccessGetPresentList(UnityEngine.Object obj)
	{
	}

	private void ErrorGetPresentList(UnityEngine.Object obj)
	{
	}

	private void SuccessGetPresentAll(UnityEngine.Object obj)
	{
		// Input is blocked and monster data refreshed before the list is recomputed, so NumPrize
		// counts only the items that remain pending.
		bDisableButton = true;
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		if (BarrierObject != null)
		{
			BarrierObject.SetActive(true);
		}
		presentList = GetPresentManagement();
		masterDataManager.Instance.userEtcData.myPageStatus.NumPrize = presentList.Count;
		presentBoxPanel.AllDisableCollider();
		APIRequestResult oResult = ((APIAccessCallbackArgument)obj).m_oResult;
		// On a warning result the panel is rebuilt at once and input unlocked with no dialog;
		// otherwise the rebuild waits until "PresentBoxListAllDialog" closes.
		if (oResult.IsWarning())
		{
			presentBoxPanel.AllBuild(presentList);
			bDisableButton = false;
			if (BarrierObject != null)
			{
				BarrierObject.SetActive(false);
			}
		}
		else
		{
			GUIMain.ShowCommonDialog(delegate
			{
				base.StartCoroutine(AllBuild(0.1f));
				CheckActivateWindow();
				if (BarrierObject != null)
				{
					BarrierObject.SetActive(false);
				}
			}, "PresentBoxListAllDialog", true);
		}
	}

	private void ErrorGetPresentAll()
	{
	}

	/// <summary>
	/// bDisableButton stays true until the AllBuild coroutine started from the dialog's close
	/// callback finishes, so GetAll is ignored until then.
	/// </summary>
	private void SuccessGetPresentOne()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		bDisableButton = true;
		presentBoxPanel.AllDisableCollider();
		instance.InListViewDialog(delegate(int x)
		{
			UnityEngine.Debug.Log("CloseDialog:" + x);
			instance.CloseDialog(delegate
			{
				// The list is recomputed only after the single-item dialog closes; until then
				// presentList still holds the earlier items.
				presentList = GetPresentManagement();
				base.StartCoroutine(AllBuild(0.1f));
				masterDataManager.Instance.userEtcData.myPageStatus.NumPrize = presentList.Count;
			});
		}, SelectedObject, "PresentBox/PresentBoxListSingleDialog", presentBoxPanel, true);
	}

	/// <summary>
	/// Waits waitTime seconds and then rebuilds; for example, 0.1f rebuilds on the first frame
	/// after 0.1 s, updates the windows and unlocks GetAll.
	/// </summary>
	private IEnumerator AllBuild(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		presentBoxPanel.AllBuild(presentList);
		CheckActivateWindow();
		bDisableButton = false;
	}

	private void ErrorGetPresentOne()
	{
		// The failure is passed to the tapped item through SendMessage; if no item was stored,
		// nothing happens.
		if (null != instance.SelectedObject)
		{
			instance.SelectedObject.SendMessage("ErrorGetPresentOne");
		}
	}

	private void SuccessUpdatePresentList()
	{
	}

	private void ErrorUpdatePresentList()
	{
	}

	private void CheckActivateWindow()
	{
		// One or more pending presents show ActivateWindow and zero show DeactivateWindow, so both
		// fields must be assigned.
		if (presentList.Count >= 1)
		{
			ActivateWindow.SetActive(true);
			DeactivateWindow.SetActive(false);
		}
		else
		{
			ActivateWindow.SetActive(false);
			DeactivateWindow.SetActive(true);
		}
	}

	public override void PushCloseButton()
	{
		if (presentBoxPanel != null)
		{
			// The panel is hidden first so it does not show during the hide transition started by
			// HideDialog(0f).
			presentBoxPanel.gameObject.SetActive(false);
		}
		HideDialog(0f);
	}

	public void FinishShow()
	{
		// Clears the shared transition flag and shows the panel and scroll bars that cbSuccess and
		// PushCloseButton hid.
		GUIScreenStageCommon.isInTransition = false;
		presentBoxPanel.gameObject.SetActive(true);
		Transform scrollBar = base.transform.FindChild("ScrollBar");
		if (null != scrollBar)
		{
			scrollBar.renderer.enabled = true;
		}
		scrollBar = base.transform.FindChild("ScrollBarBack");
		if (null != scrollBar)
		{
			scrollBar.renderer.enabled = true;
		}
	}

	public void FinishHide()
	{
		CloseView();
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		// Clearing the static instance makes later calls to the static receive methods fail
		// instead of reaching a destroyed view.
		instance = null;
		if (presentBoxPanel != null)
		{
			Util.ex2dGoClear(presentBoxPanel.gameObject);
		}
		if (SelectedObject != null)
		{
			Util.ex2dGoClear(SelectedObject.gameObject);
		}
		if (ActivateWindow != null)
		{
			Util.ex2dGoClear(ActivateWindow.gameObject);
		}
		if (DeactivateWindow != null)
		{
			Util.ex2dGoClear(DeactivateWindow.gameObject);
		}
	}

	private List<PresentListItem> GetPresentManagement()
	{
		// Presents whose RecieveStatus is 2 are left out; all others count as pending and drive
		// NumPrize and the window switch.
		List<PresentListItem> pendingPresents = new List<PresentListItem>();
		foreach (PresentListItem presentListItem in masterDataManager.Instance.userPresent.presentListItems)
		{
			if (presentListItem.RecieveStatus != 2)
			{
				pendingPresents.Add(presentListItem);
			}
		}
		return pendingPresents;
	}
}
