/*
 * Holds the friend-slot counts (maximum, current, pending sent and received requests, added deck
 * cost and a free count) and derives from them how many more friends are needed before the next
 * cost increase.
 */
using UnityEngine;
using JsonFx.Json;

//クライアント側で発行してるだけのデータ
public class PlayerFriendStatus
{

    //--------------- Method ---------------

    public PlayerFriendStatus()
    {
        // Every count starts at 0, so FriendNumForCostAdd gives 0 until the maximum is set above
        // the added cost.
        friendMaxCount = 0;
        friendCount = 0;
        friendRequestCount = 0;
        friendRequestedCount = 0;
        addFriendDeckCost = 0;
        friendFreeCount = 0;
    }

    public int FriendMaxCount
    {
        get
        {
            return friendMaxCount;
        }
        set
        {
            friendMaxCount = value;
        }
    }

    public int FriendCount
    {
        get
        {
            return friendCount;
        }
        set
        {
            friendCount = value;
        }
    }

    public int FriendRequestCount
    {
        get
        {
            return friendRequestCount;
        }
        set
        {
            friendRequestCount = value;
        }
    }

    public int FriendRequestedCount
    {
        get
        {
            return friendRequestedCount;
        }
        set
        {
            friendRequestedCount = value;
        }
    }

    public int AddFriendDeckCost
    {
        get
        {
            return addFriendDeckCost;
        }
        set
        {
            addFriendDeckCost = value;
        }
    }

    /// <summary>
    /// Returns 0 once the added cost has reached the friend maximum; otherwise returns 1 +
    /// addFriendDeckCost - friendCount, raised to at least 1. With a maximum of 50, an added cost
    /// of 5 and 3 friends, the result is 3. With 10 friends it is -4, so 1. With an added cost of
    /// 50 it is 0.
    /// </summary>
    public int FriendNumForCostAdd
    {
        get
        {
            //すでにコスト上限になっているなら0
            if (addFriendDeckCost >= friendMaxCount)
            {
                return 0;
            }

            //次にコストが増えるまでに必要なフレンド数
            int result = 1 + addFriendDeckCost - friendCount;

            //オーバーしているときは1
            if (result <= 0)
            {
                result = 1;
            }

            return result;
        }
    }

    public int FriendFreeCount
    {
        get
        {
            return friendFreeCount;
        }
        set
        {
            friendFreeCount = value;
        }
    }

    //--------------- debug ---------------
    public void DumpLog()
    {
    }

    //--------------- data ---------------
    //【状態】状態

    //フレンドの上限値
    private int friendMaxCount;

    //現在のフレンド数
    private int friendCount;

    //申請中のフレンド数
    private int friendRequestCount;

    //申請を受けている数
    private int friendRequestedCount;

    //追加で増えた数
    private int addFriendDeckCost;

    //フレンドごとの無料枠
    private int friendFreeCount;
}
