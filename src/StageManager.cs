/*
 * Builds one Stage per dungeon floor. Boss-type floors become boss stages that also meet a boss,
 * and curStage indexes stageList. Every query about the current stage goes through current(),
 * which returns null for an index out of range, so each query then gives a fixed answer.
 * getPresentStageMeetKind is the only method here that changes a stage's clearStatus, and it only
 * moves it from _UNPROCESSED to _PROCESSING.
 */
using UnityEngine;

/// <summary>
/// エンドレスダンジョンの進行（GameBattle2.progressStage）。通ってきたステージ（フロア）の並び、
/// 今いるステージ（curStage）、各ステージの種類（stageInfo：通常かボスか）、そこで出会うもの
/// （ボス・進化素材）と、その処理の状況を持つ。
/// </summary>
public class StageManager
{
	/// <summary>
	/// ステージの種類。GameBattle2.comOrBossStageNames の添字なので、_INVALID まで1つずつ表示がある。
	/// </summary>
	public enum _StageInfo
	{
		_COMMON = 0,		// 通常ステージ
		_BOSS,				// ボスステージ
		_INVALID,			// なし（表示しない）
	}

	/// <summary>
	/// ステージを通ったあとに出会うもの
	/// </summary>
	public enum _ON_STAGE_SITUATION
	{
		_NONE = 0,
		_BOSS,					// ボス
		_EVOLUTION_MATERIAL,	// 封印された進化素材
	}

	/// <summary>
	/// ステージのクリア後の処理の状況
	/// </summary>
	public enum _STAGE_CLEAR_ALREADY_STATUS
	{
		_UNPROCESSED = 0,	// まだ
		_PROCESSING,		// 処理中
		_PROCESSED,			// 済み
	}

	public class Stage
	{
		public _StageInfo stageInfo = _StageInfo._INVALID;
		public Vector2 pos;				// マップ上の位置（上にあるほど先のステージ）
		public _ON_STAGE_SITUATION situation = _ON_STAGE_SITUATION._NONE;
		public _STAGE_CLEAR_ALREADY_STATUS clearStatus = _STAGE_CLEAR_ALREADY_STATUS._UNPROCESSED;
	}

	public int curStage;
	/// <summary>
	/// Never null: it stays empty until the constructor fills it.
	/// </summary>
	public Stage[] stageList = new Stage[0];

	/// <summary>
	/// ダンジョンのフロアの並びから作る。ボス扱いのフロアタイプ（GameBattle2 の _FLOOR_TYPE_*）のフロアが
	/// ボスステージ、それ以外は通常ステージで、先のフロアほどマップの上に置く。
	/// </summary>
	public StageManager(BattleFloorList[] _floors)
	{
		// A null floor array gives an empty list, so every query then finds no current stage.
		int num = (_floors != null) ? _floors.Length : 0;
		stageList = new Stage[num];
		for (int i = 0; i < num; i++) {
			Stage stage = new Stage();
			bool boss = isBossFloorType(_floors[i].FloorType);
			stage.stageInfo = boss ? _StageInfo._BOSS : _StageInfo._COMMON;
			stage.situation = boss ? _ON_STAGE_SITUATION._BOSS : _ON_STAGE_SITUATION._NONE;
			// y is the floor index, so floor 0 is lowest and floor 2 sits two units above it; x is
			// always 0.
			stage.pos = new Vector2(0.0f, i);
			stageList[i] = stage;
		}
		curStage = 0;
	}

	public static bool isBossFloorType(int _floorType)
	{
		// The last case compares the floor type with an enemy-type enum value cast to int.
		return _floorType == GameBattle2._FLOOR_TYPE_BOSS || _floorType == GameBattle2._FLOOR_TYPE_BOSS_TRIBE
			|| _floorType == GameBattle2._FLOOR_TYPE_BOSS_COINBACK || _floorType == GameBattle2._FLOOR_TYPE_BOSS_TOWER
			|| _floorType == GameBattle2._FLOOR_TYPE_MULTICOM_BOSS || _floorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS
			|| _floorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS_S || _floorType == GameBattle2._FLOOR_TYPE_RECOVERY
			|| _floorType == (int)GameBattle2._ENEMY_TYPE.SCOREBOSS;
	}

	private Stage current()
	{
		// Protects every query from a curStage set outside the list from the outside.
		if (curStage < 0 || curStage >= stageList.Length) {
			return null;
		}
		return stageList[curStage];
	}

	/// <summary>
	/// 今のステージがボスステージか
	/// </summary>
	public bool bossStageCall()
	{
		Stage stage = current();
		return stage != null && stage.stageInfo == _StageInfo._BOSS;
	}

	/// <summary>
	/// 今のステージを通ったあとに出会うもの
	/// </summary>
	public _ON_STAGE_SITUATION checkTreatmentDistributionAfterPassingThroungCurrentStageCall()
	{
		Stage stage = current();
		return (stage != null) ? stage.situation : _ON_STAGE_SITUATION._NONE;
	}

	/// <summary>
	/// 今のステージのクリア後の処理の状況
	/// </summary>
	public _STAGE_CLEAR_ALREADY_STATUS checkStageClearAlreadyByConnectionCurrentStageCall()
	{
		Stage stage = current();
		// With no current stage the status counts as processed, so
		// getCannotGetFirstReversePermission returns true.
		return (stage != null) ? stage.clearStatus : _STAGE_CLEAR_ALREADY_STATUS._PROCESSED;
	}

	/// <summary>
	/// 今のステージで（まだ処理していないので）初めての獲得ができない、つまり処理中か済みなら true
	/// </summary>
	public bool getCannotGetFirstReversePermission()
	{
		return checkStageClearAlreadyByConnectionCurrentStageCall() != _STAGE_CLEAR_ALREADY_STATUS._UNPROCESSED;
	}

	/// <summary>
	/// 今のステージで出会うものを返し、まだなら処理中（_PROCESSING）にする
	/// </summary>
	public _ON_STAGE_SITUATION getPresentStageMeetKind()
	{
		Stage stage = current();
		if (stage == null) {
			return _ON_STAGE_SITUATION._NONE;
		}
		// Only an unprocessed stage moves forward; calling again leaves _PROCESSING or _PROCESSED
		// as it is, and the situation is returned either way.
		if (stage.clearStatus == _STAGE_CLEAR_ALREADY_STATUS._UNPROCESSED) {
			stage.clearStatus = _STAGE_CLEAR_ALREADY_STATUS._PROCESSING;
		}
		return stage.situation;
	}
}
