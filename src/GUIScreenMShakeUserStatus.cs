/*
 * Shows one user's shake status as a row of child objects. Awake hands each direct child to
 * InitChild, which recurses and keeps the first object found under each expected name. Update then
 * redraws every frame from ListInfo. Status OK shows the fever object. NEAR and any other status
 * show the time info, a gauge scaled by FriendPercentage, the hours and minutes, and the matching
 * background and face sprites. SetListInfo sets the data and redraws at once.
 */
using UnityEngine;

/// <summary>
/// このクラスはモード共通で使用するクラスです。
/// ロジックに変更があったときは事前に調整をお願いします。
/// </summary>
public class GUIScreenMShakeUserStatus : MonoBehaviour {

	// 時間バーの最大値
	const float gaugeMaxScaleX = 1.015f;

	/// <summary>
	/// This stays null until SetListInfo is called, and Update draws nothing while it is null.
	/// </summary>
	protected ShakeMonsterUserStatus ListInfo;

	// シェイクまでの残り時間
	protected GameObject userTimeGauge;
	protected GameObject userTimeInfo;

	// キドウしょくぶつ
	protected GameObject userTimeFever;
	protected GameStringsFont userNameText;
	protected GameStringsFont timeHour;
	protected GameStringsFont timeMinute;

	protected exSprite faceIcon;

	// 状態に対応する背景の拡張スプライト名一覧( 状態 -> 背景 )
	[SerializeField]protected string[] WindowBG = new string[3]; // Size = 3
	[SerializeField]protected string[] FaceIconName = new string[3]; // Size = 3

	/// <summary>
	/// Only direct children are iterated here; the recursion inside InitChild reaches deeper
	/// levels.
	/// </summary>
	virtual protected void Awake () {

		// とりあえず渡ってきた親オブジェクトから子オブジェクトをチェック
		foreach( Transform tran in transform ) {
			InitChild(tran);
		}
	}

	// 使用する子オブジェクトを保持
	virtual protected void InitChild(Transform tran) {

		// シェイクまでの時間
		if ( userTimeGauge == null && tran.transform.name == "TimeBar_IN" ) {
			userTimeGauge = tran.gameObject;
		}

		// シェイクまでの情報（通常時）
		if ( userTimeInfo == null && tran.transform.name == "TIME_INFO" ) {
			userTimeInfo = tran.gameObject;
		}

		// キドウしょくぶつ
		if ( userTimeFever == null && tran.transform.name == "TIME_FEVER" ) {
			userTimeFever = tran.gameObject;
		}

		// シェイクまでの時間
		if ( timeHour == null && tran.transform.name == "TIME_LABEL_HOUR" ) {
			timeHour = tran.GetComponent<GameStringsFont>();
		}

		// シェイクまでの時間
		if ( timeMinute == null && tran.transform.name == "TIME_LABEL_MINUTE" ) {
			timeMinute = tran.GetComponent<GameStringsFont>();
		}

		// 湯気アイコン
		if ( faceIcon == null && tran.transform.name == "FaceIcon" ) {
			faceIcon = tran.GetComponent<exSprite>();
		}

		// 再帰的に
		foreach( Transform child in tran ) {
			InitChild(child);
		}
	}

	virtual protected void Update () {

		if ( ListInfo == null ) {
			return;
		}

		// ステータスの場合（PARTNER_INFO）
		if ( ListInfo.Status == ShakeMonsterUserStatus.STATUS.OK ) {
			// 消す
			if ( userTimeInfo != null ) {				
				userTimeInfo.SetActive(false);
			}
			// 出す
			if ( userTimeFever != null ) {
				userTimeFever.SetActive(true);
			}

			// 拡張スプライトの変更
			if( WindowBG.Length >= 3 ) {
				if( ListInfo.IsSelected && WindowBG.Length > 3 ) {
					Ex2DUtil.ChangeSpriteExSprite( this.gameObject.GetComponent<exSprite>(), this.WindowBG[3] );
				}
				else {
					Ex2DUtil.ChangeSpriteExSprite( this.gameObject.GetComponent<exSprite>(), this.WindowBG[0] );
				}
			}

			// 顔アイコンの変更
			if( faceIcon != null ) {
				// Face sprite indices follow the same order as the backgrounds (0 OK, 1 NEAR, 2
				// others), without a length check.
				Ex2DUtil.ChangeSpriteExSprite( faceIcon, this.FaceIconName[0] );
			}
		}
		// 近いの場合
		else if ( ListInfo.Status == ShakeMonsterUserStatus.STATUS.NEAR ) {
			// 出す
			if ( userTimeInfo != null ) {				
				userTimeInfo.SetActive(true);
			}
			// 消す
			if ( userTimeFever != null ) {
				userTimeFever.SetActive(false);
			}

			// 拡張スプライトの変更
			if( WindowBG.Length >= 3 ) {
				Ex2DUtil.ChangeSpriteExSprite( this.gameObject.GetComponent<exSprite>(), this.WindowBG[1] );
			}

			if ( userTimeGauge != null ) {
				// The gauge width is scaled from percent to the bar's maximum. For example,
				// FriendPercentage 50 gives 1.015*50/100 = 0.5075, and 100 gives the full 1.015.
				// The Y scale is left unchanged.
				float gaugeX = gaugeMaxScaleX*ListInfo.FriendPercentage/100f;
				userTimeGauge.GetComponent<exSprite>().scale = new Vector2(gaugeX, userTimeGauge.GetComponent<exSprite>().scale.y);
			}
			if ( timeHour != null ) {
				int hour = ListInfo.RestTimeInHour;
				timeHour.text = hour.ToString();
			}
			if ( timeMinute != null ) {
				int min = ListInfo.RestTimeInMinute;
				timeMinute.text = min.ToString();
			}

			// 顔アイコンの変更
			if( faceIcon != null ) {
				Ex2DUtil.ChangeSpriteExSprite( faceIcon, this.FaceIconName[1] );
			}

		}
		// 通常の場合
		else {
			// 出す
			if ( userTimeInfo != null ) {				
				userTimeInfo.SetActive(true);
			}
			// 消す
			if ( userTimeFever != null ) {
				userTimeFever.SetActive(false);
			}

			// 拡張スプライトの変更
			if( WindowBG.Length >= 3 ) {
				Ex2DUtil.ChangeSpriteExSprite( this.gameObject.GetComponent<exSprite>(), this.WindowBG[2] );
			}

			if ( userTimeGauge != null ) {
				float gaugeX = gaugeMaxScaleX*ListInfo.FriendPercentage/100f;
				userTimeGauge.GetComponent<exSprite>().scale = new Vector2(gaugeX, userTimeGauge.GetComponent<exSprite>().scale.y);
			}
			if ( timeHour != null ) {
				int hour = ListInfo.RestTimeInHour;
				timeHour.text = hour.ToString();
			}
			if ( timeMinute != null ) {
				int min = ListInfo.RestTimeInMinute;
				timeMinute.text = min.ToString();
			}

			// 顔アイコンの変更
			if( faceIcon != null ) {
				Ex2DUtil.ChangeSpriteExSprite( faceIcon, this.FaceIconName[2] );
			}
		}
	}

	public void SetListInfo (ShakeMonsterUserStatus InListInfo) {
		ListInfo = InListInfo;
		// Calling Update directly applies the new data in the same frame instead of waiting for
		// the engine's next Update call.
		Update();
	}
}
