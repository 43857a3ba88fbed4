/*
 * Shows a queue of news pages one after another in the web dialog. Static SetPageData replaces the
 * queue with one page, AddPageData appends, and UpdatePopupData pulls NORMAL pages from the user's
 * page status until the next entry has another category or none remains. Awake dequeues the first
 * page into the static title and url, and the next button destroys the current view and either
 * loads the following page or closes the panel once the queue is empty. The button shows a next
 * style while pages remain and a close style on the last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

///=================================================================
///
/// 複数Web表示用Dialog
///
///=================================================================
public class CMDWebWindowMulti : CMDWebWindow
{
	#region メンバー変数

	// Web表示用データリスト
	public static Queue<MyPageNewsInfo> PageList
	{
		get
		{
			return pageList;
		}
		set
		{
			pageList = value;
		}
	}

	public MyPageNewsInfo currentNewsInfo;
	
	private string date;

	[SerializeField]
	private GameStringsFont gsfTitle;
	
	[SerializeField]
	private GameStringsFont gsfDate;
	
	/// <summary>
	/// Static, so pages queued before the dialog is created are read in its Awake; each shown page
	/// is removed from it.
	/// </summary>
	static private Queue<MyPageNewsInfo> pageList = new Queue<MyPageNewsInfo>();

	// Web表示用データ処理
	static public void SetPageData(informationListItem _listItem)
	{
		SetPageData((MyPageNewsInfo.CATEGORY_TYPE)_listItem.LinkCategoryType, _listItem.InfoViewPath, _listItem.Title, _listItem.OpenTime);
	}
	
	static public void SetPageData(MessageData _msgData)
	{
		SetPageData(_msgData.LinkCategoryType, _msgData.url, _msgData.title, _msgData.time);
	}

	static public void SetPageData(MyPageNewsInfo.CATEGORY_TYPE _type, string _url, string _title, string _date)
	{
		// Create Data.
		MyPageNewsInfo myPageNews = new MyPageNewsInfo(_type, _url, _title, _date);
		
		// Set to Queue.
		SetPageData(myPageNews);
	}

	static public void SetPageData(MyPageNewsInfo _info)
	{
		// Clear Queue.
		ClearPageData();
		
		// Add Queue.
		AddPageData(_info);
	}

	static public void ClearPageData()
	{
		pageList.Clear();
	}

	static public void AddPageData(MyPageNewsInfo _info)
	{
		pageList.Enqueue(_info);
	}

	// ポップアップ用のお知らせデータを更新する
	static public void UpdatePopupData()
	{
		// Clear Queue.
		ClearPageData();

		// ポップアップ用データを全て積む
		while (IsExistNormalNext())
		{
			// Peeks with GetNextInfoViewInfo and removes with PopInfoViewInfo; the first
			// non-NORMAL entry stops the loop and stays in the status with those after it.
			MyPageNewsInfo newInfo = masterDataManager.Instance.userEtcData.myPageStatus.PopInfoViewInfo();
			AddPageData(newInfo);
		}
	}

	// ポップアップ表示用のお知らせリストから、通常のInfo表示データがあるかどうか
	static private bool IsExistNormalNext()
	{
		MyPageNewsInfo newInfo = masterDataManager.Instance.userEtcData.myPageStatus.GetNextInfoViewInfo();
		if (newInfo != null && newInfo.LinkCategoryType == MyPageNewsInfo.CATEGORY_TYPE.NORMAL)
		{
			return true;
			
		}else
		{
			return false;
		}
	}

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		
		// 次へボタンのSound設定
		foreach (Transform child in transform)
		{
			if (child.name == "BTN_IDX0")
			{
				// Turns off the collider's sounds, because Btn_Next plays the OK or cancel sound
				// itself.
				GUICollider gui = child.gameObject.GetComponent<GUICollider>();
				gui.playSelectSE = false;
				gui.playCancelSE = false;
			}
		}
		
		//次へ表示
		SetNextInfomation();
	}

	private void UpdateButton()
	{
		// Runs after a dequeue, so Count is the pages still to come; e.g. with 2 queued, the first
		// page leaves 1 and shows next, the second leaves 0 and shows close.
		if(0 < pageList.Count)
		{
			ChangeButton(false);
		}
		else
		{
			ChangeButton(true);
		}
	}
	
	private void SetNextInfomation(bool _isOpen = false)
	{
		//ページがなくなったら終了
		if(pageList.Count <= 0)
		{
			return;
		}

		// クリア
		masterDataManager.Instance.userEtcData.myPageStatus.InfoDetailPath = string.Empty;

		currentNewsInfo = pageList.Dequeue();

		title = currentNewsInfo.Title;
		url = currentNewsInfo.InfoViewPath;
		date = currentNewsInfo.Date;
		
		if(null != gsfTitle)
		{
			gsfTitle.text = title;
		}
		
		if(null != gsfDate)
		{
			gsfDate.text = date;
		}
		
		Debug.Log("== CMDWebWindowMulti :" + title + ", " +
		              url + ", " +
		              date + ", ");
		
		UpdateButton();
		
		// Awake calls with false because WindowOpened loads url; Btn_Next passes true to load at
		// once.
		if(_isOpen == true)
		{
			OpenWeb(url);
		}
	}
	
	void Btn_Next()
	{
		// The current view is destroyed first, and OpenWeb then creates a new one.
		CloseWeb();

		if(0 < pageList.Count)
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK );
			SetNextInfomation(true);
		}
		else
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CANCEL );
			ClosePanel();
		}
	}
	#endregion
}
