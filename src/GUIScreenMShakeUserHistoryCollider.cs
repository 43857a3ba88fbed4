using UnityEngine;

/// <summary>
/// シェイクトップ画面のユーザーリストボックス.
/// </summary>
public class GUIScreenMShakeUserHistoryCollider : GUICollider
{
	#region -=-=-=- Parameter
	/// <summary>
	/// 本体のクラス.実際に処理を実行する本体.
	/// </summary>
	public GUIScreenMShakeTop mshakeTop;
	
	/// <summary>
	/// タップによる場所変更が行われたか
	/// </summary>
	private bool touchFlag = false;
	/// <summary>
	/// タップ前一フレーム前の場所
	/// </summary>
	private Vector2 oldPos;
	/// <summary>
	/// 現在地点
	/// </summary>
	private Vector2 nowPostion;
	/// <summary>
	/// 前フレームの位置
	/// </summary>
	private Vector2 lastPosition;
	/// <summary>
	/// タップの最初の場所
	/// </summary>
	private Vector2 beganPostion;
	
	#endregion
	
	#region Tuch用のFunc

	/// <summary>
	/// タップした時に移動をプリ計算する
	/// </summary>
	/// <param name='touch'>検知したタッチ.</param>
	/// <param name='pos'>タッチの場所.</param>
	public override void OnTouchBegan(Touch touch,Vector2 pos)
	{
		// Stays true only until the first move; any move turns the release into a drag rather than
		// a tap.
		touchFlag = true;
		
		// 基底クラスの処理をいったん実行しておく
		base.OnTouchBegan(touch, pos);
		
		oldPos			= pos;
		nowPostion		= pos;
		beganPostion	= pos;
		
		
		this.lastPosition = pos;
		
		// 本体クラスがNULLでなければ各種処理は本体に渡す
		if (mshakeTop != null) {
			mshakeTop.OnTouchBeganUserList(touch, pos, this);
		}
	}
	/// <summary>
	/// マウスを動かした時の検知
	/// </summary>
	/// <param name='touch'>検知したタッチ.</param>
	/// <param name='pos'>タッチの場所.</param>
	public override void OnTouchMoved(Touch touch,Vector2 pos)
	{
		touchFlag = false;
		
		this.lastPosition = nowPostion;
		this.nowPostion = pos;
		
		// 基底クラスの処理をいったん実行しておく
		base.OnTouchMoved(touch, pos);
		
		// 本体クラスがNULLでなければ各種処理は本体に渡す
		if (mshakeTop != null) {
			// Passes the movement since the last frame, so the owner's list follows the finger by
			// that delta.
			mshakeTop.OnTouchMovedUserList(nowPostion-lastPosition);
		}
	}
	
	/// <summary>
	/// タップした地点が移動したかを見る
	/// </summary>
	/// <returns>The distance.</returns>
	/// <param name="pos"> </param>
	protected bool TouchDistance(Vector2 pos)
	{
		// A release counts as a tap only after at least one move and within 20 units of the start;
		// otherwise the base class gets flag false.
		Vector2 sa = oldPos - pos;
		float absValue = sa.magnitude;
		if( absValue > 20 || touchFlag == true) return false;
		
		return true;
	}
	
	/// <summary>
	///　タップが指から離れたときの検知
	/// </summary>
	/// <param name='touch'>検知したタッチ.</param>
	/// <param name='pos'>タッチの場所.</param>
	public override void OnTouchEnded(Touch touch,Vector2 pos,bool flag)
	{
		// Combined before the base call so the base click handling sees the filtered flag.
		flag = this.TouchDistance(pos) && flag;
		
		// 基底クラスの処理をいったん実行しておく
		base.OnTouchEnded(touch, pos, flag);
		
		// 本体クラスがNULLでなければ各種処理は本体に渡す
		if (mshakeTop != null) {
			mshakeTop.OnTouchEndedUserList(touch, pos, flag);
		}
	}
	#endregion
}
