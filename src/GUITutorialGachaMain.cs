/*
 * Runs the scripted gacha tutorial. Starcy flies in and talks, the rare gacha button is
 * highlighted, play passes to the gacha screen, then Starcy returns and offers the daily dungeon.
 * Update is a frame-based state machine whose state seq is static and exposed through Sequence;
 * this class never moves it from 80 to 81 or from 82 to 83, so only outside writes do.
 * IsTutorialGachaPlaying is true from state 81 until Starcy has flown back in state 85. At the end
 * TUTORIAL_GACHA is saved, and a yes answer requests daily dungeon info before switching screens.
 */
using System;
using UnityEngine;
public class GUITutorialGachaMain : MonoBehaviour
{
	public static bool IsTutorialGachaPlaying { get { return isTutorialGachaPlaying; } }
	private static bool isTutorialGachaPlaying = false;		// GUITutorialGachaComnispeとのデータのやり取り用

	/// <summary>
	/// This is written from outside the class. Because seq is static and Awake never resets it, a
	/// new instance starts in whatever state the last one left.
	/// </summary>
	public static int Sequence {
		get { return seq; }
		set { seq = value; }
	}
	
	// ステート
	void Awake() {
		tb = GUITutorialManager.Instance;
		timer = 0;
		tb.BarrierActive = true;
		tb.BarrierColliderTopPos = true;

		InitTUTO();
	}

	void Start() {
	}


