/*
 * Pages through a horizontal row of parts by moving the panel's own local x toward a target,
 * selectLoc. While dragging, the touch handlers change selectLoc directly; on release they either
 * clamp it or snap it to a page, and the arrow buttons step it by one page. Update eases the real
 * position toward selectLoc, keeps the arrows fixed on screen, hides the arrow at either end and
 * plays a sound when the page nearest the target changes. Builds run InitBuid, then AddBuidPart
 * for each part, then InitMinMaxLocation once width and partsCount are set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 横に並んだページ (GUIListPartBS) をめくるパネル。自分のローカル x (selectLoc) を動かして
/// ページを送り、指を離すと一番近いページに吸い付く。左右の矢印 (MoveLeftBtn / MoveRightBtn) でも
/// 1 ページずつ送る。ページが変わると PageSE を鳴らす。
/// 部品は右から左へ並べるので、リストの番号 idx のページは GetLocationByIdxRev(idx) で中央に来る。
/// </summary>
public class GUISelectPanelBSPartsLR : GUICollider
{
	public float horizontalBorder = 32.0f;
	public float horizontalMargin = 8.0f;

	[SerializeField] GameObject _selectParts;
	GUICollider _selectCollider;

	public int partsCount;
	public List<GUIListPartBS> partObjs;

	/// <summary>
	/// スクロール軸の上に一度に並ぶ部品の数と、その軸の長さ、最少単位。
	/// </summary>
	public float coaxPartNum = 1.0f;
	public float coaxSize = 0.0f;
	public float coaxPartCount = 0.0f;

	/// <summary>
	/// 矢印を置く中央からの横の距離。
	/// </summary>
	protected float arrowOffestX = 280f;

	/// <summary>
	/// 次の InitMinMaxLocation で最初のページへ戻す (一度だけ)。
	/// </summary>
	public bool initLocation { get; set; }

	/// <summary>
	/// 見せる窓の範囲。
	/// </summary>
	public Rect ListWindowViewRect { get; set; }

	/// <summary>
	/// true なら離した所で止まり、false ならページに吸い付く。
	/// </summary>
	public bool FreeScrollMode { get; set; }

	protected float selectLoc = 0f;
	protected float minLocate = 0f;
	protected float maxLocate = 0f;

	private bool touchBegin = false;
	private Vector2 startLoc = new Vector2(0f, 0f);
	private float scrollSpeed = 0f;
	private int lastIdx = -1;
	private GameObject goMoveLeft;
	private GameObject goMoveRight;

	public GameObject selectParts
	{
		get { return _selectParts; }
		set {
			_selectParts = value;
			GetSelectCollider();
		}
	}

	protected GUICollider selectCollider
	{
		get {
			if (_selectCollider == null) {
				GetSelectCollider();
			}
			return _selectCollider;
		}
	}

	private GUICollider GetSelectCollider()
	{
		_selectCollider = _selectParts != null ? _selectParts.GetComponent<GUICollider>() : null;
		return _selectCollider;
	}

	/// <summary>
	/// 1 ページの幅 (部品の幅と間隔)。
	/// </summary>
	private float Pitch
	{
		// Pitch is zero when the template has no collider, and GetSelectedIdx then always answers
		// 0.
		get { return selectCollider != null ? selectCollider.width + horizontalMargin : 0f; }
	}

	protected override void Awake()
	{
		FreeScrollMode = true;
		GetSelectCollider();
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (goMoveLeft == null && tran.name == "MoveLeftBtn") {
			goMoveLeft = tran.gameObject;
			GUICollider col = goMoveLeft.GetComponent<GUICollider>();
			if (col != null) {
				// The arrows act on touch begin, not on release, and each is bound only once
				// because InitChild checks that the field is still null.
				col.onTouchBegan += (Touch touch, Vector2 pos) => { OnTouchMoveLeft(); };
			}
		} else if (goMoveRight == null && tran.name == "MoveRightBtn") {
			goMoveRight = tran.gameObject;
			GUICollider col = goMoveRight.GetComponent<GUICollider>();
			if (col != null) {
				col.onTouchBegan += (Touch touch, Vector2 pos) => { OnTouchMoveRight(); };
			}
		}
	}

	/// <summary>
	/// ビルドする前に、前に作った部品を破棄してリストを作り直す。
	/// </summary>
	protected void InitBuid()
	{
		if (partObjs != null) {
			foreach (GUIListPartBS obj in partObjs) {
				Destroy(obj.gameObject);
			}
		}
		partObjs = new List<GUIListPartBS>();
		// -1 keeps Update from playing the page sound on the first frame after a rebuild.
		lastIdx = -1;
	}

	/// <summary>
	/// ひな形を複製して自分の下に置き、部品リストの最後に加える。
	/// </summary>
	protected GameObject AddBuidPart()
	{
		GameObject obj = GameObject.Instantiate(selectParts) as GameObject;
		obj.transform.parent = transform;
		if (partObjs != null) {
			GUIListPartBS part = obj.GetComponent<GUIListPartBS>();
			if (part != null) {
				// IDX is the part's place in partObjs, counted from 0 in creation order.
				part.IDX = partObjs.Count;
				partObjs.Add(part);
			}
		}
		return obj;
	}

	/// <summary>
	/// width (全ページの幅と両端の余白) から動かせる範囲を決める。
	/// </summary>
	public void InitMinMaxLocation()
	{
		// Example: width 1000, horizontalBorder 32 and a part 400 wide with margin 8 give Pitch
		// 408 and half 500 − 32 − 204 = 264, so the range runs from −264 to 264. A negative half,
		// from a panel narrower than one page plus borders, is taken as 0.
		float half = width / 2f - horizontalBorder - Pitch / 2f;
		if (half < 0f) {
			half = 0f;
		}
		minLocate = -half;
		maxLocate = half;
		selectLoc = Mathf.Clamp(selectLoc, minLocate, maxLocate);
		if (initLocation) {
			// The starting page is list index 0, which sits Pitch × (partsCount − 1) above
			// minLocate.
			selectLoc = GetLocationByIdxRev(0);
			Util.SetLocalX(transform, selectLoc);
			initLocation = false;
		}
	}

	/// <summary>
	/// リストの番号 idx のページを中央に置く時の selectLoc。
	/// </summary>
	public float GetLocationByIdxRev(int idx)
	{
		// Example with minLocate −400, Pitch 400 and 3 parts: index 0 gives 400, index 1 gives 0
		// and index 2 gives −400.
		return minLocate + Pitch * (partsCount - 1 - idx);
	}

	/// <summary>
	/// 中央に一番近いページの、並べた順 (右から) の番号。
	/// </summary>
	public int GetSelectedIdx()
	{
		if (partsCount <= 0 || Pitch <= 0f) {
			return 0;
		}
		// Reverses the spacing above. With minLocate −400 and Pitch 400, selectLoc 150 gives
		// round(1.375) = 1, and the result is clamped to 0 through partsCount − 1.
		return Mathf.Clamp(Mathf.RoundToInt((selectLoc - minLocate) / Pitch), 0, partsCount - 1);
	}

	/// <summary>
	/// 中央に一番近いページのリストの番号 (左から)。
	/// </summary>
	public int GetSelectedIdxRev()
	{
		// Turns the right-to-left position into a list index; with 3 parts, position 0 is list
		// index 2.
		return partsCount <= 0 ? 0 : partsCount - 1 - GetSelectedIdx();
	}

	/// <summary>
	/// 左のページへ送る。
	/// </summary>
	public virtual void OnTouchMoveLeft()
	{
		MovePage(-1);
	}

	/// <summary>
	/// 右のページへ送る。
	/// </summary>
	public virtual void OnTouchMoveRight()
	{
		MovePage(1);
	}

	/// <summary>
	/// ページが変わった時の音。
	/// </summary>
	protected virtual void PageSE()
	{
		GameSoundManager sound = (GameSoundManager)FindObjectOfType(typeof(GameSoundManager));
		if (sound != null) {
			sound.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
		}
	}

	private void MovePage(int dir)
	{
		// Stays within the first and last list index, so an arrow at either end leaves selectLoc
		// unchanged. Only the target moves here, and Update animates toward it.
		int idx = Mathf.Clamp(GetSelectedIdxRev() + dir, 0, Mathf.Max(partsCount - 1, 0));
		selectLoc = GetLocationByIdxRev(idx);
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider) {
			return;
		}
		touchBegin = true;
		base.OnTouchBegan(touch, pos);
		startLoc = pos;
		scrollSpeed = 0f;
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider || !touchBegin) {
			return;
		}
		base.OnTouchMoved(touch, pos);
		// Positive when the finger moved left since the last event; subtracting it below makes the
		// panel follow the finger.
		scrollSpeed = startLoc.x - pos.x;
		// During a drag the panel may go half a page past either end, and release pulls it back
		// into range.
		selectLoc = Mathf.Clamp(selectLoc - scrollSpeed, minLocate - Pitch / 2f, maxLocate + Pitch / 2f);
		startLoc = pos;
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);
		touchBegin = false;
		if (FreeScrollMode) {
			selectLoc = Mathf.Clamp(selectLoc, minLocate, maxLocate);
		} else if (partsCount > 0) {
			// 払った向きに 1 ページ、ゆっくりなら一番近いページへ。
			int idx = GetSelectedIdxRev();
			// Only the last move event counts. With Pitch 408, a final step of more than 40.8
			// units to the left goes to the next list index, and more than 40.8 to the right goes
			// to the previous one.
			if (scrollSpeed > Pitch / 10f) {
				idx = Mathf.Min(idx + 1, partsCount - 1);
			} else if (scrollSpeed < -Pitch / 10f) {
				idx = Mathf.Max(idx - 1, 0);
			}
			selectLoc = GetLocationByIdxRev(idx);
		}
		scrollSpeed = 0f;
	}

	protected override void Update()
	{
		base.Update();
		// A NaN target would be written into the transform, so the frame is skipped.
		if (float.IsNaN(selectLoc)) {
			return;
		}
		Vector3 p = transform.localPosition;
		// 指を離している間は目標へ 1/5 ずつ寄る。
		p.x = touchBegin ? selectLoc : p.x + (selectLoc - p.x) / 5f;
		// Ends the easing once within half a unit; otherwise dividing by 5 would only ever
		// approach the target.
		if (Mathf.Abs(selectLoc - p.x) < 0.5f) {
			p.x = selectLoc;
		}
		transform.localPosition = p;

		// 矢印はパネルが動いても画面の同じ所に残す。
		if (goMoveLeft != null) {
			// The arrows are children of the moving panel, so their x is offset by −p.x to keep
			// them at ±arrowOffestX in the parent's space.
			Util.SetLocalX(goMoveLeft.transform, -p.x - arrowOffestX);
			goMoveLeft.SetActive(GetSelectedIdxRev() > 0);
		}
		if (goMoveRight != null) {
			Util.SetLocalX(goMoveRight.transform, -p.x + arrowOffestX);
			goMoveRight.SetActive(GetSelectedIdxRev() < partsCount - 1);
		}

		int now = GetSelectedIdx();
		// Compares the page of the target, not of the shown position, so the sound plays once when
		// the target changes rather than while the panel slides.
		if (lastIdx >= 0 && now != lastIdx) {
			PageSE();
		}
		lastIdx = now;
	}
}
