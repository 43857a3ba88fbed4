/*
 * Holds one parent sub story entry: its parent id, icon number, title and state.
 */
using UnityEngine;

/**
 * サブストーリーイベントの一覧アイテムデータ
 * @class SubStoryListItem
 */
public class SubStoryListItem {
	/// <summary>
	/// Parent id; SubStorySubListItem and SubStoryDetail carry a separate sub story id instead.
	/// </summary>
	private int sub_story_parent_id;
	private int icon_no;
	private string title;
	private SubStoryData.STATUS status;

	public SubStoryListItem( ) {
		sub_story_parent_id = 0;
		icon_no = 0;
		title = string.Empty;
		// Stays NONE until a real state is assigned.
		status = SubStoryData.STATUS.NONE;
	}

	public int SubStoryParentId {
		get{ return sub_story_parent_id; }
		set{ sub_story_parent_id = value; }
	}
	public int IconNo {
		get{ return icon_no; }
		set{ icon_no = value; }
	}
	public string Title {
		get{ return title; }
		set{ title = value; }
	}
	public SubStoryData.STATUS Status {
		get{ return status; }
		set{ status = value; }
	}

	public void DumpLog( int id ) {
	}
}
