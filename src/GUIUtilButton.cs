using UnityEngine;

/// <summary>
/// 遷移するボタンのクラス
/// </summary>
public class GUIUtilButton : GUICollider {
	/// <summary>
	/// Remembered once in Awake so that SetText offsets always start from the original spot instead
	/// of adding up.
	/// </summary>
	private Vector3 orgTextPos; // 初期のテキスト位置
								// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		// 子要素のテキストを探して初期位置を覚えておく
		foreach (Transform child in transform) {
			if (child.gameObject.name == "BUTTON_TEXT") {
				orgTextPos = child.localPosition;
			}
		}
	}
	/// <summary>
	/// 　スプライトと　要素にアタッチされているBoxColliderを変更
	/// </summary>
	/// <param name="sprName">Spr name.</param>
	public void ChangeSpriteAndBoxCollider(string sprName) {
		// スプライト
		exSprite spr = this.gameObject.GetComponent<exSprite> ();
		// 要素に設定されているBoxColliderの取得
		BoxCollider col = this.gameObject.GetComponent<BoxCollider> ();
		// スプライトの変更
		Rect rect = Ex2DUtil.ChangeSpriteExSprite (spr, sprName);
		// BoxColliderの値を変更する
		Vector3 size = col.size;
		// The collider takes the new sprite's width and height but keeps its old depth, so the
		// touch area matches the image.
		size.x = rect.width;
		size.y = rect.height;
		col.size = size;
	}
	//--------------------------------------------------------------------------------------
	/// <summary>
	/// 　テキストに文字列と　テキスト表示位置調整
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="ofx">Ofx.</param>
	/// <param name="ofy">Ofy.</param>
	public void SetText(string text = "", float ofx = 0.0f, float ofy = 0.0f) {
		// テキストにテキストの値を設定
		foreach (Transform child in transform) {
			if (child.gameObject.name == "BUTTON_TEXT") {
				child.gameObject.GetComponent<GameStringsFont> ().text = text;
				// 文字列調整後に再度位置調整をしておく
				Vector3 pos = orgTextPos;
				// The offsets apply to the position stored in Awake, so calling this twice with
				// ofx 5 moves the text 5 units in total, not 10.
				pos.x += ofx;
				pos.y += ofy;
				child.localPosition = pos;
			}
		}
	}
	//--------------------------------------------------------------------------------------
	/// <summary>
	/// 　ボタンタッチ時のコールバックを登録
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="invokeMethodName">Invoke method name.</param>
	public void SetTouchCallBack(GameObject go, string invokeMethodName) {
		// ボタンに登録されているColliderへ値を設定
		GUICollider col = this.gameObject.GetComponent<GUICollider> (); //コリジョン設定
		// The touch handler is found by name on the given object, so the method name has to match
		// a method on it exactly.
		col.CallBackClass = go;
		col.MethodToInvoke = invokeMethodName;
	}
	//--------------------------------------------------------------------------------------
	/// <summary>
	/// 表示位置の変更
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetPos(Vector3 pos) {
		// ボタンに登録されているColliderの表示位置変更
		GUICollider col = this.gameObject.GetComponent<GUICollider> (); //コリジョン設定
		this.transform.localPosition = pos;
		// The collider's stored original position is refreshed so later resets return to the new
		// spot.
		col.SetOriginalPos( transform.localPosition );
	}
}
