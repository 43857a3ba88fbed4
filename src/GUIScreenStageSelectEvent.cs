using UnityEngine;

/// <summary>
/// イベントクエストのステージ選択 ("UIStageSelectEvent")。通常のステージ選択と同じ画面で、
/// 開いている間はステージ選択の種類を EVENT にする。
/// </summary>
public class GUIScreenStageSelectEvent : GUIScreenStageSelect
{
	public new static GUIScreenStageSelectEvent instance;

	/// <summary>
	/// ステージが選ばれた (GUIScreenStageCommon.ListStageSelected から)。イベントのステージも通常の選択と同じく
	/// ダンジョン一覧を開く (smod はこの画面では使わない)。これが無いと呼び出しは GUIScreenStageCommon 自身に戻って終わらない。
	/// </summary>
	public static void ListStageSelected(int sid, bool isBack, int smod = -1)
	{
		GUIScreenStageSelect.ListStageSelected(sid, isBack);
	}

	protected override void Awake()
	{
		isNormalSS = STAGE_SELECT_TYPE.EVENT;
		base.Awake();
		instance = this;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (instance == this) {
			instance = null;
			isNormalSS = STAGE_SELECT_TYPE.NORMAL;
		}
	}
}
