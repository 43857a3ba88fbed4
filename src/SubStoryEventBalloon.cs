/*
 * Holds one event balloon: an icon number, a name and the message text, starting at zero and empty
 * strings.
 */
using UnityEngine;
/**
 * サブストーリーイベントのバルーンデータ
 * @class SubStoryEventBalloon
 */
public class SubStoryEventBalloon {
	/// <summary>
	/// Icon selection number; SetDummyData assigns 1 and 2 to its two balloons.
	/// </summary>
	private int icon_no;
	private string name;
	private string message;

	public SubStoryEventBalloon( ) {
		icon_no = 0;
		name = string.Empty;
		message = string.Empty;
	}

	public int IconNo {
		get{ return icon_no; }
		set{ icon_no = value; }
	}
	public string Name {
		get{ return name; }
		set{ name = value; }
	}
	public string Message {
		get{ return message; }
		set{ message = value; }
	}

	public void DumpLog( int id ) {
	}
}
