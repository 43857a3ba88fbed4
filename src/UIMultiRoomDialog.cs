/*
 * Drives the multiplayer room dialog for both the host creating a room and a guest joining one,
 * tracking the screen through a STATUS value that UpdateStatus changes together with the message
 * and button labels. Socket replies for room creation, entry, permits, start and disconnects
 * arrive through handlers registered in Awake or through SetInRoomCallback, and each handler
 * updates the members array and the per-slot player windows. The host path runs SetupCreateRoom,
 * OnPressOK, then CreateRoomInit. The guest path runs SetupRoomDetail, OnPressOK, startEnterRoom,
 * then EnterRoomInit, or waits in WAIT_PERMIT for the host's answer. Disconnects go through
 * ShowDisconnect and _Connect, which count retries against retryMax before offering a return to
 * the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 人が集った時の画面
/// </summary>
public class UIMultiRoomDialog : UIDialog
{
	/// <summary>
	/// Scene anchors for the player slots, one per index from 0 to MAX_PLAYER_NUM-1, and each
	/// instantiated window is parented under the anchor with the same index.
	/// </summary>
	[SerializeField]
	private GameObject[] playerPartParents = new GameObject[MAX_PLAYER_NUM];
	/// <summary>
	/// The window currently instantiated in each slot, either a member window or a recruit window,
	/// so that the next build at that index can destroy it first.
	/// </summary>
	GameObject[] playerParts = new GameObject[MAX_PLAYER_NUM];

	/// <summary>
	/// Scene references to the footer buttons: the host OK and No pair, the single guest No button,
	/// and the room-settings change button.
	/// </summary>
	[System.Serializable]
	private class Button
	{
		public GameObject hostOk;
		public GameObject hostNo;
		public GameObject guestNo;
		public GameObject change;
	}
	/// <summary>
	/// Label texts applied by SetButtonText for each STATUS.
	/// </summary>
	[System.Serializable]
	private class ButtonText
	{
		public string okCreate = "OK!";
		public string noCreate = "キャンセル";
		public string okHost = "出発する";
		public string noHost = "解散する";
		public string okJoin = "OK!";
		public string noJoin = "キャンセル";
		public string noGuest = "退出する";
	}
	/// <summary>
	/// Messages shown in messageField for each STATUS, looked up by GetMessage.
	/// </summary>
	[System.Serializable]
	private class MessageText
	{
		public string createRoom = "このルームを作成しますか?";
		public string start = "クエストを開始します";
		public string waitStartAsHost = "メンバー参加待機中...\n通信環境のよい場所で行ってください";
		public string waitStartAsGuest = "出発待機中...";
		public string confirmEnterRoom = "このルームに参加しますか?";
		public string waitPermit = "承認待機中...\nしばらくおまちください";
	}

	[SerializeField]
	private Button button;
	[SerializeField]
	private ButtonText buttonText;
	[SerializeField]
	private MessageText messageText;


	// ダンジョン情報
	[SerializeField]
	private GameObject dungeonParent;

	// ルーム情報
	[SerializeField]
	private UILabel roomNumber;
	[SerializeField]
	private UILabel messageField;
	[SerializeField]
	private UILabel roomMessageField;
	[SerializeField]
	private UILabel policyField;
	[SerializeField]
	private UISprite policyBg;
	[SerializeField]
	private UILabel recruitmentField;
	[SerializeField]
	private UISprite recruitmentBg;

	// 編集ボタン
	[SerializeField]
	private GameObject changeConfig;

	// メンバーウインドウ
	private bool[] m_Members;

	// リトライ回数：再接続中にユーザーが放置し続けた時に一定回数で上位に戻す為
	[SerializeField]
	private int retryMax = 3;
	/// <summary>
	/// Attempt number of the reconnect in progress, set by ShowDisconnect and read by _Connect to
	/// pass count+1 when a reconnect fails.
	/// </summary>
	private int retryCount = 0;

	/// <summary>
	/// Set when a guest presses No while waiting to start, so that a start notice arriving during
	/// the exit is ignored in onReceiveStartMulti.
	/// </summary>
	private bool isExit = false;

	// ダイアログオープン前に入力された情報：OKが押された場合に設定する
	private string m_roomMessage;
	/// <summary>
	/// UpdateRoomStatus keeps these three values current, and OnPressOK in CREATE_ROOM sends them
	/// to startCreateRoom, so the room is created with whatever settings were last applied.
	/// </summary>
	private MatchingRoomPolicyBit m_roomPolicy = 0;
	private MatchingRecruitmentPolicyBit m_recruitmentPolicy = 0;

	// 入力情報
	private int m_roomNumber;
	private int m_MyIndex;
	private bool m_bIsHost;

	// 展開ダンジョンモデル
	private GameObject m_dungeonPart;

	// ルーム情報
	private int roomId;
	/// <summary>
	/// Joined users by slot. A null entry means the slot is free. RemoveMember shifts later users
	/// down, so members stay packed at the front.
	/// </summary>
	private APISocketMatchingCommonUser[] members = new APISocketMatchingCommonUser[MAX_PLAYER_NUM];

	/// <summary>
	/// Pending join requests that arrive while a permit dialog is already open, handled one at a
	/// time by ReqDialogPermit.
	/// </summary>
	private List<APISocketMatchingCommonUser> m_requestQue;
	/// <summary>
	/// Permit dialog currently open, kept so a CANCEL request can close it; OnReceivePermitStatus
	/// clears it when an answer is sent.
	/// </summary>
	private UIMultiPlayRoomPermitDialog m_permitDialog;

	// 画面の状態
	private STATUS m_status = STATUS.CREATE_ROOM;

	/// <summary>
	/// Screen states. Host: CREATE_ROOM, then WAIT_START_AS_HOST, then START. Guest:
	/// CONFIRM_ENTER_ROOM, then WAIT_START_AS_GUEST directly, or through WAIT_PERMIT when the room
	/// requires approval, then START.
	/// </summary>
	private enum STATUS
	{
		CREATE_ROOM,
		WAIT_START_AS_HOST,
		WAIT_START_AS_GUEST,
		START,
		CONFIRM_ENTER_ROOM,
		WAIT_PERMIT
	}

	// 開始可能人数
	private const int MIN_START_MEMBERS = 2;
	/// <summary>
	/// Size of members, playerParts and playerPartParents, and the upper bound of every slot loop.
	/// </summary>
	private const int MAX_PLAYER_NUM = 4;

	private STATUS GetStatus()
	{
		return m_status;
	}

	/// <summary>
	/// Labels are updated before m_status is stored, but nothing here reads m_status in between, so
	/// the visible texts and the stored state match once the call returns.
	/// </summary>
	private void UpdateStatus(STATUS status)
	{
		SetMessageText(status);
		SetButtonText(status);

		m_status = status;
	}

	void SetMessageText(STATUS status)
	{
		messageField.text = GetMessage(status);
	}

	string GetMessage(STATUS status)
	{
		switch (status)
		{
		case STATUS.CREATE_ROOM:
			return messageText.createRoom;
		case STATUS.WAIT_START_AS_HOST:
			return messageText.waitStartAsHost;
		case STATUS.WAIT_START_AS_GUEST:
			return messageText.waitStartAsGuest;
		case STATUS.START:
			return messageText.start;
		case STATUS.CONFIRM_ENTER_ROOM:
			return messageText.confirmEnterRoom;
		case STATUS.WAIT_PERMIT:
			return messageText.waitPermit;

		}
		return null;
	}

	/// <summary>
	/// CONFIRM_ENTER_ROOM reuses the create-room labels. Host states show the OK and No pair, while
	/// guest waiting states show only the guest No button.
	/// </summary>
	void SetButtonText(STATUS status)
	{
		switch (status)
		{
		case STATUS.CREATE_ROOM:
			SetButtonTextHost(buttonText.okCreate, buttonText.noCreate);
			break;
		case STATUS.CONFIRM_ENTER_ROOM:
			SetButtonTextHost(buttonText.okCreate, buttonText.noCreate);
			break;
		case STATUS.WAIT_START_AS_HOST:
			SetButtonTextHost(buttonText.okHost, buttonText.noHost, true);
			break;
		case STATUS.WAIT_START_AS_GUEST:
			SetButtonTextGuest(buttonText.noGuest);
			break;
		case STATUS.WAIT_PERMIT:
			SetButtonTextGuest(buttonText.noGuest);
			break;
		}
	}

	/// <summary>
	/// The change button is only switched on here when canChange is true and never switched off, so
	/// it stays visible until SetButtonTextGuest hides it.
	/// </summary>
	void SetButtonTextHost(string okText, string noText, bool canChange = false)
	{
		button.hostOk.SetActive(true);
		button.hostNo.SetActive(true);
		button.guestNo.SetActive(false);

		if(canChange)
		{
			button.change.SetActive(true);
		}
		button.hostOk.GetComponentInChildren<UILabel>().text = okText;
		button.hostNo.GetComponentInChildren<UILabel>().text = noText;
	}

	void SetButtonTextGuest(string text)
	{
		button.hostOk.SetActive(false);
		button.hostNo.SetActive(false);
		button.guestNo.SetActive(true);
		button.change.SetActive(false);
		button.guestNo.GetComponentInChildren<UILabel>().text = text;
	}

	// ========================================================================
	protected override void Awake()
	{
		// Registers the four handlers that are not part of SetInRoomCallback; OnDestroy exits the
		// same four ids.
		base.Awake();

		m_Members = new bool[MAX_PLAYER_NUM];
		for (int ii = 0; ii < m_Members.Length; ii++)
		{
			m_Members[ii] = false;
		}

		// ルーム作成結果受信
		APISocket.Instance.Entry(APISocketId.MATHING_RETURN_ROOM_FOR_HOST,
			new APISocket.APISocketCallbackComplete(successReturnRoomForHost),
			new APISocket.APISocketCallbackError(errorReturnRoomForHost));

		APISocket.Instance.Entry(APISocketId.MATHING_GET_TIMER,
			new APISocket.APISocketCallbackComplete(successGetTimer),
			new APISocket.APISocketCallbackError(errorGetTimer));

		APISocket.Instance.Entry(APISocketId.MATHING_UPDATE_ROOM_INFO,
			new APISocket.APISocketCallbackComplete(onReceiveUpdateInfo),
			new APISocket.APISocketCallbackError(onReceiveUpdateInfoError));

		APISocket.Instance.Entry(APISocketId.MATHING_GET_ROOM_DETAIL,
			new APISocket.APISocketCallbackComplete(onSuccessConfirmEnterRoom),
			new APISocket.APISocketCallbackError(onErrorConfirmEnterRoom));


		// The queue must exist before any permit request arrives, because ReqDialogPermit reads
		// its Count without a null check.
		m_requestQue = new List<APISocketMatchingCommonUser>();
	}	// protected override void Awake()

	// ========================================================================
	void successReturnRoomForHost(object obj)
	{
		// A successful return to the room as host stops the release countdown: _timer exits when
		// it sees timeForRelease at 0 or below.
		APISocketCallbackMatchingReturnRoomForHost res = obj as APISocketCallbackMatchingReturnRoomForHost;

		timeForRelease = 0;
	}

	// ========================================================================
	void errorReturnRoomForHost(APISocketError error)
	{
		// ルーム破棄なのでルーム選択へ
		OnClick_BackButton();

		// トップに戻置くか？
		UIMultiPlayScreen.instance.ShowTop();
	}

	/// <summary>
	/// Release countdown shared by successGetTimer and _timer. timeForRelease is in the same
	/// seconds unit as Time.realtimeSinceStartup, and 0 stops the countdown.
	/// </summary>
	string noticeForRelease = string.Empty;
	int timeForRelease = 0;	// 0は停止
	float startTimeForRelease = 0.0f;	// 開始した時間

	// ========================================================================
	void successGetTimer(object obj)
	{
		APISocketCallbackMatchingGetTimer res = obj as APISocketCallbackMatchingGetTimer;

		// Starts a new countdown from the server's time. For example, time 30 received at realtime
		// 100.0 makes _timer show the notice on the first frame after realtime 130.0.
		noticeForRelease = res.notice;
		timeForRelease = res.time;
		startTimeForRelease = Time.realtimeSinceStartup;

		StartCoroutine(_timer());
	}
	
	// ========================================================================
	void errorGetTimer(APISocketError error)
	{
		// ルーム破棄なのでルーム選択へ
		OnClick_BackButton();

		// トップに戻置くか？
		UIMultiPlayScreen.instance.ShowTop();
	}

	// ========================================================================
	protected void OnDestroy()
	{
		// Unregisters the handlers added in Awake, so socket replies no longer reach this
		// destroyed dialog.
		APISocket.Instance.Exit(APISocketId.MATHING_RETURN_ROOM_FOR_HOST);
		APISocket.Instance.Exit(APISocketId.MATHING_GET_TIMER);
		APISocket.Instance.Exit(APISocketId.MATHING_UPDATE_ROOM_INFO);
		APISocket.Instance.Exit(APISocketId.MATHING_GET_ROOM_DETAIL);


	}

	// ========================================================================
	IEnumerator _timer()
	{
		// Polls once per frame. The loop stops when the countdown is cleared to 0, or when it
		// expires; on expiry it shows the notice, or a default text when the notice is null, and
		// closes the dialog through onSuccessExitRoom.
		while (true)
		{
			if(timeForRelease<=0)
			{
				break;
			}
			if (Time.realtimeSinceStartup - startTimeForRelease > timeForRelease)
			{
				WSErrorDialog.Show((code) =>
					{
						this.onSuccessExitRoom(null);
					}, (noticeForRelease == null ? "ルームから切断されました" : noticeForRelease), false);
				break;
			}

			yield return null;
		}
	}

	// ========================================================================
	public override void Show(bool _anim = false)
	{
		base.Show(_anim);

		// Builds the dungeon card only once per dialog. Its collider is disabled so the card
		// cannot be tapped, and it stays hidden until UpdateDungeonPart finds dungeon data.
		if (null == m_dungeonPart)
		{
			GameObject go = RsGUIManager.CreateUI("UIMultiPlayStageSelectParts", dungeonParent);

			go.GetComponent<BoxCollider2D>().enabled = false;
			m_dungeonPart = go;
			m_dungeonPart.SetActive(false);

			UpdateDungeonPart();
		}
	}

	// ========================================================================
	void UpdateDungeonPart()
	{
		// When no dungeon data is set, the card keeps its earlier content and visibility.
		WorldDungeonMasterData dungeonData = UIMultiPlayScreen.instance.GetDungeonData();
		if(dungeonData != null)
		{
			m_dungeonPart.GetComponent<UIMultiPlayStageSelectParts>().SetQuestData(dungeonData);
			m_dungeonPart.SetActive(true);
		}
	}

	// ========================================================================
	void OnPressMemberInfo1(){ MemberInfo(0); }
	void OnPressMemberInfo2(){ MemberInfo(1); }
	void OnPressMemberInfo3(){ MemberInfo(2); }
	void OnPressMemberInfo4(){ MemberInfo(3); }
	/// <summary>
	/// Opens the deck preview for a slot. The index comes from the four press handlers above, 0 to
	/// 3. Nothing happens for an empty slot or an empty deck. Entries with monster_id 0 become
	/// null, so empty deck positions stay in order in the list passed to the information dialog.
	/// </summary>
	void MemberInfo(int index)
	{
		if(members[index]==null)
		{
			return;
		}

		List<response_OTHER_MONSTER_DATA> list = members[index].userDeckMonsterList;

		if (list == null)
		{
			return;
		}
		if(list.Count<=0)
		{
			return;
		}

		List<MonsterData> list_monster = new List<MonsterData>();
		foreach(var data in list)
		{
			if(data.monster_id==0)
			{
				list_monster.Add(null);
				continue;
			}

			userMonsterData monsterData = data.CreateUserMonsterData();

			MonsterData itemData = MonsterManager.ReplaceUserMonster(new MonsterData(), monsterData);

			list_monster.Add(itemData);
		}

		GUIScreenMultiPlayInformation.SetMonsterList(list_monster);
		RsGUIManager.ReqDialog("UIMultiPlayInformationDialog");
	}

	// ========================================================================
	private EventDelegate CreatePlayerCallback(int index)
	{
		// Builds an NGUI EventDelegate that would call MemberInfo with this slot index.
		EventDelegate callback = new EventDelegate(this, "MemberInfo", index);
		return callback;
	}
	
	// ========================================================================
	// ルーム作成
	// ========================================================================
	/// <summary>
	/// 作成先スタートデータの設定
	/// </summary>
	public void SetupCreateRoom(string roomMessage, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		// まだ無い
		this.roomNumber.text = string.Empty;

		this.UpdateRoomStatus(roomMessage, roomPolicy, recruitmentPolicy);
		this.UpdateStatus(STATUS.CREATE_ROOM);

		// Shows the host's own window in slot 0 before the room exists. members[0] is not set
		// here, so CreateRoomInit's AddMember later rebuilds that slot from the server's user
		// info.
		SetupPlayerHost();
	}

	void SetupPlayerHost()
	{
		APISocketMatchingCommonUser userInfo = new APISocketMatchingCommonUser();

		// ホストの場合は作成時にデータを表示する
		// ローカルデータから組み立てる
		SetupHostMonsterFromLocal(userInfo);

		// 個人ステータス
		userInfo.userId = APIAgent.Instance.userId;
		userData user_data = masterDataManager.Instance.userDataInfo;
		userInfo.nickname = user_data.Name;
		userInfo.profileMessage = user_data.Description;
		userInfo.level = user_data.Lv;
		// Builds the host's window from local data only: the player profile, the multiplayer
		// dungeon level, and the party totals filled in by SetupHostMonsterFromLocal.
		userInfo.dungeonLevel = masterDataManager.Instance.worldQuestData.multiInfo.dungeonLevel;

		BuildMemberWindow(0,userInfo,CreatePlayerCallback(0));
	}
	
	/// <summary>
	/// ホストの場合はローカルからステータス情報を送る
	/// </summary>
	/// <param name="userInfo"></param>
	void SetupHostMonsterFromLocal(APISocketMatchingCommonUser userInfo)
	{
		// Reads the party chosen in the party information screen. Empty party slots become
		// placeholder entries with monster_id 0, so the list length matches the number of party
		// slots. Totals add up only the filled slots; for example, two monsters with HP 500 and
		// 300 give hp 800.
		int partyIndex = GUIScreenMonsterPartyInformation.partyNum;
		MonsterParty party = MonsterManager.GetMonsterParty()[partyIndex];
		List<MonsterData> party_monster = party.monsterData;

		int total_hp = 0;
		int total_atk = 0;
		int total_magic = 0;
		List<response_OTHER_MONSTER_DATA> list = new List<response_OTHER_MONSTER_DATA>();

		foreach(var data in party_monster)
		{
			if(data==null)
			{
				response_OTHER_MONSTER_DATA dummy = new response_OTHER_MONSTER_DATA();
				dummy.monster_id = 0;
				dummy.level = 1;
				dummy.level_limit_plus = 0;
				dummy.action_skill_id = 0;
				list.Add(dummy);
				continue;
			}

			total_hp += CalcMonster.CalcHp(data.monsterId,data.level);
			total_atk += CalcMonster.CalcAttack(data.monsterId,data.level);
			total_magic += CalcMonster.CalcMagic(data.monsterId,data.level);

			response_OTHER_MONSTER_DATA status = new response_OTHER_MONSTER_DATA();
			status.monster_id = data.monsterId;
			status.level = data.level;
			status.level_limit_plus = data.plus;
			status.action_skill_id = data.skillId;
			list.Add(status);
		}

		userInfo.hp = total_hp;
		userInfo.attack = total_atk;
		userInfo.magic = total_magic;
		userInfo.userDeckMonsterList = list;
	}

	/// <summary>
	/// ルーム作成を実際に行う
	/// </summary>
	void startCreateRoom(string roomMessage, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		WorldDungeonMasterData dungeonData = UIMultiPlayScreen.instance.GetDungeonData();
		// A missing dungeon sends id 0. The current party index has one subtracted before sending,
		// so an index of 1 is sent as 0.
		int dungeonId = (dungeonData == null ? 0 : dungeonData.WorldDungeonID);
		int monsterPartyIndex = MonsterManager.CurrentMonsterPartyIDX - 1;

		APISocketMatching.Instance.CreateRoom(dungeonId, monsterPartyIndex, roomMessage, roomPolicy, recruitmentPolicy, this.OnSuccessCreateRoom, this.OnErrorCreateRoom);
	}

	// ========================================================================
	// ルーム参加
	// ========================================================================
	/// <summary>
	/// 遷移先ルーム情報のデータを設定
	/// </summary>
	/// <param name="detail"></param>
	public void SetupRoomDetail(APISocketCallbackMatchingGetRoomDetail detail, int roomNumber = 0)
	{
		// A roomNumber of 0 skips the room selection, dungeon and room-number updates at the end
		// of this method.
		this.m_roomNumber = roomNumber;
	
		// Handlers are registered before any join request is sent, so room notices arriving during
		// confirmation are already handled.
		this.SetInRoomCallback();

		// 確認案内
		this.UpdateStatus(STATUS.CONFIRM_ENTER_ROOM);

		// ルーム情報
		this.UpdateRoomStatus(detail.room.roomMessage, (MatchingRoomPolicyBit)detail.room.roomPolicy, (MatchingRecruitmentPolicyBit)detail.room.recruitmentPolicy);
			
		// Known users fill the first slots through AddMember; every slot after the last user gets
		// a recruit window.
		if (detail.users != null)
		{
			foreach (var user in detail.users)
			{
				this.AddMember(user);
			}

			for (int j = detail.users.Count; j < MAX_PLAYER_NUM; ++j)
			{
				this.BuildRecruitWindow(j);
			}
		}

		if(this.m_roomNumber != 0)
		{
			UIMultiPlayScreen.instance.SelectedRoom = detail.room;	// 選択設定

			WorldDungeonMasterData dungeonData = masterDataManager.Instance.getWorldDungeonMasterData(detail.room.dungeonId);
			UIMultiPlayScreen.instance.SetDungeonData(dungeonData);	// ダンジョン情報を設定
			this.UpdateDungeonPart();

			this.roomId = detail.room.roomId;
			UpdateRoomNumber(m_roomNumber);
		}
	}

	/// <summary>
	/// ルーム参入確認後に情報更新が発生
	/// </summary>
	void onSuccessConfirmEnterRoom(object obj)
	{
		// 参入チェックに通ったのでOKボタンを有効にする
		SetColorButton(button.hostOk,true);

		// 遷移先ルーム情報のデータを設定（重複作業）
		APISocketCallbackMatchingGetRoomDetail detail = obj as APISocketCallbackMatchingGetRoomDetail;

		// ルーム情報
		this.UpdateRoomStatus(detail.room.roomMessage, (MatchingRoomPolicyBit)detail.room.roomPolicy, (MatchingRecruitmentPolicyBit)detail.room.recruitmentPolicy);
		
		if (detail.users != null)
		{
			foreach (var user in detail.users)
			{
				this.AddMember(user);
			}

			for (int j = detail.users.Count; j < MAX_PLAYER_NUM; ++j)
			{
				this.BuildRecruitWindow(j);
			}
		}

		if (this.m_roomNumber != 0)
		{
			UIMultiPlayScreen.instance.SelectedRoom = detail.room;	// 選択設定

			WorldDungeonMasterData dungeonData = masterDataManager.Instance.getWorldDungeonMasterData(detail.room.dungeonId);
			UIMultiPlayScreen.instance.SetDungeonData(dungeonData);	// ダンジョン情報を設定
			this.UpdateDungeonPart();

			this.roomId = detail.room.roomId;
			UpdateRoomNumber(m_roomNumber);
		}
	}
	void onErrorConfirmEnterRoom(APISocketError error)
	{
		OnClick_BackButton();
	}

	public void startEnterRoom()
	{
		int monsterPartyIndex = MonsterManager.CurrentMonsterPartyIDX - 1;
		
		// 選択しているルーム情報
		APISocketMatchingCommonRoom room = UIMultiPlayScreen.instance.SelectedRoom;

		// Rooms without the AGREEMENT recruitment bit are entered directly, and the enter request
		// is prepared for a later resend by RetryEnterRoom. Rooms with the bit send a PERMIT
		// request and wait for the host in WAIT_PERMIT.
		if((room.recruitmentPolicy & MatchingRecruitmentPolicyBit.AGREEMENT) == 0)
		{
			APISocket.Instance.InitStoreSend(APISocketId.MATHING_ENTER_ROOM);

			APISocketMatching.Instance.EnterRoom(room.roomId, monsterPartyIndex, this.OnSuccessEnterRoom, this.OnErrorEnterRoom);
		}
		else
		{
			UpdateStatus(STATUS.WAIT_PERMIT);
			
			// ゲストからの参加リクエスト
			APISocketMatching.Instance.RequestRecruitment(MatchingRequestType.PERMIT, roomId, monsterPartyIndex, null, OnErrorRequestPermit);
		}
	}

	/// <summary>
	/// Reply to a cancelled permit request: stops the in-room handlers, then closes the dialog.
	/// </summary>
	void OnSuccessRequestPermit(object obj)
	{
		// 入室時の応答受信ハンドラ解除
		APISocketMatching.Instance.RemoveInRoomCallback();
		OnClick_BackButton();
	}
	void OnErrorRequestPermit(APISocketError error)
	{
		OnClick_BackButton();
	}

	// ========================================================================
	void OnSuccessCreateRoom(object obj)
	{
		APISocketCallbackMatchingCreateRoom res = obj as APISocketCallbackMatchingCreateRoom;

		Debug.Log("OnSuccssCreateRoom");
		CreateRoomInit(res);
	}
	/// <summary>
	/// The retry dialog's callback is empty, so the state stays CREATE_ROOM and pressing OK again
	/// resends the create request.
	/// </summary>
	void OnErrorCreateRoom(APISocketError error)
	{
		Debug.Log("OnErrorCreateRoom");
		// 接続リトライ
		if (error!=null && error.isShowDialog)
		{
			WSErrorDialog.Show((code) =>
			{
			}, "接続に失敗しました", false, "リトライ");
		}
	}

	// ========================================================================
	void OnSuccessEnterRoom(object obj)
	{
		APISocketCallbackMatchingEnterRoom res = obj as APISocketCallbackMatchingEnterRoom;

		Debug.Log ("GUIViewStageParty.OnSuccssEnterRoom");
		EnterRoomInit(res);
		UpdateStatus(STATUS.WAIT_START_AS_GUEST);
	}
	/// <summary>
	/// Without an error dialog to show, the guest is taken straight back out of the room screen.
	/// </summary>
	void OnErrorEnterRoom(APISocketError error)
	{
		Debug.Log("GUIViewStageParty.OnErrorEnterRoom");
		// 接続リトライ
		if(error!=null && error.isShowDialog)
		{
			WSErrorDialog.Show((code) =>
			{
			}, "接続に失敗しました", false, "リトライ");
		}
		else
		{
			OnClick_BackButton();
		}
	}

	// ========================================================================
	void UpdateRoomNumber(int roomNumber)
	{
		// Pads to five digits, so room number 42 is shown as 00042.
		this.roomNumber.text = string.Format("{0:D5}", roomNumber);
	}

	/// <summary>
	/// ルーム作成のリクエスト結果受信
	/// </summary>
	/// <param name="res"></param>
	public void CreateRoomInit(APISocketCallbackMatchingCreateRoom res)
	{
		Debug.Log("CreateRoomInit");

		this.m_bIsHost = true;
		this.AddMember(res.userInfo);

		this.roomId = res.roomId;
		this.UpdateRoomNumber(res.roomNumber);

		this.SetInRoomCallback();

		this.UpdateStatus(STATUS.WAIT_START_AS_HOST);
		
		
		// 募集ウィンドウ作成
		for (int index = 1; index < MAX_PLAYER_NUM; ++index)
		{
			this.BuildRecruitWindow(index);
		}
	}

	/// <summary>
	/// ルーム参加のリクエスト結果受信
	/// </summary>
	/// <param name="res"></param>
	public void EnterRoomInit(APISocketCallbackMatchingEnterRoom res)
	{
		Debug.Log("EnterRoomInit");

		this.m_bIsHost = false;

		if (res.userList != null)
		{
			foreach (var user in res.userList)
			{
				this.AddMember(user);
			}
		}

		this.roomId = res.roomId;
		this.UpdateRoomNumber(res.roomNumber);

		this.SetInRoomCallback();

		// 募集ウィンドウ作成
		for (int index = res.userList.Count; index < MAX_PLAYER_NUM; ++index)
		{
			this.BuildRecruitWindow(index);
		}
	}

	/// <summary>
	/// 他人の退室時の応答受信ハンドラ
	/// </summary>
	/// <param name="res"></param>
	private void onReceiveExitRoom(APISocketCallbackMatchingExitRoom res)
	{
		Debug.Log("GUIMultiRoom.onReceiveExitRoom");

		RemoveMember(res.userId);
	}

	/// <summary>
	/// 他人の入室時の応答受信ハンドラ
	/// </summary>
	/// <param name="res"></param>
	private void onReceiveEnterRoom(APISocketCallbackMatchingEnterRoom res)
	{
		Debug.Log ("GUIMultiRoom.onReceiveEnterRoom");

		if (res.userList != null)
		{
			foreach (var user in res.userList)
			{
				this.AddMember(user);
			}
		}
	}

	/// <summary>
	/// ルーム解散時の応答受信ハンドラ
	/// </summary>
	/// <param name="res"></param>
	private void onReceiveDestroyRoom(APISocketCallbackMatchingDestroyRoom res)
	{
		Debug.Log("GUIMultiRoom.onReceiveDestroyRoom");
		// 入室時の応答受信ハンドラ解除
		APISocketMatching.Instance.RemoveInRoomCallback();

		string errorText = res.notice == null ? "ルームから切断されました" : res.notice;

		WSErrorDialog.Show((code) =>
			{
				OnClick_BackButton();
			}, errorText, false);
	}

	/// <summary>
	/// ゲーム開始時の応答受信ハンドラ
	/// </summary>
	/// <param name="res"></param>
	private void onReceiveStartMulti(object obj)
	{
		APISocketCallbackMatchingStartMulti res = obj as APISocketCallbackMatchingStartMulti;

		Debug.Log("GUIMultiRoom.onReceiveStartMulti");
		if ( true == isExit )	// 遷移途中のゲーム開始受信
		{
			// 念の為途中キャンセルをチェック
			// 状態遷移の不整合等々エラーにならないようにここで処理を強制キャンセルする
			Debug.LogWarning("already exit room");
			return;
		}

		// 接続処理のダイアログ
		APISocketMatching.Instance.ShowConnectingDialog();

		// Sets up the quest for the multiplayer game manager. The dungeon id is taken from the
		// selected dungeon data, and when the master data exists the first tribe and its type are
		// used.
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_MULTI;
		GameManager.instance.SelectGuerrillaDungeonId = -1;
		GameManager.instance.SelectDungeonId      = UIMultiPlayScreen.instance.GetDungeonData().WorldDungeonID;
		WorldDungeonMasterData worldDungeon = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId);
		if(worldDungeon!=null)
		{
			GameManager.instance.SelectDungeonTribe = worldDungeon.Tribes[0];
			GameManager.instance.SelectDungeonType = worldDungeon.Type;
		}
		else
		{
			GameManager.instance.SelectDungeonTribe = 0;
			GameManager.instance.SelectDungeonType = 0;
		}
		
		// Passes the room id and host flag to the shared multiplayer state used once the quest
		// begins.
		APISocketMultiCommon.roomId = this.roomId;
		APISocketMultiCommon.isHost = this.m_bIsHost;

		// クエストスタート前は永遠に待つ
		APISocket.Instance.IdolingTimeout = 0f;

		// QUEST処理にはいる前に、入室シーケンス必要受信アクションハンドラ破棄する
		APISocketMatching.Instance.RemoveInRoomCallback();

		// マルチで攻略を開始してはいけない状態での開始コール対策
		APIAgent.Instance.Access(APIAccessId.WORLD_START_MULTI_DUNGEON, this, "successStartMultiCB", "errorStartMultiCB");
		// START is stored right after the start call is sent; the screen changes in
		// successStartMultiCB.
		this.UpdateStatus(STATUS.START);
	}
	void successStartMultiCB()
	{
		UIMultiPlayScreen.instance.StartMulti();
	}
	/// <summary>
	/// On error the same start call is sent again, with no retry limit.
	/// </summary>
	void errorStartMultiCB()
	{
		// infoＡＰＩを送らないと正常にサーバーの集計が行えないので、再呼び出し
		APIAgent.Instance.Access(APIAccessId.WORLD_START_MULTI_DUNGEON, this, "successStartMultiCB", "errorStartMultiCB");
	}

	/// <summary>
	/// ゲーム開始エラー時の応答受信ハンドラ
	/// </summary>
	/// <param name="error"></param>
	private void onReceiveStartMultiError(APISocketError error)
	{
		Debug.Log("GUIMultiRoom.onReceiveStartMultiError");
		// 接続リトライ
		if (error!=null)
		{
			if (error.isWorldTop)
			{
				// 上層に通知して解除
				OnClick_BackButton();
				APISocketMatching.Instance.RemoveInRoomCallback();
				APISocket.Instance.DisConnect();
				GUIMain.ConnectReqScreenWorldSelect();

			}
			else if (error.isShowDialog)
			{
				WSErrorDialog.Show((code) =>
					{
						OnClick_BackButton();
						UIMultiPlayScreen.instance.ShowTop();
						APISocketMatching.Instance.RemoveInRoomCallback();
					}, "切断されました", false, "リトライ");
			}
			else if (error.isMultiTop)
			{
				// 上層に通知して解除
				OnClick_BackButton();
				UIMultiPlayScreen.instance.ShowTop();
				APISocketMatching.Instance.RemoveInRoomCallback();
			}
		}
	}

	/// <summary>
	/// 切断時の応答受信ハンドラ
	/// </summary>
	private void onReceiveDisconnect()
	{
		// A disconnect counts as attempt 1 and reconnects with RetryEnterRoom.
		ShowDisconnect(1, RetryEnterRoom);
	}

	/// <summary>
	/// In-room handlers are removed first because no room notices can arrive after a disconnect.
	/// Below retryMax the dialog offers only a retry. From retryMax on, with the default of 3, a
	/// second failed reconnect reaches count 3, and an NG answer returns to the lobby while any
	/// other answer retries again.
	/// </summary>
	void ShowDisconnect(int count, ConnectCallback callback)
	{
		retryCount = count;
		// 切断後は送られてくることがありえないので、切断処理が完了する前に解除する
		APISocketMatching.Instance.RemoveInRoomCallback();

		if (count < retryMax)
		{
			WSErrorDialog.Show((code) =>
			{
				// リトライ
				StartConnect(callback);
			}, "切断されました", false, "リトライ");
		}
		else
		{
			// リトライ回数超えたら通信エラーに切り替える
			WSErrorDialog.Show((code) =>
			{
				if(code == RsCommandValue.NG)
				{
					// ロビーへ戻す
					OnClick_BackButton();
					UIMultiPlayScreen.instance.ReturnTop();
				}
				else
				{
					StartConnect(callback);
				}
			}, "切断されました", true, "リトライ");
		}
	}

	/// <summary>
	/// Reconnects in a coroutine, so the retry dialog callback returns at once.
	/// </summary>
	void StartConnect(ConnectCallback callback)
	{
		StartCoroutine(_Connect(callback));
	}

	/// <summary>
	/// The resent enter request gets its reply as an ordinary entry notice. After that, the one-off
	/// handler registered in RetryEnterRoom is removed.
	/// </summary>
	void onSuccessRetryEnterRoom(object obj)
	{
		// immediately call
		onReceiveEnterRoom(obj as APISocketCallbackMatchingEnterRoom);

		// 再送完了
		APISocket.Instance.Exit(APISocketId.MATHING_ENTER_ROOM);
	}
	/// <summary>
	/// The one-off handler is removed before leaving, whether or not an error dialog is shown.
	/// </summary>
	void onErrorRetryEnterRoom(APISocketError error)
	{
		// 再送完了
		APISocket.Instance.Exit(APISocketId.MATHING_ENTER_ROOM);


		// エラーが発生したのならば、ロビーへ戻す等々
		if (error != null && error.isShowDialog)
		{
			WSErrorDialog.Show((code) =>
			{
				OnClick_BackButton();
				UIMultiPlayScreen.instance.ShowTop();
			}, "ルームから切断されました", false, "リトライ");
		}
		else
		{
			OnClick_BackButton();
			UIMultiPlayScreen.instance.ShowTop();
		}
	}

	/// <summary>
	/// After reconnecting, handlers are registered again. A guest resends the stored enter-room
	/// request. The host sends a return-to-room request with the room id and its user id, and the
	/// reply is handled by successReturnRoomForHost or errorReturnRoomForHost.
	/// </summary>
	void RetryEnterRoom()
	{
		if (!m_bIsHost)
		{
			SetInRoomCallback();

			APISocket.Instance.Entry(APISocketId.MATHING_ENTER_ROOM,
				new APISocket.APISocketCallbackComplete(onSuccessRetryEnterRoom),
				new APISocket.APISocketCallbackError(onErrorRetryEnterRoom));
			APISocket.Instance.SendRetryStore(APISocketId.MATHING_ENTER_ROOM);
		}
		else
		{
			SetInRoomCallback();

			APISocketParameterMatchingReturnRoomForHost send_data = new APISocketParameterMatchingReturnRoomForHost();
			send_data.roomId = this.roomId;
			send_data.userId = NpOAuthController.getUserId();

			APISocket.Instance.Send(APISocketId.MATHING_RETURN_ROOM_FOR_HOST, send_data, false);
		}
	}

	private delegate void ConnectCallback();
	/// <summary>
	/// Calls the callback and stops only when the connect succeeded and a callback exists. In every
	/// other case it shows the disconnect dialog with the retry count raised by one.
	/// </summary>
	IEnumerator _Connect(ConnectCallback callback)
	{
		yield return APISocketMatching.Instance.Connect();

		if (!APISocketMatching.Instance.ConnectingError())
		{
			if (callback != null)
			{
				callback();
				yield break;
			}
		}

		// 再接続失敗なので次へ
		ShowDisconnect(retryCount + 1, callback);
	}	// IEnumerator _Connect(ConnectCallback callback)

	/// <summary>
	/// ルーム参加許可
	/// </summary>
	/// <param name="res"></param>
	private void onReceiveRequestPermitRoom(APISocketCallbackMatchingRequestPermit res)
	{
		STATUS status = GetStatus();
		if (STATUS.WAIT_START_AS_HOST != status)
		{
			Debug.LogWarning("illigal status : " + status);
			return;
		}

		MatchingRequestType requestType = res.requestType;
		switch (requestType)
		{
		case MatchingRequestType.CANCEL:
			if(m_permitDialog) m_permitDialog.OnClose();
			break;
		case MatchingRequestType.PERMIT:
			ReqDialogPermit(res.userInfo);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 許可ダイアログ開く
	/// </summary>
	private void ReqDialogPermit(APISocketMatchingCommonUser _userInfo=null)
	{
		if(_userInfo != null) RsUtil.Enqueue(m_requestQue, _userInfo);

		Debug.Log("# ReqDialogPermit queCount=" + m_requestQue.Count);
		if(m_requestQue.Count <= 0) return;

		if(!RsGUIManager.IsDialogOpened("UIMultiPlayRoomPermitDialog")){
			APISocketMatchingCommonUser user = RsUtil.Dequeue(m_requestQue);
			int memberCount = members.Length;

			string logStr = "# ReqDialogPermit";
			bool isEmpty = false;
			for(int i=0; i<memberCount; ++i){
				if(members[i] == null)
				{
					logStr += "# empty [" + i + "]\n";
					isEmpty = true;
					break;
				}else{
					logStr += "# not empty[" + i + "], name=" + members[i].nickname + "\n";
				}
			}
			logStr += "# isEmpty = " + isEmpty + "\n";

			Debug.Log(logStr);

			if(isEmpty){
				UIMultiPlayRoomPermitDialog dialog = RsGUIManager.ReqDialog<UIMultiPlayRoomPermitDialog>("UIMultiPlayRoomPermitDialog");
				dialog.Setup(OnReceivePermitStatus, user);
				m_permitDialog = dialog;
			}else{
				OnReceivePermitStatus(MatchingPermitStatus.FULL, user.userId);
			}
		}
	}

	/// <summary>
	/// Sends the host's decision for one requester in the current room and forgets the permit
	/// dialog.
	/// </summary>
	private void OnReceivePermitStatus(MatchingPermitStatus permitStatus, int userId)
	{
		m_permitDialog = null;
		// リプライ送信
		APISocketParameterMatchingRespondPermit sendData = new APISocketParameterMatchingRespondPermit();
		sendData.roomId = roomId;
		sendData.userId = userId;
		sendData.permitStatus = permitStatus;
		
		APISocket.Instance.Send(APISocketId.MATHING_RESPOND_PERMIT,sendData,false);
	}

	private bool IsOpenDialog()
	{
		return RsGUIManager.IsDialogOpened("UIMultiPlayRoomDialog");
	}

	/// <summary>
	/// ルーム参加返答
	/// ホスト・ゲスト共に待ち受け
	/// </summary>
	/// <param name="res"></param>
	void onReceiveRespondPermitRoom(APISocketCallbackMatchingRespondPermit res)
	{
		if(!IsOpenDialog())return;

		MatchingPermitStatus permitStatus = res.permitStatus;
		STATUS status = GetStatus();
		switch (permitStatus)
		{
		case MatchingPermitStatus.REJECT:
		case MatchingPermitStatus.FULL:
			if(status == STATUS.WAIT_PERMIT)
			{
				string notice = (res.notice == string.Empty ? "承認されませんでした" : res.notice);
				WSErrorDialog.ShowClose((arg)=>{
					OnClick_BackButton();
				},notice);
			}
			break;
		case MatchingPermitStatus.WAIT:
			break;
		case MatchingPermitStatus.PERMIT:
			RemoveAllMember();
			foreach(APISocketMatchingCommonUser user in res.userList)
			{
				AddMember(user);
			}
			for(int i=res.userList.Count; i<MAX_PLAYER_NUM; ++i){
				BuildRecruitWindow(i);
			}
			if(status == STATUS.WAIT_PERMIT)
			{
				UpdateStatus(STATUS.WAIT_START_AS_GUEST);
			}
			else if(m_bIsHost)
			{
				ReqDialogPermit();
			}
			break;
		}
	}

	/// <summary>
	/// The host passes null for the start handlers because it receives start results through its
	/// own StartMulti call.
	/// </summary>
	private void SetInRoomCallback()
	{
		if (m_bIsHost)
		{
			APISocketMatching.Instance.SetInRoomCallback(this.onReceiveEnterRoom, this.onReceiveExitRoom, this.onReceiveDestroyRoom, this.onReceiveRequestPermitRoom, this.onReceiveRespondPermitRoom, null, null, 
				this.onReceiveDisconnect);
		}
		else
		{
			APISocketMatching.Instance.SetInRoomCallback(this.onReceiveEnterRoom, this.onReceiveExitRoom, this.onReceiveDestroyRoom, this.onReceiveRequestPermitRoom, this.onReceiveRespondPermitRoom, this.onReceiveStartMulti, this.onReceiveStartMultiError, 
				this.onReceiveDisconnect);
		}
	}

	// ========================================================================
	// Commands.
	// ========================================================================
	/// <summary>
	/// OKを押す
	/// </summary>
	public void OnPressOK()
	{
		STATUS status = GetStatus();
		switch (status)
		{
		case STATUS.CREATE_ROOM:
			this.startCreateRoom(this.m_roomMessage, this.m_roomPolicy, this.m_recruitmentPolicy);
			break;
		case STATUS.WAIT_START_AS_HOST:
			{
				UIMultiPlayRoomConfirmStartDialog dialog = RsGUIManager.ReqDialog<UIMultiPlayRoomConfirmStartDialog>("UIMultiPlayRoomConfirmStartDialog");
				dialog.Initialize(this.OnReceiveStartFromDialog, MAX_PLAYER_NUM-GetMemberCount());
			}
			break;
		case STATUS.CONFIRM_ENTER_ROOM:
			UIMultiPlayDeckSettingsDialog dlgModal =
				RsGUIManager.ReqDialog<UIMultiPlayDeckSettingsDialog>("UIMultiPlayDeckSettingsDialog");
			dlgModal.SetModeGuest( this.startEnterRoom );
			break;

		}
	}

	/// <summary>
	/// Called after the host confirms the start; the host's start reply goes to the same handlers a
	/// guest uses.
	/// </summary>
	private void OnReceiveStartFromDialog()
	{
		APISocketMatching.Instance.StartMulti(this.roomId, this.onReceiveStartMulti, this.onReceiveStartMultiError);
		this.UpdateStatus(STATUS.START);
	}

	public void OnPressRoomInfoChange()
	{
		UIDialog uid = RsGUIManager.ReqDialog("UIMultiPlayCreateRoomDialog");
		UIMultiPlayCreateRoomDialog cdialog = uid.gameObject.GetComponent<UIMultiPlayCreateRoomDialog>();
		cdialog.SetButtonAction(onReceiveRoomInfoChange,null);
		cdialog.SetMode(UIMultiPlayCreateRoomDialog.MODE.UPDATE);
	}

	/// <summary>
	/// Before the room exists, new settings are only applied on screen and stored. Once the room
	/// exists they are sent to the server, and the display changes only when a
	/// MATHING_UPDATE_ROOM_INFO reply reaches onReceiveUpdateInfo.
	/// </summary>
	void onReceiveRoomInfoChange(string roomMessage, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		STATUS status = GetStatus();
		switch (status)
		{
		case STATUS.CREATE_ROOM:
			UpdateRoomStatus(roomMessage, roomPolicy, recruitmentPolicy);
			break;
		default:
			APISocketParameterMatchingUpdateRoomInfo sendData = new APISocketParameterMatchingUpdateRoomInfo();
			sendData.roomId = roomId;
			sendData.roomMessage = roomMessage;
			sendData.roomPolicy = (int)roomPolicy;
			sendData.recruitmentPolicy = (int)recruitmentPolicy;
			
			APISocket.Instance.Send(APISocketId.MATHING_UPDATE_ROOM_INFO,sendData,false);
			break;
		}
	}

	void BtnFunc(int objNum)
	{
		if( 0 == objNum )	// OKが押された
		{
			APISocketMatching.Instance.StartMulti(this.roomId, this.onReceiveStartMulti, this.onReceiveStartMultiError);
		}
	}

	/// <summary>
	/// NOを押す
	/// </summary>
	public void OnPressNo()
	{
		STATUS status = GetStatus();
		switch (status)
		{
		case STATUS.CREATE_ROOM:
			break;
		case STATUS.WAIT_START_AS_HOST:
			APISocketMatching.Instance.DestroyRoom(this.roomId, this.onSuccessDestroyRoom, this.onErrorDestroyRoom);
			return;
		case STATUS.CONFIRM_ENTER_ROOM:
			break;
		case STATUS.WAIT_START_AS_GUEST:
			isExit = true;
			APISocketMatching.Instance.ExitRoom(this.roomId, this.onSuccessExitRoom, this.onErrorExitRoom);
			return;
		case STATUS.WAIT_PERMIT:
			APISocketMatching.Instance.RequestRecruitment(
				MatchingRequestType.CANCEL, this.roomId, 0, 
				this.OnSuccessRequestPermit, this.OnErrorRequestPermit);
			return;
		}
		UIMultiPlayScreen.instance.SetDungeonData(null);
		base.OnClick_BackButton();
	}

	void onReceiveUpdateInfo(object obj)
	{
		APISocketCallbackMatchingUpdateRoomInfo res = obj as APISocketCallbackMatchingUpdateRoomInfo;
		this.UpdateRoomStatus(res.roomMessage, (MatchingRoomPolicyBit)res.roomPolicy, (MatchingRecruitmentPolicyBit)res.recruitmentPolicy);
	}

	/// <summary>
	/// Besides the policy texts, colours and sprites, stores the values so OnPressOK in CREATE_ROOM
	/// sends the latest settings.
	/// </summary>
	private void UpdateRoomStatus(string roomMessage, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		roomMessageField.text = roomMessage;
		policyField.text = UIMultiPlayScreen.GetRoomPolicyTextString(roomPolicy);
		policyField.gradientTop = UIMultiPlayScreen.GetRoomPolicyTextColorTop(roomPolicy);
		policyField.gradientBottom = UIMultiPlayScreen.GetRoomPolicyTextColorBottom(roomPolicy);
		policyBg.spriteName =  UIMultiPlayScreen.GetRoomPolicySpriteString(roomPolicy);
		recruitmentField.text = UIMultiPlayScreen.GetRecruitmentPolicyTextString(recruitmentPolicy);
		recruitmentField.gradientTop = UIMultiPlayScreen.GetRecruitmentPolicyTextColorTop(recruitmentPolicy);
		recruitmentField.gradientBottom = UIMultiPlayScreen.GetRecruitmentPolicyTextColorBottom(recruitmentPolicy);
		recruitmentBg.spriteName = UIMultiPlayScreen.GetRecruitmentPolicySpriteString(recruitmentPolicy);
	
		m_roomMessage = roomMessage;
		m_roomPolicy = roomPolicy;
		m_recruitmentPolicy = recruitmentPolicy;
	}

	void onReceiveUpdateInfoError(APISocketError error)
	{
		OnClick_BackButton();
	}

	/// <summary>
	/// ルーム解散の結果受信
	/// </summary>
	/// <param name="res"></param>
	private void onSuccessDestroyRoom(object obj)
	{
		APISocketCallbackMatchingDestroyRoom res = obj as APISocketCallbackMatchingDestroyRoom;

		Debug.Log("GUIMultiRoom.onSuccessDestroyRoom");

		// 入室時の応答受信ハンドラ解除
		APISocketMatching.Instance.RemoveInRoomCallback();

		OnClick_BackButton();
	}

	/// <summary>
	/// ルーム解散の応答受信ハンドラ
	/// </summary>
	/// <param name="error"></param>
	private void onErrorDestroyRoom(APISocketError error)
	{
		Debug.Log("GUIMultiRoom.onErrorDestroyRoom");

		if (error!=null && error.isMultiTop)
		{
			// 二重処理禁止
			// 上層に通知して解除
			OnClick_BackButton();
			UIMultiPlayScreen.instance.ShowTop();
			APISocketMatching.Instance.RemoveInRoomCallback();
		}
	}

	/// <summary>
	/// ルーム退室の結果受信
	/// </summary>
	/// <param name="res"></param>
	private void onSuccessExitRoom(object obj)
	{
		APISocketCallbackMatchingExitRoom res = obj as APISocketCallbackMatchingExitRoom;

		// 入室時の応答受信ハンドラ解除
		APISocketMatching.Instance.RemoveInRoomCallback();

		OnClick_BackButton();
	}

	/// <summary>
	/// ルーム退室の応答受信ハンドラ
	/// </summary>
	/// <param name="error"></param>
	private void onErrorExitRoom(APISocketError error)
	{
		if (error!=null && error.isMultiTop)
		{
			// ２重処理禁止
			// 上層に通知して解除
			OnClick_BackButton();
			UIMultiPlayScreen.instance.ShowTop();
			APISocketMatching.Instance.RemoveInRoomCallback();
		}
	}

	// ========================================================================
	void BuildMemberWindow(int index, APISocketMatchingCommonUser userInfo, EventDelegate callback = null)
	{
		// 一旦削除
		if (this.playerParts[index])
		{
			Destroy(this.playerParts[index]);
		}

		// 生成
		GameObject child = (GameObject)RsGUIManager.CreateUI("Multiplay/UIMultiPlayPlayerParts", playerPartParents[index]);
		UIMultiPlayPlayerParts playerParts = child.GetComponent<UIMultiPlayPlayerParts>();

		int type = 0;
		string userName = userInfo.nickname;
		string Comment = userInfo.profileMessage;
		int userLv = userInfo.level;
		
		int monsterHP = userInfo.hp;
		int monsterATK = userInfo.attack;
		int monsterMagic = userInfo.magic;

		UIMultiPlayPlayerParts.PlayerPartsData data = new UIMultiPlayPlayerParts.PlayerPartsData();
		data.Type = type;
		data.IsPlayer = (userInfo.userId == APIAgent.Instance.userId ? true : false);
		data.UserName = userName;
		data.Comment = Comment;
		data.UserLv = userLv;
		data.Hp = monsterHP;
		data.Atk = monsterATK;
		data.Magic = monsterMagic;
		data.FriendStatus = userInfo.isFriend;
		data.DungeonLevel = userInfo.dungeonLevel;
		data.MonsterIdArray = new int[ userInfo.userDeckMonsterList.Count ];
		for( int i=0; i<data.MonsterIdArray.Length; ++i )
		{
			data.MonsterIdArray[i] = userInfo.userDeckMonsterList[i].monster_id;
		}
		data.PressPlayerSettingCallback = null;

		playerParts.Initialize(data);

		// The whole new window is set to the Default layer and given a unit scale after being
		// parented under the slot anchor.
		int prim_index = LayerMask.NameToLayer("Default");
		NGUITools.SetChildLayer(child.transform, prim_index);

		child.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
		this.playerParts[index] = child;
	}

	// 募集ウィンドウ
	void BuildRecruitWindow(int index)
	{
		// 一旦削除
		if (playerParts[index])
		{
			Destroy(playerParts[index]);
		}

		// 生成
		GameObject child = (GameObject)RsGUIManager.CreateUI("Multiplay/UIMultiPlayPlayerRecruit", playerPartParents[index]);

		this.playerParts[index] = child;
	}

	/// <summary>
	/// メンバー表示ウインドウの追加
	/// </summary>
	/// <param name="userInfo"></param>
	void AddMember(APISocketMatchingCommonUser userInfo)
	{
		// 同じが無いか　調べる
		int index = -1;
		bool alreadyAdded = false;
		for (int i = 0; i < members.Length; ++i)
		{
			if (members[i] != null && members[i].userId == userInfo.userId)
			{
				alreadyAdded = true;
				index = i;
				break;
			}
		}

		// 同じが無ければ
		if(alreadyAdded==false)
		{
			// スペースを調べる
			for (int i = 0; i < members.Length; ++i)
			{
				if (members[i] == null)
				{
					index = i;
					break;
				}
			}
		}

		if (alreadyAdded == false && index >= 0)
		{
			members[index] = userInfo;

			BuildMemberWindow(index, userInfo, CreatePlayerCallback(index));
		}

		SetStartButtonState();
	}

	/// <summary>
	/// Empties every slot and shows recruit windows, before PERMIT rebuilds the list from the
	/// server.
	/// </summary>
	void RemoveAllMember()
	{
		for (int i = 0; i < members.Length; i++)
		{
			members[i] = null;
			this.BuildRecruitWindow(i);
		}
	}

	/// <summary>
	/// Frees the user's slot and moves every later member up one slot. For example [A,B,C,empty]
	/// with B removed becomes [A,C,empty,empty]: C's window is rebuilt at 1, slot 2 gets a recruit
	/// window, and the last slot is always set to recruiting. An unknown userId changes nothing
	/// except the button refresh.
	/// </summary>
	void RemoveMember(int userId)
	{
		int index = -1;
		for (int i = 0; i < members.Length; i++)
		{
			if (members[i] != null && members[i].userId == userId)
			{
				index = i;
				break;
			}
		}
		if (index >= 0)
		{
			members[index] = null;
			this.BuildRecruitWindow(index);

			for (int i = 0; i<members.Length; i++)
			{
				if(i > index)
				{
					if(members[i] != null)
					{
						members[i-1] = members[i];
						BuildMemberWindow(i-1, members[i-1], CreatePlayerCallback(i-1));
						members[i] = null;
					}
					else
					{
						this.BuildRecruitWindow(i-1);
					}
				}
			}
			// 最後は募集にする
			this.BuildRecruitWindow(members.Length-1);
		}

		SetStartButtonState();
	}
	

	int GetMemberCount()
	{
		int memberCount = 0;

		for (int i = 0; i < members.Length; ++i)
		{
			if (members[i] != null)
			{
				memberCount++;
			}
		}

		return memberCount;
	}

	/// <summary>
	/// Only the host's OK is managed: it is enabled at MIN_START_MEMBERS (2) or more members, so a
	/// host alone cannot start.
	/// </summary>
	void SetStartButtonState()
	{
		if (!m_bIsHost)
		{
			return;
		}

		int numMembers = GetMemberCount();
		if (numMembers >= MIN_START_MEMBERS)
		{
			SetColorButton(button.hostOk,true);
		}
		else
		{
			SetColorButton(button.hostOk,false);
		}
	}

	/// <summary>
	/// Enabled is full white and disabled is 40% grey. The collider toggled is always hostOk's,
	/// while the tint and label gradients apply to go.
	/// </summary>
	void SetColorButton(GameObject go,bool enabled)
	{
		button.hostOk.GetComponent<BoxCollider2D>().enabled = enabled;

		Color color;
		if (enabled) {
			color = new Color(1, 1, 1, 1);
		} else {
			color = new Color(0.4f, 0.4f, 0.4f, 1);
		}

		go.GetComponent<UISprite>().color = color;

		// ラベルも色替え
		UILabel[] label = go.GetComponentsInChildren<UILabel>();
		foreach (UILabel l in label)
		{
			l.applyGradient = true;

			// 空白有効にしたものはグラデーション強制変更
			l.gradientTop = l.gradientBottom = color;
		}
	}

}	// public class UIMultiRoomDialog : UIDialog
