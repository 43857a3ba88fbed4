/*
 * Holds the stage select's tutorial step and applies each step when JumpToSeq is called. A step
 * either raises or lowers the tutorial barrier, or tears the tutorial down. When no tutorial
 * manager instance exists, the barrier steps do nothing.
 */
using UnityEngine;

/// <summary>
/// チュートリアル中のステージ選択の手順。GUIMain がチュートリアル中の "UIStageSelect" に付け、
/// ステージ選択の画面が JumpToSeq で手順を進める: GO_BATTLE (バトルへ進むのを待つ)、
/// GO_BATTLE2 (通信の間、バリアで入力を止める)、TUTORIAL_END (台を片付けて自分を外す)。
/// </summary>
public class GUITutorialStageSelect : MonoBehaviour
{
	public enum STAGE_TUT_SEQ
	{
		NULL,
		GO_BATTLE,
		GO_BATTLE2,
		TUTORIAL_END,
	}

	/// <summary>
	/// Starts at GO_BATTLE without touching the barrier; only JumpToSeq applies a step's barrier
	/// setting.
	/// </summary>
	private STAGE_TUT_SEQ seq = STAGE_TUT_SEQ.GO_BATTLE;

	public void JumpToSeq(STAGE_TUT_SEQ next)
	{
		seq = next;
		GUITutorialBase tb = GUITutorialManager.Instance;
		switch (seq) {
		case STAGE_TUT_SEQ.GO_BATTLE:
			if (tb != null) {
				tb.BarrierActive = false;
			}
			break;
		case STAGE_TUT_SEQ.GO_BATTLE2:
			if (tb != null) {
				tb.BarrierActive = true;
			}
			break;
		case STAGE_TUT_SEQ.TUTORIAL_END:
			CleanTutorial();
			break;
		}
	}

	/// <summary>
	/// チュートリアルの台を片付け、この手順を外す。
	/// </summary>
	public void CleanTutorial()
	{
		GUITutorialBase tb = GUITutorialManager.Instance;
		if (tb != null) {
			tb.HideAllCommonParts();
			tb.ClearParts();
			tb.ClearTalkData();
			tb.BarrierTouchAction = null;
			tb.ActionEndCallBack = null;
		}
		seq = STAGE_TUT_SEQ.NULL;
		// Only this component is removed; the stage select object itself stays.
		Destroy(this);
	}
}
