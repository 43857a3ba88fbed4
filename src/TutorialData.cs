/*
 * Tracks the first-run tutorial: its status, the step reached and a gacha theme id. IsTutorial is
 * true only while status is NOT_FINISH, so the starting value NONE does not count as being in the
 * tutorial.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	初回チュートリアルデータ
*/
public class TutorialData {
	
	public enum STATUS
	{
		NONE = -1,
		NOT_FINISH,
		FINISH,
	}

	public enum STEP
	{
		DOWNLOAD01 = 0,
		TOP,
		MOVIE01,
		PUZZLE,
		MOVIE02,
		WORLD,
		END,
		BATTLE_END,
		DOWNLOAD02,
	}


	private STATUS status;		//!<チュートリアル状況
	/// <summary>
	/// Stored as int, not STEP, so comparing it with STEP values needs a cast; 0 equals DOWNLOAD01.
	/// </summary>
	private int step;			//!<チュートリアル経過
	private int gachaThemeId;	//!<チュートリアルガチャのテーマID

	public TutorialData() {
		status = STATUS.NONE;
		step = 0;
		gachaThemeId = 0;
	}

	public STATUS Status{
		get{ return status; }
		set{ status = value; }
	}

	public bool IsTutorial{
		get{ return (status == STATUS.NOT_FINISH); }
	}

	public int Step {
		get{ return step; }
		set{ step = value; }
	}

	public int GachaThemeId {
		get{ return gachaThemeId; }
		set{ gachaThemeId = value; }
	}

	public bool IsTutorialGacha{
		// Returns false whatever gachaThemeId holds.
		get{ return false; }
	}

	public void SetTutorialGachaEnd(){
		// Resets only the theme id; status and step are left unchanged.
		gachaThemeId = 0;
	}

	public void DumpLog()
	{
	}
}
