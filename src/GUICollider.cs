using System;
using UnityEngine;

/// <summary>
/// タッチ領域。GUIManager が自分の下のタッチを OnTouchBegan / Moved / Ended で渡す。
/// 押している間は changeSize 倍に拡大し、離すと originalScale に戻す。
/// 離した時に flag が立っていれば SE を鳴らし、CallBackClass の MethodToInvoke を呼ぶ。
/// </summary>
public class GUICollider : GUIBase, ITouchEvent
{
	public enum TouchBehavior
	{
		None = 0,
		ChangeSize,
	}

	/// <summary>
	/// false の間はタッチを受け付けない。
	/// </summary>
	public bool activeCollider = true;

	/// <summary>
	/// true の間、GUIManager はタッチを渡さない。
	/// </summary>
	public bool pauseCollider = false;

	/// <summary>
	/// 選べない時の色 (ChangeColor で自分のスプライトに付ける)。
	/// </summary>
	public Color changeColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public TouchBehavior touchBehavior = TouchBehavior.ChangeSize;
	public float changeSize = 1.1f;
	public Vector3 originalScale = new Vector3(1f, 1f, 1f);

	public bool playSelectSE = true;
	public bool playCancelSE = false;

	/// <summary>
	/// タップで MethodToInvoke を SendMessage する相手。引数は押された GUICollider。
	/// </summary>
	public GameObject CallBackClass;
	public string MethodToInvoke = string.Empty;

	/// <summary>
	/// プルダウンの子としての番号。選ばれていない間は -1。
	/// </summary>
	public int pullDownVal = -1;
	public bool useSubPhase = false;

	/// <summary>
	/// チュートリアルで前に出す対象。null なら自分。
	/// </summary>
	public GameObject fosterParent;

	public Action<Touch, Vector2> onTouchBegan;
	public Action<Touch, Vector2> onTouchMoved;
	public Action<Touch, Vector2, bool> onTouchEnded;

	private bool isTouchBegan_ = false;
	private bool isTouchMoved_ = false;
	public bool isTouchBegan {
		get {
			return isTouchBegan_;
		}
	}
	public bool isTouchMoved {
		get {
			return isTouchMoved_;
		}
	}

	private Vector3 originalPos;

	/// <summary>
	/// 当たりの幅と高さ (ローカル座標、中心は自分の位置)。0 なら Awake で BoxCollider の大きさを使う。
	/// 一覧では内容の長さとしても使う。
	/// </summary>
	public float width = 0f;
	public float height = 0f;

	/// <summary>
	/// ローカル座標での当たり矩形。
	/// </summary>
	public Rect boundingRect {
		get {
			return new Rect(-width / 2f, -height / 2f, width, height);
		}
	}

	protected override void Awake()
	{
		originalScale = transform.localScale;
		originalPos = transform.localPosition;
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null && width == 0f && height == 0f) {
			width = box.size.x;
			height = box.size.y;
		}
		base.Awake();
		GUIManager.AddCollider(this);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GUIManager.DeleteCollider(this);
	}

	/// <summary>
	/// 元の位置 (休む位置) を決め、そこに置く。呼び出し側の多くは先に localPosition を同じ値にしており、
	/// 決めるだけの呼び出し (ダンジョン一覧の行 GUISelectPanelStageDungeon2.AllBuild、出撃ボタン
	/// GUIViewStageParty.MakeBattleButton) はその位置に出るものとしている。
	/// </summary>
	public void SetOriginalPos(Vector3 pos)
	{
		originalPos = pos;
		transform.localPosition = pos;
	}

	public Vector3 GetOriginalPos()
	{
		return originalPos;
	}

	public virtual void OnTouchBegan(Touch touch, Vector2 pos)
	{
		isTouchBegan_ = true;
		isTouchMoved_ = false;
		if (touchBehavior == TouchBehavior.ChangeSize) {
			transform.localScale = originalScale * changeSize;
		}
		if (onTouchBegan != null) {
			onTouchBegan(touch, pos);
		}
	}

	public virtual void OnTouchMoved(Touch touch, Vector2 pos)
	{
		isTouchMoved_ = true;
		if (onTouchMoved != null) {
			onTouchMoved(touch, pos);
		}
	}

	public virtual void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		isTouchBegan_ = false;
		if (touchBehavior == TouchBehavior.ChangeSize) {
			transform.localScale = originalScale;
		}
		// 何かの操作が付いている (ボタンとして働く) 時だけ音を鳴らす。
		bool hasAction = onTouchEnded != null || (CallBackClass != null && !string.IsNullOrEmpty(MethodToInvoke));
		if (flag && hasAction) {
			if (playSelectSE) {
				PlaySE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			} else if (playCancelSE) {
				PlaySE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL);
			}
		}
		if (flag && CallBackClass != null && !string.IsNullOrEmpty(MethodToInvoke)) {
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		}
		if (onTouchEnded != null) {
			onTouchEnded(touch, pos, flag);
		}
		isTouchMoved_ = false;
	}

	private static void PlaySE(GameSoundManager._SOUND_SE se)
	{
		GameSoundManager sound = (GameSoundManager)FindObjectOfType(typeof(GameSoundManager));
		if (sound != null) {
			sound.playSE(se, false, false, 3);
		}
	}

	/// <summary>
	/// 自分のスプライトを changeColor にする。
	/// </summary>
	public void ChangeColor()
	{
		exSprite sprite = GetComponent<exSprite>();
		if (sprite != null) {
			sprite.color = changeColor;
		}
	}

	/// <summary>
	/// obj を自分の子にして一緒に動かす。
	/// </summary>
	public void SetObject(GameObject obj)
	{
		obj.transform.parent = transform;
	}

	/// <summary>
	/// 付いているタッチ処理をすべて外す。
	/// </summary>
	public void ClearTouchEvent()
	{
		onTouchBegan = null;
		onTouchMoved = null;
		onTouchEnded = null;
		CallBackClass = null;
		MethodToInvoke = string.Empty;
	}

	/// <summary>
	/// 押下中の状態を捨てて元の大きさに戻す。通信待ちに入る時などに呼ばれる。
	/// </summary>
	public void ResetTouchStatus()
	{
		if (isTouchBegan_ && touchBehavior == TouchBehavior.ChangeSize) {
			transform.localScale = originalScale;
		}
		isTouchBegan_ = false;
		isTouchMoved_ = false;
	}
}
