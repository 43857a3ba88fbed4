/*
 * Lists the users found by the last friend search, lets the player tick several of them and sends
 * friend requests for all ticked users at once. ShowGUI copies masterDataManager's search results
 * into friendSearchList, sorts it, builds the panel through PanelSet, re-ticks rows cached in the
 * static oldCheckUserDataList, and then refreshes the count, empty-state and request-button
 * visuals. The tick state lives on the panel's list parts, and ChangeRequestButton, RequestButton
 * and RequestFriendEX each read it from there. RequestFriendEX fills checkUserIds and sends
 * FRIEND_REQUEST; on success PanelSet removes those users from the list before the completion
 * dialog returns to the previous screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenFriendSearchResult : GUIScreenMultiView
{
	public static GUIScreenFriendSearchResult instance = null;

	/// <summary>
	/// Assigned in ShowGUI from multilistViewObject; the methods that walk partObjs expect ShowGUI
	/// to have run first.
	/// </summary>
	public GUISelectPanelFriendSearchResult friendSearchResultPanel = null;

	/// <summary>
	/// A copy of the search results; PanelSet removes entries from this list, not from
	/// masterDataManager's list.
	/// </summary>
	public List<userFriendData> friendSearchList;
	private List<userFriendData> checkUserIds;

	[SerializeField] private GameStringsFont gsfSearchNum = null;
	[SerializeField] private GameStringsFont gsfSortName = null;
	[SerializeField] private exSprite exspRequest = null;
	private DrawClip csUPClip;
	private DrawClip csDownClip;
	private GameObject goNoFriend;
	/// <summary>
	/// Static, so ticks outlive this screen object and are restored on the next ShowGUI; rows are
	/// matched by UserId, not by reference.
	/// </summary>
	private static List<userFriendData> oldCheckUserDataList = new List<userFriendData>();
	/// <summary>
	/// Copied into GUIScreenProfile.bFriendSearchResult_Osusume when a row's profile is opened;
	/// this class never sets it.
	/// </summary>
	public static bool bIsOsusume = false;

	private GameObject goTitle1;
	private GameObject goTitle2;
	private GUICollider pRequestButton = null;
	public GameObject goSortSeal = null;
	/// <summary>
	/// Reset in Awake, so each new screen object applies the extra sort of ShowGUI once.
	/// </summary>
	public bool bSortFirst = false;

	// =========================================================================================
	// Uniyt Frame Method
	// =========================================================================================
	protected override void Awake()
	{
		instance = this;
		base.Awake();

		checkUserIds = new List<userFriendData>();

		// Two separate DrawClip objects come from the same prefab; ShowGUI sets one up as the
		// upper clip and one as the lower.
		GameObject objUP = GUIManager.LoadCommonGUI("ClipParts/DrawColliderClip", gameObject);
		this.csUPClip = objUP.GetComponent<DrawClip>();
		GameObject objDown = GUIManager.LoadCommonGUI("ClipParts/DrawColliderClip", gameObject);
		this.csDownClip = objDown.GetComponent<DrawClip>();
		// The prefab must contain children named Window, NonFriend, TITLE, TITLE2 and
		// RequestButton, or these lookups throw.
		GameObject objWindow = this.transform.FindChild("Window").gameObject;
		this.goNoFriend = objWindow.transform.FindChild("NonFriend").gameObject;
		this.goTitle1 = this.transform.FindChild("TITLE").gameObject;
		this.goTitle2 = this.transform.FindChild("TITLE2").gameObject;
		Transform objRequestWindow = this.transform.FindChild("Window");
		pRequestButton = objRequestWindow.FindChild("RequestButton").GetComponent<GUICollider>();

		bSortFirst = false;
	}

	protected void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	// =========================================================================================
	// プライベートメソッド
	// =========================================================================================

	private void SetCommonUI()
	{
		// The panel is only created when UIFriendSearchResult is loaded; its row template is the
		// child named FriendSearchResultParts, and the last match wins if several share that name.
		if(GUIManager.IsLoadedGUI("UIFriendSearchResult")){
			GameObject partsObject = GUIManager.LoadCommonGUI("FriendSearchResult/Parts", gameObject);
			GameObject panelObject = GUIManager.LoadCommonGUI("FriendSearchResult/SelectListPanel", gameObject);
			GUISelectPanelFriendSearchResult panel = panelObject.GetComponent<GUISelectPanelFriendSearchResult>();
			panel.SetParentListView(gameObject);
			
			foreach(Transform child in partsObject.transform){
				if(child.gameObject.name == "FriendSearchResultParts"){
					panel.selectParts = child.gameObject;
				}
			}
			
			multilistViewObject[0] = panelObject;
		}
	}

	public void ChangeRequestButton()
	{
		// Each call replaces the cached ticks with the rows ticked right now.
		oldCheckUserDataList.Clear();
		bool isSelectUser = false;
		foreach (GUIListPartsFriendSearchResult parts in friendSearchResultPanel.partObjs) {
			if (parts.check) {
				isSelectUser = true;
				oldCheckUserDataList.Add(parts.friendStatus);
			}
		}
		// Any ticked row enables the collider with white text; no ticked row disables it and greys
		// the text.
		if (isSelectUser) {
			// 選択中
			Ex2DUtil.ChangeSpriteExSprite(exspRequest,"CommonUI01_btn_m_01");
			exspRequest.GetComponent<GUICollider>().activeCollider = true;
			exSpriteFont requestInputFont = exspRequest.transform.FindChild("font").GetComponent<exSpriteFont>();
			requestInputFont.topColor = Color.white;
			requestInputFont.botColor = Color.white;
		}

		else {
			// 非選択中
			Ex2DUtil.ChangeSpriteExSprite(exspRequest,"CommonUI01_btn_m_02");
			exspRequest.GetComponent<GUICollider>().activeCollider = false;
			exSpriteFont requestInputFont = exspRequest.transform.FindChild("font").GetComponent<exSpriteFont>();
			requestInputFont.topColor = Color.grey;
			requestInputFont.botColor = Color.grey;
		}
	}




	// =========================================================================================
	// パブリックメソッド
	// =========================================================================================
	/// <summary>
	/// GUIを表示する
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		GUIFaceIndicator.instance.HideLocator(false);
		
		SetCommonUI();

		// Both offsets move outward by GUIMain.VerticalSpaceSize, the upper edge up and the lower
		// edge down.
		this.csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 133.0f + GUIMain.VerticalSpaceSize, -4.0f, 20.0f);
		this.csDownClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -328.3f - GUIMain.VerticalSpaceSize, -4.0f, 20.0f);

		if(multilistViewObject != null){
			foreach(GameObject listObject in multilistViewObject){
				// If no list object's name ends with Panel, friendSearchResultPanel keeps its
				// previous value.
				if(listObject.name.EndsWith("Panel")){
					friendSearchResultPanel = listObject.GetComponent<GUISelectPanelFriendSearchResult>();
				}
			}
		}

		friendSearchList = new List<userFriendData>(masterDataManager.Instance.userFriend.searchResultList);
		FriendCommon.SetSort<userFriendData>(friendSearchList);

		PanelSet(false);

		this.UpdateParam();

		if (this.goTitle2 != null) {
			this.goTitle2.SetActive(true);
		}
		if (this.goTitle1 != null) {
			this.goTitle1.SetActive(false);
		}

		// Only the first ShowGUI of a screen object re-sorts with SetSort(2, ...) and rebuilds
		// with ResetBuild; later shows keep the sort from the one-argument SetSort above.
		if(!this.bSortFirst)
		{
			this.bSortFirst = true;
			FriendCommon.SetSort<userFriendData>(2, friendSearchList);
			PanelSet(true);
		}

		Debug.Log("oldCheckUserDataList chached " + oldCheckUserDataList.Count +", " + friendSearchResultPanel.partObjs.Count);
		foreach (GUIListPartsFriendSearchResult parts in friendSearchResultPanel.partObjs) {
			Debug.Log ("part.friendStatus.UserId" + parts.friendStatus.UserId);
			if (oldCheckUserDataList.Exists (x => parts.friendStatus != null && x.UserId == parts.friendStatus.UserId)) {
				parts.CheckOn ();
				Debug.Log ("oldCheckUserDataList chached " + parts.check);
			}
		}

		// Runs after the restore loop, so the button state and the cache match the restored ticks.
		ChangeRequestButton();

		// The sort seal is shown only when the list is empty.
		DoSortSeal(friendSearchList.Count);

	}

	public void UpdateParam()
	{
		gsfSearchNum.text = friendSearchList.Count.ToString();

		if (goNoFriend != null) {
			// A count of zero shows the NonFriend object; any other count hides it.
			if (friendSearchList.Count <= 0) {
				goNoFriend.SetActive(true);
			}
			else {
				goNoFriend.SetActive(false);
			}
		}
	}

	private void DoSortSeal(int sNum)
	{
		if (goSortSeal != null) {
			if (sNum <= 0) {
				goSortSeal.SetActive(true);
			}
			else {
				goSortSeal.SetActive(false);
			}
		}
	}

	/// <summary>
	/// GUIを非表示にする
	/// </summary> 
	public override void HideGUI()
	{
		base.HideGUI();
	}

	public static void ListPartsSelected(GameObject go, userFriendData friendData)
	{
	}

	protected override void Update()
	{
		if (pRequestButton != null)
		{
			// Set again every frame rather than once.
			pRequestButton.playSelectSE = true;
		}
	}

	private void RequestButton()
	{
		checkUserIds.Clear();
		foreach(GUIListPartsFriendSearchResult parts in friendSearchResultPanel.partObjs){
			if (parts.check){
				checkUserIds.Add(parts.friendStatus);
			}
		}

		// With nothing ticked no dialog opens.
		if (checkUserIds.Count == 0){ return; }

		// The dialog gets a copy, so checkUserIds stays empty until RequestFriendEX collects the
		// ticked users again.
		UIFriendRequestDialogEX.s_FriendList = new List<userFriendData>(checkUserIds);
		checkUserIds.Clear();
		GUIMain.ShowCommonDialog(null,"UIFriendRequestDialog", true);
	}

	public void RequestFriendEX()
	{
		checkUserIds.Clear();
		foreach(GUIListPartsFriendSearchResult parts in friendSearchResultPanel.partObjs){
			if (parts.check){
				checkUserIds.Add(parts.friendStatus);
			}
		}
		
		// With nothing ticked no request is sent.
		if (checkUserIds.Count == 0){ return; }

		// checkUserIds stays filled, so the PanelSet call in RequestSuccess drops these users from
		// the list.
		this.RequestSend(checkUserIds);
	}

	private void RequestSend(List<userFriendData> userList){
		APIAccessParameter param = new APIAccessParameter ();
		// One ID per user, in list order: two ticked users give an array of length 2.
		param.m_naFriendTargetUserIds = new int[userList.Count];
		for (int n = 0; n < userList.Count; ++n) {
			param.m_naFriendTargetUserIds [n] = userList[n].UserId;
		}
		APIAgent.Instance.Access(APIAccessId.FRIEND_REQUEST, this, "RequestSuccess", "RequestError", param, false, false);
	}

	private void RequestSuccess(){
		// Rebuilds with AllBuild after the requested users are removed, then refreshes count,
		// button and seal for the shorter list.
		PanelSet(false);

		FriendCommonDialog.MainColor = Color.white;
		FriendCommonDialog.MainMessage = "フレンド申請しました。";
		FriendCommonDialog.CloseMessage = "OK!";
		FriendCommonDialog.MainTitle = "申請完了";

		this.UpdateParam();
		this.ChangeRequestButton();

		DoSortSeal(friendSearchList.Count);

		// Closing the dialog with any result leaves the screen and clears the cached ticks.
		GUIMain.ShowCommonDialog(
			(result) => {
				GUIMain.BackScreen(true);
				oldCheckUserDataList.Clear();
			},"FriendCommonDialog", true);
	}

	public static void ListPartsFriendSelected(GameObject obj, userFriendData sFriendData)
	{
		GUIScreenProfile.bFriendSearchResult_Osusume = bIsOsusume;

		APIAccessParameter param = new APIAccessParameter();
		param.m_nProfileTargetUserId = sFriendData.UserId;
		// The profile screen is opened through a PROFILE_GET_DETAIL request for the row's UserId.
		GUIMain.ConnectReqScreen("UIProfileOther", APIAccessId.PROFILE_GET_DETAIL, param, false);
	}

	private void RequestError()
	{
	}
	
	// リストのソートボタン
	private void SortButton()
	{
		// The sort dialog's result value is ignored; any result rebuilds the panel with
		// ResetBuild.
		Action<int> action = (result) => {
			PanelSet(true);
		};
		
		FriendCommon.ShowSortDialog<userFriendData>(action, friendSearchList);
	}

	private void PanelSet(bool reset)
	{
		// Every call drops the users held in checkUserIds from the list and then empties it. Users
		// collected by RequestButton are not held there, so they stay in the list.
		friendSearchList.RemoveAll(x => checkUserIds.Contains(x));
		checkUserIds.Clear();

		friendSearchResultPanel.initLocation = true;

		if(reset){
			// ResetBuild and AllBuild both receive the already filtered friendSearchList.
			friendSearchResultPanel.ResetBuild(friendSearchList);
		} else {
			friendSearchResultPanel.AllBuild(friendSearchList);
		}

		// The sort label is refreshed after every build from FriendCommon.SortName.
		this.gsfSortName.text = FriendCommon.SortName;
	}

	// --------------------------------------------
	// ボタンイベント関係

	// Backボタン( + IOSのハードボタン)
	public void ButtonBack()
	{
		// Leaving clears the cached ticks so they are not restored the next time this screen is
		// shown.
		oldCheckUserDataList.Clear();
		GUIMain.BackScreen(true);
	}

	public void ButtonFriendList()
	{
		// Clearing here also keeps the ticks from reappearing after a new search.
		oldCheckUserDataList.Clear();
		GUIMain.ReqScreen("UIFriendSearch", true);
	}
	
	// ヘルプボタン
	public void ButtonHelp()
	{
		// Help opens only when GUITitle.checkTitleHelp returns true; otherwise the button only
		// writes a log line.
		if(GUITitle.instance.checkTitleHelp()){
			Debug.Log("SHOW HELP!!");
			GUITitle.instance.ButtonHelp();
		} else {
			Debug.Log("HELP URL INVALID!!");
		}
	}



}
