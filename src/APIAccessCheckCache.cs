/*
 * Static checks that tell whether a request can be skipped because the data is already held. Only
 * the information-list check can return true, and only when there are no unread items and the list
 * is non-empty; the other three always return false.
 */
using UnityEngine;

public class APIAccessCheckCache
{
	public APIAccessCheckCache()
	{
		
	}


	public static bool CheckForSYSTEM_GET_INFORMATION_LIST()
	{
		//マイページの未読件数があれば取りに行く
		if( masterDataManager.Instance.userEtcData.myPageStatus.NumInfo > 0 )
		{
			return false;
		}
		//あれば情報を取りに行かない
		if( masterDataManager.Instance.userEtcData.informationListItems.Length > 0 )
		{
			return true;
		}
		return false;
	}


	public static bool CheckForSYSTEM_GET_ALBUM_PRESENT_LIST()
	{
		return false;
	}

	public static bool CheckForSHOP_GET_LIST()
	{
		return false;
	}

	public static bool CheckForPROFILE_GET_PLAY_DATA()
	{
		return false;
	}

}
