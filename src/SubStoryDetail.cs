/*
 * Holds what the sub story detail view shows: id, icon number, message, state, title, world name
 * and three text blocks for the story, the place and the clear condition. Every string starts
 * empty and the state starts at SubStoryData.STATUS.NONE.
 */
using UnityEngine;
/**
 * サブストーリーイベントのデータ詳細
 * @class SubStoryDetail
 */
public class SubStoryDetail {
	private int sub_story_id;
	private int icon_no;
	private string message;
	/// <summary>
	/// Uses the shared SubStoryData.STATUS type, the same as the list items, so a state can be
	/// copied between them directly.
	/// </summary>
	private SubStoryData.STATUS status;
	private string title;
	private string world_name;
	private string text_detail;
	private string text_place;
	private string text_condition;

	public SubStoryDetail( ) {
		sub_story_id = 0;
		icon_no = 0;
		message = string.Empty;
		status = SubStoryData.STATUS.NONE;
		title = string.Empty;
		world_name = string.Empty;
		text_detail = string.Empty;
		text_place = string.Empty;
		text_condition = string.Empty;
	}

	public int SubStoryId {
		get{ return sub_story_id; }
		set{ sub_story_id = value; }
	}
	public int IconNo {
		get{ return icon_no; }
		set{ icon_no = value; }
	}
	public string Message {
		get{ return message; }
		set{ message = value; }
	}
	public SubStoryData.STATUS Status {
		get{ return status; }
		set{ status = value; }
	}
	public string Title {
		get{ return title; }
		set{ title = value; }
	}
	public string WorldName {
		get{ return world_name; }
		set{ world_name = value; }
	}
	public string TextDetail {
		get{ return text_detail; }
		set{ text_detail = value; }
	}
	public string TextPlace {
		get{ return text_place; }
		set{ text_place = value; }
	}
	public string TextCondition {
		get{ return text_condition; }
		set{ text_condition = value; }
	}
	public void DumpLog() {
	}
}
