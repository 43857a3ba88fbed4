/*
 * Holds the client's friend state: a PlayerFriendStatus with its own counts, four lists of
 * userFriendData for friends, sent requests, received requests and search results, plus
 * shake-friend settings and an invitation flag. Each list has the same clear, add, count and
 * find-by-id methods. The lists are also public fields, so callers can change them directly. List
 * counts and the counts in friendStatus are separate values, and nothing here keeps them in step.
 */
using System.Collections.Generic;
using UnityEngine;

//クライアント側で発行してるだけのデータ
public class PlayerFriendData
{
    /// <summary>
    /// リストタイプ
    /// </summary>
    public enum LIST_TYPE
    {
        /// <summary>
        /// NONE is 0, and the later members take 1 to 3 in order.
        /// </summary>
        NONE = 0,
        FRIEND,
        REQUEST,
        REQUESTED,
    }

    /// <summary>
    /// 応答タイプ
    /// </summary>
    public enum RESPONSE_TYPE
    {
        NONE = 0,
        ACCEPT,
        REJECT,
    }

    //以下はSHAKE関連データ
    //SHAKE_FRIENDを呼ぶ際にサーバ側にリクエストするリストの種類
    private int shakeFriendSelectUser;

    //SHAKE関連状態
    public enum SHAKE_FRIEND_STATUS
    {
        INVALID = 0,
        WAIT,
        SUCCESS,
    }
    /// <summary>
    /// Kept as the enum; ShakeFriendSelectUser beside it is a plain int passed through without
    /// checks.
    /// </summary>
    private SHAKE_FRIEND_STATUS shakeFriendStatus;

    //--------------- Method ---------------

    public PlayerFriendData()
    {
        shakeFriendSelectUser = 0;
        // The shake status starts at SUCCESS, not INVALID or WAIT.
        shakeFriendStatus = SHAKE_FRIEND_STATUS.SUCCESS;

        friendStatus          = new PlayerFriendStatus();
        friendList            = new List<userFriendData>();
        friendRequestList     = new List<userFriendData>();
        friendRequestedList   = new List<userFriendData>();
        searchResultList      = new List<userFriendData>();
        // Assigned through the property, which stores it in isInvitationFlag; the invitation flag
        // starts true.
        IsInvitationFlag      = true;
    }

    public int ShakeFriendSelectUser
    {
        get { return shakeFriendSelectUser; }
        set { shakeFriendSelectUser = value; }
    }

    public SHAKE_FRIEND_STATUS ShakeFriendStatus
    {
        get { return shakeFriendStatus; }
        set { shakeFriendStatus = value; }
    }

    //------------------------------

    public bool IsInvitationFlag
    {
        get { return isInvitationFlag; }
        set { isInvitationFlag = value; }
    }

    //--------------- Method ---------------

    //-------------------- friendList (start) --------------------

    public void clearFriendList()
    {
        friendList.Clear();
    }

    public void addFriend(userFriendData _data)
    {
        // Appends without checking for an entry with the same user id, so duplicates are kept; the
        // add methods of the other lists behave the same.
        friendList.Add(_data);
    }

    public int getFriendNum()
    {
        // Count of entries in the list, which can differ from friendStatus.FriendCount.
        return friendList.Count;
    }

    /// <summary>
    /// Linear search by UserId, which userFriendData takes from its base type. The first match
    /// wins, and null means no match; the getters for the other three lists work the same way.
    /// </summary>
    public userFriendData getFriend(int _id)
    {
        for (int i = 0; i < friendList.Count; i++)
        {
            if (friendList[i].UserId == _id)
            {
                return friendList[i];
            }
        }

        return null;
    }

    public void debugFriendListLog()
    {
    }

    //-------------------- friendList (end) --------------------

    //-------------------- friendRequestList(start) --------------------

    public void clearFriendRequestList()
    {
        friendRequestList.Clear();
    }

    public void addFriendRequest(userFriendData _data)
    {
        friendRequestList.Add(_data);
    }

    public int getFriendRequestNum()
    {
        return friendRequestList.Count;
    }

    /// <summary>
    /// Matches against the user id of each sent request, not against any request id.
    /// </summary>
    public userFriendData getFriendRequest(int _id)
    {
        for (int i = 0; i < friendRequestList.Count; i++)
        {
            if (friendRequestList[i].UserId == _id)
            {
                return friendRequestList[i];
            }
        }

        return null;
    }

    public void debugFriendRequestListLog()
    {
    }

    //-------------------- friendRequestList (end) --------------------

    //-------------------- friendRequestedList(start) --------------------

    public void clearFriendRequestedList()
    {
        friendRequestedList.Clear();
    }

    public void addFriendRequested(userFriendData _data)
    {
        friendRequestedList.Add(_data);
    }

    public int getFriendRequestedNum()
    {
        return friendRequestedList.Count;
    }

    public userFriendData getFriendRequested(int _id)
    {
        for (int i = 0; i < friendRequestedList.Count; i++)
        {
            if (friendRequestedList[i].UserId == _id)
            {
                return friendRequestedList[i];
            }
        }

        return null;
    }

    public void debugFriendRequestedListLog()
    {
    }

    //-------------------- friendRequestedList (end) --------------------
    //-------------------- searchResultList(start) --------------------

    public void clearSearchResultList()
    {
        searchResultList.Clear();
    }

    public void addSearchResult(userFriendData _data)
    {
        searchResultList.Add(_data);
    }

    public int getSearchResultNum()
    {
        return searchResultList.Count;
    }

    /// <summary>
    /// Search results may repeat a user; only the first match is found.
    /// </summary>
    public userFriendData getSearchResult(int _id)
    {
        for (int i = 0; i < searchResultList.Count; i++)
        {
            if (searchResultList[i].UserId == _id)
            {
                return searchResultList[i];
            }
        }

        return null;
    }

    public void debugSearchResultListLog()
    {
    }

    //-------------------- searchResultList (end) --------------------

    //--------------- data ---------------

    //フレンドリスト取得系
    //フレンドの状態
    public PlayerFriendStatus friendStatus;             //状態（フレンドリクエストメッセージ等は別途取得）

    //フレンドリスト
    public List<userFriendData> friendList;             //フレンドリスト

    //フレンドリクエスト情報
    public List<userFriendData> friendRequestList;      //申請中リスト

    //フレンドリクエスト受信情報(受け取れる申請のリスト)
    public List<userFriendData> friendRequestedList;    //受信リスト

    //フレンド検索系

    //検索結果リスト
    public List<userFriendData> searchResultList;

    /// <summary>
    /// Backing field for IsInvitationFlag, set to true by the constructor.
    /// </summary>
    private bool isInvitationFlag;
}
