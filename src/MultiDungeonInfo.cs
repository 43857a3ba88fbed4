/*
 * Holds a multi-play dungeon's id, a STATUS from NONE through CLEAR and a lock message; DumpLog
 * builds one multi-line string and writes it with a single Debug.Log call.
 */
using UnityEngine;

public class MultiDungeonInfo
{
	public enum STATUS
	{
		NONE,
		LOCK,
		NEW,
		UNLOCK,
		CLEAR,
	}
	public int			dungeonId;							// ダンジョンID
	public STATUS		status;								// ダンジョンの状態
	public string		lockMessage;						// ダンジョンが開放されていないときのメッセージ

	public MultiDungeonInfo ()
	{
		dungeonId			= 0;
		status				= STATUS.NONE;
		lockMessage			= string.Empty;
	}
	
	public void	DumpLog( int id )
	{
		string dump = "## MultiDungeonInfo[" + id + "]\n";
		dump += "# dungeonId = " + dungeonId + "\n";
		dump += "# status = " + status + "\n";
		dump += "# lockMessage = " + lockMessage + "\n";
		Debug.Log( dump );
	}
}
