/*
 * Keeps profile data for the player and for another viewed user, plus a stack of snapshots for
 * stepping back through profile screens. A push records the current detail, comment and play data
 * and adds a new item on top. PopProfileDetail restores the top item and rewrites the shared
 * userTemporary target id and flag. It then reports which screen to go back to. The branch
 * PushProfileDetail takes is chosen by m_bProfilePlayerAsOther, the flag that a pop sets.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class ProfileData 
{
    public ProfileDetailData detailData;
    public ProfileDetailData detailDataForOther;
    public ProfileCommentListItem[] commentListItems;
	public ProfileCommentListItem[] commentListItemsForOther;
	public ProfilePlayData playData;
    public ProfileFavoriteUserListItem[] favoriteUserListItems;
	public List<ProfileFavoriteMonsterListItem> favoriteMonsterListItems;
	/// <summary>
	/// The last element is the top of the stack. PopProfileDetail removes one item at a time, and
	/// ClearProfileStack empties it.
	/// </summary>
	private List<ProfileStackItem> listProfileStackItem;

	public enum STACK_PUSH_TYPE
	{
		NONE					= 0,
		FROM_COMMENT_LIST,		//コメント一覧から遷移
		FROM_PLAY_DATA,			//プレイデータから遷移
	};

	public enum STACK_POP_RES
	{
		NONE					= 0,
		COMMENT_LIST_FOR_PLAYER,
		COMMENT_LIST_FOR_OTHER,
		PLAY_DATA_FOR_PLAYER,
		PLAY_DATA_FOR_OTHER,
	};

	public enum STACK_PUSH_RES
	{
		NONE					= 0,
		FOR_PLAYER,
		FOR_OTHER,
	};

    public ProfileData()
	{
        detailData = new ProfileDetailData();
        detailDataForOther = new ProfileDetailData();
		commentListItems = new ProfileCommentListItem[0];
		commentListItemsForOther = new ProfileCommentListItem[0];
		playData = new ProfilePlayData();
        favoriteUserListItems = new ProfileFavoriteUserListItem[0];
		listProfileStackItem = new List<ProfileStackItem>();
		favoriteMonsterListItems = new List<ProfileFavoriteMonsterListItem>();
	}

	public void ClearProfileStack()
	{
		listProfileStackItem.Clear();
	}

	/// <summary>
	/// With m_bProfilePlayerAsOther false, the player's data is pushed; otherwise the other user's
	/// data is pushed. The return value tells which branch ran.
	/// </summary>
	public STACK_PUSH_RES PushProfileDetail(STACK_PUSH_TYPE type)
	{
		UserTemporary temp = masterDataManager.Instance.userTemporary;
		if (temp.m_bProfilePlayerAsOther == false)
		{
			PushProfileDetailForPlayer(type);
			return STACK_PUSH_RES.FOR_PLAYER;
		}

		PushProfileDetailForOther(type);
		return STACK_PUSH_RES.FOR_OTHER;
	}


	public STACK_POP_RES PopProfileDetail()
	{
		STACK_POP_RES popdRes = STACK_POP_RES.NONE;
		// An empty stack gives -1, so nothing changes and NONE is returned.
		int lastIndex = listProfileStackItem.Count -1;
		if (lastIndex >= 0)
		{
			ProfileStackItem lastItem = listProfileStackItem[lastIndex];
			// Player items restore only playData. detailData and commentListItems are left as they
			// are.
			if (lastItem.IsPlayer == false)
			{
				detailDataForOther = lastItem.DetailData;
				commentListItemsForOther = lastItem.CommentItems;
			}
			playData = lastItem.PlayData;

			// A stored Type other than the two named ones still pops and restores the item, but
			// the result stays NONE.
			STACK_PUSH_TYPE type = (STACK_PUSH_TYPE)lastItem.Type;
			if (type == STACK_PUSH_TYPE.FROM_COMMENT_LIST)
			{
				popdRes = lastItem.IsPlayer ? STACK_POP_RES.COMMENT_LIST_FOR_PLAYER : STACK_POP_RES.COMMENT_LIST_FOR_OTHER;
			}
			else if (type == STACK_PUSH_TYPE.FROM_PLAY_DATA)
			{
				popdRes = lastItem.IsPlayer ? STACK_POP_RES.PLAY_DATA_FOR_PLAYER : STACK_POP_RES.PLAY_DATA_FOR_OTHER;								
			}

			UserTemporary temp = masterDataManager.Instance.userTemporary;
			temp.m_nProfileTargetUserId = lastItem.UserId;
			// The flag is set to match the popped item, so the next PushProfileDetail takes the
			// same branch.
			temp.m_bProfilePlayerAsOther = (lastItem.IsPlayer == false);
			listProfileStackItem.RemoveAt(lastIndex);
		}
		return popdRes;
	}


	public bool IsOpenPublicMonsterData()
	{
		return detailData.IsViewCollection;
	}

	public void PushProfileDetailForPlayer(STACK_PUSH_TYPE type)
	{
		// Before the new item is added, every item already on the stack is handed the player's
		// current data through Update.
		for (int i = 0; i < listProfileStackItem.Count; i++)
		{
			ProfileStackItem item = listProfileStackItem[i];
			item.Update(detailData, commentListItems, playData);
		}
		ProfileStackItem lastItem = new ProfileStackItem(true, (int)type, detailData, commentListItems, playData);
		listProfileStackItem.Add(lastItem);
	}



	public void PushProfileDetailForOther(STACK_PUSH_TYPE type)
	{
		// Here, existing items receive the other user's current data rather than the player's.
		for (int i = 0; i < listProfileStackItem.Count; i++)
		{
			ProfileStackItem item = listProfileStackItem[i];
			item.Update(detailDataForOther, commentListItemsForOther, playData);
		}
		ProfileStackItem lastItem = new ProfileStackItem(false, (int)type, detailDataForOther, commentListItemsForOther, playData);
		listProfileStackItem.Add(lastItem);
	}
}
