/*
 * Extends the sortable user record with helper data: a friend flag and points, a description and
 * two reset times in minutes. ResetTime turns the stored minute count into an hours:minutes string
 * for display.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	助っ人データ
*/

public class DungeonFellowListItem : UserBaseForSort
{
	private int friend_flg;					//!< フレンドなら1
	private int friend_point;				//!< フレンドポイント
	private string description;				//!< フレンド説明
	private int reset_time_in_minute;		//!< 助っ人リセット(対象のみ)(分)
	private int reset_time_for_next;		//!< 使い回し次リセット(対象のみ)(分)

	public DungeonFellowListItem( )
	{
		friend_flg = 0;
		friend_point = 0;
		description = string.Empty;
		reset_time_in_minute = 0;
		reset_time_for_next = 0;
	}

	public int FriendFlg
	{
		get { return friend_flg; }
		set { friend_flg = value; }
	}
	public int FriendPoint
	{
		get { return friend_point; }
		set { friend_point = value; }
	}

	public string Description
	{
		get { return description; }
		set { description = value; }
	}

	public int ResetTimeInMinute
	{
		get { return reset_time_in_minute; }
		set { reset_time_in_minute = value; }
	}
	/// <summary>
	/// Formats reset_time_in_minute as two-digit hours and minutes, for example 135 becomes 02:15;
	/// zero or a negative count gives 00:00. Hours are not capped, so 6000 gives 100:00.
	/// </summary>
	public string ResetTime
	{
		get {
			int hour = 0;
			int minute = 0;
			// Negative values skip the split, so the result never shows negative digits.
			if( reset_time_in_minute > 0 )
			{
				hour = reset_time_in_minute / 60;
				minute = reset_time_in_minute % 60;
			}
			return hour.ToString("00") + ":" + minute.ToString("00");
		}
	}

	public int ResetTimeForNext
	{
		get { return reset_time_for_next; }
		set { reset_time_for_next = value; }
	}

	public void DumpLog( int id )
	{
	}
}
