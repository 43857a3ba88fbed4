using UnityEngine;

/// <summary>
/// 週替わりクエストのステージ選択 ("UIStageSelectWeek")。通常のステージ選択と同じ画面で、
/// 開いている間はステージ選択の種類を WEEK にする。weekIdx は選ばれた曜日のクエストの番号。
/// </summary>
public class GUIScreenStageSelectWeek : GUIScreenStageSelect
{
	public new static GUIScreenStageSelectWeek instance;

	public static int weekIdx = 0;

	/// <summary>
	/// 雲のアニメーション。
	/// </summary>
	public CloudBreakIn cloudscript
	{
		get { return GetComponentInChildren<CloudBreakIn>(true); }
	}

	/// <summary>
	/// ステージが選ばれた (GUIScreenStageCommon.ListStageSelected から)。週替わりのステージも通常の選択と同じく
	/// ダンジョン一覧を開く (smod はこの画面では使わない)。これが無いと呼び出しは GUIScreenStageCommon 自身に戻って終わらない。
	/// </summary>
	public static void ListStageSelected(int sid, bool isBack, int smod = -1)
	{
		GUIScreenStageSelect.ListStageSelected(sid, isBack);
	}

	protected override void Awake()
	{
		isNormalSS = STAGE_SELECT_TYPE.WEEK;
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

	/// <summary>
	/// 戻るボタンを受け付けるか。
	/// </summary>
	public bool CanReturnButton()
	{
		return CanBackButton();
	}
}
