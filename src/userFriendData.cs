/*
 * Adds a one-line description and a favorite flag to the UserBaseForSort base, from which the
 * friend lists take UserId for their lookups.
 */
using UnityEngine;
using JsonFx.Json;

//クライアント側で発行してるだけのデータ
public class userFriendData : UserBaseForSort
{
    //--------------- Method ---------------

    public userFriendData()
    {
        // Only the two fields declared here are set; base fields keep whatever the base
        // constructor gives them.
        description = string.Empty;
        isFavorite = false;
    }

    //一言コメント
    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }

    public bool IsFavorite
    {
        get
        {
            return isFavorite;
        }
        set
        {
            isFavorite = value;
        }
    }

    //--------------- data ---------------
    //【状態】状態

    //一言コメント
    private string description;

    //お気に入り
    private bool isFavorite;

    #region Folk
    //釘付け
    public void DumpLog(int id)
    {
		
    }
    #endregion
}
