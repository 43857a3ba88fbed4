/*
 * Lists the open multiplayer rooms fetched over the matching socket and lets the player filter and
 * sort them. OnShown connects the socket, and a successful connection triggers RefreshRoomList,
 * which empties the grid and requests rooms using the current filters. The reply is wrapped into
 * UIMultiPlayRoomSelectViewRoom entries ranked by room ID, and SetPriority gives each one a sort
 * key. The entries are then sorted, and AllBuild clones one row per room into the grid. Any change
 * of filters or sort settings goes through a new request, and the back path closes the socket and
 * opens the top dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMultiPlayRoomSelectViewRoom
{
    public APISocketMatchingCommonRoom m_roomInfo;
    /// <summary>
    /// One-based rank of this room's ID among all IDs in the last reply, set in
    /// OnSuccssGetRoomList; a larger ID gets a larger rank.
    /// </summary>
    public int m_newRank;
    /// <summary>
    /// Sort key built by SetPriority; it stays 0 until SetPriority runs.
    /// </summary>
    private int m_priority;

    public enum SORT_ORDER
    {
        NEW,
        NUM,
        DIFFICULTY,
    }

    public UIMultiPlayRoomSelectViewRoom()
    {
        m_roomInfo = null;
        m_priority = 0;
    }

    // ソートの優先度を設定
    public void SetPriority(SORT_ORDER order, bool isPriorityFriend)
    {
        // m_roomInfo must be assigned first. With friend priority off the flag is cleared, so the
        // key is only the order value.
        Boolean isFriendRoomMaster = m_roomInfo.IsFriendRoomMaster();
        if (! isPriorityFriend)
        {
            isFriendRoomMaster = false;
        }
        // The friend flag sits at bit 16, above every order key; the sort also compares it first,
        // so with friend priority on, friend rooms come first whatever the sort order.
        int value = (isFriendRoomMaster ? 1 : 0) << 16;
        int sortValue = 0;
        switch (order)
        {
            // 建てられた部屋順
            case SORT_ORDER.NEW:
                sortValue = m_newRank;
                break;
            // 人数順
            case SORT_ORDER.NUM:
                sortValue = m_roomInfo.roomUserCount;
                break;
            // 難易度順
            case SORT_ORDER.DIFFICULTY:
                // クエスト段階の優先度
                WorldDungeonMasterData dungeon = masterDataManager.Instance.getWorldDungeonMasterData(m_roomInfo.dungeonId);
                int priorityStageNumber = dungeon.Priority;
                // ステージの優先度
                WorldStageMasterData stage = masterDataManager.Instance.getWorldStageMasterData(dungeon.WorldStageID);
                int priorityStage = stage.Priority;
                // Stage priority sits eight bits above the dungeon priority, so the stage decides
                // first: stage 3 and dungeon 5 give 3 × 256 + 5 = 773.
                sortValue = (priorityStage << 8) + priorityStageNumber;
                break;
        }
        // Example: a friend's room under NEW with rank 4 gets 65536 + 4 = 65540.
        value += sortValue;

        m_priority = value;
    }

    public int GetPriority()
    {
        return m_priority;
    }
}

public class UIMultiPlayRoomSelectDialog : UIDialog
{
    /// <summary>
    /// MonoBehaviour methods
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The defaults show every room policy, recruitment state and dungeon level, cleared quests
        // included, sorted by NEW rank in descending order without friend priority.
        this.m_roomPolicy = MatchingRoomPolicyBit.ALL;
        this.m_recruitmentPolicy = MatchingRecruitmentPolicyBit.ALL_SHOW;
        this.m_dungeonLevel = MatchingDungeonLevelBit.ALL;

        this.m_isAscendingOrder = false;
        this.m_sortOrder = UIMultiPlayRoomSelectViewRoom.SORT_ORDER.NEW;
        this.m_isPriorityFriend = false;
        this.m_isShowClearedQuest = true;
        // Parts is a hidden template; AllBuild clones it and activates each copy.
        this.Parts.SetActive(false);
    }


    #region プライベートメンバー
    #region Workプレハブデータ
    /// <summary>
    /// ルーム一覧のスクロールビュー
    /// </summary>
    [SerializeField]
    private UIScrollView ScrollView;

    /// <summary>
    /// ルーム一覧のグリッド
    /// </summary>
    [SerializeField]
    private UIGrid Grid;

    /// <summary>
    /// 表示するものがない場合に表示する
    /// </summary>
    [SerializeField]
    private GameObject LabelNoRoom;

    /// <summary>
    /// ルームの要素
    /// </summary>
    [SerializeField]
    private GameObject Parts;
    #endregion

    // okが押されたら発火する関数（条件指定で呼び出し）
    private System.Action m_OkCallback;

    // 一覧戻るが押されたら発火する
    private System.Action m_CancelCallback;

    // 検索条件: 部屋条件
    MatchingRoomPolicyBit m_roomPolicy;
    // 検索条件: 募集条件
    MatchingRecruitmentPolicyBit m_recruitmentPolicy;
    // 検索条件: 必要レベル
    MatchingDungeonLevelBit m_dungeonLevel;
    // 検索条件: クリア済みクエスト表示
    Boolean m_isShowClearedQuest;

    // ソート条件: 昇順降順
    Boolean m_isAscendingOrder;
    // ソート条件: ソート順
    UIMultiPlayRoomSelectViewRoom.SORT_ORDER m_sortOrder;
    // ソート条件: 心友優先
    Boolean m_isPriorityFriend;

    /// <summary>
    /// 部屋一覧(サーバから直接とってきたまま)
    /// </summary>
    List<APISocketMatchingCommonRoom> m_roomList;

    /// <summary>
    /// 部屋一覧(ソート後)
    /// </summary>
    List<APISocketMatchingCommonRoom> m_roomListSort;

    /// <summary>
    /// 部屋一覧(詳細にフィルタをかけた後のもの)
    /// </summary>
    List<UIMultiPlayRoomSelectViewRoom> m_roomInfo;

    /// <summary>
    /// リフレッシュ受信のリトライカウント
    /// </summary>
    int m_retryCount;

    /// <summary>
    /// Passed unchanged to GetRoomList; nothing in this class changes it from -1.
    /// </summary>
    private int m_roomNumber = -1;

    protected override void OnShown()
    {
        base.OnShown();

        this.ScrollView.ResetPosition();
        // The room list is requested only after the socket connects; on a connection error nothing
        // further happens.
        APISocketMatching.Instance.ConnectSocket(this.OnSuccssConnectSocket, this.OnErrorConnectSocket);
    }

    /// <summary>
    /// ソケット通信のコネクト完了時に呼ばれる
    /// </summary>
    /// <param name="obj"></param>
    private void OnSuccssConnectSocket(object obj)
    {
        this.OnPressUpdate();
    }

    private void OnErrorConnectSocket(APISocketError error)
    {
    }

    #endregion

    #region OnClick_戻るボタン
    /// <summary>
    /// 戻るボタンを押したときの処理
    /// </summary>
    public void PushBackButton()
    {
        this.OnClick_BackButton();
    }

    /// <summary>
    /// 戻るボタンを押したときの処理
    /// </summary>
    public override void OnClick_BackButton()
    {
        // Closes the matching socket, then the dialog, then runs the cancel callback and opens the
        // top dialog. PushBackButton and a room-list error both leave through this path.
        APISocketMatching.Instance.Close();
        base.OnClick_BackButton();
        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
        RsGUIManager.ReqDialog("UIMultiPlayTopDialog");
    }
    #endregion

    public void SetButtonAction(System.Action OkCallback, System.Action CancelCallback)
    {
        m_OkCallback = OkCallback;
        m_CancelCallback = CancelCallback;
    }

    #region OnClick_右上更新ボタン
    /// <summary>
    /// 右上の更新ボタンを押したときの処理
    /// </summary>
    public void OnPressUpdate()
    {
        Debug.Log("UIMultiPlayRoomSelectView.OnPressUpdate");
        RefreshRoomList();
    }
    #endregion

    /// <summary>
    /// 絞り込み条件を変更する
    /// </summary>
    void OnReceivedConditionsOk(MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy, MatchingDungeonLevelBit dungeonLevel, Boolean isShowCleardQuest)
    {
        // Filters travel with the server request, so changing them needs a fresh fetch rather than
        // a re-sort.
        m_roomPolicy = roomPolicy;
        m_recruitmentPolicy = recruitmentPolicy;
        m_dungeonLevel = dungeonLevel;
        m_isShowClearedQuest = isShowCleardQuest;
        this.RefreshRoomList();
    }

    void OnReceivedConditionsCancel()
    {
    }

    #region OnClick_並び順ボタン
    /// <summary>
    /// 並び順ボタンを押したときの処理
    /// </summary>
    void OnPressSort()
    {
        Debug.Log("UIMultiPlayRoomSelectView.OnPressSort");

        // 一括絞り込み＆並び変え画面
        UIMultiPlayRoomSelectSortDialog dialog = RsGUIManager.ReqDialog<UIMultiPlayRoomSelectSortDialog>("UIMultiPlayRoomSelectSortDialog");
        // The sort dialog starts from the current filters and sort settings, and its OK returns
        // both sets together.
        dialog.Initialize(this.OnReceivedSortOk, this.OnReceivedSortCancel, m_roomPolicy, m_recruitmentPolicy, m_dungeonLevel, m_isShowClearedQuest, m_isAscendingOrder, m_sortOrder, m_isPriorityFriend);
    }

    void OnReceivedSortOk(UIMultiPlayRoomConditionData conditionData, UIMultiPlayRoomSortData sortData)
    {
        m_isAscendingOrder = sortData.m_isAscendingOrder;
        m_sortOrder = sortData.m_sortOrder;
        m_isPriorityFriend = sortData.m_isPriorityFriend;
        
        m_roomPolicy = conditionData.m_roomPolicy;
        m_recruitmentPolicy = conditionData.m_recruitmentPolicy;
        m_dungeonLevel = conditionData.m_dungeonLevel;
        m_isShowClearedQuest = conditionData.m_isShowClearedQuest;
        // Even a sort-only change refetches; the new sort settings take effect when the reply
        // reaches OnReceivedSortOk_Sort.
        this.RefreshRoomList();
    }

    void OnReceivedSortOk_Sort(Boolean ascendingOrder, UIMultiPlayRoomSelectViewRoom.SORT_ORDER sordOrder, Boolean isPriorityFriend)
    {
        // Rebuilds the display order from m_roomInfo, which OnSuccssGetRoomList must already have
        // filled.
        m_roomListSort = new List<APISocketMatchingCommonRoom>();

        // 部屋の優先度を設定
        for (int i = 0; i < m_roomInfo.Count; i++)
        {
            m_roomInfo[i].SetPriority(sordOrder, isPriorityFriend);
        }

        // 優先度で評価して、ソート
        m_roomInfo.Sort(delegate (UIMultiPlayRoomSelectViewRoom x, UIMultiPlayRoomSelectViewRoom y)
        {
            // With friend priority on, friend-hosted rooms are put first before the keys are
            // compared, in both ascending and descending order.
            if (isPriorityFriend)
            {
                bool xFriend = x.m_roomInfo.IsFriendRoomMaster();
                bool yFriend = y.m_roomInfo.IsFriendRoomMaster();
                if (xFriend != yFriend)
                {
                    return xFriend ? -1 : 1;
                }
            }
            if (ascendingOrder) {
                // The subtraction gives the comparison sign: ascending with keys 2 and 5 returns
                // -3 and puts the 2 first, and descending swaps the operands.
                return x.GetPriority() - y.GetPriority();
            }
            else {
                return y.GetPriority() - x.GetPriority(); }
        });

        // APISocketMatchingCommonRoom型にコピー(ひとまず)
        foreach (UIMultiPlayRoomSelectViewRoom room in m_roomInfo)
        {
            // m_roomListSort holds the rooms in sorted order, while m_roomList keeps the server's
            // order.
            m_roomListSort.Add(room.m_roomInfo);
        }

        /////////////////////////////////////////////////////////////////////
        // UIScrollViewを空にする
        /////////////////////////////////////////////////////////////////////
        List<Transform> buildObjects = Grid.GetChildList();
        foreach (Transform buildObject in buildObjects)
        {
            buildObject.parent = base.gameObject.transform;
            Destroy(buildObject.gameObject);
        }
        /////////////////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////////
        // UIScrollViewに追加
        /////////////////////////////////////////////////////////////////////
        this.AllBuild(m_roomListSort);
        /////////////////////////////////////////////////////////////////////

        m_isAscendingOrder = ascendingOrder;
        // Stored last, so these stay the settings that produced the list on screen.
        m_sortOrder = sordOrder;
        m_isPriorityFriend = isPriorityFriend;
    }

    void OnReceivedSortCancel()
    {
    }
    #endregion

    /// <summary>
    /// 部屋一覧を更新する
    /// </summary>
    private void RefreshRoomList()
    {
        // Clears the grid at once and leaves the no-room label as it was; the list is rebuilt only
        // when the server reply arrives.
        this.AllBuild(null);
        APISocketMatching.Instance.GetRoomList(this.m_roomNumber, this.m_roomPolicy, this.m_recruitmentPolicy, this.m_dungeonLevel, this.m_isShowClearedQuest, this.OnSuccssGetRoomList, this.OnErrorGetRoomList);
    }

    /// <summary>
    /// ルームリストが返ってきた
    /// </summary>
    /// <param name="res"> リプライデータ </param>
    private void OnSuccssGetRoomList(APISocketCallbackMatchingGetRoomList res)
    {
        Debug.Log("UIMultiPlayRoomSelectView.OnSuccessGetRoomList");

        // 部屋番号マップの生成
        Dictionary<int, int> roomNoMap = new Dictionary<int, int>();
        // Ranks rooms by ID: IDs 40, 12 and 31 sort to 12, 31, 40 and map to ranks 1, 2 and 3.
        // This rank is the NEW sort key.
        int[] roomIdSortArr = new int[res.roomList.Count];
        for (int i = 0; i < roomIdSortArr.Length; i++)
        {
            roomIdSortArr[i] = res.roomList[i].roomId;
        }
        Array.Sort(roomIdSortArr);
        for (int i = 0; i < roomIdSortArr.Length; i++)
        {
            // A repeated room ID keeps the rank of its last position in the sorted array.
            roomNoMap[roomIdSortArr[i]] = i + 1;
        }

        /////////////////////////////////////////////////////////////////////
        // 取得した部屋をUIMultiPlayRoomSelectViewRoom型にコピー
        /////////////////////////////////////////////////////////////////////
        m_roomInfo = new List<UIMultiPlayRoomSelectViewRoom>();
        foreach (APISocketMatchingCommonRoom room in res.roomList)
        {
            UIMultiPlayRoomSelectViewRoom roomobject = new UIMultiPlayRoomSelectViewRoom();
            roomobject.m_roomInfo = room;
            roomobject.m_newRank = roomNoMap[room.roomId];
            m_roomInfo.Add(roomobject);
        }
        /////////////////////////////////////////////////////////////////////

        m_roomList = res.roomList;

        // ここまで来ると並び順を戻すことができる
        OnReceivedSortOk_Sort(this.m_isAscendingOrder, this.m_sortOrder, this.m_isPriorityFriend);
    }

    /// <summary>
    /// 部屋情報取得エラー
    /// </summary>
    /// <param name="error">エラー情報</param>
    private void OnErrorGetRoomList(APISocketError error)
    {
        Debug.Log("UIMultiPlayRoomSelectView.OnErrorGetRoomList");
        // Closes the connecting indicator, then leaves through the normal back path, which also
        // closes the socket.
        APISocketMatching.Instance.CloseConnectiongIndicator();
        this.PushBackButton();
    }

    /// <summary>
    /// 一覧を取得
    /// </summary>
    /// <returns></returns>
    public List<APISocketMatchingCommonRoom> GetRoomList()
    {
        // Returns the list in server order, or null before the first reply arrives.
        return m_roomList;
    }

    /// <summary>
    /// 生成物を1つずつ作る
    /// </summary>
    /// <param name="roomList"> 表示したい情報無し場合,NULLを引数に指定 </param>
    void AllBuild(List<APISocketMatchingCommonRoom> roomList)
    {
        /////////////////////////////////////////////////////////////////////
        // コンテンツを空にする
        /////////////////////////////////////////////////////////////////////
        List<Transform> buildObjects = Grid.GetChildList();
        // Each old child is moved under the dialog before Destroy. Unity destroys objects only at
        // the end of the frame, so otherwise the grid would still lay it out.
        foreach (Transform buildObject in buildObjects)
        {
            buildObject.parent = base.gameObject.transform;
            Destroy(buildObject.gameObject);
        }
        /////////////////////////////////////////////////////////////////////

        // nullを入れてきた場合 : 表示コンテンツなしで移動
        if (roomList == null)
        {
            // A null list only empties the grid, and the no-room label is left as it was.
            return;
        }

        /////////////////////////////////////////////////////////////////////
        // コンテンツを追加する
        /////////////////////////////////////////////////////////////////////
        int index = 0;
        foreach (APISocketMatchingCommonRoom room in roomList)
        {
            // クエストの生成
            GameObject QuestInfo = Instantiate(Parts) as GameObject;
            // Each copy is put under the grid with unit scale and zero local position, and the
            // grid then places it.
            QuestInfo.transform.parent = Grid.transform;
            QuestInfo.transform.localScale = Vector3.one;
            QuestInfo.transform.localPosition = Vector3.zero;
            QuestInfo.SetActive(true);
            QuestInfo.name = "quest_" + index;

            // スクリプトに自分の番号を伝える
            UIMultiPlayRoomSelectParts scr = QuestInfo.GetComponent<UIMultiPlayRoomSelectParts>();
            if (scr != null)
            {
                // The row receives its list position and the room it shows.
                scr.SetQuestData(index, room);
            }

            ++index;
        }

        // インスタンスリストに変更を加えた時には、必ずリストの整列をしなければならない。
        Grid.repositionNow = true;
        this.ScrollView.ResetPosition();

        /////////////////////////////////////////////////////////////////////
        // 表示物がないかのチェックと表示処理
        /////////////////////////////////////////////////////////////////////
        if (index > 0)
        {
            // An empty but non-null list shows the no-room label.
            LabelNoRoom.SetActive(false);
        }
        else
        {
            LabelNoRoom.SetActive(true);
        }
        /////////////////////////////////////////////////////////////////////
    }
}
