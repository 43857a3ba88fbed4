/*
 * Two login-bonus screens build an eight-slot reward grid from masterDataManager's
 * loginBonusItems, and both mark the item whose status is GET as today's action panel. For that
 * item they add a second, back-facing icon. GUIScreenLoginBonus plays a serialized list of timed
 * phases in order. Each phase may SendMessage a method name on its way in and on its way out,
 * waits its WaitTime in a coroutine, then advances; those named private handlers show effects, run
 * tweens and play sounds. A touch either fast-forwards the remaining phases or, once they are all
 * done, moves to the world select screen. GUIScreenLoginBonusTemp instead moves a mascot along
 * sine-arched legs described by LOGINBONUS_MASCOT_ANIM entries in Update, and spins the action
 * panel while a flag is set.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログイン報酬画面のシーケンス制御クラス.
/// 画面オブジェクトにアタッチすること.
/// </summary>

[Serializable]
public class GUIScreenLoginBonus : GUIScreen
{
	// Prefabのアタッチ
	[SerializeField] private GameObject IconPrefab;				// アイコンPrefab
	/// <summary>
	/// Shown by ActivateStump over the action panel; EndActivateStump jumps its SsSprite animation
	/// to the last frame.
	/// </summary>
	[SerializeField] private GameObject Stump;						// スタンプ
	[SerializeField] private GameObject Princess;					// プリンセス.
	[SerializeField] private GameObject BlackMask;				// 黒マスク(エフェクト)
	[SerializeField] private GameObject ItemGroup;				// アイテムグループ
	[SerializeField] private GameObject HaloPrefab;				// 後光Prefab
	[SerializeField] private GameObject HaloTransform;		// 後光転送先
	[SerializeField] private GameObject ScreenObjects;		// 画面構成物

	// 各シーケンス設定リスト
	[SerializeField] private LOGINBONUS_FUNCTION_NODE[] FuncList;

	// 現在のシーケンス番号
	private int FuncPhase;

	// アイコン関連
	private GameObject[] Icons = new GameObject[8];			// アイコンを格納
	/// <summary>
	/// Must hold eight entries: ShowGUI indexes 0 to 7 without checking the array length.
	/// </summary>
	[SerializeField] private GameObject[] IconPos = new GameObject[8];	// アイコンを置くポジション

	// パネル回転演出用
	[SerializeField] private float PanelRotateSpeed = 20.0f;		// パネルの回転スピード
	/// <summary>
	/// Back face of today's panel: a second icon prefab instance parented under ActionPanel, turned
	/// 180° about y and set up with status GET. It is destroyed separately in OnDestroy.
	/// </summary>
	private GameObject	ActionIcon;												// 取得アイテム
	private GameObject	ActionPanel;												// 取得アイテムが置かれているパネル
	/// <summary>
	/// Index of the GET item in loginBonusItems, read again by ActivateItemGroup. It stays 0 when
	/// no item is GET.
	/// </summary>
	private int					IconIndexTemp;                      // 取得アイテムのインデックスを一時保存

	// 吹き出し
	[SerializeField] private GameObject FukidashiMessage;
	/// <summary>
	/// Cached in ShowGUI, so StartFukidashi only works after ShowGUI has run.
	/// </summary>
	private GameStringsFont FukidashiMessageFont;

	// ボーナスアイテム情報
	private LoginBonusItem BonusItem;

	// 次画面遷移可能フラグ
	private bool bEnableNextPage = false;

	// 白びかり(エフェクト)
	[SerializeField] private GameObject WhiteBack;

	// 画面Touch用オブジェクト.
	[SerializeField] private GameObject TouchObject;

	/// <summary>
	/// ログイン演出を表示する.
	/// </summary>
	public override void ShowGUI()
	{
		// Base setup runs before any of this screen's objects are touched.
		base.ShowGUI();

		GUIFaceIndicator.instance.HideLocator();
		GUIFace.HideLocator();
		GUIFaceIndicator.HideReturnButton();

		// Every effect object starts hidden; later phase handlers reveal each one by name through
		// SendMessage.
		ItemGroup.SetActive( false );
		BlackMask.SetActive( false );
		Princess.SetActive( false );
		Stump.SetActive( false );
		WhiteBack.SetActive( false );

		// Exactly eight icons are always created, one per slot, at the slot's pose and parented to
		// it so they move with the slot. Each slot stays inactive until the next loop fills it.
		for( int i = 0; i < 8; i++ ) {
			IconPos[ i ].SetActive( false );

			Icons[ i ] = ( GameObject )UnityEngine.Object.Instantiate( IconPrefab, IconPos[i].transform.position, IconPos[ i ].transform.rotation );
			Icons[ i ].transform.parent = IconPos[ i ].transform;
		}
		// Items past the eighth are ignored, and with fewer items the extra slots stay hidden. For
		// example, with 5 items, slots 0 to 4 are shown and slots 5 to 7 keep unused hidden icons.
		for( int i = 0; i < masterDataManager.Instance.userEtcData.loginBonusItems.Length; i++ ) {
			if( i >= 8 ) break;
			IconPos[ i ].SetActive( true );

			// 本日受け取れるアイテムはアクション対象としてインスタンス生成しておく
			if( masterDataManager.Instance.userEtcData.loginBonusItems[ i ].status == LoginBonusItem.STATUS.GET ) {
				IconIndexTemp = i;
				ActionPanel = Icons[ i ];

				// The front face shows today's item as not yet received (YET); the child
				// ActionIcon created below carries the GET look.
				SetupIcon( Icons[i], masterDataManager.Instance.userEtcData.loginBonusItems[ i ], LoginBonusItem.STATUS.YET );

				// LoginBonusItem.STATUS.GETのアイコンを作成
				ActionIcon = ( GameObject )UnityEngine.Object.Instantiate( IconPrefab, IconPos[ i ].transform.position, IconPos[ i ].transform.rotation );
				ActionIcon.transform.parent = Icons[ i ].transform;
				ActionIcon.transform.Rotate( 0.0f, 180.0f, 0.0f );
				// Translate works in the icon's own space after the 180° turn, so this moves it
				// one unit off the front face along its flipped z axis.
				ActionIcon.transform.Translate( new Vector3( 0.0f, 0.0f, -1.0f ) );

				SetupIcon( ActionIcon, masterDataManager.Instance.userEtcData.loginBonusItems[ i ], LoginBonusItem.STATUS.GET );


				BonusItem = masterDataManager.Instance.userEtcData.loginBonusItems[ i ];
			} else {
				SetupIcon( Icons[ i ], masterDataManager.Instance.userEtcData.loginBonusItems[ i ], masterDataManager.Instance.userEtcData.loginBonusItems[ i ].Status );
			}
		}


		// The component is looked up once here and reused by StartFukidashi.
		FukidashiMessageFont = FukidashiMessage.GetComponent<GameStringsFont>();
		FukidashiMessage.SetActive( false );

		// 演出開始
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_BONUS_START);
		// Phase 0 starts right after the opening sound. Later phases follow through ExecFuncPhase
		// and NextFuncPhase.
		StartFuncPhase();
	}

    /// <summary>
    /// 新規オブジェクトの破棄.
    /// </summary>
    public void OnDestroy()
    {
		// ActionIcon is a child of one of these icons and is destroyed explicitly as well.
		for( int i = 0; i < 8 ; i++ ) {
			UnityEngine.Object.Destroy( Icons[ i ] );
		}
		UnityEngine.Object.Destroy( ActionIcon );

        base.OnDestroy();
    }

	/// <summary>
	/// バリア(タッチ操作部)タッチ
	/// </summary>
	private void OnBarrierTouched()
	{
		// Has no direct caller here and is reached by name. bEnableNextPage is set only after
		// NextFuncPhase moves past the last FuncList entry.
		if( bEnableNextPage ) {
			GUIMain.GoScreen( "UIWorldSelect" );
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_CHANGE);

			// The touch object is hidden so the transition runs only once.
			TouchObject.SetActive( false );
		} else {
			// 演出をスキップ.
			base.StopCoroutine( "ExecFuncPhaseCoroutine" );

			// 全演出を無効化.
			foreach( LOGINBONUS_FUNCTION_NODE Func in FuncList ) {
				// The wait stays above zero, so each remaining phase still yields once and still
				// sends its begin and end messages. The phases run quickly one after another
				// instead of being dropped, which lets End* handlers snap tweens and animations to
				// their final state.
				Func.WaitTime = 0.0001f;
			}

			// 処理を流して行く
			NextFuncPhase();
		}
	}

	/// <summary>
	/// アイコンの表示内容更新
	/// </summary>
	/// <param name="InIcon">対象アイコンオブジェクト.</param>
	/// <param name="InItem">設定アイテム情報.</param>
	/// <param name="InStatus">設定状態.</param>
	private void SetupIcon( GameObject InIcon, LoginBonusItem InItem, LoginBonusItem.STATUS InStatus )
	{
		// 一旦すべての要素を無効化
		for( int i = 0; i < InIcon.transform.childCount; i++ ) {
			// Starts from a blank icon: every child is turned off, and only the parts picked below
			// are turned back on. This relies on the prefab's child names.
			InIcon.transform.GetChild( i ).gameObject.SetActive( false );
		}

		// 受取済みチェックマーク設定
		if( InStatus == LoginBonusItem.STATUS.DONE ) {
			// The checkmark appears only for DONE; categories other than the four below show
			// nothing else.
			InIcon.transform.FindChild( "checkmark" ).gameObject.SetActive( true );
		}

		// アセットカテゴリごとに見た目の設定
		switch( InItem.Asset.AssetCategoryId ) {
			case AssetData.CATEGORY.STAR_PIECE:		// スターのかけら
				// アイコン設定
				if( InStatus == LoginBonusItem.STATUS.DONE ) {
					InIcon.transform.FindChild( "item_starpiece_D" ).gameObject.SetActive( true );	// 受取済
				} else {
					InIcon.transform.FindChild( "item_starpiece_A" ).gameObject.SetActive( true );
				}

				// 数量文字列設定
				InIcon.transform.FindChild( "TEXT_POINT" ).gameObject.SetActive( true );
				GameStringsFont fontPoint = InIcon.transform.FindChild( "TEXT_POINT" ).gameObject.GetComponent<GameStringsFont>();
				// Star pieces show the count followed by "個"; friend points (below) use "Pt", and
				// gold shows the bare number.
				fontPoint.text = InItem.Asset.AssetNum.ToString() + "個";
				break;

			case AssetData.CATEGORY.GAME_MONEY:		// お金
				// アイコン設定
				if( InStatus == LoginBonusItem.STATUS.DONE ) {
					InIcon.transform.FindChild( "item_gold_D" ).gameObject.SetActive( true );	// 受取済
				} else {
					InIcon.transform.FindChild( "item_gold_A" ).gameObject.SetActive( true );
				}
				InIcon.transform.FindChild( "gold" ).gameObject.SetActive( true );
				// 数量文字列設定
				InIcon.transform.FindChild( "TEXT_GOLD" ).gameObject.SetActive( true );
				GameStringsFont fontGold = InIcon.transform.FindChild( "TEXT_GOLD" ).gameObject.GetComponent<GameStringsFont>();
				fontGold.text = InItem.Asset.AssetNum.ToString();
				break;

			case AssetData.CATEGORY.FRIEND_POINT:		// ガチャPt(ポイント)
				// アイコン設定
				if( InStatus == LoginBonusItem.STATUS.DONE ) {
					InIcon.transform.FindChild( "item_gachapt_D" ).gameObject.SetActive( true );	// 受取済
				} else {
					InIcon.transform.FindChild( "item_gachapt_A" ).gameObject.SetActive( true );
				}

				// 数量文字列設定
				InIcon.transform.FindChild( "TEXT_POINT" ).gameObject.SetActive( true );
				GameStringsFont fontFrPoint = InIcon.transform.FindChild( "TEXT_POINT" ).gameObject.GetComponent<GameStringsFont>();
				fontFrPoint.text = InItem.Asset.AssetNum.ToString() + "Pt";
				break;

			case AssetData.CATEGORY.MONSTER:				// モンスター(強化)
				// An AssetValue of 251 selects the kyouka1 sprite pair; any other monster value
				// selects kyouka2.
				if( InItem.Asset.AssetValue == 251 ) {				// ●IDは251固定であること
					// 銅箱
					if( InStatus == LoginBonusItem.STATUS.DONE ) {
						InIcon.transform.FindChild( "item_kyouka1_D" ).gameObject.SetActive( true );	// 受取済
					} else {
						InIcon.transform.FindChild( "item_kyouka1_A" ).gameObject.SetActive( true );
					}
				} else {
					// 銀箱
					if( InStatus == LoginBonusItem.STATUS.DONE ) {
						InIcon.transform.FindChild( "item_kyouka2_D" ).gameObject.SetActive( true );	// 受取済
					} else {
						InIcon.transform.FindChild( "item_kyouka2_A" ).gameObject.SetActive( true );
					}
				}
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// 演出開始.
	/// </summary>
	private void StartFuncPhase()
	{
		// Resets to the first entry; FuncList must not be empty or ExecFuncPhase indexes past its
		// end.
		FuncPhase = 0;
		ExecFuncPhase();
	}

	/// <summary>
	/// 次の演出を開始.
	/// </summary>
	private bool NextFuncPhase()
	{
		// 演出終了時にSendMessageするようにしている場合送信
		if( FuncList[ FuncPhase ].EndSendMessage != string.Empty ) {
			// The end message is sent before the increment, so it belongs to the phase that is
			// finishing.
			base.gameObject.SendMessage( FuncList[ FuncPhase ].EndSendMessage );
		}

		++FuncPhase;
		// For example, with 5 entries, finishing phase 4 makes FuncPhase 5; 5 > 5 is false, so the
		// screen becomes touch-to-continue and false is returned. Callers here ignore the return
		// value.
		if( FuncList.Length > FuncPhase ) {
			ExecFuncPhase();
			return true;
		} else {
			/// 全演出終了
			bEnableNextPage	= true;
		}

		return false;
	}

	/// <summary>
	/// 演出開始.
	/// </summary>
	private void ExecFuncPhase()
	{
		// 演出開始時にSendMessageするようにしている場合送信
		if( FuncList[ FuncPhase ].BeginSendMessage != string.Empty ) {
			// SendMessage calls the named method on this GameObject's components right away,
			// before the wait starts.
			base.gameObject.SendMessage( FuncList[ FuncPhase ].BeginSendMessage );
		}

		// The coroutine is started by its string name so that StopCoroutine with the same name in
		// OnBarrierTouched can halt it.
		base.StartCoroutine( "ExecFuncPhaseCoroutine" );
	}

	/// <summary>
	/// 指定秒待って演出終了.
	/// </summary>
	/// <returns>The func phase coroutine.</returns>
	private IEnumerator ExecFuncPhaseCoroutine()
	{
		// ウエイトありの場合は待ってから次の処理を開始する
		if( FuncList[ FuncPhase ].WaitTime > 0.0f ) {
			// With a WaitTime of 0 or less, nothing is yielded. StartCoroutine then runs
			// NextFuncPhase at once, so back-to-back zero-wait phases chain recursively within a
			// single frame.
			yield return new WaitForSeconds( FuncList[ FuncPhase ].WaitTime );
		}

		// 次の演出に移る
		NextFuncPhase();
	}

	/// <summary>
	/// アクションパネルをぐるぐる回すのを開始する.
	/// </summary>
	private void AttackPanel()
	{
		// パネルのぐるぐる回るやつ
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_PANEL_ROTATE);
	}

	/// <summary>
	/// アクションパネルをぐるぐる回すのを終了する.
	/// </summary>
	private void StopPanel()
	{
		// In this screen, stopping the panel only plays the get sound and shows the white flash;
		// nothing is rotating.
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_GET_ITEM );
		WhiteBack.SetActive( true );
	}

	private void ActivateScreen()
	{
		// The screen pops from zero scale to full size in 0.45 s, with easeOutBack overshooting a
		// little before it settles.
		ScreenObjects.transform.localScale = new Vector3 ( 0.0f, 0.0f, 0.0f );
        iTween.ScaleTo( ScreenObjects, iTween.Hash(
			                                                      "x", 1f, "y", 1f, "z", 1f,
			                                                      "time", 0.45f,
			                                                      "islocal", true,
			                                                      "easetype", iTween.EaseType.easeOutBack
		                                                    ) );
	}

	private void EndActivateScreen()
	{
		// Removes any iTween still running and forces the final scale, so a skipped phase still
		// ends fully sized.
		iTween target = ScreenObjects.GetComponent<iTween>();
		if( null != target ) {
			UnityEngine.Object.Destroy( target );
		}
		ScreenObjects.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
	}

	private void ActivateStump()
	{
		Stump.SetActive( true );

		// Places the stamp over today's panel but keeps the stamp's own z depth. ActionPanel must
		// have been set in ShowGUI.
		Vector3 TargetPos	= ActionPanel.transform.position;
		TargetPos.z					= Stump.transform.position.z;

		Stump.transform.position = TargetPos;
	}

	private void EndActivateStump()
	{
		SsSprite anime = Stump.GetComponent<SsSprite>();
		// Jumping to EndFrame makes a skipped stamp animation appear finished.
		anime.AnimFrame = anime.EndFrame;
	}

	private void PushStumpEvent()
	{
		WhiteBack.SetActive( true );
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM );
	}

	private void EndPushStumpEvent()
	{
	}

	private void ActivateBlackMask()
	{
		BlackMask.SetActive( true );
	}

	private void EndActivateBlackMask()
	{
	}

	private void InstantiateHalo()
	{
		// Each call adds a new halo under HaloTransform at local origin. The clone is not kept in
		// a field.
		GameObject HaloClone	= ( GameObject )UnityEngine.Object.Instantiate( HaloPrefab );
		HaloClone.transform.parent		= HaloTransform.transform;
		HaloClone.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_GET_ITEM );
	}

	private void EndInstantiateHalo()
	{
	}

	private void ActivateItemGroup()
	{
		ItemGroup.SetActive( true );
		// Scaled up from zero with easeInExpo over 0.4 s. EndActivateItemGroup snaps it to 1 if
		// skipped.
		ItemGroup.transform.localScale = new Vector3 ( 0.0f, 0.0f, 0.0f );

		iTween.ScaleTo( ItemGroup, iTween.Hash(
			                                                      "x", 1f, "y", 1f, "z", 1f,
			                                                      "time", 0.4f,
			                                                      "islocal", true,
			                                                      "easetype", iTween.EaseType.easeInExpo
		                                                    ) );

		// ItemGroup is treated as an icon itself, so its children must use the same names as the
		// icon prefab.
		SetupIcon( ItemGroup, masterDataManager.Instance.userEtcData.loginBonusItems[ IconIndexTemp ], LoginBonusItem.STATUS.GET );
	}

	private void EndActivateItemGroup()
	{
		// Same snap-to-end pattern as EndActivateScreen, applied to the item group.
		iTween target = ItemGroup.GetComponent<iTween>();
		if( null != target ) {
			UnityEngine.Object.Destroy( target );
		}
		ItemGroup.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
	}

	private void ActivatePrincess()
	{
		Princess.SetActive( true );
	}

	private void EndActivatePrincess()
	{
		// Forces the princess animation onto its final frame.
		SsSprite anime = Princess.GetComponent<SsSprite>();
		anime.AnimFrame = anime.EndFrame;
	}

	private void StartFukidashi()
	{
		FukidashiMessage.SetActive( true );
		// The speech bubble text is set each time it is shown.
		FukidashiMessageFont.text = "プレゼントボックスから\n受け取ってね！";
	}

	private void EndStartFukidashi()
	{
	}
}

/// <summary>
/// マスコット用アニメーション情報クラス.
/// </summary>
[Serializable]
public class LOGINBONUS_MASCOT_ANIM
{
	/// <summary>
	/// Each leg reads this object's position when it starts, so moving the object earlier changes
	/// where that leg lands.
	/// </summary>
	public GameObject	TargetPoint;		// 終点
	public float			MoveTime;	// 移動にかける時間
	/// <summary>
	/// Peak height added on y at the middle of the leg, following sin(t·π); 0 gives a straight
	/// line.
	/// </summary>
	public float			CurveLength;// カーブの長さ
	/// <summary>
	/// A method name sent to the screen when the leg starts; an empty string sends nothing.
	/// </summary>
	public string			BeginSendMessage;	// 演出開始時に送信するメッセージ(演出開始時一度のみメソッド名を送信する)

	#region コンストラクタ
	public LOGINBONUS_MASCOT_ANIM()
	{
	}
	#endregion
}

/// <summary>
/// Alternative login-bonus screen in which the Update loop, rather than a phase list, drives the
/// sequence.
/// </summary>
[Serializable]
public class GUIScreenLoginBonusTemp : GUIScreen
{
	// Prefabのアタッチ
	[SerializeField] private GameObject IconPrefab;
	[SerializeField] private GameObject LoginBonusTitle;
	[SerializeField] private GameObject Princess;					// プリンセス.
	[SerializeField] private GameObject MascotObject;			// マスコット
	[SerializeField] private LOGINBONUS_MASCOT_ANIM[] MascotAnim;	// マスコットの移動アニメ情報

	// フェーズリスト
	private enum PHASE : int {
		SETUP,				// 画面初期化
		MASCOT_ANIM1,		// マスコットアニメ開始
		MASCOT_ANIM2,
		MASCOT_PANEL_ANIM,
		MASCOT_TALK,
		MASCOT_MAX,
	};

	// マスコット関連
	[SerializeField] private GameObject MascotAttackTarget;					// マスコット釘目標用オブジェクト
	/// <summary>
	/// While true, Update moves the mascot along the current leg; it becomes false after the last
	/// MascotAnim entry.
	/// </summary>
	private bool			bIsMascotMove		= false;	// マスコット移動フラグ
	private int				MascotAnimPhase		= 0;		// マスコット動作フェーズ
	/// <summary>
	/// Captured from the mascot's position at each leg's start, so a leg begins where the previous
	/// one snapped to.
	/// </summary>
	private Vector3			MascotMovePosBase;				// マスコット移動元座標
	private Vector3			MascotMovePosTarget;			// マスコット移動先座標
	private float			MascotMoveTimeNow	= 0.0f;		// マスコット移動経過時間
	private float			MascotMoveTimeMax	= 0.0f;		// マスコット移動時間
	/// <summary>
	/// Copied from the current MascotAnim entry's CurveLength.
	/// </summary>
	private float			MascotMoveCurveLength = 0.0f;	// マスコットカーブ長さ

	// Icons注意
	private GameObject[] Icons = new GameObject[8];
	/// <summary>
	/// Must hold eight entries, as in the other screen.
	/// </summary>
	[SerializeField] private GameObject[] IconPos = new GameObject[8];

	// パネル回転演出用
	[SerializeField] private float PanelRotateSpeed = 20.0f;		// パネルの回転スピード
	private GameObject	ActionIcon;					// 取得アイテム
	private GameObject	ActionPanel;				// 取得アイテムが置かれているパネル
	/// <summary>
	/// While true, Update spins ActionPanel every frame; it is set by AttackPanel.
	/// </summary>
	private bool		bIsActionPanel = false;		// アクションパネル回転フラグ
	/// <summary>
	/// Set by StopPanel; tells Update to turn the panel to a fixed 180° facing instead of spinning
	/// it.
	/// </summary>
	private bool		bIsActionPanelStopPending = false;	// アクションパネル回転停止中フラグ

	// 吹き出し
	[SerializeField] private GameObject FukidashiMessage;
	private GameStringsFont FukidashiMessageFont;

	// ボーナスアイテム情報
	private LoginBonusItem BonusItem;

	// 次画面遷移可能フラグ
	private bool bEnableNextPage = false;

	// 特別ボーナス画面遷移中フラグ
	private bool bIsPendingGoBonusSpecial = false;

	// プリンセスの最終地点オブジェクト
	[SerializeField] private	GameObject	PrincessTargetPointActive;
	/// <summary>
	/// Starting point of the princess; ActivatePrincess tweens her from here to
	/// PrincessTargetPointActive.
	/// </summary>
	[SerializeField] private	GameObject	PrincessTargetrPointDeactive;

	// 本日の感謝(白画面)オブジェクト
	[SerializeField] private GameObject WhiteBack;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{
		base.Start();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		GUIFaceIndicator.instance.HideLocator();
		GUIFace.HideLocator();
		GUIFaceIndicator.HideReturnButton();

		LoginBonusTitle.SetActive( false );
		Princess.SetActive( false );
		WhiteBack.SetActive( false );

		for( int i = 0; i < 8; i++ ) {
			IconPos[ i ].SetActive( false );

			Icons[ i ] = ( GameObject )UnityEngine.Object.Instantiate( IconPrefab, IconPos[i].transform.position, IconPos[ i ].transform.rotation );
			Icons[ i ].transform.parent = IconPos[ i ].transform;
		}
		for( int i = 0; i < masterDataManager.Instance.userEtcData.loginBonusItems.Length; i++ ) {
			if( i >= 8 ) break;
			IconPos[ i ].SetActive( true );

			// 本日受け取れるアイテムはアクション対象としてインスタンス生成しておく
			if( masterDataManager.Instance.userEtcData.loginBonusItems[ i ].status == LoginBonusItem.STATUS.GET ) {
				// Moves the mascot's attack target over today's slot and keeps the target's own z.
				// This happens before the first leg starts, so a leg aimed at it reaches the right
				// panel.
				Vector3 TargetPos	= IconPos[i].transform.position;
				TargetPos.z			= MascotAttackTarget.transform.position.z;

				MascotAttackTarget.transform.position = TargetPos;
				ActionPanel = Icons[ i ];

				SetupIcon( Icons[i], masterDataManager.Instance.userEtcData.loginBonusItems[ i ], LoginBonusItem.STATUS.YET );

				// LoginBonusItem.STATUS.GETのアイコンを作成
				ActionIcon = ( GameObject )UnityEngine.Object.Instantiate( IconPrefab, IconPos[ i ].transform.position, IconPos[ i ].transform.rotation );
				ActionIcon.transform.parent = Icons[ i ].transform;
				ActionIcon.transform.Rotate( 0.0f, 180.0f, 0.0f );
				ActionIcon.transform.Translate( new Vector3( 0.0f, 0.0f, -1.0f ) );

				SetupIcon( ActionIcon, masterDataManager.Instance.userEtcData.loginBonusItems[ i ], LoginBonusItem.STATUS.GET );


				BonusItem = masterDataManager.Instance.userEtcData.loginBonusItems[ i ];
			} else {
				SetupIcon( Icons[ i ], masterDataManager.Instance.userEtcData.loginBonusItems[ i ], masterDataManager.Instance.userEtcData.loginBonusItems[ i ].Status );
			}
		}


		FukidashiMessageFont = FukidashiMessage.GetComponent<GameStringsFont>();
		FukidashiMessage.SetActive( false );

		// Starts the leg stored in MascotAnimPhase, which is 0 on a new instance.
		StartMascotAnimPhase( MascotAnimPhase );
	}

	private void SetCommonUI()
	{
		base.ShowGUI();


		if( GUIManager.IsLoadedGUI( "UILoginBonus" ) ) {
		}

	}

    /// <summary>
    /// 新規オブジェクトの破棄.
    /// </summary>
    public void OnDestroy()
    {
		// Frees the eight slot icons and the extra back-face icon.
		for( int i = 0; i < 8 ; i++ ) {
			UnityEngine.Object.Destroy( Icons[ i ] );
		}
		UnityEngine.Object.Destroy( ActionIcon );

        base.OnDestroy();
    }

	/// <summary>
	/// バリア(タッチ操作部)タッチ
	/// </summary>
	private void OnBarrierTouched()
	{
		// Leaving the screen needs both conditions: the last mascot leg has finished, and no
		// special-bonus transition is pending.
		if( bEnableNextPage && false == bIsPendingGoBonusSpecial ) {
			GUIMain.GoScreen( "UIWorldSelect" );
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_CHANGE );
		}
	}

	/// <summary>
	/// 特別ログイン報酬画面遷移
	/// </summary>
	private void GoScreenLoginBonusSpecial()
	{
		GUIMain.GoScreen( "UILoginBonusSpecial", false );
	}

	/// <summary>
	/// アイコンの表示内容更新
	/// </summary>
	private void SetupIcon( GameObject InIcon, LoginBonusItem InItem, LoginBonusItem.STATUS InStatus )
	{
		// This version only subtracts: it turns off the parts that are not wanted and re-enables
		// nothing. It therefore assumes a fresh prefab instance with every part active, and
		// running it twice with different statuses cannot restore a hidden part.
		GameObject target = InIcon;

		// 状態ごとに見た目を無効化する
		switch( InStatus ) {
			// Future days show none of the three backgrounds and no checkmark.
			case LoginBonusItem.STATUS.NONE:
				// 「明日以降」設定
				target.transform.FindChild( "base_check" ).gameObject.SetActive( false );	// 受取済背景
				target.transform.FindChild( "base_omote" ).gameObject.SetActive( false );	// 順受取背景
				target.transform.FindChild( "base_ura" ).gameObject.SetActive( false );		// 受取不可背景
				target.transform.FindChild( "checkmark" ).gameObject.SetActive( false );	// 受取済OKマーク
				break;

			// YET keeps only base_ura among the backgrounds.
			case LoginBonusItem.STATUS.YET:
				// 「今日まだ経っていない」設定
				target.transform.FindChild( "base_check" ).gameObject.SetActive( false );	// 受取済背景
				target.transform.FindChild( "base_omote" ).gameObject.SetActive( false );	// 順受取背景
				target.transform.FindChild( "checkmark" ).gameObject.SetActive( false );	// 受取済OKマーク
				break;
				

			// GET keeps only base_omote, the background for today's item.
			case LoginBonusItem.STATUS.GET:
				// 「ユーザーアクション待機中」設定
				target.transform.FindChild( "base_check" ).gameObject.SetActive( false );	// 受取済背景
				target.transform.FindChild( "base_ura" ).gameObject.SetActive( false );		// 受取不可背景
				target.transform.FindChild( "checkmark" ).gameObject.SetActive( false );	// 受取済OKマーク
				break;

			// DONE keeps base_check and the checkmark.
			case LoginBonusItem.STATUS.DONE:
				// 「ユーザーアクション済」設定
				target.transform.FindChild( "base_omote" ).gameObject.SetActive( false );	// 順受取背景
				target.transform.FindChild( "base_ura" ).gameObject.SetActive( false );		// 受取不可背景
				break;
		}

		// アセットカテゴリごとに見た目の設定
		switch( InItem.Asset.AssetCategoryId ) {
			// Star pieces keep panel_star1 and show no count text.
			case AssetData.CATEGORY.STAR_PIECE:		// スターのかけら
				// 画像設定
				target.transform.FindChild( "panel_egg" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_star2" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_tresure" ).gameObject.SetActive( false );

				// 文字数UI設定
				target.transform.FindChild( "gold" ).gameObject.SetActive( false );
				target.transform.FindChild( "TEXT_GOLD" ).gameObject.SetActive( false );
				target.transform.FindChild( "TEXT_POINT" ).gameObject.SetActive( false );
				break;

			// Gold keeps panel_tresure, the gold mark and TEXT_GOLD with the amount.
			case AssetData.CATEGORY.GAME_MONEY:		// お金
				// 画像設定
				target.transform.FindChild( "panel_egg" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_star1" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_star2" ).gameObject.SetActive( false );

				// 文字数UI設定
				GameStringsFont fontGold = target.transform.FindChild( "TEXT_GOLD" ).gameObject.GetComponent<GameStringsFont>();
				fontGold.text = InItem.Asset.AssetNum.ToString();
				target.transform.FindChild( "TEXT_POINT" ).gameObject.SetActive( false );
				break;

			// Every other category keeps panel_egg and shows the amount with "Pt" in TEXT_POINT.
			default:
				// 画像設定
				target.transform.FindChild( "panel_star1" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_star2" ).gameObject.SetActive( false );
				target.transform.FindChild( "panel_tresure" ).gameObject.SetActive( false );

				// 文字数UI設定
				target.transform.FindChild( "gold" ).gameObject.SetActive( false );
				target.transform.FindChild( "TEXT_GOLD" ).gameObject.SetActive( false );

				GameStringsFont font = InIcon.transform.FindChild( "TEXT_POINT" ).gameObject.GetComponent<GameStringsFont>();
				font.text = InItem.Asset.AssetNum.ToString() + "Pt";
				break;
		}
	}

	/// <summary>
	/// マスコット移動フェーズ開始.
	/// </summary>
	private void StartMascotAnimPhase( int InPhase )
	{
		// Sets up leg InPhase. InPhase must be below MascotAnim.Length.
		bIsMascotMove		= true;
		MascotMovePosBase	= MascotObject.transform.position;
		MascotMovePosTarget	= MascotAnim[InPhase].TargetPoint.transform.position;
		MascotMoveTimeMax	= MascotAnim[InPhase].MoveTime;
		MascotMoveCurveLength	= MascotAnim[InPhase].CurveLength;

		// 開始時にSendMessageするようにしている場合送信
		if( MascotAnim[InPhase].BeginSendMessage != string.Empty ) {
			// The handler runs synchronously here, before the leg timer is reset.
			base.gameObject.SendMessage( MascotAnim[InPhase].BeginSendMessage );
		}

		MascotMoveTimeNow	= 0.0f;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// マスコット移動
		if( bIsMascotMove ) {
			// A MoveTime of 0 skips interpolation; the time check below is then true at once, and
			// the mascot snaps to the target in the same frame.
			if( 0.0f != MascotMoveTimeMax ) {
				// t = Now/Max. For example, with MoveTime 2, CurveLength 1.5 and Now 0.5, t is
				// 0.25, so the mascot is a quarter of the way along and raised by sin(π/4)·1.5 ≈
				// 1.06. At Now 1 it sits at the midpoint, raised by the full 1.5.
				Vector3 Position	= Vector3.Lerp( MascotMovePosBase, MascotMovePosTarget, MascotMoveTimeNow / MascotMoveTimeMax );
				Position.y			+= Mathf.Sin(
																	( MascotMoveTimeNow / MascotMoveTimeMax )
																	* Mathf.PI
																) * MascotMoveCurveLength;
				MascotObject.transform.position	= Position;
			}

			// Time advances after the position is placed, so the first frame of a leg draws the
			// start point.
			MascotMoveTimeNow	+= Time.deltaTime;

			// 移動終了
			if( MascotMoveTimeNow >= MascotMoveTimeMax ) {
				// The mascot snaps exactly to the target so rounding from the last frame does not
				// carry into the next leg.
				MascotObject.transform.position = MascotMovePosTarget;
				++MascotAnimPhase;
				if( MascotAnimPhase >= MascotAnim.Length ) {
					// 移動終了
					bIsMascotMove	= false;

					// 次画面遷移可能
					bEnableNextPage	= true;
				} else {
					// The next leg starts in the same frame, so any BeginSendMessage it carries
					// fires right away.
					StartMascotAnimPhase( MascotAnimPhase );
				}
			}
		}

		// パネル回転
		if( bIsActionPanel ) {
			// The panel turns a fixed amount per frame, not per second. At 60 fps, 20 degrees per
			// frame is 1200 degrees per second.
			ActionPanel.transform.Rotate( 0.0f, PanelRotateSpeed, 0.0f );

		} else if( bIsActionPanelStopPending ) {
			// With a typical frame time near 0.016 s, the factor is about 160. Quaternion.Lerp
			// clamps it to 1, so the panel reaches the 180° facing in a single frame.
			ActionPanel.transform.rotation = Quaternion.Lerp( ActionPanel.transform.rotation,
			                                                  Quaternion.Euler( new Vector3( 0.0f, 180.0f, 0.0f ) ),
			                                                  Time.deltaTime * 10000.0f );

			// 止まり先の角度に近づいていたら決められた角度に設定して完全に停止する
			if( Mathf.Abs( ActionPanel.transform.rotation.eulerAngles.y ) <= 1.0f ) {
				ActionPanel.transform.rotation.eulerAngles.Set( 0.0f, 180.0f, 0.0f );
				bIsActionPanelStopPending = false;
				bIsActionPanel = false;
			}
		}

	}

	/// <summary>
	/// 吹き出し出現
	/// </summary>
	private void StartFukidashi()
	{
		FukidashiMessage.SetActive( true );
		// The bubble text is set each time it appears.
		FukidashiMessageFont.text = "プレゼントボックスから\n受け取ってね！";
	}

	/// <summary>
	/// タイトル出現
	/// </summary>
	private void StartTitle()
	{
		// Shows the title hidden in ShowGUI.
		LoginBonusTitle.SetActive( true );
	}

	private void EndFukidashiScale()
	{
	}

	private void EventMoveMascotLD()
	{
		// A sound-only handler for a mascot leg, reached by name; EventMoveMascotRU below works
		// the same way.
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_SIRIUS_MOVE_LD );
	}

	private void EventMoveMascotRU()
	{
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_SIRIUS_MOVE_RU );
	}

	/// <summary>
	/// アクションパネルをぐるぐる回すのを開始する.
	/// </summary>
	private void AttackPanel()
	{
		// ぐるぐる回すフラグ ON
		bIsActionPanel			= true;

		// パネルのぐるぐる回るやつ
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_PANEL_ROTATE );
	}

	/// <summary>
	/// アクションパネルをぐるぐる回すのを終了する.
	/// </summary>
	private void StopPanel()
	{
		// ぐるぐる回すフラグ OFF
		bIsActionPanel			= false;
		// Hands over from spinning to the settle branch in Update, which turns the panel to 180°.
		bIsActionPanelStopPending	= true;

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_GET_ITEM );
		WhiteBack.SetActive( true );
	}

	/// <summary>
	/// プリンセスを登場させます
	/// </summary>
	private void ActivatePrincess()
	{
		Princess.SetActive( true );
		// She always starts at the inactive point, so every call replays the same entrance.
		Princess.transform.position = PrincessTargetrPointDeactive.transform.position;

        // A linear 0.06 s iTween moves her to the active point's coordinates.
        iTween.MoveTo( Princess,
		               iTween.Hash( "x", PrincessTargetPointActive.transform.position.x,
		                            "y", PrincessTargetPointActive.transform.position.y,
		                            "z", PrincessTargetPointActive.transform.position.z,
		               				"time", 0.06f,
		               				"islocal", true,
		               				"easetype", iTween.EaseType.linear
		               ) );
	}
}
