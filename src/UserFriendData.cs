/*
 * Holds one friend entry as five plain mutable values: FriendId, FriendName, Friendpt, Friendlv
 * and Friendstate. Each property reads or writes its field directly, with no validation or change
 * tracking.
 */
using UnityEngine;

public class UserFriendData
{
    private int friendId           = 0;
    /// <summary>
    /// No initializer, so FriendName is null until a caller sets it, while the numeric fields start
    /// at zero.
    /// </summary>
    private string friendName;
    private int friendpt           = 0;
    private int friendlv           = 0;
    private int friendstate        = 0;

    public UserFriendData()
    {
    }

    public int FriendId
    {
        get
        {
            return friendId;
        }

        set
        {
            friendId = value;
        }
    }

    public string FriendName
    {
        get
        {
            return friendName;
        }

        set
        {
            friendName = value;
        }
    }

    public int Friendpt
    {
        get
        {
            return friendpt;
        }

        set
        {
            friendpt = value;
        }
    }

    public int Friendlv
    {
        get
        {
            return friendlv;
        }

        set
        {
            friendlv = value;
        }
    }

    public int Friendstate
    {
        get
        {
            return friendstate;
        }

        set
        {
            friendstate = value;
        }
    }
}
