/*
 * Sort-order dialog that adds a two-tab ascending/descending switch loaded from the common
 * Util/DoubleTab GUI. Awake builds the switch and picks its starting tab from
 * FriendCommon.AscendingOrder. The tabs call OnSwLeft or OnSwRight by name. Each handler records
 * the order through FriendCommon.SortOrder, re-sorts the open friend list or, failing that, the
 * search-result list, and rebuilds that list's panel. Show moves the switch back into place before
 * the base dialog opens.
 */
using UnityEngine;
using System;

public class FriendListSortDialog : CommonDialog
{
	public FriendListSortDialog()
	{
	}

	#region private
	private GameObject goSelectPanel = null;

	// 生成時にプレハブからのオーバーライド向けにAwakeがある場合はbase.Awake()を呼んでください
	protected override void Awake()
	{
		base.Awake();

		// The return order is assigned in Awake, so it is in place before any Show call.
		returnOrder	= ReturnOrder.SortName;
		SetSortTypeButton();
	}

	// プレハブ上のオブジェクトをデフォルトから変更する処理等はこちらで記述してください。
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	#region 独自処理メソッド
	//ソート方法の設定
	GameObject goDoubleTab = null;
	GUIDoubleTab csDoubleTab = null;
	/// <summary>
	/// Shared by SetSortTypeButton and SetSortTypeButtonPosition, so the switch sits at X 0, Y 253,
	/// Z -1 both when it is created and on every Show.
	/// </summary>
	Vector3 swPos = new Vector3(0.0f, 253.0f, -1.0f);
	void SetSortTypeButton()
	{
		// If loading fails, goDoubleTab and csDoubleTab stay null. The dialog then has no switch,
		// and OnSwLeft and OnSwRight do nothing.
		goDoubleTab = GUIManager.LoadCommonGUI("Util/DoubleTab", this.gameObject);
		if (goDoubleTab != null)
		{
			goDoubleTab.transform.localPosition = swPos;

			csDoubleTab = goDoubleTab.GetComponent<GUIDoubleTab>();
			if(csDoubleTab != null)
			{
				csDoubleTab.SetOriginalPos(goDoubleTab.transform.localPosition);
				// The handler names are passed as strings, not delegates, so they must match the
				// OnSwLeft and OnSwRight methods below.
				csDoubleTab.SetTabParam("昇順", "降順",
					this.gameObject, "OnSwLeft",
					this.gameObject, "OnSwRight");

				//保存情報から初期値を計算する
				if(FriendCommon.AscendingOrder == 1)
				{
					//昇順
					csDoubleTab.SelectTab((int)DOUBLE_TAB_TYPE.LEFT);
				}
				else
				{
					//降順
					csDoubleTab.SelectTab((int)DOUBLE_TAB_TYPE.RIGHT);
				}
			}
		}
	}
	
	
	void SetSortTypeButtonPosition()
	{
		if (goDoubleTab != null)
		{
			goDoubleTab.transform.localPosition = swPos;
		}
	}
	
	
	void OnSwLeft()
	{
		if(csDoubleTab != null)
		{
			csDoubleTab.SelectTab((int)DOUBLE_TAB_TYPE.LEFT);
			FriendCommon.SortOrder(true);

			// The friend screen takes priority. The search-result list is re-sorted only when the
			// friend screen instance, its data or its panel is null. If both screens are missing,
			// only the tab and stored order change.
			if( null != GUIScreenFriend.instance
			&&	null != GUIScreenFriend.instance.friendData
			&&	null != GUIScreenFriend.instance.friendSelectPanel )
			{
				FriendCommon.SetSort<userFriendData>(GUIScreenFriend.instance.friendData);
				GUIScreenFriend.instance.friendSelectPanel.ResetBuild(GUIScreenFriend.instance.friendData);
				
			}else if( null != GUIScreenFriendSearchResult.instance && null != GUIScreenFriendSearchResult.instance.friendSearchList && null != GUIScreenFriendSearchResult.instance.friendSearchResultPanel )
			{
				FriendCommon.SetSort<userFriendData>(GUIScreenFriendSearchResult.instance.friendSearchList);
				GUIScreenFriendSearchResult.instance.friendSearchResultPanel.ResetBuild(GUIScreenFriendSearchResult.instance.friendSearchList);
			}
		}
	}
	
	
	void OnSwRight()
	{
		if(csDoubleTab != null)
		{
			csDoubleTab.SelectTab((int)DOUBLE_TAB_TYPE.RIGHT);
			// Mirrors OnSwLeft with false for descending; a change to either handler's list
			// handling should be made in both.
			FriendCommon.SortOrder(false);

			//フレンド
			if( null != GUIScreenFriend.instance
			&&	null != GUIScreenFriend.instance.friendData
			&&	null != GUIScreenFriend.instance.friendSelectPanel )
			{
				FriendCommon.SetSort<userFriendData>(GUIScreenFriend.instance.friendData);
				GUIScreenFriend.instance.friendSelectPanel.ResetBuild(GUIScreenFriend.instance.friendData);
				
			}else if( null != GUIScreenFriendSearchResult.instance && null != GUIScreenFriendSearchResult.instance.friendSearchList && null != GUIScreenFriendSearchResult.instance.friendSearchResultPanel )
			{//検索結果
				FriendCommon.SetSort<userFriendData>(GUIScreenFriendSearchResult.instance.friendSearchList);
				GUIScreenFriendSearchResult.instance.friendSearchResultPanel.ResetBuild(GUIScreenFriendSearchResult.instance.friendSearchList);
			}
		}
	}
	#endregion

	// 表示する情報を更新・設定したい場合はこちらで記述してください
	/// <summary>
	/// set of dialog contents by assigning number.The size and opening time are assigned. 
	/// </summary>
	/// <param name='f'>
	/// If yes or no is pressed, this callback function will be  called. <br />
	/// If once,no parameter is passed. if yes,COMMONDIALOG_YES assignedis passed. if no,COMMONDIALOG_NO assigned is passed.<br />
	/// </param>
	/// <param name='sizeX'>
	/// size of X. unused. 
	/// </param>
	/// <param name='sizeY'>
	/// size of Y. unused.
	/// </param>
	/// <param name='aT'>
	/// opening time.
	/// </param>
	public override void Show(System.Action<int> f, float sizeX, float sizeY , float aT)
	{
		// The position is reapplied before the base Show on each opening.
		SetSortTypeButtonPosition();
		base.Show (f, sizeX, sizeY , aT);
	}
	#endregion
}
