/*
 * Shows the user's present box and lets them receive presents one at a time or all at once.
 * ShowGUI may load a common list panel, then finds the panel among the views. It fills that panel
 * with the presents not yet received and shows one of two windows depending on whether any remain.
 * Receive requests go through APIAgent, which is given its success and error handlers by name, so
 * those strings must match the method names. A successful receive reloads monster data and shows a
 * dialog. Closing the dialog rebuilds the list, updates the prize count and re-enables the
 * buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenPresentBox : GUIScreenMultiView {

	//各SelectPanel群がない場合のScreenが呼ばれる場合がある。

	/// <summary>
	/// インスタンス
	/// </summary>
	public static GUIScreenPresentBox instance;

	/// <summary>
	/// プレゼントボックス管理リスト
	/// </summary>
	[SerializeField]
	static GUISelectPanelPresentBox presentBoxPanel;

	/// <summary>
	/// Set in ShowGUI and again after each successful receive. GetAll and CheckActivateWindow read
	/// its Count, so ShowGUI has to run first.
	/// </summary>
	List<PresentListItem> presentList;				//プレゼントリスト

	/// <summary>
	/// Set only by ListPartsPresentBoxManagement and passed to the single-receive dialog. The
	/// friend path leaves the previous value in place.
	/// </summary>
	private GameObject SelectedObject;				//選択したオブジェクト

	/// <summary>
	/// ウィンドウ
	/// </summary>
	[SerializeField]
	GameObject ActivateWindow;

	/// <summary>
	/// ウィンドウ
	/// </summary>
	[SerializeField]
	GameObject DeactivateWindow;

	/// <summary>
	/// Set when a receive succeeds and cleared when the follow-up dialog closes. While it is set,
	/// GetAll ignores taps.
	/// </summary>
	bool bDisableButton;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}
	//パーツセット
	void SetParts(GameObject parts)
	{
		// Searches direct children only and assigns the one named "PresentList" to the panel in
		// the first view slot.
		foreach(Transform t in parts.transform)
		{
			if(t.gameObject.name == "PresentList")
			{
				multilistViewObject[0].GetComponent<GUISelectPanelPresentBox>().selectParts = t.gameObject;
			}
		}
	}

	/// <summary>
	/// 表示
	/// </summary>
	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();

		//スクロールサンプルを複製
		if(GUIManager.IsLoadedGUI("UIPresentBoxList"))
		{
			//パネル
			GameObject panel = GUIManager.LoadCommonGUI("PresentBox/SelectListPanel", this.gameObject);
			//パーツ
			GameObject parts = GUIManager.LoadCommonGUI("PresentBox/PresentManagementParts", gameObject);
			//選択した時の親を指定
			panel.GetComponent<GUISelectPanelPresentBox>().SetParentListView(this.gameObject);
			//パーツ設定
			foreach(Transform t in parts.transform)
			{
				// Only direct children are checked. If several are named "PresentList", the last
				// one wins.
				if(t.gameObject.name == "PresentList")
				{
					panel.GetComponent<GUISelectPanelPresentBox>().selectParts = t.gameObject;
				}
			}
			// Replaces slot 0, so the search below finds the freshly loaded panel.
			multilistViewObject[0] = panel;
		}

		//リスト管理に追加
		if(multilistViewObject != null)
		{
			foreach(GameObject obj in multilistViewObject)
			{
				// The field is static and shared. If several views end in "Panel", the last one is
				// used.
				if(obj.name.EndsWith("Panel")) presentBoxPanel = obj.GetComponent<GUISelectPanelPresentBox>();
			}
		}

		//プレゼントを表示
		presentList = GetPresentManagement();
		presentBoxPanel.AllBuild(presentList);

		CheckActivateWindow();
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}

	/// <summary>
	/// 一括受け取り
	/// </summary>
	private void GetAll(GUICollider col)
	{
		if(bDisableButton) return;
		//プレゼントボックス
		if(presentList.Count >= 1)
		{
			APIAccessParameter context = new APIAccessParameter();
			context.m_nPresentRecieveType = 1;
			APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, this, "SuccessGetPresentAll", "ErrorGetPresentAll", context, false, false);
		}
	}

#region 個別受け取り
	/// <summary>
	/// 個別受け取り
	/// </summary>
	public static void ListPartsPresentBoxFriend(PresentListItem item)
	{
		APIAccessParameter context = new APIAccessParameter();
		context.m_nPresentRecieveType = 2;
		// Type 2 receives exactly one present, identified by a one-element id array.
		context.m_naPresentRecieveIds = new int[1] {item.RecieveId};
		APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, instance, "SuccessGetPresentOne", "ErrorGetPresentOne", context, false, false);
	}

	/// <summary>
	/// 個別受け取り
	/// </summary>
	public static void ListPartsPresentBoxManagement(GameObject InObj, PresentListItem item)
	{
		APIAccessParameter context = new APIAccessParameter();
		context.m_nPresentRecieveType = 2;
		context.m_naPresentRecieveIds = new int[1] {item.RecieveId};
		APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, instance, "SuccessGetPresentOne", "ErrorGetPresentOne", context, false, false);

		// Stored after the request is issued; the success callback reads it.
		instance.SelectedObject = InObj;
	}

#endregion


    /// <summary>
    /// プレゼントリスト取得
    /// </summary>
    /// <param name="obj">受信データ</param>
	private void SuccessGetPresentList(UnityEngine.Object obj)
    {
    }

	/// <summary>
	/// プレゼントリスト取得
    /// </summary>
    /// <param name="obj">受信データ</param>
	private void ErrorGetPresentList(UnityEngine.Object obj)
    {
    }


#region 成功時

	/// <summary>
	/// 全取得成功時処理
	/// </summary>
	private void SuccessGetPresentAll()
	{
		// Blocks GetAll until the dialog callback clears the flag.
		bDisableButton = true;
		//モンスター情報を取得
		MonsterManager.Instance.setMonsterManagerData();
		
		//受け取ったダイアログ
		GUIMain.ShowCommonDialog((buttonIndex) => {
			presentList = GetPresentManagement();
			presentBoxPanel.AllBuild(presentList);

			// The prize count becomes the number still unreceived. For example, after receiving
			// all of them it becomes 0.
			masterDataManager.Instance.userEtcData.myPageStatus.NumPrize = presentList.Count;
			CheckActivateWindow();
			bDisableButton = false;

			}, "PresentBoxListAllDialog", true);
	}

	/// <summary>
	/// 個別受け取り成功時
	/// </summary>
	private void SuccessGetPresentOne()
	{
		//モンスター情報を取得
		MonsterManager.Instance.setMonsterManagerData();

		bDisableButton = true;
		// The refresh runs inside CloseDialog's callback, after the dialog has closed.
		instance.InListViewDialog((buttonIndex) => {
			Debug.Log("CloseDialog:" + buttonIndex);
			instance.CloseDialog(() => {
				presentList = GetPresentManagement();
				presentBoxPanel.AllBuild(presentList);

				masterDataManager.Instance.userEtcData.myPageStatus.NumPrize = presentList.Count;
				CheckActivateWindow();
				bDisableButton = false;
			});

			}, SelectedObject, "PresentBox/PresentBoxListSingleDialog",
			presentBoxPanel, true);
	}
#endregion


#region 失敗時

	/// <summary>
	/// 全取得失敗時処理
	/// </summary>
	private void ErrorGetPresentAll()
	{
	}

	/// <summary>
	/// 個別受け取り失敗時
	/// </summary>
	private void ErrorGetPresentOne()
	{
	}

#endregion


#region ステータス更新
	/// <summary>
	/// ステータス更新成功時処理
	/// </summary>
	private void SuccessUpdatePresentList()
	{
    }

	/// <summary>
	/// ステータス更新失敗時処理
	/// </summary>
	private void ErrorUpdatePresentList()
	{
    }
#endregion


	/// <summary>
	/// ウィンドウをアクティブ化
	/// </summary>
	void CheckActivateWindow()
	{
		// With one or more presents, ActivateWindow shows. With zero, only DeactivateWindow shows.
		if(presentList.Count >= 1) {
			ActivateWindow.SetActive(true);
			DeactivateWindow.SetActive(false);
		}
		else {
			ActivateWindow.SetActive(false);
			DeactivateWindow.SetActive(true);
		}
	}

	//プレゼントボックス管理リストを作る
	List<PresentListItem> GetPresentManagement()
	{
		List<PresentListItem> temp = new List<PresentListItem>();
		//プレゼントボックスリストの中で、受取状態であったらそのリストは追加しない
		foreach(PresentListItem item in masterDataManager.Instance.userPresent.presentListItems) {
			// Items with status 2 are skipped. For example, statuses 0, 2 and 1 give a list of
			// two.
			if(item.RecieveStatus != 2) {
				temp.Add(item);
			}
		}
		return temp;
	}
}
