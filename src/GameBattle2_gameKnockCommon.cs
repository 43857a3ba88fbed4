/*
 * Button handlers: SU_OkButton closes the shuffle UI and starts its center move, and
 * finishNextButtonEvent moves on to result connection only while the clear animation is waiting.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	private void SU_OkButton() {
		windowFadeOutAnim(this.shuffleUI, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		mSeqShuffle = GameBattle2._SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CENTER_MOVE_INIT;
	}

	// クリアアニメ後の次へボタン
	private void finishNextButtonEvent() {
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_CLEAR_ANIM_WAIT) {
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT;
		}
	}
}
