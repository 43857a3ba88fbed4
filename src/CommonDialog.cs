using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 共通ダイアログ。Show で開く (0 から拡大)、ボタンが押されると returnVal にその番号を入れて
/// ClosePanel で閉じ (縮小または横へ抜ける)、閉じ終わったら Show に渡されたコールバックに
/// returnVal を返して自分を破棄する。
/// </summary>
public class CommonDialog : GUICommonSelectPartsDialog
{
	/// <summary>
	/// 開く・閉じる時の効果。NONE は拡大縮小、POPUP は少し行き過ぎて戻る拡大縮小、
	/// SLIDE_FL / SLIDE_FR は左 / 右との出入り。
	/// </summary>
	public enum EFFECT_TYPE
	{
		NONE = 0,
		POPUP,
		SLIDE_FL,
		SLIDE_FR,
	}

	/// <summary>
	/// ボタン番号。SortName 順で YES, NO, CANCEL。
	/// </summary>
	public enum SELECT_TYPE
	{
		YES = 0,
		NO,
	}

	public EFFECT_TYPE OpenEffect = EFFECT_TYPE.NONE;
	public EFFECT_TYPE CloseEffect = EFFECT_TYPE.NONE;

	/// <summary>
	/// Show の大きさに足す分。枠 (exSpriteBorder) の大きさに加える。
	/// </summary>
	public Vector2 addSize = new Vector2 (0f, 0f);

	/// <summary>
	/// true なら Show では開かず、ShowAfter を待って開く。
	/// </summary>
	public bool showAfter = false;

	/// <summary>
	/// 開くのを後に回しているダイアログ。
	/// </summary>
	protected bool ReservDialog = false;

	/// <summary>
	/// true の間、ボタン以外のタッチでは閉じない。
	/// </summary>
	public bool permanentMode = false;

	/// <summary>
	/// 開くアニメーション中。
	/// </summary>
	protected bool startShow = false;

	/// <summary>
	/// 閉じるアニメーション中。
	/// </summary>
	protected bool endShow = false;

	private Action<int> callback = null;
	private float openTime = 0f;
	private float closeTime = 0f;
	private bool openSE = true;
	private bool opened = false;
	private bool closing = false;
	private Vector3 showScale = new Vector3 (1f, 1f, 1f);

	protected override void Awake ()
	{
		showScale = transform.localScale;
		base.Awake ();
	}

	/// <summary>
	/// 子の GUICollider をボタンとして登録する。孫以下へは GUIBase.InitChild が進む
	/// (ここでも進むと孫以下のボタンが二重に登録され、押した番号が後の登録の番号に書き換わる)。
	/// </summary>
	protected override void InitChild (Transform tran)
	{
		// base (GUIBase) already goes on to the grandchildren; going again registered them twice
		base.InitChild (tran);
	}

	public virtual void Show (Action<int> f, float sizeX, float sizeY, float aT)
	{
		Show (f, sizeX, sizeY, aT, aT, true);
	}

	/// <summary>
	/// f: 閉じた時に押された番号を受け取る。sizeX / sizeY: 枠の大きさ (0 なら今のまま)。
	/// aT / cT: 開く / 閉じる時間。se: 開く時に SE を鳴らすか。
	/// </summary>
	public virtual void Show (Action<int> f, float sizeX, float sizeY, float aT, float cT, bool se)
	{
		callback = f;
		openTime = aT;
		closeTime = cT;
		openSE = se;
		opened = false;
		closing = false;
		returnVal = 0;

		exSpriteBorder frame = GetComponent<exSpriteBorder> ();
		if (frame != null && sizeX > 0f && sizeY > 0f) {
			frame.width = sizeX + addSize.x;
			frame.height = sizeY + addSize.y;
		}

		// ボタンが押されたら番号を持って閉じる。
		ShowGUI ((int idx) => {
			if (closing) {
				return;
			}
			returnVal = idx;
			ClosePanel (true);
		});
		showFlag = true;
		gameObject.SetActive (true);
		StartCoroutine (ShowNextFrame ());

		if (!showAfter) {
			ShowAfter ();
		} else {
			transform.localScale = new Vector3 (0f, 0f, showScale.z);
		}
	}

	/// <summary>
	/// 開いた次のフレーム、開いた側が値を渡し終えてから、継承先の ShowGUI で自分の部品を整える
	/// (CMDEndlessDungeonResult: 開いた側が渡した最高点を出す)。
	/// </summary>
	private IEnumerator ShowNextFrame ()
	{
		yield return null;
		if (showFlag) {
			ShowGUI ();
		}
	}

