using UnityEngine;

/// <summary>
/// イベントクエストのステージ選択 ("UIStageSelectEvent")。通常のステージ選択と同じ画面で、
/// 開いている間はステージ選択の種類を EVENT にする。
/// </summary>
public class GUIScreenStageSelectEvent : GUIScreenStageSelect
{
	public new static GUIScreenStageSelectEvent instance;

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