	/// <summary>
	/// timer counts Update calls, so 120 and 30 are frame counts. Each state waits for one
	/// condition (frames, a finished move, scale or text) and then starts the next animation.
	/// </summary>
	void Update() {
		switch (seq) {
		case 0: {					// 初期化
				if (++timer > 120) {
					seq = 1;
					timer = 0;
					tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0.7f ), 0.5f );

				}
			}
			break;
		case 1: {
				if (++timer > 30) {
					seq = 2;
					timer = 0;
					// Starcy starts at (400, -200) and curves to (232, -350); state 2 waits on
					// IsStarcyMoved.
					tb.StarcyAnimEnable = false;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_STAND;
					tb.StarcyPos = new Vector2( 400f, -200f );
					tb.StarcyMoveToOnCurve( new Vector2( 232f, -350f ), 1.2f, "easeOutSine", 1, 50f );
					tb.StarcyFlip( false );
				}
			}
			break;
		case 2: {
				if ( tb.IsStarcyMoved ) {
					seq = 3;
					timer = 0;

					tb.FukidashiFlip( true );
					tb.FukidashiType( FUKIDASHI_TYPE.LARGE, FUKIDASHI_NAME_ID.NONE );
					tb.FukidashiPos = new Vector2( 192f, -438f );
					tb.ClearTextSprFont();
					// Scale is forced to 0 before scaling to 1, so the bubble grows from nothing;
					// state 3 waits on IsFukidashiScaled.
					tb.FukidashiScale = 0f;
					tb.FukidashiScaleTo( 1f, 0.4f );
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_STAND;
					tb.StarcyAnimEnable = true;
				}
			}
			break;
		case 3: {
				if ( tb.IsFukidashiScaled ) {
					seq = 4;
					timer = 0;

					var td = new TalkData();

					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.text = "ガチャには\n" +
						"「ガチャポイント」を\n" +
						"消費してまわす\n" +
						"「ノーマルガチャ」と、";
					// The talk entries play in the order they are added, and some set td.action to
					// one of the emotion methods below. State 4 waits until IsTextEnd is true.
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.MIDDLE;
					td.action = StarcyEmotionSuperSmile;
					td.text = "スターピースを消費して\n" +
						"まわす「レアガチャ」の\n" +
						"2種類があるんだ。";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.text = "今回は特別に\n" +
						"スターピースの消費無しで\n" +
						"回せるようにしたから\n" +
						"さっそくやってみよう！";
					tb.AddTalkData( td );
				}
			}
			break;
		case 4: {
				if ( tb.IsTextEnd() ) {
					seq = 5;
					timer = 0;
					tb.StarcyAnimEnable = false;
					tb.ClearTextSprFont();

					tb.FukidashiScaleTo( 0f, 0.3f );
				}
			}
			break;
		case 5: {
				if ( tb.IsFukidashiScaled ) {
					seq = 6;
					timer = 0;

					tb.StarcyFlip( true );
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_STAND;
					tb.StarcyMoveToOnCurve( new Vector2( 400f, -200f ), 1.2f, "easeOutSine", 1, 50f );
				}
			}
			break;
		case 6: {
				if ( tb.IsStarcyMoved ) {
					seq = 80;
					timer = 0;

					// Only BtnRare is registered and shown, with the touch point and up-arrow
					// placed over it. seq then stays at 80 until outside code sets 81.
					var spd = new ShowPartsData();
					spd.partsName = "BtnRare";
					tb.AddParts( spd );
					tb.ShowParts();

					tb.TouchPos = new Vector2( 0f, -390f );
					tb.ArrowPosU = new Vector2( 0f, -320f );
					tb.ArrowAnimU( true );
					tb.BarrierColliderTopPos = false;
				}
			}
			break;
		case 80: {
				// ガチャ回してねく
			}
			break;
		case 81: {
				// Runs for a single frame. It marks the gacha as playing, moves the arrow to y
				// 8000, restores BtnRare, and clears and disables the barrier at once.
				isTutorialGachaPlaying = true;

				tb.BarrierActive = false;
				tb.ArrowAnimU( false );
				tb.ArrowPosU = new Vector2( 0f, 8000f );
				tb.RestoreParts( "BtnRare" );
				tb.HideAllCommonParts();
				tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0f ), 0f );

				seq = 82;
			}
			break;
		case 82: {
				// ガチャ回してねく

				// ここはガチャコミュの方（GUITutorialGachaComnispe）で終了待ち
			}
			break;
		case 83: {
				// Once outside code sets 83, the return scene steps with ++seq. It repeats the
				// pattern of states 0 to 3, but Starcy flies from (400, 300) to (232, 200).
				if ( ++timer > 120 ) {
					++seq;
					timer = 0;
					tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0.7f ), 0.5f );
				}
			}
			break;
		case 84: {
				if (++timer > 30) {
					++seq;
					timer = 0;
					tb.StarcyAnimEnable = false;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_STAND;
					tb.StarcyPos = new Vector2( 400f, 300f );
					tb.StarcyMoveToOnCurve( new Vector2( 232f, 200f ), 1f, "easeOutSine", 1, 50f );
					tb.StarcyFlip( false );
				}
			}
			break;
		case 85: {
				if ( tb.IsStarcyMoved ) {
					++seq;
					timer = 0;

					tb.FukidashiFlip( true );
					tb.FukidashiType( FUKIDASHI_TYPE.MIDDLE, FUKIDASHI_NAME_ID.NONE );
					tb.FukidashiPos = new Vector2( 192f, 200f );
					tb.FukidashiScale = 0f;
					tb.ClearTextSprFont();
					tb.FukidashiScaleTo( 1f, 0.4f );
					tb.StarcyAnimEnable = true;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;

					// Clearing the flag only here means IsTutorialGachaPlaying stays true through
					// the whole gacha and Starcy's return flight.
					isTutorialGachaPlaying = false;
				}
			}
			break;
		case 86: {					// 喋るく
				if ( tb.IsFukidashiScaled ) {
					++seq;
					timer = 0;

					var td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.text = "やったね！\n" +
						" 新しい仲間が増えたよ♪\n" +
						"とっても強そうな\n" +
						"モンスターだね！";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.MIDDLE;
					td.action = StarcyEmotionBlink;
					td.text = "パーティーにセットして\n" +
						"冒険の役にたてよう！";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.action = StarcyEmotionSmile;
					td.text = "モンスターは進化モンス\nターを持っていると\n進化させることが\n" +
						"出来るんだよ。";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.text = "進化用モンスターは\n曜日ダンジョンで\n手に入れる事が\n出来るんだ！";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.LARGE;
					td.text = "たくさん進化をすると、\nもっと強くなって\n" +
						"とても頼もしい\n存在になるよ！";
					tb.AddTalkData( td );

					td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.SMALL;
					td.text = "曜日ダンジョンに\n挑戦してみる？";
					tb.AddTalkData( td );
				}
			}
			break;
		case 87: {					// 喋り終わったく
				if ( tb.IsTextEnd() ) {
					++seq;
					timer = 0;
					// ShowYesNoButton adds two buttons whose callbacks only set yesPushed or
					// noPushed, and state 88 polls those flags.
					ShowYesNoButton();
					tb.BarrierColliderTopPos = false;
				}
			}
			break;
		case 88: {					// Yesを押したか
				// Yes closes the bubble and goes to 89. No keeps the bubble open, adds one more
				// line and detours through 115, which closes the bubble after that line and
				// rejoins at 89.
				if ( yesPushed ) {
					++seq;
					timer = 0;

					UnityEngine.Object.Destroy( yesButton );
					UnityEngine.Object.Destroy( noButton );

					tb.StarcyAnimEnable = false;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_STAND;
					tb.ClearTextSprFont();

					tb.FukidashiScaleTo( 0f, 0.3f );

				} else if ( noPushed ) {
					seq = 115;
					timer = 0;
					UnityEngine.Object.Destroy( yesButton );
					UnityEngine.Object.Destroy( noButton );

					tb.StarcyAnimEnable = true;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
					var td = new TalkData();
					td.fukidashi_type = FUKIDASHI_TYPE.MIDDLE;
					td.text = "攻略が簡単な\nダンジョンもあるから\n是非チャレンジして\nみてね！";
					tb.AddTalkData( td );
				}
			}
			break;
		case 89: {					// 終わりく
				if ( tb.IsFukidashiScaled ) {
					++seq;
					timer = 0;
					tb.StarcyAnimEnable = false;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_STAND;
					tb.StarcyMoveToOnCurve( new Vector2( 400f, 300f ), 1f, "easeOutSine", 1, 50f );
					tb.StarcyFlip( true );
				}
			}
			break;
		case 90: {					// 終わりく
				if ( tb.IsStarcyMoved ) {
					++seq;
					timer = 0;
					tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0f ), 0.4f );
					tb.HideAllCommonParts();
				}
			}
			break;
		case 91: {					// 終わりく
				// After 16 frames seq goes to 1000, the idle end state. yesPushed, still set from
				// state 88, decides whether the daily dungeon info is requested.
				if (++timer > 15) {
					// チュートリアル終了
					seq = 1000;
					timer = 0;

					if (yesPushed) {
						APIAgent.Instance.Access(APIAccessId.WORLD_GET_DAILY_DUNGEON_INFO, this, "worldGetDailyDunGeonInfoSuccess", "worldGetDailyDunGeonInfoError", null, false, false);
					}

					tb.BarrierActive = false;
					ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA, true);
					ClientDataMgr.SaveAll();
				}
			}
			break;
		case 115: {
				if ( tb.IsTextEnd() ) {
					seq = 89;
					timer = 0;

					tb.StarcyAnimEnable = true;
					tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
					tb.ClearTextSprFont();

					tb.FukidashiScaleTo( 0f, 0.3f );
				}
			}
			break;
		case 1000: {	// fin
			}
			break;
		}
	}

	/// <summary>
	/// These are stored in TalkData.action. The int argument is ignored, and each method fetches
	/// the tutorial base itself instead of using the tb field.
	/// </summary>
	void StarcyEmotionSmile( int i ) {
		GUITutorialBase tb = GUITutorialManager.Instance;
		tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
	}

	void StarcyEmotionSuperSmile( int i ) {
		GUITutorialBase tb = GUITutorialManager.Instance;
		tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
	}

	void StarcyEmotionBlink( int i ) {
		GUITutorialBase tb = GUITutorialManager.Instance;
		tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_STAND;
	}

	void StarcyEmotionFaintSmile( int i ) {
		GUITutorialBase tb = GUITutorialManager.Instance;
		tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
	}

	//////////////////////////////////////////////////////
	void YesDayDungeon() {
		yesPushed = true;
	}

	void NoDayDungeon() {
		noPushed = true;
	}
	//////////////////////////////////////////////////////
	private GameObject yesButton;
	private GameObject noButton;
	private static int	seq;
	private int			timer;
	private GUITutorialBase		tb;
	private bool yesPushed = false;
	private bool noPushed = false;

	/// <summary>
	/// Both buttons use the same sprite and sit side by side at x -160 and 160. They are added as
	/// tb parts and shown together.
	/// </summary>
	void ShowYesNoButton() {
		yesButton = GUIManager.LoadCommonGUI( "Util/Button", gameObject );
		var cs = yesButton.GetComponent<GUIUtilButton>();
		cs.ChangeSpriteAndBoxCollider( "CommonUI01_Btn_s_01" );
		cs.SetTouchCallBack( gameObject, "YesDayDungeon" );
		cs.SetText( "する！", 0f, 0f );

		noButton = GUIManager.LoadCommonGUI( "Util/Button", gameObject );
		cs = noButton.GetComponent<GUIUtilButton>();
		cs.ChangeSpriteAndBoxCollider( "CommonUI01_Btn_s_01" );
		cs.SetTouchCallBack( gameObject, "NoDayDungeon" );
		cs.SetText( "まだしない", 0f, 0f );

		var tb = GUITutorialManager.Instance;
		var spd = new ShowPartsData();

		spd.partsGO = yesButton;
		spd.useLocalPos = true;
		spd.localPos = new Vector3( -160f, -150f, -1950f );
		tb.AddParts( spd );

		spd = new ShowPartsData();
		spd.partsGO = noButton;
		spd.useLocalPos = true;
		spd.localPos = new Vector3( 160f, -150f, -1950f );
		tb.AddParts( spd );

		tb.ShowParts();
	}

	void OnDestroy() {
	}

	void InitTUTO() {
		tb.BarrierFadeTo( new Color( 0f, 0f, 0f, 0f ), 0f );
		tb.HideAllCommonParts();
		tb.ClearParts();
		tb.ClearTalkData();
		tb.BarrierTouchAction = null;
		tb.ActionEndCallBack = null;
	}

	/// <summary>
	/// This is the success callback named in state 91. It sets world 1 and the from-world flag on
	/// GUIScreenStageCommon before requesting the UIStageSelectWeek screen.
	/// </summary>
	private void worldGetDailyDunGeonInfoSuccess() {
		GUIScreenStageCommon.worldId = 1;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelectWeek", false);
	}
	private void worldGetDailyDunGeonInfoError() {

	}
}
