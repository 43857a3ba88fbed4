/*
 * Holds the title and the balloon entries of the sub story event, starting with an empty title and
 * an empty balloon array.
 */
using UnityEngine;
/**
 * サブストーリーイベントのデータ
 * @class SubStoryEvent
 */
public class SubStoryEvent {
	private string title;
	private SubStoryEventBalloon[] balloons;

	public SubStoryEvent() {
		title = string.Empty;
		balloons = new SubStoryEventBalloon[ 0 ];
	}

	public string Title {
		get{ return title; }
		set{ title = value; }
	}
	public SubStoryEventBalloon[] Balloons {
		get{ return balloons; }
		set{ balloons = value; }
	}

	public void DumpLog() {
	}
}