	/// <summary>
	/// 開くアニメーションを始める。showAfter の時に呼ぶ。
	/// </summary>
	public void ShowAfter ()
	{
		if (opened) {
			return;
		}
		opened = true;
		if (openSE) {
			PlaySE (GameSoundManager._SOUND_SE._SOUND_SE_OK);
		}
		StartCoroutine (OpenRoutine ());
	}

	private IEnumerator OpenRoutine ()
	{
		startShow = true;
		Vector3 endPos = transform.localPosition;
		float t = 0f;
		while (t < openTime) {
			float r = t / openTime;
			if (OpenEffect == EFFECT_TYPE.SLIDE_FL) {
				transform.localPosition = endPos + new Vector3 (-GUIMain.xSize * (1f - r), 0f, 0f);
			} else if (OpenEffect == EFFECT_TYPE.SLIDE_FR) {
				transform.localPosition = endPos + new Vector3 (GUIMain.xSize * (1f - r), 0f, 0f);
			} else {
				float s = OpenEffect == EFFECT_TYPE.POPUP ? PopScale (r) : r;
				transform.localScale = new Vector3 (showScale.x * s, showScale.y * s, showScale.z);
			}
			yield return null;
			t += Time.deltaTime;
		}
		transform.localPosition = endPos;
		transform.localScale = showScale;
		startShow = false;
		WindowOpened ();
	}

	/// <summary>
	/// 閉じる。animation が false ならすぐに閉じる。閉じ終わるとコールバックに returnVal を返す。
	/// </summary>
	public virtual void ClosePanel (bool animation = true)
	{
		if (closing) {
			return;
		}
		closing = true;
		StopAllCoroutines ();
		startShow = false;
		WindowCloseStart ();
		if (animation && closeTime > 0f && gameObject.activeInHierarchy) {
			StartCoroutine (CloseRoutine ());
		} else {
			Closed ();
		}
	}

	/// <summary>
	/// 後ろのバリアをフェード無しで消してから閉じる。
	/// </summary>
	public virtual void ClosePanelNoFade (bool animation = true)
	{
		GUIManager.HideCommonDialog (true);
		ClosePanel (animation);
	}

	private IEnumerator CloseRoutine ()
	{
		endShow = true;
		Vector3 startPos = transform.localPosition;
		Vector3 startScale = transform.localScale;
		float t = 0f;
		while (t < closeTime) {
			float r = t / closeTime;
			if (CloseEffect == EFFECT_TYPE.SLIDE_FL) {
				transform.localPosition = startPos + new Vector3 (-GUIMain.xSize * r, 0f, 0f);
			} else if (CloseEffect == EFFECT_TYPE.SLIDE_FR) {
				transform.localPosition = startPos + new Vector3 (GUIMain.xSize * r, 0f, 0f);
			} else {
				float s = CloseEffect == EFFECT_TYPE.POPUP ? PopScale (1f - r) : 1f - r;
				transform.localScale = new Vector3 (startScale.x * s, startScale.y * s, startScale.z);
			}
			yield return null;
			t += Time.deltaTime;
		}
		endShow = false;
		Closed ();
	}

	/// <summary>
	/// 0〜1 の進みに対し、1.1 倍まで行き過ぎてから 1 に戻る大きさ。
	/// </summary>
	private static float PopScale (float r)
	{
		return r < 0.7f ? r / 0.7f * 1.1f : 1.1f - (r - 0.7f) / 0.3f * 0.1f;
	}

	private void Closed ()
	{
		endShow = false;
		showFlag = false;
		WindowClosed ();
		Action<int> f = callback;
		callback = null;
		if (f != null) {
			f (returnVal);
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// 開き終わった時。
	/// </summary>
	protected virtual void WindowOpened ()
	{
	}

	/// <summary>
	/// 閉じ始めた時。
	/// </summary>
	protected virtual void WindowCloseStart ()
	{
	}

	/// <summary>
	/// 閉じ終わった時 (コールバックの前)。
	/// </summary>
	protected virtual void WindowClosed ()
	{
	}

	private static void PlaySE (GameSoundManager._SOUND_SE se)
	{
		GameSoundManager sound = (GameSoundManager)FindObjectOfType (typeof(GameSoundManager));
		if (sound != null) {
			sound.playSE (se, false, false, 3);
		}
	}
}
