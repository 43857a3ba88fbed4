/*
 * Holds one child sub story entry with its id, title, world name and state.
 */
using UnityEngine;

/**
 * サブストーリーイベント子一覧アイテムデータ
 * @class SubStorySubListItem
 */
public class SubStorySubListItem {
	private int sub_story_id;
	private string title;
	private string world_name;
	private SubStoryData.STATUS status;

	public SubStorySubListItem( ) {
		sub_story_id = 0;
		title = string.Empty;
		world_name = string.Empty;
		// NONE until set; entries whose title and world name are never assigned keep empty
		// strings, as the LOCKED samples in SetDummyData do.
		status = SubStoryData.STATUS.NONE;
	}

	public int SubStoryId {
		get{ return sub_story_id; }
		set{ sub_story_id = value; }
	}
	public string Title {
		get{ return title; }
		set{ title = value; }
	}
	public string WorldName {
		get{ return world_name; }
		set{ world_name = value; }
	}
	public SubStoryData.STATUS Status {
		get{ return status; }
		set{ status = value; }
	}

	public void DumpLog( int id ) {
	}
}
