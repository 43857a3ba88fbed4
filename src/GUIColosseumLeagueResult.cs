using UnityEngine;

/// <summary>
/// Shows win and loss counts for a league category chosen in the inspector. Awake writes the same
/// fixed text for both categories.
/// </summary>
public class GUIColosseumLeagueResult : MonoBehaviour {
	private enum InfoCategory {
		LEAGUE_ATTACK = 0,		//<! アタック・リーグの場合
		LEAGUE_DEFENSE,			//<! ディフェンス・リーグの場合
	}

	[SerializeField]	private	GameStringsFont				gsfWinNum;								// 勝利数
	[SerializeField]	private	GameStringsFont				gsfLoseNum;								// 敗北数
	[SerializeField]	private InfoCategory					infoCategory;							// リーグ

	private void Awake() {
		// A value matching neither case leaves the text as authored.
		switch( infoCategory )
		{
		case	InfoCategory.LEAGUE_ATTACK:
			gsfWinNum.text 		= "45";
			gsfLoseNum.text 	= "45";
			break;
		case	InfoCategory.LEAGUE_DEFENSE:
			gsfWinNum.text 		= "45";
			gsfLoseNum.text 	= "45";
			break;
		}
	}
		
	private void Update() {
	}
}
