/*
 * Holds the child list screen data: an icon number, a message and the child entries, with an empty
 * array as the default.
 */
using UnityEngine;
/**
 * サブストーリーイベントのデータ
 * @class SubStorySubList
 */
public class SubStorySubList {
	private int icon_no;
	private string message;
	/// <summary>
	/// Child entries of type SubStorySubListItem, empty rather than null after construction.
	/// </summary>
	private SubStorySubListItem[] items;

	public SubStorySubList() {
		icon_no = 0;
		message = string.Empty;
		items = new SubStorySubListItem[ 0 ];
	}

	public int IconNo {
		get{ return icon_no; }
		set{ icon_no = value; }
	}
	public string Message {
		get{ return message; }
		set{ message = value; }
	}
	public SubStorySubListItem[] Items {
		get{ return items; }
		set{ items = value; }
	}

	public void DumpLog() {
	}
}
