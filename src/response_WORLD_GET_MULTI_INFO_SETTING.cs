/*
 * Carries multiplayer dungeon settings from a server JSON object into a MultiDungeonSetting
 * through Create, which copies each of the five values one to one. The parameterless constructor
 * sets all five to zero. The JSON constructor reads four integers and one float, continueTimer,
 * which is the only non-integer setting.
 */
using JsonFx.Json;
using UnityEngine;

/**
 *	@brief	ワールドInfoのレスポンスデータ
 */
public class response_WORLD_GET_MULTI_INFO_SETTING : responseBase
{
	public response_WORLD_GET_MULTI_INFO_SETTING()
	{
		this.puzzleMoveTime		= 0;
		this.battleLifeNum		= 0;
		this.continueMaxNum		= 0;
		this.roomUserMinNum		= 0;
		this.continueTimer		= 0f;
	}
	
	public response_WORLD_GET_MULTI_INFO_SETTING( JSONObject json )
	{
		this.puzzleMoveTime		= json.GetInt( "puzzleMoveTime" );
		this.battleLifeNum		= json.GetInt( "battleLifeNum" );
		this.continueMaxNum		= json.GetInt( "continueMaxNum" );
		this.roomUserMinNum		= json.GetInt( "roomUserMinNum" );
		this.continueTimer		= json.GetFloat( "continueTimer" );
	}

	// ---------------------------------------------------------------------------
	// External interface

	/**
	 *	@fn		Create
	 *	@brief	クラス生成.
	 *	@param	なし.
	 *	@return	"MultiDungeonSetting".
	 */
	public MultiDungeonSetting Create()
	{
		return new MultiDungeonSetting {
			puzzleMoveTime		= this.puzzleMoveTime,
			battleLifeNum		= this.battleLifeNum,
			continueMaxNum		= this.continueMaxNum,
			roomUserMinNum		= this.roomUserMinNum,
			continueTimer		= this.continueTimer
		};
	}

	/// <summary>
	/// Writes each value as its own Debug.Log entry rather than one combined string, so the header
	/// and the five values appear as six separate log lines.
	/// </summary>
	public void DumpLog()
	{
		Debug.Log( "## response_WORLD_GET_MULTI_INFO_SETTING" );
		Debug.Log( "# puzzleMoveTime = " + this.puzzleMoveTime );
		Debug.Log( "# battleLifeNum = " + this.battleLifeNum );
		Debug.Log( "# continueMaxNum = " + this.continueMaxNum );
		Debug.Log( "# roomUserMinNum = " + this.roomUserMinNum );
		Debug.Log( "# continueTimer = " + this.continueTimer );
	}

	// ---------------------------------------------------------------------------
	// server response implementset

	public int				puzzleMoveTime;
	public int				battleLifeNum;
	public int				continueMaxNum;
	public int				roomUserMinNum;
	public float			continueTimer;
}
