using UnityEngine;

/// <summary>
/// コロシアムの間のフェイスインジケータ。バトルポイント (nowBP) とイベントの残り時間 (restTime) を
/// 持ち、BP 回復のボタンで回復のダイアログ (BpNaviDialog) を開く。
/// </summary>
public class GUIEventFaceIndicator_Colosseum : MonoBehaviour
{
	public static GUIEventFaceIndicator_Colosseum instance;

	/// <summary>
	/// 今のバトルポイント (リーグ情報のもの)。
	/// </summary>
	public static int nowBP { get { return masterDataManager.Instance.colosseumQuestData.leagueBp.Bp; } }

	/// <summary>
	/// イベントの残り時間 (秒)。0 以下なら終わっている。
	/// </summary>
	public static int restTime = 0;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void Btn_RecoverBP()
	{
		GUIMain.ShowCommonDialog(null, "BpNaviDialog", true);
	}
}
