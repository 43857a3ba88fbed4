/*
 * Wraps the array of parent sub story entries, which starts as an empty array rather than null.
 */
using UnityEngine;
/**
 * サブストーリーイベントのデータ
 * @class SubStoryList
 */
public class SubStoryList {
	private SubStoryListItem[] items;

	public SubStoryList () {
		this.items = new SubStoryListItem[ 0 ];
	}

	public SubStoryListItem[] Items {
		get{ return items; }
		set{ items = value; }
	}

	public void DumpLog() {
	}
}
