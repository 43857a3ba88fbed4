/*
 * Reads one monster's drop locations as two int arrays and passes them on to monsterDropInfo.
 */
using UnityEngine;
using JsonFx.Json;

// モンスタードロップ情報取得JSONクラス
public class response_MONSTER_GET_DROP_INFO_ITEM : responseBase {
	public int monsterId;
	public int[] worldDungeonList;
	public int[] worldStageId;

	public response_MONSTER_GET_DROP_INFO_ITEM( JSONObject json ) {
		monsterId = json.GetInt( "monsterId" );
		worldDungeonList = json.GetIntArray("worldDungeonList");
		worldStageId = json.GetIntArray ("worldStageId");
	}

	/// <summary>
	/// The arrays go into DungeonIds and StageIds by reference, so changing one also changes this
	/// item's array.
	/// </summary>
	public monsterDropInfo CreateMonsterDropInfo()
	{
		return new monsterDropInfo(){
			MonsterId = monsterId,
			DungeonIds = worldDungeonList,
			StageIds = worldStageId
		};
	}
}
