/*
 * The user dungeon record is read again through worldQuestData on every access, so the release
 * state reflects the latest data each time.
 */
using UnityEngine;

/// <summary>
/// ステージ選択マップのエクストラステージのボタン。Param のダンジョンが開いていれば表示され、
/// 押すとそのダンジョンを選ぶ。SetPlaySEFlg(true) なら、演出で現れた時にステージ出現の音を鳴らす。
/// </summary>
public class GUIExtraStageCollider : GUICollider
{
	public GUIExtraStageParam Param;

	private bool playSEFlg = false;

	private UserDungeonData DungeonData
	{
		get {
			if (Param == null) {
				return null;
			}
			return masterDataManager.Instance.worldQuestData.GetUserDungeonData(Param._DungeonId);
		}
	}

	/// <summary>
	/// ダンジョンが開いているか。
	/// </summary>
	public bool IsReleased()
	{
		UserDungeonData data = DungeonData;
		return data != null && !data.IsLocked;
	}

	public void SetPlaySEFlg(bool flg)
	{
		playSEFlg = flg;
	}

	private void OnEnable()
	{
		// The flag is cleared before the sound plays, so it sounds on one enable only.
		if (playSEFlg) {
			playSEFlg = false;
			GameSoundManager sound = (GameSoundManager)FindObjectOfType(typeof(GameSoundManager));
			if (sound != null) {
				sound.playSE(GameSoundManager._SOUND_SE._SOUND_SE_STAGE_OPEN, false, false, 3);
			}
		}
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);
		// The base handler runs first. Selecting the dungeon also needs the touch's flag and an
		// open dungeon.
		if (flag && IsReleased()) {
			GUIScreenStageCommon.ListPartsSelected(DungeonData);
		}
	}
}
