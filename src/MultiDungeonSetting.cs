/*
 * Multi dungeon battle and room settings, left at C# defaults by the empty constructor, so each
 * count is 0 and the timer 0f until assigned; DumpLog writes each field with its own Debug.Log
 * call.
 */
using UnityEngine;


public class MultiDungeonSetting
{
	public	int				puzzleMoveTime;		//ゲリラバトル制限時間
	public	int				battleLifeNum;		//ゲリラバトル制限ターン数
	public	int				continueMaxNum;		//マルチ成功時連続挑戦最大数
	public	float			continueTimer;		//マルチ成功報酬画面表示後もう一度挑戦へ進むことができる制限時間
	public	int				roomUserMinNum;		//最低参加人数
	
	public MultiDungeonSetting ()
	{
	}
	
	public void DumpLog()
	{
		Debug.Log( "## MultiDungeonSetting" );
		Debug.Log( "# puzzleMoveTime = " + puzzleMoveTime );
		Debug.Log( "# battleLifeNum = " + battleLifeNum );
		Debug.Log( "# continueMaxNum = " + continueMaxNum );
		Debug.Log( "# roomUserMinNum = " + roomUserMinNum );
		Debug.Log( "# continueTimer = " + continueTimer );
	}
}
