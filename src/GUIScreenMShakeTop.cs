/*
 * Drives the shake top screen. It shows the shake counts, requests the user history list and
 * builds history cards in a layout chosen by the number of entries. For three or more entries,
 * four cards form a looping carousel that scrolls by itself. Update runs three per-frame parts:
 * carousel movement, one-time tutorial instantiation and tutorial playback. UserListAnimType is
 * shared by the scroll coroutine, the touch handlers called from
 * GUIScreenMShakeUserHistoryCollider, the profile request and the shake fade-out. _FADEOUT is
 * never cleared here and blocks both scroll restart paths. ShowGUI resets the tutorial and sends
 * the history request; the success callback creates cards, and RefleshUserListItemObje fills them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScreenMShakeTop : GUIScreen
{
	//	Const Parametar
	private enum SEQ_LOAD
	{
		NONE,
		/// <summary>
		/// SetCommonUI sets START; the next SeqLoadSSTutorial call instantiates every tutorial
		/// prefab and moves to END, so loading happens once per show.
		/// </summary>
		START,
		WAIT,
		END,
	}
	
	/// <summary>
	/// _SCROLL lets Update move the layout each frame, _MANUAL lets drags move it, _NONE leaves it
	/// still, and _FADEOUT is set when shaking begins.
	/// </summary>
	private enum USERLIST_ANIMTYPE
	{
		_NONE,
		_SCROLL,
		_MANUAL,
		_FADEOUT,
	}
	
	[SerializeField]
	private float userListMoveSpeed = 100.0f;
	[SerializeField]
	private float userListStartScrollTime = 1.0f;
	[SerializeField]
	private float UserListLayoutScrollX_Min = -300.0f;
	[SerializeField]
	private float UserListLayoutScrollX_Max = 300.0f;
	[SerializeField]
	private float UserListLayoutScrollX_Plus = 235.5f;
	
	/// <summary>
	/// Cards made for the current layout: one or two, or four once there are three or more entries.
	/// </summary>
	private List<GameObject> userListItemObje = new List<GameObject>();
	
	private GameObject userListObj;
	private GameObject userListLayout;
	[SerializeField]
	private GameObject[] userListLayouts;
	
	
	[SerializeField]
	private GameObject shakeTitle;
	[SerializeField]
	private GameObject shakeStand;
	
	private int userListNum;
	private ShakeMonsterUserHistoryListItem[] userHistoryListItemData;
	
	private USERLIST_ANIMTYPE UserListAnimType;
	private int UserListAnimPhase;
	/// <summary>
	/// History index shown in the first slot, kept between 0 and userListNum-1 by
	/// AddPositionUserListLayout.
	/// </summary>
	private int UserListLayoutOffset;
	
	private SsSprite ssTutorial;
	/// <summary>
	/// Stays at -1 until every tutorial object exists; UpdateSSTutorial then sorts them and starts
	/// at 0.
	/// </summary>
	private int ssTutorialIndex;
	[SerializeField]
	private List<GameObject> ssTutorialPrefabs;
	[SerializeField]
	private GameObject ssScreen;
	
	private GameObject noFriendWindow;
	
	private GameObject btnShakeUserLogObject;
	
	[SerializeField]
	private GameStringsFont ShakeCountNum;
	
	[SerializeField]
	private GameStringsFont ShakeUserCountNum;
	
	private int PushUserListUserId;
	private bool IsPushUserList;
	/// <summary>
	/// While IsPushUserList is true, the card showing PushUserListUserId is drawn at this scale,
	/// taken from the touched collider's changeSize.
	/// </summary>
	private float PushUserListChangeSize;
	
	protected override void Awake()
	{
		// call the original Awake block
		base.Awake();
		
	}
	
	void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIMShakeTop"))
		{
			// Both objects are looked up on the first show (Find skips them once hidden) and hidden
			// until history arrives; the history callback later dereferences them without a null check.
			if(noFriendWindow == null) noFriendWindow = GameObject.Find("BG_NO_FRIEND_WINDOW");
			if(noFriendWindow != null)
			{
				noFriendWindow.SetActive(false) ;
			}
			
			if(btnShakeUserLogObject == null) btnShakeUserLogObject = GameObject.Find("Btn_ShakeUserLog") ;
			if(btnShakeUserLogObject != null)
			{
				btnShakeUserLogObject.SetActive(false) ;
			}
		}
		
		if(ShakeCountNum != null)
		{
			ShakeCountNum.text = masterDataManager.Instance.shakeData.shakeMonsterTopInfo.ShakeCount.ToString();
		}
		if(ShakeUserCountNum != null)
		{
			ShakeUserCountNum.text = masterDataManager.Instance.shakeData.shakeMonsterTopInfo.ShakePartnerCount.ToString();
		}
		
		// Clears the previous show's tutorial objects; with ssTutorialIndex back at -1, playback
		// restarts from the first name once loading is complete.
		foreach(GameObject oldTutorial in listTutorialObj) { Destroy(oldTutorial); }
		ssTutorial = null;
		listTutorialObj.Clear();
		fTimer = 0.5f;
		mSeq = SEQ_LOAD.START;
		ssTutorialIndex = -1;
		
		APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_GET_USER_HISTORY_LIST, this, "SuccessGetUserHistoryInfo", "ErrorGetUserHistoryInfo");
	}
	
	
	private void SuccessGetUserHistoryInfo(UnityEngine.Object obj)
	{
		// The result is read from shakeData rather than from the callback argument.
		userListNum = masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems.Length;
		Debug.Log("userListNum : " + userListNum);
		userHistoryListItemData = masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems;
		foreach(GameObject oldItem in userListItemObje) { Destroy(oldItem); }
		userListItemObje.Clear();
		
		int slotCount;
		// Picks slots by count: 0 entries get no layout, 1 and 2 get layouts with one and two
		// slots, and 3 or more get four slots. That last case also schedules auto-scroll after
		// userListStartScrollTime. With exactly 3 entries, four slots repeat one user, for example
		// 0, 1, 2, 0.
		switch(userListNum)
		{
		case 0:
			userListLayout = null;
			slotCount = 0;
			break;
		case 1:
			userListLayout = userListLayouts[0];
			slotCount = 1;
			break;
		case 2:
			userListLayout = userListLayouts[1];
			slotCount = 2;
			break;
		default:
			userListLayout = userListLayouts[2];
			slotCount = 4;
			StartCoroutine("StartUserListScrollCoroutine");
			break;
		}
		
		//リストが0件の場合はNO FREINDウインドウを表示
		if(slotCount <= 0)
		{
			noFriendWindow.SetActive(true) ;
		}
		
		if(userListNum > 0)
		{
			btnShakeUserLogObject.SetActive(true) ;
		}
		
		// Unlike the select screen, each card is parented to its slot, and its scale is reset to 1
		// after parenting.
		for(int i=1; i<=slotCount; ++i)
		{
			GameObject objItem = (userListLayout.transform.FindChild("ListItem"+i)).gameObject;
			
			Transform slot = objItem.transform;
			GameObject boxItem = GameObject.Instantiate(Resources.Load("Screen/UIMShakeUserHistoryInfoBase"),slot.position, slot.rotation) as GameObject;
			boxItem.GetComponent<GUICollider>().CallBackClass = this.gameObject;
			boxItem.GetComponent<GUICollider>().MethodToInvoke = "btnSelectUser";
			// Gives the card's collider a back-reference so touches on it reach the
			// OnTouch*UserList handlers below.
			boxItem.GetComponent<GUIScreenMShakeUserHistoryCollider>().mshakeTop = this.gameObject.GetComponent<GUIScreenMShakeTop>();
			userListItemObje.Add(boxItem);
			
			boxItem.transform.parent = slot;
			boxItem.transform.localScale = new Vector3(1,1,1);
		}
		
		RefleshUserListItemObje();
	}
	
	
	private void ErrorGetUserHistoryInfo(UnityEngine.Object obj)
	{
		
	}
	
	public override void ShowGUI()
	{
		SetCommonUI();
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	protected override void Update()
	{
		base.Update();
		
		UpdateUserListLayout();
		SeqLoadSSTutorial();
		UpdateSSTutorial();
	}
	
	//シェイクボタン
	void btnShake()
	{
		//お手持ちのモンスター数が所持上限の場合
		if(MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax)
		{
			//注意ウィンドウを展開
			CMDConfirmMonsterMax.SetAlertText(string.Empty) ;
			CMDConfirmMonsterMax.SetAllFonts(MonsterManager.GetMonsterCount() , MonsterManager.MonsterNumMax) ;
			// MonsterMaxBtnAct runs when the dialog closes; the shake fade-out is not started in
			// this case.
			GUIMain.ShowCommonDialog(MonsterMaxBtnAct, "CMDConfirmMonsterMax", true) ;
			return ;
		}
		
		
		StartFadeOut();
	}
	
	void UIReturn()
	{
		GUIMain.ReqScreen("UIWorldSelect",true);
		return;
	}
	
	void btnShakeLog()
	{
		APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST, this, "shakeMonsterGetHistoryListSuccess", "shakeMonsterGetHistoryListError");
	}
	
	void btnShakeMonsterAlbum()
	{
		APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_GET_ALBUM, this, "shakeMonsterGetAlbumSuccess", "shakeMonsterGetAlbumError");
	}
	
	void btnShakePriceList()
	{
		APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_GET_REWARD_LIST, this, "shakeMonsterGetRewardListSuccess", "shakeMonsterGetRewardListError");
	}
	
	private void shakeMonsterGetRewardListSuccess()
	{
		PopupObject = GUIManager.LoadCommonGUI("PriceList/GUIViewShakePriceList", this.gameObject);
		
		GUICommonMultiViewAppend multiApp = PopupObject.GetComponent<GUICommonMultiViewAppend>();
		
		multiApp.CloseSendMessageObject	= this.gameObject;
		multiApp.CloseSendMessage		= "CloseShakeRewardList";
		GUIManager.ShowGUI("ListViewDialogBarrier");
	}
	
	private void shakeMonsterGetRewardListError()
	{
	}
	
	private void CloseShakeRewardList()
	{
		if(PopupObject != null)
		{
			Destroy(PopupObject);
			PopupObject = null;
			GUIManager.HideGUI("ListViewDialogBarrier");
		}
	}
	
	private void shakeMonsterGetAlbumSuccess()
	{
		PopupObject = GUIManager.LoadCommonGUI("Shake/ShakeMonsterAlbumDialog", this.gameObject);
		
		GUICommonMultiViewAppend multiApp = PopupObject.GetComponent<GUICommonMultiViewAppend>();
		
		multiApp.CloseSendMessageObject	= this.gameObject;
		multiApp.CloseSendMessage		= "CloseShakeMonsterAlbum";
		GUIManager.ShowGUI("ListViewDialogBarrier");
	}
	
	private void shakeMonsterGetAlbumError()
	{
	}
	
	private void CloseShakeMonsterAlbum()
	{
		if(PopupObject != null)
		{
			Destroy(PopupObject);
			PopupObject = null;
			GUIManager.HideGUI("ListViewDialogBarrier");
		}
	}
	
	void shakeMonsterGetHistoryListSuccess()
	{
		GUIMain.ReqScreen("UIShakeMonsterHistoryList",true);
	}
	
	void shakeMonsterGetHistoryListError()
	{
	}
	
	void btnShakeUserLog()
	{
		masterDataManager.Instance.userTemporary.m_nShakeHistoryTypeSelection = UserTemporary.SHAKEHISTORY_TYPE.USER;
		GUIMain.ConnectReqScreen("UIShakeMonsterUserHistoryList",1304,null,false) ;
	}
	
	private void RefleshUserListItemObje()
	{
		// pullDownVal is set to the history index rather than the slot index, so btnSelectUser and
		// the touch handlers index userHistoryListItemData directly. The pushed card is matched by
		// UserId, so its enlarged scale follows the user when a wrap moves that user to another
		// slot.
		if(userListNum <= 2)
		{
			for(int i=0; i<userListNum; ++i)
			{
				GameObject objItem = userListItemObje[i];
				GUIScreenMShakeUserHistoryInfo compInfo = objItem.GetComponent<GUIScreenMShakeUserHistoryInfo>();
				compInfo.SetListInfo(userHistoryListItemData[i]);
				objItem.GetComponent<GUICollider>().pullDownVal = i;
				objItem.transform.localScale = new Vector3(1,1,1);
				
				
				if(IsPushUserList)
				{
					if(PushUserListUserId == userHistoryListItemData[i].UserId)
					{
						objItem.transform.localScale = new Vector3(PushUserListChangeSize,PushUserListChangeSize,PushUserListChangeSize);
					}
				}
			}
		}
		else if(userListNum == 3)
		{
			for(int i=0; i<4; ++i)
			{
				GameObject objItem = userListItemObje[i];
				// Example: with 5 entries and offset 3, slots 0 to 3 show entries 3, 4, 0 and 1.
				int offset	= (i + UserListLayoutOffset) % userListNum;
				GUIScreenMShakeUserHistoryInfo compInfo = objItem.GetComponent<GUIScreenMShakeUserHistoryInfo>();
				compInfo.SetListInfo(userHistoryListItemData[offset]);
				objItem.GetComponent<GUICollider>().pullDownVal = offset;
				objItem.transform.localScale = new Vector3(1,1,1);
				
				if(IsPushUserList)
				{
					if(PushUserListUserId == userHistoryListItemData[offset].UserId)
					{
						objItem.transform.localScale = new Vector3(PushUserListChangeSize,PushUserListChangeSize,PushUserListChangeSize);
					}
				}
			}
		}
		else
		{
			for(int i=0; i<4; ++i)
			{
				GameObject objItem = userListItemObje[i];
				int offset	= (i + UserListLayoutOffset) % userListNum;
				GUIScreenMShakeUserHistoryInfo compInfo = objItem.GetComponent<GUIScreenMShakeUserHistoryInfo>();
				compInfo.SetListInfo(userHistoryListItemData[offset]);
				objItem.GetComponent<GUICollider>().pullDownVal = offset;
				objItem.transform.localScale = new Vector3(1,1,1);
				
				if(IsPushUserList)
				{
					if(PushUserListUserId == userHistoryListItemData[offset].UserId)
					{
						objItem.transform.localScale = new Vector3(PushUserListChangeSize,PushUserListChangeSize,PushUserListChangeSize);
					}
				}
			}
		}
	}
	
	private void StartUserListScroll()
	{
		// Checks the entry count in shakeData again and refuses while fading out. The scroll
		// starts only after the coroutine's delay.
		if((masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems.Length >= 3) && (UserListAnimType != USERLIST_ANIMTYPE._FADEOUT))
		{
			StartCoroutine("StartUserListScrollCoroutine");
		}
	}
	
	private IEnumerator StartUserListScrollCoroutine()
	{
		yield return new WaitForSeconds(userListStartScrollTime);
		
		// A StopCoroutine call before this line cancels the pending start, which is how touches
		// and profile requests stop the scroll.
		UserListAnimType	= USERLIST_ANIMTYPE._SCROLL;
	}
	
	private void StartFadeOut()
	{
		StartCoroutine("StartFadeAnim", 0);
	}
	
	/// <summary>
	/// Phase 0 marks _FADEOUT, slides the list to world x 800 and the title to x -800 over 0.25 s,
	/// and then starts phase 1. Phase 1 drops the stand to y -800 over 0.35 s and then requests
	/// UIMShakeCheck.
	/// </summary>
	private IEnumerator StartFadeAnim(int InPhase)
	{
		switch(InPhase)
		{
		case 0:
			
			UserListAnimType	= USERLIST_ANIMTYPE._FADEOUT;
			
			if(userListLayout != null)
			{
				Transform tm = userListLayout.transform;
				iTween.MoveTo(userListLayout, iTween.Hash
					("x", 800,
					 "y", tm.position.y,
					 "z", tm.position.z,
					 "time", 0.25f, 
					 "easetype", iTween.EaseType.linear));
			}
			
			Transform tm_t = shakeTitle.transform;
			iTween.MoveTo(shakeTitle, iTween.Hash
				("x", -800,
				 "y", tm_t.position.y,
				 "z", tm_t.position.z,
				 "time", 0.25f,
				 "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.25f);
			StartCoroutine("StartFadeAnim", 1);
			
			break;
			
		case 1:
			
			Transform tm_type = shakeStand.transform;
			iTween.MoveTo(shakeStand, iTween.Hash
				("x", tm_type.position.x,
				 "y", -800,
				 "z", tm_type.position.z,
				 "time", 0.35f,
				 "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.35f);
			GUIMain.ReqScreen("UIMShakeCheck", false);
			
			break;
		}
	}
	
	private void UpdateUserListLayout()
	{
		if(UserListAnimType == USERLIST_ANIMTYPE._SCROLL)
		{
			AddPositionUserListLayout(Time.deltaTime * -userListMoveSpeed);
		}
	}
	
	private void AddPositionUserListLayout(float InAddX)
	{
		// Wraps the carousel. With Min -300 and Plus 235.5, an x of -300.4 becomes -64.9 and the
		// offset moves forward one step. The cards are then refilled, so the layout jumps back
		// while the contents advance, and the loop looks endless. Crossing Max does the reverse,
		// with the offset wrapping down to userListNum-1.
		Vector3 tempPos = userListLayout.transform.position;
		tempPos.x += InAddX;
		if(tempPos.x <= UserListLayoutScrollX_Min)
		{
			tempPos.x += UserListLayoutScrollX_Plus;
			// Pre-increment, then modulo: with 5 entries an offset of 4 becomes 0.
			UserListLayoutOffset	= ++UserListLayoutOffset % userListNum;
			
			RefleshUserListItemObje();
		}
		if(tempPos.x >= UserListLayoutScrollX_Max)
		{
			tempPos.x -= UserListLayoutScrollX_Plus;
			UserListLayoutOffset--;
			if(UserListLayoutOffset < 0)
			{
				UserListLayoutOffset	= userListNum-1;
			}
			
			RefleshUserListItemObje();
		}
		
		userListLayout.transform.position	= tempPos;
	}
	
	private List<GameObject> listTutorialObj = new List<GameObject>();
	
	private void PlaySSTutorial()
	{
		// Activates and plays the tutorial at ssTutorialIndex, and makes it the one
		// UpdateSSTutorial watches; an index past the list does nothing.
		if(ssTutorialIndex < listTutorialObj.Count)
		{
			GameObject target = listTutorialObj[ssTutorialIndex];
			ssTutorial = target.GetComponent<SsSprite>();
			ssTutorial.Play();
			ssTutorial.UpdateAlways();
			target.SetActive(true);
		}
	}
	
	private float fTimer = 0.1f;
	
	private SEQ_LOAD mSeq = SEQ_LOAD.NONE;
	private int iLoadIndex = 0;
	private void SeqLoadSSTutorial()
	{
		switch(mSeq)
		{
		case SEQ_LOAD.NONE:
			break;
			
		case SEQ_LOAD.START:
			foreach(GameObject prefab in ssTutorialPrefabs)
			{
				GameObject go = (GameObject)GameObject.Instantiate(prefab);
				// Keeping the prefab name avoids Unity's "(Clone)" suffix, so the name sort in
				// UpdateSSTutorial follows prefab names.
				go.name = prefab.name;
				go.transform.position = ssScreen.transform.position;
				go.transform.parent = ssScreen.transform;
				ssTutorial = go.GetComponent<SsSprite>();
				ssTutorial.Pause();
				go.SetActive(false);
				listTutorialObj.Add(go);
			}
			mSeq = SEQ_LOAD.END;
			break;
			
		case SEQ_LOAD.WAIT:
			break;
			
		case SEQ_LOAD.END:
			break;
		}
	}
	
	private GameObject PopupObject = null ;
	
	private bool downloading = false;
	
	
	private void UpdateSSTutorial()
	{
		// When the current tutorial ends, it is reset and hidden, and the index moves on modulo
		// the prefab count. For example, with 3 prefabs the order is 0, 1, 2, 0. Once every object
		// exists and the index is still -1, the list is sorted by name and playback starts at 0.
		if(ssTutorial != null && ssTutorial.IsAnimationFinished())
		{
			ssTutorial.ResetAnimationStatus();
			ssTutorial.AnimFrame = 0;
			ssTutorial.gameObject.SetActive(false);
			ssTutorialIndex = (ssTutorialIndex+1)%ssTutorialPrefabs.Count;
			PlaySSTutorial();
		}
		else if(ssTutorialPrefabs.Count == listTutorialObj.Count && ssTutorialIndex < 0)
		{
			listTutorialObj.Sort((obj1, Obj2)=> obj1.name.CompareTo(Obj2.name));	//ソート	アルファベット順
			ssTutorialIndex = 0;
			PlaySSTutorial();
		}
	}
	
	void UIHelp()
	{
		if(GUITitle.instance.checkTitleHelp()){
			GUITitle.instance.ButtonHelp();
		}
	}
	
	private void btnSelectUser(GUICollider _push)
	{
		// pullDownVal holds the history index that RefleshUserListItemObje assigned.
		requestOtherProfile(userHistoryListItemData[_push.pullDownVal].UserId);
	}
	
	public void requestOtherProfile(int sProfileId)
	{
		APIAccessParameter parameter = new APIAccessParameter();
		parameter.m_nProfileTargetUserId	= sProfileId;
		
		APIAgent.Instance.Access(APIAccessId.PROFILE_GET_DETAIL, this, "otherProfileSuccess", "otherProfileError",parameter);
		
		// Freezes auto-scroll while the profile loads; otherProfileError restarts it, and
		// otherProfileSuccess leaves the screen.
		if(UserListAnimType != USERLIST_ANIMTYPE._FADEOUT)
		{
			if((masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems.Length >= 3))
			{
				UserListAnimType	= USERLIST_ANIMTYPE._NONE;
				StopCoroutine("StartUserListScrollCoroutine");
			}
		}
	}
	
	public void otherProfileSuccess()
	{
		GUIMain.ReqScreen("UIProfileOther",true);
	}
	
	public void otherProfileError()
	{
		StartUserListScroll();
	}
	
	public void OnTouchBeganUserList(Touch touch,Vector2 pos,GUICollider _push)
	{
		// Cancels any pending scroll start and hands movement to drags, unless the shake fade-out
		// has begun. Either way the touched user is enlarged through RefleshUserListItemObje.
		if(UserListAnimType != USERLIST_ANIMTYPE._FADEOUT)
		{
			if(masterDataManager.Instance.shakeData.shakeMonsterUserHistoryListItems.Length >= 3)
			{
				StopCoroutine("StartUserListScrollCoroutine");
				UserListAnimType	= USERLIST_ANIMTYPE._MANUAL;
			}
		}
		PushUserListUserId	= userHistoryListItemData[_push.pullDownVal].UserId;
		IsPushUserList		= true;
		PushUserListChangeSize	= _push.changeSize;
		RefleshUserListItemObje();
	}
	
	public void OnTouchEndedUserList(Touch touch,Vector2 pos,bool flag)
	{
		// The state stays _MANUAL until StartUserListScrollCoroutine's delay passes and sets
		// _SCROLL.
		StartUserListScroll();
		IsPushUserList = false;
		RefleshUserListItemObje();
	}
	
	public void OnTouchMovedUserList(Vector2 InMove)
	{
		if(UserListAnimType == USERLIST_ANIMTYPE._MANUAL)
		{
			// The collider sends its per-frame drag delta, and only the x part moves the layout,
			// in the same units as the auto-scroll.
			AddPositionUserListLayout(InMove.x);
		}
	}
	
	
	//おてもちのモンスターが所持上限数に達している場合
	static void MonsterMaxBtnAct( int idx )
	{
		// The choice comes from CMDConfirmMonsterMax.GetBtnIDX(); any index other than 0 to 3 does
		// nothing.
		int btnIdx = CMDConfirmMonsterMax.GetBtnIDX() ;
		if( 0 == btnIdx )
		{
			//おてもちリストへ
			GUIMain.ReqScreen("UIMonsterTop",true) ;
		}
		else
		if( 1 == btnIdx )
		{
			//合成候補が未定だったら
			if( MonsterManager.monsterDataComposition == null )
			{
				//仮で最初のパーティを設定
				List<MonsterParty> party = MonsterManager.GetMonsterParty() ;
				MonsterParty pt = party[0] ;
				MonsterManager.monsterDataComposition = pt.monsterData[0] ;
			}

			//合成確認画面へ
			GUIMain.ReqScreen("UIMonsterCompositionConfirmation",true) ;
		}
		else
		if( 2 == btnIdx )
		{
			//売却画面へ
			GUIMain.ReqScreen("UIMonsterSell",true) ;
		}
		else
		if( 3 == btnIdx )
		{
			//キャンセル
		}
	}
}
