/*
 * Runs the sub-sequence after an event boss is defeated: in a normal event dungeon where the boss
 * died it opens a dialog and waits, otherwise it goes straight to _END. The dialog's close
 * callback sets _END, which hands over to the puzzle rank sequence.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	private void gameKnockEventBossMain()
	{
		switch(subseqKnockEventboss){
		case _SUBSEQ_KNOCK_EVENTBOSS._INIT:		// 倒したときのダイアログ表示
			GameSoundManager.Instance.stopLoopSe();

			// 通常イベントダンジョンでボスを倒したか
			if(GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL) && this.isEventBossDead == true){
				GUIManager.ShowCommonDialog(pushBtnEventBossKnockDownClose, false,
				                            "CMDEventBossKnockDown", null, null,
				                            0.4f, 0, 0, -1,
				                            -1, -500f);
				this.subseqKnockEventboss = _SUBSEQ_KNOCK_EVENTBOSS._DIALOG_CLOSE_WAIT;
			}else{
				this.subseqKnockEventboss = _SUBSEQ_KNOCK_EVENTBOSS._END;
			}
			break;
		case _SUBSEQ_KNOCK_EVENTBOSS._DIALOG_CLOSE_WAIT: // ダイアログ表示終了待ち

			break;
		case _SUBSEQ_KNOCK_EVENTBOSS._END: // 終了
			this.subseqKnockEventboss = _SUBSEQ_KNOCK_EVENTBOSS._NONE;

			this.subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._INIT;
			mSubSeq = _SUB_SEQ_GAME_END._GAME_PUZZLE_RANK_MAIN;
			break;
		}
	}

	/// <summary>
	/// イベントボスを倒したときのダイアログ表示_閉じる時の処理
	/// </summary>
	/// <param name="x">0=はい,1=いいえ</param>
	private void pushBtnEventBossKnockDownClose(int x){
		// The callback acts only while waiting for the dialog, so a close at any other step is
		// ignored; x is not used.
		if(this.subseqKnockEventboss == _SUBSEQ_KNOCK_EVENTBOSS._DIALOG_CLOSE_WAIT)
		{
			this.subseqKnockEventboss = _SUBSEQ_KNOCK_EVENTBOSS._END;
		}
	}
}
