/*
 * Opens and closes its own object through GameBattle2's fade methods. pushBtnOk plays the OK
 * sound, fades out and runs m_EndCallback if one is set.
 */
using UnityEngine;

public class gb2ResultTradeItemParts : MonoBehaviour
{
	// ゲームコントローラー
	[SerializeField] public GameBattle2 ScriptGameBattle2;
	
	// アイテムが選択された際のコールバック
	private System.Action m_EndCallback;
	
	/// <summary>
	/// 表示
	/// </summary>
	public void OpenDialog()
	{
		ScriptGameBattle2.windowFadeinAnim(this.gameObject, string .Empty );
	}
	
	/// <summary>
	/// OKボタン
	/// </summary>
	private void pushBtnOk()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);

		ScriptGameBattle2.windowFadeOutAnim(this.gameObject, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		
		if(m_EndCallback != null)
		{
			m_EndCallback();
		}
	}
}
