using UnityEngine;

/// <summary>
/// Header for league results. In Awake it fills total points, points to promotion, the gauge and
/// the league titles with fixed values. The gauge is set half full, and the title contains a line
/// break.
/// </summary>
public class GUIColosseumLeagueResultHeader : MonoBehaviour {
	[SerializeField]	private	GameStringsFont				gsfTotalPt;								// 総ポイント
	[SerializeField]	private	GameStringsFont				gsfToPromotePt;							// 昇格まであとX pt
	[SerializeField]	private	exSpriteBorderGaugeBar		gaugePoint;								// ポイントゲージ
	[SerializeField]	private	GameStringsFont				gsfLeageTitle;							// リーグタイトル
	[SerializeField]	private	GameStringsFont				gsfLeageSubTitle;						// リーグサブタイトル
	[SerializeField]	private	GameObject					goLeagueIcon;							// リークアイコンの貼り付け
	
	private void Awake() {
		gsfTotalPt.text 		= "1234";
		gsfToPromotePt.text 	= "8888";
		gaugePoint.barValue		= 0.5f;
		gsfLeageTitle.text 		= "アルティメット\nリーグ";
		gsfLeageSubTitle.text 	= "2000〜3000pt";
	}
	
	private void Update() {
	}
}
