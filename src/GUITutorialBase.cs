/*
 * Screen tutorials drive this one shared tutorial layer through its public members. It holds a
 * barrier, speech bubbles that type out queued talks, two characters, a pickup frame, arrows, a
 * touch marker, a picture window and a name entry window. Awake finds each part by path, creates
 * empty ones where they are missing, and hides them. Moves and scales run as coroutines through
 * Tween, and those with an end report ACTION_STARCY or ACTION_FUKIDASHI. Parts raised in front of
 * the barrier are recorded so they can be put back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルの台 ("Tutorial/TutorialBase")。画面を覆うバリア、吹き出しと会話、案内役のスターシー
/// とスピカ、注目させる枠 (ピックアップ)、矢印、タッチ位置の印を持ち、各画面のチュートリアルが
/// これらを動かす。動き (移動・拡大) が終わると ActionEndCallBack を呼び、バリアを触ると
/// 会話を送って BarrierTouchAction を呼ぶ。前に出した部品 (AddParts) は元の位置へ戻せる。
/// </summary>
public class GUITutorialBase : MonoBehaviour
{
	public static GUITutorialBase instance;

	/// <summary>
	/// 動きの終わりを知らせる時の番号。
	/// </summary>
	public const int ACTION_STARCY = 0;
	public const int ACTION_FUKIDASHI = 1;

	private const float TEXT_SPEED = 30f;			// 1 秒に出す文字数
	/// <summary>
	/// This lies between BARRIER_Z and BARRIER_TOP_Z, so raised parts can be touched only while the
	/// barrier collider sits at BARRIER_Z.
	/// </summary>
	private const float FRONT_Z = -1850f;			// 前に出した部品の z
	private const float BARRIER_Z = -100f;
	private const float BARRIER_TOP_Z = -2000f;

	public GameStringsFont gsfFukidashiText;
	public GameStringsFont gsfFukidashiText_XL;
	public GameStringsFont gsfFukidashiText_XLC;

	public Action<int> BarrierTouchAction;
	public Action<int> ActionEndCallBack;

	/// <summary>
	/// 名前入力など特別な動きが終わった時に呼ぶ。
	/// </summary>
	public Action<int> actionSpEndCallBack;

	// 台の上の部品 (ワールド選択のチュートリアルが直接動かす)
	public GameObject goStarcy;
	public GameObject goFukidashi;
	public GameObject goArrow1;
	public GameObject goArrow2;
	public GameObject goArrowCurve1;
	public GameObject goArrowCurve2;
	public GameObject goArrowLong1;
	public GameObject goArrowLong2;
	public GameObject goFingerL;
	public GameObject goFingerR;
	public GameObject goButtonYes;
	public GameObject goButtonHai;
	public GameObject goEnemy;
	public List<GameObject> goEnemyList = new List<GameObject>();
	public GameObject goTeam;
	public List<GameObject> goTeamList = new List<GameObject>();
	public GameObject worldPickup;
	public GameObject worldMask;

	private GameObject goBarrier;
	private GameObject goXLCArrow;
	private GameStringsFont gsfTitleXLC;
	private GameObject goSpica;
	private GameObject goWindow;
	private GameObject goNameWindow;
	private GameStringsFont gsfName;
	private GameObject pickupBorder;
	private GameObject pickupHLBorder;
	private GameObject goPickup;
	private GameObject goArrowU;
	private GameObject goArrowD;
	private GameObject goArrowL;
	private GameObject goArrowR;
	private GameObject goTouch;

	private Color barrierColor = new Color(0f, 0f, 0f, 0f);
	private int xlcTextLines = 1;

	private List<TalkData> talks = new List<TalkData>();
	private int talkIndex = 0;
	private float shownChars = 0f;

	private List<ShowPartsData> parts = new List<ShowPartsData>();

	private bool starcyMoving = false;
	private bool fukidashiScaling = false;

	#region 部品
	private void Awake()
	{
		instance = this;
		goBarrier = Child("Barrier");
		// Parts assigned in the inspector are kept, and only missing ones are looked up or
		// created.
		goFukidashi = goFukidashi ?? Child("Fukidashi");
		goXLCArrow = Child("Fukidashi/XLCArrow");
		gsfTitleXLC = Font("Fukidashi/TitleXLC", null);
		gsfFukidashiText = Font("Fukidashi/Text", gsfFukidashiText);
		gsfFukidashiText_XL = Font("Fukidashi/TextXL", gsfFukidashiText_XL);
		gsfFukidashiText_XLC = Font("Fukidashi/TextXLC", gsfFukidashiText_XLC);
		goStarcy = goStarcy ?? Child("Starcy");
		goSpica = Child("Spica");
		goPickup = Child("Pickup");
		goArrowU = Child("ArrowU");
		goArrowD = Child("ArrowD");
		goArrowL = Child("ArrowL");
		goArrowR = Child("ArrowR");
		goTouch = Child("Touch");
		goWindow = Child("Window");
		goNameWindow = Child("NameWindow");
		goArrow1 = goArrow1 ?? Child("Arrow1");
		goArrow2 = goArrow2 ?? Child("Arrow2");
		goArrowCurve1 = goArrowCurve1 ?? Child("ArrowCurve1");
		goArrowCurve2 = goArrowCurve2 ?? Child("ArrowCurve2");
		goArrowLong1 = goArrowLong1 ?? Child("ArrowLong1");
		goArrowLong2 = goArrowLong2 ?? Child("ArrowLong2");
		goFingerL = goFingerL ?? Child("FingerL");
		goFingerR = goFingerR ?? Child("FingerR");
		goButtonYes = goButtonYes ?? Child("ButtonYes");
		goButtonHai = goButtonHai ?? Child("ButtonHai");
		goEnemy = goEnemy ?? Child("Enemy");
		goTeam = goTeam ?? Child("Team");

		// Both name window handlers act only when the touch ends with flag set.
		GUICollider ok = Child("NameWindow/BtnOK").GetComponent<GUICollider>();
		if (ok != null) {
			ok.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
				if (flag) {
					SendName();
				}
			};
		}
		// 名前の欄を触るとキーボードを開く
		GUICollider field = Child("NameWindow/NameField").GetComponent<GUICollider>();
		if (field != null) {
			field.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
				if (flag) {
					InputAssist.OpenKeyBoard();
				}
			};
		}
		gsfName = Font("NameWindow/NameField/Text", null);
		goNameWindow.SetActive(false);

		GUICollider col = goBarrier.GetComponent<GUICollider>();
		if (col == null) {
			col = goBarrier.AddComponent<GUICollider>();
		}
		col.touchBehavior = GUICollider.TouchBehavior.None;
		// With the select sound off, barrier touches are silent.
		col.playSelectSE = false;
		col.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => { OnBarrierTouch(); };
		// Starts with the barrier collider in front of everything, so nothing below can be touched
		// until it is lowered.
		BarrierColliderTopPos = true;
		HideAllCommonParts();
	}

	private void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// path の子を探し、無ければ作る。
	/// </summary>
	private GameObject Child(string path)
	{
		Transform t = transform.Find(path);
		if (t == null) {
			int slash = path.LastIndexOf('/');
			// Missing parents are made first by recursion: for "A/B/C" with no A, Child("A/B")
			// calls Child("A"), and each level is created empty at local zero.
			Transform parent = slash < 0 ? transform : Child(path.Substring(0, slash)).transform;
			GameObject go = new GameObject(path.Substring(slash + 1));
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			t = go.transform;
		}
		return t.gameObject;
	}

	private GameStringsFont Font(string path, GameStringsFont font)
	{
		if (font != null) {
			return font;
		}
		GameObject go = Child(path);
		font = go.GetComponent<GameStringsFont>();
		// A passed font wins; otherwise the child's existing font is used, or a new one is added
		// to the child.
		return font != null ? font : go.AddComponent<GameStringsFont>();
	}

	public GameObject GoBarrier
	{
		get { return goBarrier; }
	}

	/// <summary>
	/// 会話・キャラクター・矢印・枠を片付ける。バリアはそのまま (呼ぶ側がバリアを付けてから呼ぶ: InitTUTO, InitTutorialBase)。
	/// </summary>
	public void HideAllCommonParts()
	{
		FukidashiScale = 0f;
		// Parts are hidden by moving them far off screen rather than disabling them, so they stay
		// active.
		StarcyPos = new Vector2(10000f, 0f);
		Util.SetLocalX(goSpica.transform, 10000f);
		PickupRectHide(false, 0f);
		ArrowPosU = new Vector2(0f, 8000f);
		ArrowPosD = new Vector2(0f, 8000f);
		ArrowPosL = new Vector2(0f, 8000f);
		ArrowPosR = new Vector2(0f, 8000f);
		TouchPos = new Vector2(10000f, 0f);
		// Stopping the coroutines cancels running tweens before their end callbacks run, so the
		// moving and scaling flags are cleared here by hand.
		StopAllCoroutines();
		starcyMoving = false;
		fukidashiScaling = false;
	}
	#endregion

	#region バリア
	/// <summary>
	/// バリアを出すと、下の画面には触れなくなる。
	/// </summary>
	public bool BarrierActive
	{
		get { return goBarrier.activeSelf; }
		set { goBarrier.SetActive(value); }
	}

	/// <summary>
	/// true ならバリアの当たりを一番手前に置く。false なら前に出した部品の後ろに置き、部品に触れるようにする。
	/// </summary>
	public bool BarrierColliderTopPos
	{
		set { Util.SetLocalZ(goBarrier.transform, value ? BARRIER_TOP_Z : BARRIER_Z); }
	}

	public void SetBarrierColor(float r, float g, float b, float a)
	{
		barrierColor = new Color(r, g, b, a);
		exSprite sprite = goBarrier.GetComponent<exSprite>();
		if (sprite != null) {
			sprite.color = barrierColor;
		}
	}

	public void BarrierFadeTo(Color color, float time)
	{
		StartCoroutine(Tween(time, (float r) => {
			// barrierColor is rewritten on every step, so each step lerps from the previous step's
			// color. The fade therefore closes in faster than linearly and reaches the target at r
			// = 1.
			Color c = Color.Lerp(barrierColor, color, r);
			SetBarrierColor(c.r, c.g, c.b, c.a);
		}, null));
	}

	private void OnBarrierTouch()
	{
		if (talkIndex < talks.Count) {
			// The first touch on a talk that is still typing shows it whole, and the next touch
			// moves to the following talk. On the last talk, once shown whole, nothing changes.
			// Example with two talks: finish, advance, finish, then no change.
			if (shownChars < talks[talkIndex].text.Length) {
				shownChars = talks[talkIndex].text.Length;
				ShowText();
			} else if (talkIndex < talks.Count - 1) {
				talkIndex++;
				shownChars = 0f;
				ShowText();
			}
		}
		// Runs on every barrier touch, with the index after any advance.
		if (BarrierTouchAction != null) {
			BarrierTouchAction(talkIndex);
		}
	}
	#endregion

	#region 吹き出しと会話
	public void FukidashiType(FUKIDASHI_TYPE type, FUKIDASHI_NAME_ID nameId)
	{
		// Exactly one text font is active, and the XLARGE_C title shows only with its own type.
		gsfFukidashiText.gameObject.SetActive(type != FUKIDASHI_TYPE.XLARGE && type != FUKIDASHI_TYPE.XLARGE_C);
		gsfFukidashiText_XL.gameObject.SetActive(type == FUKIDASHI_TYPE.XLARGE);
		gsfFukidashiText_XLC.gameObject.SetActive(type == FUKIDASHI_TYPE.XLARGE_C);
		gsfTitleXLC.gameObject.SetActive(type == FUKIDASHI_TYPE.XLARGE_C);
	}

	public Vector2 FukidashiPos
	{
		get { return goFukidashi.transform.localPosition; }
		set { SetXY(goFukidashi.transform, value); }
	}

	public float FukidashiScale
	{
		get { return goFukidashi.transform.localScale.x; }
		set { goFukidashi.transform.localScale = new Vector3(value, value, 1f); }
	}

	public void FukidashiFlip(bool flip)
	{
		// 吹き出しの口 (矢印) を左右どちらに出すか。文字は反転させない。
		float x = Mathf.Abs(goXLCArrow.transform.localPosition.x);
		Util.SetLocalX(goXLCArrow.transform, flip ? -x : x);
	}

	public bool IsFukidashiScaled
	{
		get { return !fukidashiScaling; }
	}

	public void FukidashiScaleTo(float scale, float time)
	{
		float from = FukidashiScale;
		// While this is true, Update stops typing text.
		fukidashiScaling = true;
		StartCoroutine(Tween(time, (float r) => { FukidashiScale = Mathf.Lerp(from, scale, r); }, () => {
			fukidashiScaling = false;
			ActionEnd(ACTION_FUKIDASHI);
		}));
	}

	public void FukidashiMoveTo(Vector2 pos, float time)
	{
		Vector2 from = FukidashiPos;
		StartCoroutine(Tween(time, (float r) => { FukidashiPos = Vector2.Lerp(from, pos, r); }, () => { ActionEnd(ACTION_FUKIDASHI); }));
	}

	public bool FukudashiXLCArrow
	{
		set { goXLCArrow.SetActive(value); }
	}

	public string TitleXLARGE_C
	{
		set { gsfTitleXLC.text = value; }
	}

	/// <summary>
	/// 特大 (中央) の吹き出しの文字の行数。
	/// </summary>
	public void SetXLARGE_C_TextLines(int lines)
	{
		xlcTextLines = lines;
	}

	public void AddTalkData(TalkData td)
	{
		talks.Add(td);
		// Only the first talk resets the position, so talks added later do not restart the one in
		// progress.
		if (talks.Count == 1) {
			talkIndex = 0;
			shownChars = 0f;
		}
	}

	public void ClearTalkData()
	{
		talks.Clear();
		talkIndex = 0;
		shownChars = 0f;
	}

	public void ClearTextSprFont()
	{
		gsfFukidashiText.text = string.Empty;
		gsfFukidashiText_XL.text = string.Empty;
		gsfFukidashiText_XLC.text = string.Empty;
	}

	/// <summary>
	/// 入っている会話を最後まで出し終えたか。
	/// </summary>
	public bool IsTextEnd()
	{
		// True when nothing is queued, or when the last talk is current and fully shown.
		return talks.Count == 0 || (talkIndex >= talks.Count - 1 && shownChars >= talks[talks.Count - 1].text.Length);
	}

	/// <summary>
	/// 残りの会話が n 個以下で、今の会話を出し終えたか。
	/// </summary>
	public bool IsLastTextEnd(int n)
	{
		if (talks.Count == 0) {
			return true;
		}
		// Counts the current talk too: with 5 talks at index 3, 2 remain, so n = 2 gives true once
		// talk 3 is fully shown.
		return talks.Count - talkIndex <= n && shownChars >= talks[talkIndex].text.Length;
	}

	private GameStringsFont TalkFont(FUKIDASHI_TYPE type)
	{
		if (type == FUKIDASHI_TYPE.XLARGE) {
			return gsfFukidashiText_XL;
		}
		if (type == FUKIDASHI_TYPE.XLARGE_C) {
			return gsfFukidashiText_XLC;
		}
		return gsfFukidashiText;
	}

	private void ShowText()
	{
		TalkData td = talks[talkIndex];
		string text = td.text ?? string.Empty;
		// shownChars is fractional, so it is cut to whole characters and capped at the text
		// length.
		int n = Mathf.Min((int)shownChars, text.Length);
		TalkFont(td.fukidashi_type).text = text.Substring(0, n);
		// The talk's action runs when all of the text is shown and curNum does not yet equal the
		// text length; curNum is set to that length first.
		if (n >= text.Length && td.curNum != text.Length) {
			td.curNum = text.Length;
			if (td.action != null) {
				td.action(td.seq);
			}
		}
	}

	private void Update()
	{
		if (goNameWindow.activeSelf) {
			// While the window is open, the keyboard text is copied into the name field every
			// frame.
			gsfName.text = InputAssist.UpdateKeyBoard();
		}
		// Typing waits while the bubble is scaling or has zero scale.
		if (talkIndex < talks.Count && !fukidashiScaling && FukidashiScale > 0f) {
			string text = talks[talkIndex].text ?? string.Empty;
			if (shownChars < text.Length) {
				// Example: at 60 frames per second, 30 × 1/60 adds half a character per frame, so
				// 20 characters take about 0.67 seconds.
				shownChars = Mathf.Min(shownChars + TEXT_SPEED * Time.deltaTime, text.Length);
			}
			ShowText();
		}
	}
	#endregion

	#region スターシーとスピカ
	public Vector2 StarcyPos
	{
		get { return goStarcy.transform.localPosition; }
		set { SetXY(goStarcy.transform, value); }
	}

	public bool IsStarcyMoved
	{
		get { return !starcyMoving; }
	}

	public void StarcyFlip(bool flip)
	{
		Vector3 s = goStarcy.transform.localScale;
		// Only the sign of the x scale changes, so a scaled character keeps its size.
		s.x = flip ? -Mathf.Abs(s.x) : Mathf.Abs(s.x);
		goStarcy.transform.localScale = s;
	}

	public STARCY_EMOTION_TYPE StarcyChangeEmotion
	{
		set {
			// With DontRequireReceiver, nothing happens when no component handles ChangeEmotion.
			goStarcy.SendMessage("ChangeEmotion", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	public SPICA_EMOTION_TYPE SpicaChangeEmotion
	{
		set {
			goSpica.SendMessage("ChangeEmotion", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// スターシーの待機アニメーションを動かすか。
	/// </summary>
	public bool StarcyAnimEnable
	{
		set {
			SsSprite sprite = goStarcy.GetComponentInChildren<SsSprite>();
			if (sprite != null) {
				sprite.enabled = value;
			}
		}
	}

	public void StarcyClearSparkles()
	{
		foreach (Transform child in goStarcy.transform) {
			if (child.name.StartsWith("Sparkle")) {
				child.gameObject.SetActive(false);
			}
		}
	}

	public void StarcyMoveTo(Vector2 pos, float time, string ease)
	{
		StarcyMoveToOnCurve(pos, time, ease, 0, 0f);
	}

	/// <summary>
	/// 弧を描いて動く。dir が 1 なら上へ、-1 なら下へ、height だけふくらむ。
	/// </summary>
	public void StarcyMoveToOnCurve(Vector2 pos, float time, string ease, int dir, float height)
	{
		Vector2 from = StarcyPos;
		starcyMoving = true;
		StartCoroutine(Tween(time, (float r) => {
			float e = Ease(ease, r);
			Vector2 p = Vector2.Lerp(from, pos, e);
			// sin(e × π) is 0 at both ends and 1 halfway, so the path starts and ends on the
			// straight line. Example: dir 1 and height 100 put the character 100 above the
			// midpoint halfway through, and dir 0 gives a straight move.
			p.y += dir * height * Mathf.Sin(e * Mathf.PI);
			StarcyPos = p;
		}, () => {
			starcyMoving = false;
			ActionEnd(ACTION_STARCY);
		}));
	}
	#endregion

	#region ピックアップ・矢印・タッチ
	/// <summary>
	/// (x, y) を中心に幅 w 高さ h の枠を出す。border は枠の太さ、time で広がる。
	/// barrier なら枠の外をバリアで覆う。
	/// </summary>
	public void PickupRect(float x, float y, float w, float h, float border, float time, bool barrier)
	{
		goPickup.SetActive(true);
		goPickup.transform.localPosition = new Vector3(x, y, goPickup.transform.localPosition.z);
		// Starting from zero scale makes the frame grow out from its center.
		goPickup.transform.localScale = Vector3.zero;
		if (barrier) {
			BarrierActive = true;
		}
		PickupMorph(x, y, w, h, border, time);
	}

	/// <summary>
	/// 出ている枠を (x, y, w, h) へ形を変える。
	/// </summary>
	public void PickupMorph(float x, float y, float w, float h, float border, float time)
	{
		Vector3 fromPos = goPickup.transform.localPosition;
		Vector3 fromScale = goPickup.transform.localScale;
		Vector3 toPos = new Vector3(x, y, fromPos.z);
		// The border is added on each side: w 200, h 100 and border 10 give a scale of 220 by 120.
		Vector3 toScale = new Vector3(w + border * 2f, h + border * 2f, 1f);
		StartCoroutine(Tween(time, (float r) => {
			goPickup.transform.localPosition = Vector3.Lerp(fromPos, toPos, r);
			goPickup.transform.localScale = Vector3.Lerp(fromScale, toScale, r);
		}, null));
	}

	public void PickupRectHide(bool anime, float time)
	{
		// Without animation, or with no time, the frame is hidden at once.
		if (!anime || time <= 0f) {
			goPickup.SetActive(false);
			return;
		}
		Vector3 fromScale = goPickup.transform.localScale;
		StartCoroutine(Tween(time, (float r) => { goPickup.transform.localScale = Vector3.Lerp(fromScale, Vector3.zero, r); },
			() => { goPickup.SetActive(false); }));
	}

	public Vector2 ArrowPosU
	{
		get { return goArrowU.transform.localPosition; }
		set { SetXY(goArrowU.transform, value); }
	}

	public Vector2 ArrowPosD
	{
		get { return goArrowD.transform.localPosition; }
		set { SetXY(goArrowD.transform, value); }
	}

	public Vector2 ArrowPosL
	{
		set { SetXY(goArrowL.transform, value); }
	}

	public Vector2 ArrowPosR
	{
		set { SetXY(goArrowR.transform, value); }
	}

	/// <summary>
	/// 上の矢印を上下に揺らすか。
	/// </summary>
	public void ArrowAnimU(bool anime)
	{
		// Stopping first keeps repeated calls from stacking motions. The arrow then swings between
		// its y and 20 above, taking half a second each way.
		iTween.Stop(goArrowU);
		if (anime) {
			iTween.MoveTo(goArrowU, iTween.Hash("y", ArrowPosU.y + 20f, "islocal", true, "time", 0.5f, "easeType", "linear", "looptype", iTween.LoopType.pingPong));
		}
	}

	/// <summary>
	/// 下の矢印を ht (iTween の指定) のとおり動かす。
	/// </summary>
	public void ArrowMoveD_Hash(Hashtable ht)
	{
		iTween.Stop(goArrowD);
		// Positions default to local, and the caller's table gains the key.
		if (!ht.ContainsKey("islocal")) {
			ht.Add("islocal", true);
		}
		iTween.MoveTo(goArrowD, ht);
	}

	public Vector2 TouchPos
	{
		set { SetXY(goTouch.transform, value); }
	}
	#endregion

	#region 窓
	public Vector2 WindowPos
	{
		set { SetXY(goWindow.transform, value); }
	}

	public Vector2 WindowScale
	{
		set { goWindow.transform.localScale = new Vector3(value.x, value.y, 1f); }
	}

	public void WindowScaleTo(Vector2 scale, float time)
	{
		Vector3 from = goWindow.transform.localScale;
		Vector3 to = new Vector3(scale.x, scale.y, 1f);
		// Reports ACTION_FUKIDASHI, as the bubble tweens do.
		StartCoroutine(Tween(time, (float r) => { goWindow.transform.localScale = Vector3.Lerp(from, to, r); }, () => { ActionEnd(ACTION_FUKIDASHI); }));
	}

	/// <summary>
	/// 窓に絵 (スプライト名) を出す。
	/// </summary>
	public void WindowSprite(string spriteName)
	{
		goWindow.SetActive(true);
		exSprite sprite = goWindow.GetComponent<exSprite>();
		if (sprite != null) {
			Ex2DUtil.ChangeSpriteExSprite(sprite, spriteName);
		}
	}

	public void WindowSpriteHide()
	{
		goWindow.SetActive(false);
	}

	/// <summary>
	/// 名前を入れる窓を開く。OK で名前が受け付けられて閉じると actionSpEndCallBack を呼ぶ。
	/// </summary>
	public void OpenNameWindow()
	{
		goNameWindow.SetActive(true);
	}

	/// <summary>
	/// 入れた名前をサーバーへ送る (SYSTEM_SET_USER_NAME)。受け付けられたら窓を閉じる。
	/// </summary>
	private void SendName()
	{
		APIAccessParameter param = new APIAccessParameter();
		param.m_oStrNewPlayerName = InputAssist.GetKeyBoardText();
		// CloseNameWindow is named here as a string, so the method must keep that name.
		APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_USER_NAME, this, "CloseNameWindow", null, param);
	}

	private void CloseNameWindow()
	{
		goNameWindow.SetActive(false);
		if (actionSpEndCallBack != null) {
			actionSpEndCallBack(0);
		}
	}

	/// <summary>
	/// ピックアップの枠の代わりに border を使う。
	/// </summary>
	public void PickupSetSpecialBorder(GameObject border)
	{
		// Only one special border is kept: the old one is hidden before the new one is stored.
		PickupRemoveSpecialBorder();
		pickupBorder = border;
		if (border != null) {
			border.SetActive(true);
		}
	}

	public void PickupRemoveSpecialBorder()
	{
		if (pickupBorder != null) {
			pickupBorder.SetActive(false);
		}
		pickupBorder = null;
	}

	/// <summary>
	/// ピックアップを光らせる枠。
	/// </summary>
	public void PickupHLSetSpecialBorder(GameObject border)
	{
		PickupHLRemoveSpecialBorder();
		pickupHLBorder = border;
		if (border != null) {
			border.SetActive(true);
		}
	}

	public void PickupHLRemoveSpecialBorder()
	{
		if (pickupHLBorder != null) {
			// Its tweens are removed before it is hidden.
			Util.DeleteITween(pickupHLBorder);
			pickupHLBorder.SetActive(false);
		}
		pickupHLBorder = null;
	}

	public void PickupHlSetAlpha(float a)
	{
		if (pickupHLBorder == null) {
			return;
		}
		exSprite sprite = pickupHLBorder.GetComponent<exSprite>();
		if (sprite != null) {
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a);
		}
	}

	public void ArrowMoveD_TweenDelete()
	{
		iTween.Stop(goArrowD);
	}
	#endregion

	#region 前に出す部品
	/// <summary>
	/// 部品をバリアの前に出す対象に加える。ShowParts で前に出し、RestoreParts で戻す。
	/// </summary>
	public void AddParts(ShowPartsData spd)
	{
		if (spd.partsGO == null) {
			return;
		}
		// The original position is recorded when the part is added, so adding a part that is
		// already raised records the raised position.
		spd.originalPos = spd.partsGO.transform.localPosition;
		if (string.IsNullOrEmpty(spd.partsName)) {
			spd.partsName = spd.partsGO.name;
		}
		parts.Add(spd);
		ShowPart(spd);
	}

	public void ShowParts()
	{
		foreach (ShowPartsData spd in parts) {
			ShowPart(spd);
		}
	}

	private void ShowPart(ShowPartsData spd)
	{
		if (spd.partsGO == null) {
			return;
		}
		if (spd.useLocalPos) {
			spd.partsGO.transform.localPosition = spd.localPos;
		} else {
			// Without useLocalPos only z changes, putting the part at FRONT_Z while x and y stay.
			Util.SetLocalZ(spd.partsGO.transform, FRONT_Z);
		}
	}

	public void RestoreParts(string partsName)
	{
		foreach (ShowPartsData spd in parts) {
			// Restores every entry with that name but keeps them listed, so ShowParts can raise
			// them again.
			if (spd.partsName == partsName && spd.partsGO != null) {
				spd.partsGO.transform.localPosition = spd.originalPos;
			}
		}
	}

	public void RestoreAllParts()
	{
		foreach (ShowPartsData spd in parts) {
			if (spd.partsGO != null) {
				spd.partsGO.transform.localPosition = spd.originalPos;
			}
		}
	}

	public void ClearParts()
	{
		// Restores before clearing, because the recorded positions are lost with the list.
		RestoreAllParts();
		parts.Clear();
	}
	#endregion

	#region 動き
	private void ActionEnd(int id)
	{
		if (ActionEndCallBack != null) {
			ActionEndCallBack(id);
		}
	}

	private static void SetXY(Transform t, Vector2 p)
	{
		// Keeps z, which decides which parts sit in front of the barrier.
		t.localPosition = new Vector3(p.x, p.y, t.localPosition.z);
	}

	private static float Ease(string ease, float r)
	{
		// Unknown names fall back to linear. Example: easeInOutSine at r = 0.5 gives −0.5 ×
		// (cos(π/2) − 1) = 0.5.
		switch (ease) {
		case "easeOutSine":
			return Mathf.Sin(r * Mathf.PI / 2f);
		case "easeInSine":
			return 1f - Mathf.Cos(r * Mathf.PI / 2f);
		case "easeInOutSine":
			return -0.5f * (Mathf.Cos(Mathf.PI * r) - 1f);
		default:
			return r;
		}
	}

	/// <summary>
	/// time 秒かけて apply(0〜1) を呼び、最後に end を呼ぶ。
	/// </summary>
	private IEnumerator Tween(float time, Action<float> apply, Action end)
	{
		float t = 0f;
		// With a time of 0 or less the loop is skipped, and apply(1) and end run within the
		// StartCoroutine call without waiting a frame.
		while (t < time) {
			apply(t / time);
			yield return null;
			t += Time.deltaTime;
		}
		// Ends exactly at 1, since t usually overshoots time between frames.
		apply(1f);
		if (end != null) {
			end();
		}
	}
	#endregion
}
